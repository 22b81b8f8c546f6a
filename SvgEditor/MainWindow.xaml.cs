/*
 * Lets the user drag the drawing. A press records where the drag began. Each move adds the mouse's
 * travel since the last event to the current SVG's offsets. Release ends the drag.
 */
using System.Windows;
using System.Windows.Input;

namespace SvgEditor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: dragging the drawing moves it.
    /// </summary>
    public partial class MainWindow : Window
    {
        MainViewModel vm;
        /// <summary>
        /// Null while no drag is under way, otherwise the canvas position of the last press or
        /// move.
        /// </summary>
        Point? dragStart;

        public MainWindow()
        {
            InitializeComponent();
            vm = new MainViewModel();
            this.DataContext = vm;
        }

        private void Drawing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dragStart = e.GetPosition(canvas);
            ((UIElement)sender).CaptureMouse();
        }

        private void Drawing_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragStart == null) return;
            var position = e.GetPosition(canvas);
            vm.CurrentSvg.OffsetX += position.X - dragStart.Value.X;
            vm.CurrentSvg.OffsetY += position.Y - dragStart.Value.Y;
            // Moving the start forward keeps each delta incremental: a press at (10,10), then
            // moves to (13,12) and (14,12), add 3,2 and then 1,0.
            dragStart = position;
        }

        private void Drawing_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dragStart = null;
            ((UIElement)sender).ReleaseMouseCapture();
        }
    }
}
