using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace IconMaker
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: drawing on the selected layer with the mouse.
    /// </summary>
    public partial class MainWindow : Window
    {
        MainViewModel vm;
        List<SinglePixelStore> stroke = new List<SinglePixelStore>();

        public MainWindow()
        {
            InitializeComponent();
            vm = new MainViewModel();
            this.DataContext = vm;
        }

        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Helpers.IsDown = true;
            canvas.CaptureMouse();
            Draw(e.GetPosition(canvas));
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!Helpers.IsDown) return;
            Helpers.IsDragging = true;
            Draw(e.GetPosition(canvas));
        }

        /// <summary>
        /// The whole stroke becomes one history entry, so one Undo reverts it.
        /// </summary>
        private void Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Helpers.IsDown = false;
            Helpers.IsDragging = false;
            canvas.ReleaseMouseCapture();
            var layer = vm.Icon.SelectedLayer;
            if (stroke.Count == 1)
                layer.History.AddTrace(stroke[0]);
            else if (stroke.Count > 1)
                layer.History.AddTrace(new MultiplePixelStore() { Items = stroke });
            stroke = new List<SinglePixelStore>();
        }

        /// <summary>
        /// The layer shown is the selected one, so there is one while the mouse is on it. Maps the
        /// mouse position to a pixel of the selected layer, then picks its colour or paints
        /// the brush's pixels, keeping each colour it overwrites.
        /// </summary>
        void Draw(Point position)
        {
            var layer = vm.Icon.SelectedLayer;
            var point = new Point(Math.Floor(position.X * layer.Size.Width / canvas.ActualWidth), Math.Floor(position.Y * layer.Size.Height / canvas.ActualHeight));
            if (!point.IsValidPoint(layer.Size)) return;
            var bitmap = layer.WriteableBitmap;
            if (vm.Tool == ToolType.Picker)
            {
                vm.PenColor = bitmap.GetPixel((int)point.X, (int)point.Y);
                return;
            }
            var color = vm.Tool == ToolType.Pen ? vm.PenColor : Colors.Transparent;
            var points = vm.BrushSize == 1 ? new List<Point> { point } : point.PixelPoints(layer.Size, vm.BrushSize);
            foreach (var p in points)
            {
                var old = bitmap.GetPixel((int)p.X, (int)p.Y);
                if (old == color) continue;
                stroke.Add(new SinglePixelStore(old, p));
                bitmap.SetPixel((int)p.X, (int)p.Y, color);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Helpers.IsSaveRequire && MessageBox.Show("Save the icon before closing?", Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                vm.Icon.SaveIconCommand.Execute(null);
        }
    }
}
