/*
 * Dialog bound to the given view model; the add-TCP event sets DialogResult true and the cancel
 * event sets it false, which closes a window shown by ShowDialog.
 */
using System.Windows;
using FenroTia.WPF.ViewModel;

namespace FenroTia.WPF.Views
{
    public partial class SolysSystemList : Window
    {
        public SolysSystemList(SolysSystemListViewModel viewModel)
        {
            DataContext = viewModel;
            viewModel.OnAddTcpPort += (sender, e) => DialogResult = true;
            viewModel.OnAddSolysCancel += (sender, e) => DialogResult = false;
            InitializeComponent();
        }
    }
}
