// Stand-in for the Lovatts.ColorEditor brush editor, which NuGet here does not serve: a plain
// control with a text field that holds the brush's colour and sets Brush to the colour typed.
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lovatts.ColorEditor
{
    public class BrushEditorViewModel : INotifyPropertyChanged
    {
        Brush _brush;
        public Brush Brush
        {
            get { return _brush; }
            set
            {
                _brush = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Brush"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class BrushEditor : UserControl
    {
        public BrushEditorViewModel BrushEditorViewModel { get; private set; }

        public BrushEditor()
        {
            BrushEditorViewModel = new BrushEditorViewModel();
            var text = new TextBox { MinWidth = 150 };
            BrushEditorViewModel.PropertyChanged += (s, e) =>
            {
                var brush = BrushEditorViewModel.Brush as SolidColorBrush;
                if (brush != null && !text.IsKeyboardFocused)
                    text.Text = brush.Color.ToString();
            };
            text.TextChanged += (s, e) =>
            {
                try
                {
                    BrushEditorViewModel.Brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(text.Text));
                }
                catch (FormatException)
                {
                    // Half-typed colours are left until they parse.
                }
            };
            Content = text;
        }
    }
}
