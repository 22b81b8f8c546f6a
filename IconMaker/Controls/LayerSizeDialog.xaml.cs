/*
 * Modal dialog that collects a new layer's size into its own view model; callers read that model
 * from DataContext after ShowDialog returns.
 */
using System.Windows;

namespace IconMaker.Controls
{
    /// <summary>
    /// Interaction logic for LayerSizeDialog.xaml
    /// </summary>
    public partial class LayerSizeDialog : Window
    {
        LayerSizeViewModel lvm;
        public LayerSizeDialog()
        {
            InitializeComponent();
            lvm = new LayerSizeViewModel();
            this.DataContext = lvm;
        }

        private void _btncncl_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void _btnok_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only closes the window, so this is the one path that sets IsAccepted.
            lvm.IsAccepted = true;
            Close();
        }
    }
}
