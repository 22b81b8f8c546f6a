using System.Windows.Media.Imaging;

namespace IconMaker
{
    /// <summary>
    /// One image of the icon, with its own undo history over its bitmap.
    /// </summary>
    public class LayerViewModel : NotifyProperty
    {
        bool _isSelected = false;
        HistoryModel _history = null;

        public IconViewModel Parent { get; set; }
        public Size Size { get; set; }
        public WriteableBitmap WriteableBitmap { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Made when first needed, since WriteableBitmap is set after construction.
        /// </summary>
        public HistoryModel History
        {
            get { return _history ?? (_history = new HistoryModel(WriteableBitmap)); }
        }
    }
}
