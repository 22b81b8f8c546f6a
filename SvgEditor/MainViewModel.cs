/*
 * The editor's main view model opens an SVG file through a SharpVectors reader into a WPF
 * DrawingGroup and wraps it in an SvgItemVM as CurrentSvg. It can also export that drawing as a
 * bitmap at the size held in Bwidth and Bheight. Each command is built on its first get. One
 * command selects a single vector, and two others open a brush editor for a vector's fill or
 * stroke. Setting CurrentSvg refreshes Title and whether Convert can run. The simple ICommand
 * classes and a pass-through converter used by these commands sit below.
 */
using SharpVectors.Converters;
using SharpVectors.Renderers.Wpf;
using SvgEditor;
using SvgEditor.ViewModel;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SvgEditor
{
    public class MainViewModel : NotifyProperty
    {
        #region utils
        public void OpenFile(string svgfilename)
        {
            // The start directory moves even if the read below fails.
            currentpath = Path.GetDirectoryName(svgfilename);

            try
            {
                // If reading fails, or the SvgItemVM DrawingGroup setter throws on an unexpected
                // structure, the message is shown and CurrentSvg keeps its previous value.
                var drawingGroup = svgReader.Read(svgfilename);
                CurrentSvg = new SvgItemVM(this) { SvgFile = svgfilename, IsSelected = true, DrawingGroup = drawingGroup };
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message.ToString());
            }
        }
        #endregion


        public MainViewModel()
        {
            var wpfSettings = new WpfDrawingSettings();
            this.svgReader = new FileSvgReader(wpfSettings);
            // Proportions start locked, so editing one export dimension derives the other.
            _isConstrainProportion = true;
        }

        FileSvgReader svgReader;

        SvgItemVM _currentSvg;
        /// <summary>
        /// Raising CanExecuteChanged here is what enables the export command once a drawing is
        /// loaded.
        /// </summary>
        public SvgItemVM CurrentSvg { get { return _currentSvg; } set { _currentSvg = value; OnPropertyChanged("CurrentSvg"); OnPropertyChanged("Title"); ConvertCommand.RaiseCanExecuteChanged(); } }

        public string Title 
        {
            get
            {
                if (_currentSvg != null)
                    return string.Format("Free SVG Editor - {0}", _currentSvg.Tooltip);
                else
                    return "Free SVG Editor";
            }
        }

        private string currentpath;

        bool _isConstrainProportion;
        /// <summary>
        /// Turning the lock on reassigns Bwidth to itself so Bheight is recomputed. For example, a
        /// width of 400 with a proportion of 2.0 snaps the height to 200.
        /// </summary>
        public bool IsConstrainProportion { get { return _isConstrainProportion; } set { _isConstrainProportion = value; if (value && _currentSvg != null) _currentSvg.Bwidth = _currentSvg.Bwidth; OnPropertyChanged("IsConstrainProportion"); } }
       
        DelegateCommand _openCommand;
        /// <summary>
        /// The dialog starts in the directory of the last file opened.
        /// </summary>
        public DelegateCommand OpenCommand
        {
            get { return _openCommand ?? (_openCommand = new DelegateCommand(() =>
            {
                using (var fileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    fileDialog.Filter = "Svg Image (.svg)|*.svg";
                    fileDialog.InitialDirectory = currentpath;
                    if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        OpenFile(fileDialog.FileName);
                }
            }));}
        }

        #region export to file
        DelegateCommand _convertCommand;
        public DelegateCommand ConvertCommand
        {
            get { return _convertCommand ?? (_convertCommand = new DelegateCommand(() =>
            {
                using (var fileDialog = new System.Windows.Forms.SaveFileDialog())
                {
                    fileDialog.Filter = "Png Image (.png)|*.png|Tiff Image (.tiff)|*.tiff|Gif Image (.gif)|*.gif|JPEG Image (.jpg)|*.jpg|Bitmap Image (.bmp)|*.bmp|Wmp Image (.wmp)|*.wmp";
                    if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        var outPath = fileDialog.FileName;
                        // The extension keeps its dot, which is the form SelectEncoder matches.
                        var outFormat = Path.GetExtension(outPath);

                        // Separate horizontal and vertical scales let an unlocked size stretch the
                        // image, e.g. Bwidth 400 over bounds width 200 gives 2.0. The command is
                        // enabled only once a drawing is loaded.
                        var scale = (CurrentSvg.Bwidth / CurrentSvg.DrawingGroup.Bounds.Width);
                        var scaleheight = (CurrentSvg.Bheight / CurrentSvg.DrawingGroup.Bounds.Height);
                        // Rendering and file errors are shown in a message box; the beep plays
                        // only on success.
                        try
                        {
                            SaveDrawingToFile(CurrentSvg.DrawingGroup, outPath, scale, scaleheight, outFormat);
                            System.Media.SystemSounds.Beep.Play();
                        }
                        catch (Exception e)
                        {
                            System.Windows.MessageBox.Show(e.Message.ToString());
                        }
                    }

                }
            }, () => CurrentSvg != null));}
        }

        /// <summary>
        /// Renders the drawing into a bitmap of its bounds times the two scales and writes it with
        /// the encoder chosen by the extension.
        /// </summary>
        public void SaveDrawingToFile(Drawing drawing, string exportfileName, double scaleWidth, double scaleHeight, string outputFormat)
        {


            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext dc = drawingVisual.RenderOpen())
            {
                // Pushed transforms compose so the translate applies first. It moves the bounds'
                // top-left to the origin, and then the scale applies. With bounds X 50, width 200
                // and scale 2, x 50 lands at 0 and x 250 at 400.
                dc.PushTransform(new ScaleTransform(scaleWidth, scaleHeight));
                dc.PushTransform(new TranslateTransform(-drawing.Bounds.X, -drawing.Bounds.Y));
                dc.DrawDrawing(drawing);
            }

            // Pixel sizes are truncated, e.g. 200 * 1.5055 = 301.1 gives 301.
            var width = ((int)(drawing.Bounds.Width * scaleWidth));
            var height = ((int)(drawing.Bounds.Height * scaleHeight));

            // At 96 DPI one device-independent unit is one pixel.
            RenderTargetBitmap rtb = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            rtb.Render(drawingVisual);


            BitmapEncoder encoder = SelectEncoder(outputFormat);
            encoder.Frames.Add(BitmapFrame.Create(rtb));
            // FileMode.Create overwrites an existing file.
            using (var fs = new FileStream(exportfileName, FileMode.Create))
            {
                encoder.Save(fs);
            }
        }

        /// <summary>
        /// Matching ignores case on the extension with its dot, so ".PNG" gives PNG; an extension
        /// that is not listed returns null.
        /// </summary>
        BitmapEncoder SelectEncoder(string targetformat)
        {
            switch (targetformat.ToLowerInvariant())
            {
                case ".png":
                    return new PngBitmapEncoder();
                case ".jpeg":
                case ".jpg":
                    return new JpegBitmapEncoder();
                case ".tif":
                case ".tiff":
                    return new TiffBitmapEncoder();
                case ".gif":
                    return new GifBitmapEncoder();
                case ".bmp":
                    return new BmpBitmapEncoder();
                case ".wmp":
                    return new WmpBitmapEncoder();
            }
            return null;
        }
        #endregion


        #region select path

        DelegateCommand<VectorVM> _selectVectorCommand;
        /// <summary>
        /// Clicking an already selected vector does nothing. Otherwise every selected vector in
        /// CurrentSvg is deselected, and v becomes the only selection and the SelectedVector.
        /// </summary>
        public DelegateCommand<VectorVM> SelectVectorCommand { get { return _selectVectorCommand ?? (_selectVectorCommand = new DelegateCommand<VectorVM>((v) => { if (!v.IsSelected) { foreach (var vm in CurrentSvg.Vectors.Where(l => l.IsSelected == true)) vm.IsSelected = false; v.IsSelected = true; CurrentSvg.SelectedVector = v; } })); } }
        #endregion path
        #region path commands

        #region change pen commands


        DelegateCommand<VectorVM> _changeVectorBrushCommand;
        public DelegateCommand<VectorVM> ChangeVectorBrushCommand
        {
            get
            {
                return _changeVectorBrushCommand ?? (_changeVectorBrushCommand = new DelegateCommand<VectorVM>(
                    (v) =>
                    {
                        // A null parameter is ignored, and a vector with no fill brush opens no
                        // editor.
                        if (v == null)
                            return;
                        var brush = v.Vector.Brush;
                        if (brush != null)
                        {
                            BrushEditor editor = new BrushEditor(v, brush, BrushType.Fill);
                            editor.ShowDialog();
                        }
                    }));
            }} 


        DelegateCommand<VectorVM> _changeVectorPenCommand;
        public DelegateCommand<VectorVM> ChangeVectorPenCommand
        {
            get 
            {
                return _changeVectorPenCommand ?? (_changeVectorPenCommand = new DelegateCommand<VectorVM>(
                    (v) =>
                    {
                        if (v == null)
                            return;
                        // Stroke edits go to the pen's brush; a vector without a pen opens no
                        // editor.
                        var pen = v.Vector.Pen;
                        if (pen != null)
                        {
                            BrushEditor editor = new BrushEditor(v, pen.Brush, BrushType.Stroke);
                            editor.ShowDialog();
                        }
                    }));} }
                #endregion change pen commands

                #endregion path commands

    }

    /// <summary>
    /// ICommand over a parameterless action. The parameter is ignored. With no predicate the
    /// command is always enabled; with one, bound controls re-check it only after
    /// RaiseCanExecuteChanged.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private Action execute;
        private Func<bool> canExecute;

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public DelegateCommand(Action execute)
            : this(execute, null)
        {
            /* NOP */
        }

        public bool CanExecute(object parameter)
        {
            if (this.canExecute == null)
            {
                return true;
            }

            return this.canExecute();
        }

        public void RaiseCanExecuteChanged()
        {
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public void Execute(object parameter)
        {
            if (this.execute != null)
            {
                this.execute();
            }
        }

        public event EventHandler CanExecuteChanged;
    }

    /// <summary>
    /// ICommand wrapping an action that takes the command parameter as T. It is always enabled.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private Action<T> execute;

        public DelegateCommand(Action<T> execute)
        {
            this.execute = execute;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (this.execute != null)
            {
                // The parameter is cast to T; null passes through for reference types, which is
                // why the brush commands test for null.
                this.execute((T)parameter);
            }
        }

        /// <summary>
        /// Subscribers are discarded because CanExecute never changes.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }
    }

    /// <summary>
    /// One-way converter that returns the bound value unchanged; converting back throws.
    /// </summary>
    public class PassThroughConverter : System.Windows.Data.IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
                return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
