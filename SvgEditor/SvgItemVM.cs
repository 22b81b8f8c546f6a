/*
 * View model for one loaded SVG. Assigning DrawingGroup finds the nested group that holds the
 * geometry drawings and wraps each one in a VectorVM. It then centres the drawing near a fixed
 * point and resets the export size to the drawing's bounds. Bwidth and Bheight keep the
 * width-to-height ratio in SizeProportion while MainVm.IsConstrainProportion is on, so MainVm must
 * be set before any size is set. Bleft and Btop add the offsets to Left and Top.
 */
using SvgEditor.ViewModel;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace SvgEditor
{
    public class SvgItemVM : NotifyProperty
    {
        public MainViewModel MainVm { get; set; }

        public SvgItemVM(MainViewModel mvm)
        {
            MainVm = mvm;
            _vectors = new ObservableCollection<VectorVM>();
        }

        bool _isSelected;

        string _svgFile;
        public string SvgFile { get { return _svgFile; } set { _svgFile = value; OnPropertyChanged("SvgFile"); } }
        public string Tooltip { get { return Path.GetFileNameWithoutExtension(_svgFile); } }

       
        
        #region transforms

        double _sizeProportion;
        public double SizeProportion { get { return _sizeProportion; } set { _sizeProportion = value; OnPropertyChanged("SizeProportion"); } }

        #endregion transforms

        DrawingGroup _drawingGroup;
        
        VectorVM _selectedVector;
        public VectorVM SelectedVector { get { return _selectedVector; } set { _selectedVector = value; OnPropertyChanged("SelectedVector"); } }

        ObservableCollection<VectorVM> _vectors;
        public ObservableCollection<VectorVM> Vectors { get { return _vectors; } set { _vectors = value; } }

        public DrawingGroup DrawingGroup
        {
            get { return _drawingGroup; }
            set
            {
                _drawingGroup = value;
                _vectors.Clear();
                // The outer group must have a DrawingGroup as its first child, or the index or
                // cast throws.
                var g = (DrawingGroup)_drawingGroup.Children[0];

                // determine at which level the svg geometrydrawings are.
                DrawingGroup mainGroup = new DrawingGroup();
                // Descends through first children until it reaches a group whose first child is
                // not a DrawingGroup.
                if (g.Children[0] is GeometryDrawing)
                    mainGroup = g;
                else
                {
                    mainGroup = (DrawingGroup)g.Children[0];
                    while (mainGroup.Children[0] is DrawingGroup)
                        mainGroup = (DrawingGroup)mainGroup.Children[0];
                }

                foreach(var drawing in mainGroup.Children)
                {
                    // Only GeometryDrawing children of that group become vectors; other children
                    // are skipped.
                    if (drawing is GeometryDrawing)
                        _vectors.Add(new VectorVM() { Vector = (GeometryDrawing)drawing, Parent = this });
                }
                // Centres on the point (500, 250); a width of 200 gives Left 400.
                Left = (int)(500 - _drawingGroup.Bounds.Width / 2);
                Top = (int)(250 - _drawingGroup.Bounds.Height / 2);

                var g_w = _drawingGroup.Bounds.Width;
                var g_h = _drawingGroup.Bounds.Height;
                // Bounds of 300 by 150 give a proportion of 2.0.
                SizeProportion = g_w / g_h;

                // With the lock on, each setter recomputes the other, so Bheight, set last, also
                // derives Bwidth from the truncated height.
                Bwidth = (int)g_w;
                Bheight = (int)g_h;

                OnPropertyChanged("DrawingGroup");
            }

        }
        

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        int _left;
        public int Left { get { return _left; } set { _left = value; OnPropertyChanged("Left"); OnPropertyChanged("Bleft"); } }


        int _top;
        public int Top { get { return _top; } set { _top = value; OnPropertyChanged("Top"); OnPropertyChanged("Btop"); } }


        /// <summary>
        /// Left 400 with OffsetX 12.5 gives 412.5.
        /// </summary>
        public double Bleft { get { return _left + _offsetX; } }
        public double Btop { get { return _top + _offsetY; } }

        double _offsetX;
        public double OffsetX { get { return _offsetX; } set { _offsetX = value; OnPropertyChanged("Bleft"); } }

        double _offsetY;
        public double OffsetY { get { return _offsetY; } set { _offsetY = value; OnPropertyChanged("Btop"); } }

        int _bwidth;
        /// <summary>
        /// Writing the other backing field directly keeps the two setters from calling each other.
        /// For example, proportion 2.0 and width 401 give height 200 after truncation.
        /// </summary>
        public int Bwidth { get { return _bwidth; } set { _bwidth = value; if (MainVm.IsConstrainProportion) { _bheight = (int)(_bwidth / SizeProportion); OnPropertyChanged("Bheight"); } OnPropertyChanged("Bwidth"); } }

        int _bheight;
        /// <summary>
        /// A height of 150 with proportion 1.5 gives a width of 225.
        /// </summary>
        public int Bheight { get { return _bheight; } set { _bheight = value; if (MainVm.IsConstrainProportion) { _bwidth = (int)(_bheight * SizeProportion); OnPropertyChanged("Bwidth"); } OnPropertyChanged("Bheight"); } }
    }
}
