using System.IO;
using System.Windows.Media;

namespace IconMaker
{
    /// <summary>
    /// The window's state: its title, the icon document and the drawing tool, pen colour and
    /// brush size in use.
    /// </summary>
    public class MainViewModel : NotifyProperty
    {
        string _title = "Free Icon Maker";
        IconViewModel _icon = null;
        ToolType _tool = ToolType.Pen;
        Color _penColor = Colors.Black;
        int _brushSize = 1;

        /// <summary>
        /// The document starts on a file that does not exist, so the first Save goes through
        /// Save As.
        /// </summary>
        public MainViewModel()
        {
            _icon = new IconViewModel()
            {
                Parent = this,
                FileName = new FileInfo(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()))
            };
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public IconViewModel Icon
        {
            get { return _icon; }
        }

        public ToolType Tool
        {
            get { return _tool; }
            set
            {
                _tool = value;
                OnPropertyChanged("Tool");
            }
        }

        public Color PenColor
        {
            get { return _penColor; }
            set
            {
                _penColor = value;
                OnPropertyChanged("PenColor");
            }
        }

        /// <summary>
        /// 1 to 5 pixels.
        /// </summary>
        public int BrushSize
        {
            get { return _brushSize; }
            set
            {
                _brushSize = value;
                OnPropertyChanged("BrushSize");
            }
        }
    }
}
