/*
 * A modal window that hosts a color-editor brush editor for one vector's fill or stroke brush and
 * writes each brush change straight back to that vector's drawing. The constructor stores the
 * target and creates the inner editor. On Loaded the brush is handed to the inner editor's view
 * model, its change event is subscribed, and the editor is added to the grid. A converter in the
 * same file maps a 0 to 1 fraction to a whole percent and back.
 */
using Lovatts.ColorEditor;
using SvgEditor.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace SvgEditor
{
    /// <summary>
    /// Interaction logic for BrushEditor.xaml
    /// </summary>
    public partial class BrushEditor : Window
    {
        Brush _brush;
        VectorVM _vectorvm;
        BrushType _type;
        Lovatts.ColorEditor.BrushEditor _brushEditor;

        public BrushEditor(VectorVM vectorvm,Brush brush, BrushType type)
        {
            _vectorvm = vectorvm;
            _brush = brush;
            _type = type;
            _brushEditor = new Lovatts.ColorEditor.BrushEditor();
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(BrushEditor_Loaded);
        }

        void BrushEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the brush before subscribing means this first assignment is never written
            // back to the vector.
            _brushEditor.BrushEditorViewModel.Brush = _brush;
            _brushEditor.BrushEditorViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(BrushEditorViewModel_PropertyChanged);
            EditorGrid.Children.Add(_brushEditor);
        }

        void BrushEditorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Brush")
            {
                // Fill replaces the vector's own brush; any other type replaces the brush of its
                // pen.
                if (_type == BrushType.Fill)
                    _vectorvm.Vector.Brush = _brushEditor.BrushEditorViewModel.Brush;
                else
                    _vectorvm.Vector.Pen.Brush = _brushEditor.BrushEditorViewModel.Brush;
            }
        }

        /// <summary>
        /// Changes are already applied to the vector, so closing keeps them.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }

    public class ScaleToPercentConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Scale to whole percent, truncated toward zero, e.g. 0.756 becomes 75.0. Going through
        /// decimal keeps 0.57 at 57.0. The value must be a boxed double or the cast throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (double)(int)((decimal)(double)value * 100);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Turns a percent back into a fraction, e.g. 75 becomes 0.75; the value must be a
            // boxed double.
            return ((double)value) / 100;
        }

        #endregion IValueConverter Members
    }
}
