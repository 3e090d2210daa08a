/*
 * User control for a SerialViewModel; selecting the browser tab executes its
 * SystemBrowserViewModel's BrowserTabItemSelected command with a null argument.
 */
using System.Windows;
using System.Windows.Controls;
using FenroTia.WPF.ViewModel;

namespace FenroTia.WPF.Views
{
    public partial class SerialView : UserControl
    {
        public SerialView()
        {
            InitializeComponent();
        }

        private void BrowserTab_Selected(object sender, RoutedEventArgs e)
        {
            ((SystemBrowserViewModel) ((SerialViewModel) DataContext).SystemBrowserViewModel).BrowserTabItemSelected.Execute(null);
        }
    }
}
