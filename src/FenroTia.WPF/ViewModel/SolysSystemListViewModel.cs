/*
 * Lists solar systems found on the network that are not already connected, so the user can pick
 * one to add. UpdateNetworkList asks the connection factory for hosts that advertise the
 * configured service type. It skips hosts whose name matches the server name of a connected TCP
 * system and appends the rest as Port entries. Running AddTcpPort with an entry selected raises
 * OnAddTcpPort, AddSolysCancel raises OnAddSolysCancel, and discovery failures are reported
 * through Error.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using FenroTia.HelperClasses;
using FenroTia.Infrastructure.Factory;
using FenroTia.Model;
using FenroTia.WPF.ViewModel;

namespace FenroTia.WPF.ViewModel
{
    public class SolysSystemListViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Must be the MainViewModel, because UpdateNetworkList casts it to reach the connected
        /// systems.
        /// </summary>
        private ViewModelBase viewModel;

        public class Port
        {
            public string ip { get; set; }
            public string name { get; set; }

            public Port()
            {
            }
        }

        public ObservableCollection<Port> SolysNetworkCollection { get; set; }

        public event EventHandler OnAddTcpPort;

        public SolysSystemListViewModel(ViewModelBase viewModel)
        {
            this.viewModel = viewModel;
            SolysNetworkCollection = new ObservableCollection<Port>();
            AddTcpPort = new RelayCommand(AddTcpPortExecute, () => true);
            AddSolysCancel = new RelayCommand(AddSolysCancelExecute, () => true);
        }

        public void UpdateNetworkList()
        {
            try
            {
                var connectedSolysUnits = ((MainViewModel) viewModel).SolarController.SolarSystems.OfType<SolarTcp>();
                // The service type to browse for comes from settings, with a built-in default when
                // the setting is absent.
                string zeroConfAddress = GeneralHelpers.ReadSetting("ZeroconfResolver.Protocol", "_solysstatus._tcp.local");
                var availableSolysUnits = ConnectionFactory.GetNetworkCollection(zeroConfAddress);
                if (availableSolysUnits != null)
                {
                    foreach (var host in availableSolysUnits)
                    {
                        // A discovered host is skipped when its Id equals the ServerName of a
                        // connected TCP system's connection. Entries are appended to the
                        // collection as it stands.
                        if (connectedSolysUnits.Any(s => ((Infrastructure.Boundary.TcpClientConnection) s.SolarGD).ServerName == host.Id))
                            continue;
                        SolysNetworkCollection.Add(new Port() { ip = host.IPAddress, name = host.Id });
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // The innermost exception's message is published through Error so a bound view can
                // show it.
                Error = e.GetBaseException().Message;
            }
        }

        private Port _SolysSelected;

        public Port SolysSelected
        {
            get { return _SolysSelected; }
            set { _SolysSelected = value; }
        }

        public ICommand AddTcpPort { get; set; }

        public void AddTcpPortExecute()
        {
            // The event is raised only when a listener is attached and the selected entry has a
            // non-empty IP address.
            if ((OnAddTcpPort != null) && (SolysSelected != null) && (!string.IsNullOrEmpty(SolysSelected.ip)))
            {
                OnAddTcpPort(this, EventArgs.Empty);
            }
        }

        public event EventHandler OnAddSolysCancel;
        public ICommand AddSolysCancel { get; set; }

        void AddSolysCancelExecute()
        {
            if (OnAddSolysCancel != null)
            {
                OnAddSolysCancel(this, EventArgs.Empty);
            }
        }

        private string _error;

        public string Error
        {
            get { return _error; }
            set
            {
                _error = value;
                RaisePropertyChanged("Error");
            }
        }

        /// <summary>
        /// No per-column validation is done: every column reports no error, and only Error carries
        /// a message.
        /// </summary>
        public string this[string columnName]
        {
            get { return null; }
        }
    }
}
