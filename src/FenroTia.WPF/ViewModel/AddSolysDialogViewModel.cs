/*
 * Backs a dialog that adds a Solys system connected by serial port or by TCP, offering only ports
 * and hosts not already held by the SolarController of the owning MainViewModel. UpdateSerialList
 * filters the system's serial port names, and UpdateNetworkList filters hosts that
 * ConnectionFactory returns for a service type read from settings. Opening the drop-down runs the
 * network search on a BackgroundWorker, which fills SolysNetworkCollectionTemp; on completion that
 * list is copied into SolysNetworkCollection, and IsBusy blocks overlapping searches. The add and
 * cancel commands raise events with empty EventArgs, so subscribers read the chosen settings from
 * this view model's properties.
 */
using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.ComponentModel;
using FenroTia.HelperClasses;
using FenroTia.HelperClasses.Annotations;
using FenroTia.Infrastructure.Boundary;
using FenroTia.Infrastructure.Factory;
using FenroTia.Model;
using Zeroconf;

namespace FenroTia.WPF.ViewModel
{
    public class AddSolysDialogViewModel : ViewModelBase, IDataErrorInfo
    {
        #region annotations
        /// <summary>
        /// Raised by AddSerialExecute only when a serial port is selected.
        /// </summary>
        [UsedImplicitly]
        public event EventHandler OnAddSerialPort;
        /// <summary>
        /// Raised by AddTcpPortExecute after TcpServerName and TcpServerIpAddress are set from the
        /// entered or selected host.
        /// </summary>
        [UsedImplicitly]
        public event EventHandler OnAddTcpPort;
        [UsedImplicitly]
        public event EventHandler OnAddSolysCancel;
        #endregion

        #region private fields
        // MainViewModel
        private ViewModelBase _viewModel;

        // Solys network List
        private string _newNetworkItem;
        /// <summary>
        /// Discovered host chosen in the network list; AddTcpPortExecute uses its ip only when its
        /// name matches NewNetworkItem exactly.
        /// </summary>
        private SolysSystemListViewModel.Port _solysSelected;

        // serial Port
        private string _serialPortSelected;
        private int _baudrate;
        private Parity _paritySelection;
        private int _dataBits;
        private StopBits _stopBits;

        // tcp port
        private string _tcpServerName;
        private int _tcpPortNumber;

        // busy indicator
        private bool _isBusy;
        private string _pleaseWait;

        // network search error
        private string _error;
        #endregion

        #region ctor
        public AddSolysDialogViewModel(ViewModelBase viewModel)
        {
            // Must be a MainViewModel: UpdateNetworkList and UpdateSerialList cast it to reach
            // SolarController, so any other ViewModelBase makes them throw InvalidCastException.
            _viewModel = viewModel;
            // Every CanExecute returns true, so the bound controls stay enabled and the Execute
            // methods do their own checks (port selected, text not empty, no search running).
            AddSerialPort = new RelayCommand(AddSerialExecute, () => true);

            AddTcpPort = new RelayCommand(AddTcpPortExecute, () => true);

            AddSolysCancel = new RelayCommand(AddSolysCancelExecute, () => true);
            ShowSolysList = new RelayCommand(ShowSolysListExecute, () => true);
            DropDownOpened = new RelayCommand(DropDownOpenedExecute, () => true);

            // Serial port 
            BaudrateCollection = new ObservableCollection<int>
                                {   4800,
                                    9600,
                                    19200,
                                    38400,
                                    57600,
                                    115200
                                };

            ParityCollection = new ObservableCollection<Parity>
                                {   Parity.None,
                                    Parity.Odd,
                                    Parity.Even
                                };

            DataBitsCollection = new ObservableCollection<int>
                                {   7,
                                    8
                                };

            StopBitsCollection = new ObservableCollection<StopBits>
                                {   StopBits.One,
                                    StopBits.Two
                                };
            // tcp port
            SolysNetworkCollection = new ObservableCollection<SolysSystemListViewModel.Port>();
            // Staging list written by the background search; the bound SolysNetworkCollection is
            // changed only in RunWorkerCompleted.
            SolysNetworkCollectionTemp = new ObservableCollection<SolysSystemListViewModel.Port>();

            // Defaults for a new serial connection: 19200 baud, no parity, 8 data bits, one stop
            // bit, each one of the offered choices.
            Baudrate = 19200;
            ParitySelection = Parity.None;
            DataBits = 8;
            StopBits = StopBits.One;
            // Starts as the ServerName constant; AddTcpPortExecute overwrites it whenever it
            // raises OnAddTcpPort.
            TcpServerName = ServerName;
            TcpServerIpAddress = "";
            TcpPortNumber = 15001;

            // BusyIndicator -- About startup 
            IsBusy = false;
            PleaseWait = "Hidden";
        }
        #endregion

