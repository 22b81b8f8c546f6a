using System.Windows.Media;

namespace SvgEditor.ViewModel
{
    /// <summary>
    /// One editable shape of the open drawing.
    /// </summary>
    public class VectorVM : NotifyProperty
    {
        bool _isSelected;
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; OnPropertyChanged("IsSelected"); } }

        public GeometryDrawing Vector { get; set; }
        public SvgItemVM Parent { get; set; }
    }
}
