/*
 * Main window whose Add button opens the add dialog modally, owned by this window and bound to the
 * AddSolysDialogViewModel of the MainViewModel in DataContext.
 */
using System.Windows;
using FenroTia.WPF.ViewModel;

namespace FenroTia.WPF.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            new AddSolysDialog(((MainViewModel) DataContext).AddSolysDialogViewModel) { Owner = this }.ShowDialog();
        }
    }
}