        #region property
        public const string ServerName = @"<Servername>";
        #endregion

        #region publics
        public ICommand OnAddSerialPortCommand { get; set; }
        public ObservableCollection<string> SerialPortNameCollection { get; set; }
        public ObservableCollection<int> BaudrateCollection { get; set; }
        public ObservableCollection<Parity> ParityCollection { get; set; }
        public ObservableCollection<int>  DataBitsCollection { get; set; }
        public ObservableCollection<StopBits> StopBitsCollection { get; set; }
        public string TcpServerIpAddress { get; set; }
        public ObservableCollection<SolysSystemListViewModel.Port> SolysNetworkCollection { get; set; }
        public ObservableCollection<SolysSystemListViewModel.Port> SolysNetworkCollectionTemp { get; set; }

        /// <summary>
        /// AddTcpPortExecute reads this as the name to add; its setter raises no PropertyChanged.
        /// </summary>
        public string NewNetworkItem
        {
            get { return _newNetworkItem; }
            set
            {
                _newNetworkItem = value;
            }
        }

        public SolysSystemListViewModel.Port SolysSelected
        {
            get { return _solysSelected; }
            set
            {
                _solysSelected = value;
            }
        }

        /// <summary>
        /// When called from DropDownOpenedExecute this runs on the worker thread, which is why it
        /// writes only to SolysNetworkCollectionTemp and not to the bound collection.
        /// </summary>
        public void UpdateNetworkList()
        {
            // Deferred LINQ query, evaluated again for each host checked in the loop below.
            var solarTcpSystems =
                ((MainViewModel) _viewModel).SolarController.SolarSystems.OfType<SolarTcp>();

            var protocol = GeneralHelpers.ReadSetting("ZeroconfResolver.Protocol", "_solysstatus._tcp.local");
            var hosts = ConnectionFactory.GetNetworkCollection(protocol); 

            // When no host collection comes back, the temp list keeps its previous entries;
            // otherwise it is rebuilt from scratch.
            if (hosts != null)
            {
                SolysNetworkCollectionTemp.Clear();
                foreach (var host in hosts)
                {
                    // Skips hosts whose Id equals the ServerName of an existing TCP system; e.g.
                    // configured server A with discovered A and B leaves only B. The cast throws
                    // if a SolarTcp holds a SolarGD that is not a TcpClientConnection.
                    if (!solarTcpSystems.Any(s => ((TcpClientConnection)s.SolarGD).ServerName == host.Id))
                    {
                        SolysNetworkCollectionTemp.Add( new SolysSystemListViewModel.Port { ip = host.IPAddress, name = host.Id });
                    }
                }
            }
        }

        /// <summary>
        /// Replaces SerialPortNameCollection with a new instance on each call, listing system ports
        /// not already used by a SolarSerial; e.g. ports COM1 and COM3 with COM1 configured yield
        /// only COM3.
        /// </summary>
        public void UpdateSerialList()
        {
            SerialPortNameCollection = new ObservableCollection<string>();
            // gets all serial port connection
            var serialPortGdSystems =
               ((MainViewModel)_viewModel).SolarController.SolarSystems.OfType<SolarSerial>();

            var serialPortNames = SerialPort.GetPortNames();
            for (var s = 0; s < serialPortNames.Length; s++)
            {
                var serialPortName = serialPortNames[s];
                // Match is case-sensitive string equality on PortName; the cast throws if a
                // SolarSerial's SolarGD is not a SerialConnection.
                if (!( serialPortGdSystems.Any(x => ((SerialConnection)x.SolarGD).PortName == serialPortName)))
                {
                    SerialPortNameCollection.Add(serialPortName);
                }
            }
        }
      
        #endregion

