/*
 * Code-behind of the application; on exit it calls ViewModelLocator.Cleanup.
 */
using System.Windows;
using FenroTia.WPF.ViewModel;

namespace FenroTia.WPF
{
    public partial class App : Application
    {
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            ViewModelLocator.Cleanup();
        }
    }
}
