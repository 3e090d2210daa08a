/*
 * Hosts the dialog for adding a solar system. The constructor resets the AddSolysDialogViewModel
 * it is given, hooks its add-serial, add-TCP and cancel events so they close the window, and fills
 * the serial list before the XAML is built. The network button runs discovery on a
 * BackgroundWorker while a busy indicator shows. It then opens the SolysSystemList dialog and, if
 * the user confirms, copies the choice into this dialog's view model and runs its AddTcpPort
 * command.
 */
using System.ComponentModel;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using FenroTia.WPF.ViewModel;
using FenroTia.Infrastructure.Factory;

namespace FenroTia.WPF.Views
{
    /// <summary>
    /// Interaction logic for AddSolysDialog.xaml
    /// </summary>
    public partial class AddSolysDialog : Window
    {
        /// <summary>
        /// Created on the worker thread and read in the completion handler, which runs after the
        /// work has finished.
        /// </summary>
        private SolysSystemListViewModel _viewModel;
        private Window _dialogBox;

        public AddSolysDialog(AddSolysDialogViewModel context)
        {
            DataContext = context;
            // Adding either kind of port, or cancelling, closes the dialog through the same
            // handler.
            context.OnAddSerialPort += OnAddSolys;
            context.OnAddTcpPort += OnAddSolys;
            context.TcpServerName = AddSolysDialogViewModel.ServerName;
            // Clearing the collections, input and error lets a reused view model start empty each
            // time the dialog opens.
            context.SolysNetworkCollection.Clear();
            context.SolysNetworkCollectionTemp.Clear();
            context.NewNetworkItem = string.Empty;
            context.Error = null;
            context.OnAddSolysCancel += OnAddSolys;
            context.UpdateSerialList();
            InitializeComponent();
        }

        private void NetworkList_DropDownOpened(object sender, System.EventArgs e)
        {
            ((AddSolysDialogViewModel) DataContext).DropDownOpened.Execute(null);
        }

        public void OnAddSolys(object sender, System.EventArgs args)
        {
            Close();
        }

        private void SolysList_Click(object sender, RoutedEventArgs e)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += delegate
            {
                var mainViewModel = ServiceLocator.Current.GetInstance<MainViewModel>();
                _viewModel = new SolysSystemListViewModel(mainViewModel);
                _viewModel.UpdateNetworkList();
            };
            // RunWorkerCompleted runs on the thread that started the worker, here the UI thread,
            // so it can open windows and touch controls.
            worker.RunWorkerCompleted += delegate
            {
                BusyBar.IsBusy = false;
                _dialogBox = new SolysSystemList(_viewModel);
                var dialogResult = _dialogBox.ShowDialog();
                // ShowDialog returns a nullable bool, and only an explicit true counts as
                // confirmation.
                if (dialogResult.HasValue && dialogResult == true)
                {
                    ((AddSolysDialogViewModel) DataContext).NewNetworkItem = _viewModel.SolysSelected.name;
                    ((AddSolysDialogViewModel) DataContext).SolysSelected = _viewModel.SolysSelected;
                    ((AddSolysDialogViewModel) DataContext).AddTcpPort.Execute(null);
                }
            };
            // The busy indicator is raised before the work starts and cleared in the completion
            // handler.
            BusyBar.IsBusy = true;
            worker.RunWorkerAsync();
        }

    }
}
