/*
 * Document-level view model for an icon built from layers, each a LayerViewModel holding its own
 * bitmap and history. New Layer asks for a size through LayerSizeDialog and Delete removes the
 * selected layer; both then select through SelectCommand, which clears every other layer's flag.
 * Saving encodes each layer's bitmap to PNG, loads it into a System.Drawing.Bitmap and adds it as
 * one image of a single multi-image icon; Save writes to FileName and Save As asks for a path.
 * Undo and redo forward to the selected layer's history.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using IconMaker.Controls;

namespace IconMaker
{
    public class IconViewModel : NotifyProperty
    {
        LayerViewModel _selectedLayer = null;
        FileInfo _fileName = null;
        ObservableCollection<LayerViewModel> _layers = null;
        DelegateCommand<LayerViewModel> _selectCommand = null;
       public DelegateCommand _newLayerCommand = null;
       public DelegateCommand<LayerViewModel> _deleteLayerCommand = null;
        /// <summary>
        /// Set only while Save falls back to Save As; it decides whether the chosen path becomes
        /// the document file and whether the unsaved flag is cleared.
        /// </summary>
        bool IsNormalSave = false;
        DelegateCommand _saveIconCommand = null;
        DelegateCommand _saveAsIconCommand = null;
        public DelegateCommand _undoCommand = null;
        public DelegateCommand _redoCommand = null;

        /// <summary>
        /// Owner whose Title Save As updates.
        /// </summary>
        public MainViewModel Parent { get; set; }
        public LayerViewModel SelectedLayer
        {
            get { return _selectedLayer; }
            set
            {
                // Assigning the same layer again raises no notification.
                if (value != _selectedLayer)
                {
                    _selectedLayer = value;
                    OnPropertyChanged("SelectedLayer");
                }
            }
        }
        public FileInfo FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                OnPropertyChanged("FileName");
            }
        }
        public ObservableCollection<LayerViewModel> Layers
        {
            // Created lazily, so the getter never returns null even after null is assigned; the
            // commands below use the _layers field directly.
            get { return _layers ?? (_layers = new ObservableCollection<LayerViewModel>()); }
            set
            {
                _layers = value;
                OnPropertyChanged("Layers");
            }
        }

        public DelegateCommand<LayerViewModel> SelectCommand
        {
            get
            {
                // Always enabled; a null layer or one already selected is ignored.
                return _selectCommand ?? (_selectCommand = new DelegateCommand<LayerViewModel>((e) =>
                {
                    if (e != null && !e.IsSelected)
                    {
                        // The change is queued on the UI dispatcher, so SelectedLayer still holds
                        // the previous layer when Execute returns, and code reading it right after
                        // selecting sees the old value.
                        Application.Current.Dispatcher.BeginInvoke((Action)delegate
                        {

                            // Clears the flag on every currently selected layer first, leaving at
                            // most one flagged.
                            foreach (var item in _layers.Where(n => n.IsSelected))
                            {
                                item.IsSelected = false;
                            }
                            e.IsSelected = true;
                            SelectedLayer = e;
                        });
                    }
                }));
            }
        }

        public DelegateCommand NewLayerCommand
        {
            get
            {
                return _newLayerCommand ?? (_newLayerCommand = new DelegateCommand(() =>
                {
                    LayerSizeDialog dlg = new LayerSizeDialog();
                    // ShowDialog blocks until the dialog closes; the results are then read from
                    // its DataContext.
                    dlg.ShowDialog();
                    LayerSizeViewModel lvm = (LayerSizeViewModel)dlg.DataContext;
                    if (lvm.IsAccepted)
                    {
                        int maxWidth = lvm.Width;
                        int maxHeight = lvm.Height;
                        WriteableBitmap wbitmap = null;
                        if (SelectedLayer != null)
                        {
                            // The new layer starts as a nearest-neighbour scaled copy of the
                            // selected one; e.g. 16x16 to 32x32 turns each pixel into a 2x2 block.
                            wbitmap = SelectedLayer.WriteableBitmap.Resize(maxWidth, maxHeight, WriteableBitmapExtensions.Interpolation.NearestNeighbor);
                        }
                        else
                        {
                            // With no selection the layer is a blank 96-dpi premultiplied BGRA
                            // bitmap of the requested size.
                            wbitmap = new WriteableBitmap(maxWidth, maxHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32, null);
                        }
                        var vm = new LayerViewModel()
                        {
                            Parent = this,
                            Size = new Size { Width = maxWidth, Height = maxHeight },
                            WriteableBitmap = wbitmap
                        };

                        Layers.Add(vm);
                        // Save enablement depends on the layer count, so both save commands are
                        // re-queried after each add or remove.
                        SaveIconCommand.RaiseCanExecuteChanged();
                        SaveAsIconCommand.RaiseCanExecuteChanged();
                        SelectCommand.Execute(vm);
                        Helpers.IsSaveRequire = true;
                    }
                }));
            }
        }

        public DelegateCommand<LayerViewModel> DeleteLayerCommand
        {
            get
            {
                return _deleteLayerCommand ?? (_deleteLayerCommand = new DelegateCommand<LayerViewModel>((e) =>
                {
                    // Only the selected layer can be deleted; passing any other layer does
                    // nothing.
                    if (e != null && e.IsSelected)
                    {
                        // Selection is cleared before removal so SelectedLayer does not point at a
                        // layer that has left the list.
                        SelectedLayer = null;
                        _layers.Remove(e);
                        SaveIconCommand.RaiseCanExecuteChanged();
                        SaveAsIconCommand.RaiseCanExecuteChanged();
                        // The last remaining layer is then selected, asynchronously as with any
                        // selection; with no layers left SelectedLayer stays null.
                        if (_layers.Count > 0)
                        {
                            var last = _layers.LastOrDefault();
                            SelectCommand.Execute(last);
                        }
                        Helpers.IsSaveRequire = true;
                    }
                }));
            }
        }

        public DelegateCommand SaveIconCommand
        {
            get
            {
                return _saveIconCommand ?? (_saveIconCommand = new DelegateCommand(() =>
                {
                    try
                    {

                        var multiIcon = new System.Drawing.IconLib.MultiIcon();
                        var singleIcon = multiIcon.Add("Icon1");
                        // Each layer becomes one image of the single icon named Icon1.
                        for (int i = 0; i < Layers.Count; i++)
                        {
                            var wb = Layers[i].WriteableBitmap;
                            using (var ms = new MemoryStream())
                            {
                                var png = new PngBitmapEncoder();
                                png.Frames.Add(BitmapFrame.Create(wb));
                                png.Save(ms);
                                var buffer = ms.GetBuffer();
                                // The second stream is not disposed because a
                                // System.Drawing.Bitmap created from a stream keeps reading from
                                // it for its lifetime.
                                var bmp = new System.Drawing.Bitmap(new MemoryStream(buffer));
                                singleIcon.Add(bmp);
                            }
                        }
                        multiIcon.SelectedIndex = 0;
                        // When the file does not exist yet, saving falls back to Save As with
                        // IsNormalSave set. Only then does an .ico choice become the document's
                        // file name and window title. The unsaved flag is cleared only by a write.
                        if (!FileName.Exists)
                        {
                            IsNormalSave = true;
                            SaveAsIconCommand.Execute(null);
                            // SaveAsIconCommand catches its own exceptions, so this reset runs
                            // after it returns.
                            IsNormalSave = false;
                        }
                        else
                        {
                            // A failure in this write lands in the catch, so the unsaved flag
                            // stays set and no beep plays.
                            multiIcon.Save(FileName.FullName, System.Drawing.IconLib.MultiIconFormat.ICO);
                            Helpers.IsSaveRequire = false;
                            SystemSounds.Beep.Play();
                        }
                    }
                    catch (Exception exe)
                    {
                        // Errors from encoding, the dialog or the write are shown to the user
                        // instead of propagating.
                        MessageBox.Show(exe.Message.ToString());
                    }
                }, () => _layers != null && _layers.Count > 0));
            }
        }

        public DelegateCommand SaveAsIconCommand
        {
            get
            {
                return _saveAsIconCommand ?? (_saveAsIconCommand = new DelegateCommand(() =>
                {
                    try
                    {
                        var multiIcon = new System.Drawing.IconLib.MultiIcon();
                        var singleIcon = multiIcon.Add("Icon1");
                        for (int i = 0; i < Layers.Count; i++)
                        {
                            var wb = Layers[i].WriteableBitmap;
                            using (var ms = new MemoryStream())
                            {
                                var png = new PngBitmapEncoder();
                                png.Frames.Add(BitmapFrame.Create(wb));
                                png.Save(ms);
                                var buffer = ms.GetBuffer();
                                var bmp = new System.Drawing.Bitmap(new MemoryStream(buffer));
                                singleIcon.Add(bmp);
                            }
                        }
                        multiIcon.SelectedIndex = 0;
                        using (System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog())
                        {
                            dlg.Filter = "ICON |*.ico|CPL |*.cpl|DLL |*.dll|EXE |*.exe|ICL |*.icl|OCX |*.ocx|SRC |*.src";
                            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                string fileName = dlg.FileName;
                                string ext = Path.GetExtension(fileName);
                                // The comparison is case-sensitive, so a name ending in .ICO is
                                // written but not adopted as the document file.
                                if (IsNormalSave && ext == ".ico")
                                {
                                    this.FileName = new FileInfo(fileName);
                                    Parent.Title = String.Format("Free Icon Maker - {0}", FileName.Name);
                                }
                                var format = System.Drawing.IconLib.MultiIconFormat.ICO;
                                // Every branch, default included, selects ICO, so e.g. choosing
                                // x.dll writes ICO data to x.dll.
                                if (ext != ".ico")
                                {
                                    switch (ext)
                                    {
                                        case ".cpl": format = System.Drawing.IconLib.MultiIconFormat.ICO; break;
                                        case ".dll": format = System.Drawing.IconLib.MultiIconFormat.ICO; break;
                                        case ".exe": format = System.Drawing.IconLib.MultiIconFormat.ICO; break;
                                        case ".icl": format = System.Drawing.IconLib.MultiIconFormat.ICO; break;
                                        case ".ocx": format = System.Drawing.IconLib.MultiIconFormat.ICO; break;
                                        case ".src": format = System.Drawing.IconLib.MultiIconFormat.ICO; break;
                                        default: format = System.Drawing.IconLib.MultiIconFormat.ICO; break;
                                    }
                                }

                                multiIcon.Save(fileName, format);
                                // A plain Save As writes a copy and leaves the unsaved flag set;
                                // only the Save fallback clears it.
                                if (IsNormalSave) Helpers.IsSaveRequire = false;
                                SystemSounds.Beep.Play();
                            }
                        }

                    }
                    catch (Exception exe)
                    {
                        MessageBox.Show(exe.Message.ToString());
                    }
                }, () => _layers != null && _layers.Count > 0));
            }
        }

        public DelegateCommand UndoCommand
        {
            get
            {
                return _undoCommand ?? (_undoCommand = new DelegateCommand(() =>
                {
                    // Undo and redo have no predicate, so they are always enabled, and with no
                    // selected layer they do nothing.
                    var lvm = SelectedLayer;
                    if (lvm != null)
                    {
                        lvm.History.BackupTrace();
                    }
                }));
            }
        }
        public DelegateCommand RedoCommand
        {
            get
            {
                return _redoCommand ?? (_redoCommand = new DelegateCommand(() =>
                {
                    var lvm = SelectedLayer;
                    if (lvm != null)
                    {
                        lvm.History.RedoTrace();
                    }
                }));
            }
        }
    }
}