        #region indexer implementation
        /// <summary>
        /// Returns an empty string for every column name, so no single property is reported as
        /// invalid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                return String.Empty;
            }
        }
        #endregion
        #region private
        // Serial port
        public string SerialPortSelected
        {
            get { return _serialPortSelected; } 
            set
            {
                _serialPortSelected = value;
                RaisePropertyChanged("SerialPortSelected");
            }
        }

        public int Baudrate
        {
            get { return _baudrate; }
            set
            {
                _baudrate = value;
                RaisePropertyChanged("Baudrate");
            }
        }

        public Parity ParitySelection
        {
            get { return _paritySelection; }
            set
            {
                _paritySelection = value;
                RaisePropertyChanged("ParitySelection");
            }
        }

        public int DataBits
        {
            get { return _dataBits; }
            set
            {
                _dataBits = value;
                RaisePropertyChanged("DataBits");
            }
        }

        public StopBits StopBits
        {
            get { return _stopBits; }
            set
            {
                _stopBits = value;
                RaisePropertyChanged("StopBits");
            }
        }

        // TCP port
        public string TcpServerName
        {
            get { return _tcpServerName; }
            set
            {
                _tcpServerName = value;
                RaisePropertyChanged("TcpServerName");
            }
        }

        public int TcpPortNumber
        {
            get { return _tcpPortNumber; }
            set
            {
                _tcpPortNumber = value;
                RaisePropertyChanged("TcpPortNumber");
            }
        }
      
        public ICommand AddSerialPort { get; set; }
        /// <summary>
        /// Does nothing when no handler is attached or no port is selected.
        /// </summary>
        public void AddSerialExecute()
        {
            // Copied to a local so an unsubscribe between the null check and the call cannot leave
            // a null delegate to invoke.
            var handler = OnAddSerialPort;
            if (handler != null && SerialPortSelected != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public ICommand AddTcpPort { get; set; }

        public void AddTcpPortExecute()
        {
            var handler = OnAddTcpPort;
            if (handler != null)
            {
                // Null or empty text adds nothing.
                if (string.IsNullOrEmpty(NewNetworkItem))
                    return;

                // Ordinal, case-sensitive comparison: selecting discovered host X and leaving the
                // text as X sends X's IP; changing the text to Y, or typing any name that differs
                // from the selection, sends name Y with an empty IP.
                if (SolysSelected != null && String.CompareOrdinal(NewNetworkItem, SolysSelected.name) == 0)
                {
                    TcpServerIpAddress = SolysSelected.ip;
                    TcpServerName = SolysSelected.name;
                }
                else
                {
                    TcpServerIpAddress = String.Empty;
                    TcpServerName = NewNetworkItem;
                }
                handler(this, EventArgs.Empty);
            }
        }

        public ICommand AddSolysCancel { get; set; }

        /// <summary>
        /// Only raises OnAddSolysCancel; no dialog state is reset here.
        /// </summary>
        void AddSolysCancelExecute()
        {
            var handler = OnAddSolysCancel;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        // busy indicator
        public bool IsBusy
        {
            // True from the start of a search until RunWorkerCompleted, and also set by
            // ShowSolysListExecute.
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        public string PleaseWait
        {
            get { return _pleaseWait; }
            set
            {
                _pleaseWait = value;
                RaisePropertyChanged("PleaseWait");
            }
            
        }

        public ICommand ShowSolysList { get; set; }
        /// <summary>
        /// Only sets IsBusy; while it stays true, DropDownOpenedExecute will not start a search.
        /// </summary>
        void ShowSolysListExecute()
        {
            IsBusy = true;
        }

        public ICommand DropDownOpened { get; set; }
        /// <summary>
        /// A search starts only while the bound list is empty and none is running, so once hosts
        /// are found later openings reuse them, while an empty result makes the next opening search
        /// again.
        /// </summary>
        void DropDownOpenedExecute()
        {
            var worker = new BackgroundWorker();

            if (SolysNetworkCollection.Count == 0 && !IsBusy)
            {
                worker.DoWork += (o, ea) =>
                                    {
                                        UpdateNetworkList();
                                    };
                // RunWorkerCompleted is raised through the synchronization context captured by
                // RunWorkerAsync, which lets it update the bound collection and busy flag.
                worker.RunWorkerCompleted += (o, ea) =>
                                                {
                                                    IsBusy = false;
                                                    // Keeps the innermost exception's message from the
                                                    // search, or clears an earlier error on success; the
                                                    // copy below still runs after a failure, showing
                                                    // whatever the temp list holds.
                                                    Error = (ea.Error != null) ? ea.Error.GetBaseException().Message : null;
                                                    try
                                                    {
                                                        SolysNetworkCollection.Clear();
                                                        foreach (var port in SolysNetworkCollectionTemp)
                                                        {
                                                            // Each staged entry is copied into a new Port rather
                                                            // than reusing the staged object.
                                                            SolysNetworkCollection.Add(new SolysSystemListViewModel.Port
                                                                                           {
                                                                                               ip = port.ip,
                                                                                               name = port.name
                                                                                           });
                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Console.WriteLine();
                                                        // A failure while copying replaces any search error
                                                        // with this exception's message.
                                                        Error = e.Message;
                                                    }
                                                    
                                                };
                // Set before starting the worker so an opening during the search fails the IsBusy
                // check above.
                IsBusy = true;
                worker.RunWorkerAsync();
            }
        }
        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// Message of the last failed network search or copy, null after a successful search; also
        /// serves as IDataErrorInfo's object-level error.
        /// </summary>
        public string Error
        {
            get { return _error; }
            set
            {
                _error = value;
                RaisePropertyChanged("Error");
            }
        }

        #endregion
    }
}
