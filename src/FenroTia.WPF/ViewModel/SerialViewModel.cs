/*
 * Presents one selected solar system to the view. It listens to that system's PropertyChanged
 * events, stores the latest full or simple message, and exposes the message's status code, LED
 * status, instrument status and motor status as display strings built by conversion helpers.
 * Assigning SolarSystem moves the event subscription, sets command-panel visibility and syncs the
 * start/stop label. Each incoming message raises change notifications so bindings re-read the
 * computed properties. Command responses go to the child CommandsViewModel, error texts go to
 * CommunicationInformation, and StartStop starts or stops reading on the system's SolarGD.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using FenroTia.Model;

namespace FenroTia.WPF.ViewModel
{
    public class SerialViewModel : ViewModelBase
    {
        /// <summary>
        /// Converter that turns the current message's raw instrument status into a status text and
        /// a list of flag texts.
        /// </summary>
        private InstrumentStatus _InstrumentStatusConversion;
        /// <summary>
        /// Converter shared by the zenith and azimuth properties; it maps a motor status value to a
        /// status text and to flag texts.
        /// </summary>
        private MotorStatus _MotorStatusConversion;
        /// <summary>
        /// Converter for the message's status code, used for both the plain status text and the LED
        /// status text.
        /// </summary>
        private readonly StatusCode _StatusCodeConversion;

        public SerialViewModel()
        {
            StartStop = new RelayCommand(StartStopExecute, () => true);
            ShowHostName = new RelayCommand(ShowHostNameExecute, () => true);
            BrowserTabItemSelected = new RelayCommand(BrowserTabItemExecuted, () => true);

            // Both message placeholders are set so the message-based properties have a value
            // before any system is assigned. Because the simple message is assigned second,
            // Message starts out holding the SimpleSolarMessage.
            SolarMessage = new SolarMessage("");
            SimpleSolarMessage = new SimpleSolarMessage("");

            _InstrumentStatusConversion = new InstrumentStatus();
            _MotorStatusConversion = new MotorStatus();
            _StatusCodeConversion = new StatusCode();

            btnStartStopContent = "Start";

            // The SolarSystem setter and the command handler cast CommandViewModel to
            // CommandsViewModel, so it must stay that type.
            CommandViewModel = new CommandsViewModel();
            CommandsVisible = "Visible";
            ConfigurationViewModel = new ConfigurationViewModel();
            SystemBrowserViewModel = new SystemBrowserViewModel();
            BrowserVisibility = "Hidden";
        }

        public ICommand BrowserTabItemSelected { get; set; }
        public void BrowserTabItemExecuted()
        {
        }

        private ViewModelBase _CommandViewModel;
        public ViewModelBase CommandViewModel
        {
            get { return _CommandViewModel; }
            set
            {
                _CommandViewModel = value;
                RaisePropertyChanged("CommandViewModel");
            }
        }

        private ViewModelBase _ConfigurationViewModel;
        public ViewModelBase ConfigurationViewModel
        {
            get { return _ConfigurationViewModel; }
            set
            {
                _ConfigurationViewModel = value;
                RaisePropertyChanged("ConfigurationViewModel");
            }
        }

        private ViewModelBase _systemBrowserViewModel;
        public ViewModelBase SystemBrowserViewModel
        {
            get { return _systemBrowserViewModel; }
            set
            {
                _systemBrowserViewModel = value;
                RaisePropertyChanged("SystemBrowserViewModel");
            }
        }

        private string _CommandsVisible;
        public string CommandsVisible
        {
            get { return _CommandsVisible; }
            set
            {
                _CommandsVisible = value;
                RaisePropertyChanged("CommandsVisible");
            }
        }

        private string _BrowserVisibility;
        public string BrowserVisibility
        {
            get { return _BrowserVisibility; }
            set
            {
                _BrowserVisibility = value;
                RaisePropertyChanged("BrowserVisibility");
            }
        }

        private string _StatusCode;
        /// <summary>
        /// Computed on every read from the current message, and the setter does not change what the
        /// getter returns. Updates therefore reach the view only through the notifications raised
        /// by the message setters.
        /// </summary>
        public string StatusCode
        {
            get { return _StatusCodeConversion.getStatusCode(_Message.StatusCode); }
            set { _StatusCode = value; }
        }

        private string _LedStatusCode;
        public string LedStatusCode
        {
            get { return _StatusCodeConversion.getLedStatusCode(Message.StatusCode); }
            set { _LedStatusCode = value; }
        }

        private string _InstrumentStatus;
        public string InstrumentStatus
        {
            get { return _InstrumentStatusConversion.getInstrumentStatus(_Message.InstrumentStatus); }
            set { _InstrumentStatus = value; }
        }

        private string _InstrumentFlags;
        /// <summary>
        /// Flags are joined with newlines, so each flag shows on its own line. An empty flag list
        /// gives an empty string.
        /// </summary>
        public string InstrumentFlags
        {
            get
            {
                return string.Join("\n",
                    _InstrumentStatusConversion.getInstrumentFlags(Message.InstrumentStatus).ToArray());
            }
            set { _InstrumentFlags = value; }
        }

        private string _ZenithMotorStatus;
        public string ZenithMotorStatus
        {
            get { return _MotorStatusConversion.getMotorStatus(Message.ZenithMotorStatus); }
            set { _ZenithMotorStatus = value; }
        }

        private string _ZenithMotorFlags;
        public string ZenithMotorFlags
        {
            get { return string.Join("\n", _MotorStatusConversion.getMotorFlags(Message.ZenithMotorStatus).ToArray()); }
            set { _ZenithMotorFlags = value; }
        }

        private string _AzimuthMotorStatus;
        public string AzimuthMotorStatus
        {
            get { return _MotorStatusConversion.getMotorStatus(Message.AzimuthMotorStatus); }
            set { _AzimuthMotorStatus = value; }
        }

        private string _AzimuthMotorFlags;
        public string AzimuthMotorFlags
        {
            get { return string.Join("\n", _MotorStatusConversion.getMotorFlags(Message.AzimuthMotorStatus).ToArray()); }
            set { _AzimuthMotorFlags = value; }
        }

        private string _CommunicationInformation;
        public string CommunicationInformation
        {
            get { return _CommunicationInformation; }
            set
            {
                _CommunicationInformation = value;
                RaisePropertyChanged("CommunicationInformation");
            }
        }

        private ISolarSystem _SolarSystem { get; set; }

        /// <summary>
        /// The handler is detached from the previous system first, so messages from a system that
        /// is no longer selected stop updating this view model.
        /// </summary>
        public ISolarSystem SolarSystem
        {
            get { return _SolarSystem; }
            set
            {
                if (_SolarSystem != null)
                {
                    _SolarSystem.PropertyChanged -= Event_PropertyChanged;
                }
                _SolarSystem = value;
                // Only a SolarSerial system shows the command panel, both here and in the child
                // CommandsViewModel; any other implementation collapses it.
                if (_SolarSystem is SolarSerial)
                {
                    ((CommandsViewModel) CommandViewModel).CommandsVisible = "Visible";
                    CommandsVisible = "Visible";
                }
                else
                {
                    ((CommandsViewModel) CommandViewModel).CommandsVisible = "Collapsed";
                    CommandsVisible = "Collapsed";
                }
                RaisePropertyChanged("SolarSystem");
                // The label is refreshed after subscribing so it matches whether the newly
                // assigned system is already reading.
                _SolarSystem.PropertyChanged += Event_PropertyChanged;
                RefreshButtonContent();
            }
        }

        public IMessage Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        private IMessage _Message;

        public SolarMessage SolarMessage
        {
            // When no system is assigned, reads return a new empty message instead of the stored
            // one, so bindings still get a non-null object.
            get { return (SolarSystem != null) ? _SolarMessage : new SolarMessage(""); }
            set
            {
                _SolarMessage = value;
                RaisePropertyChanged("SolarMessage");
                // Message is the shared source for every computed status property, so it is
                // updated here and each dependent property is announced.
                Message = value;
                RaisePropertyChanged("Message");
                RaisePropertyChanged("AzimuthMotorFlags");
                RaisePropertyChanged("StatusCode");
                RaisePropertyChanged("LedStatusCode");
                RaisePropertyChanged("InstrumentStatus");
                RaisePropertyChanged("InstrumentFlags");
                RaisePropertyChanged("ZenithMotorStatus");
                RaisePropertyChanged("ZenithMotorFlags");
                RaisePropertyChanged("AzimuthMotorStatus");
                RaisePropertyChanged("AzimuthMotorFlags");
            }
        }

        private SolarMessage _SolarMessage;

        public SimpleSolarMessage SimpleSolarMessage
        {
            get { return (SolarSystem != null) ? _SimpleSolarMessage : new SimpleSolarMessage(""); }
            set
            {
                // Follows the same path as SolarMessage, but here the simple message replaces
                // Message, so the computed status properties now reflect it.
                Message = value;
                _SimpleSolarMessage = value;
                RaisePropertyChanged("Message");
                RaisePropertyChanged("AzimuthMotorFlags");
                RaisePropertyChanged("StatusCode");
                RaisePropertyChanged("LedStatusCode");
                RaisePropertyChanged("InstrumentStatus");
                RaisePropertyChanged("InstrumentFlags");
                RaisePropertyChanged("ZenithMotorStatus");
                RaisePropertyChanged("ZenithMotorFlags");
                RaisePropertyChanged("AzimuthMotorStatus");
                RaisePropertyChanged("AzimuthMotorFlags");
            }
        }

        private SimpleSolarMessage _SimpleSolarMessage;

        public SolarCommand SolarCommand
        {
            get { return _SolarCommand; }
            set
            {
                _SolarCommand = value;
            }
        }

        private SolarCommand _SolarCommand;

        private string _SolarCommandString;

        /// <summary>
        /// Built on every read from the current command's response lines. string.Join with the
        /// empty result as separator concatenates them, so the responses "OK" and "done" give
        /// "OKdone". With no command or no responses it returns an empty string.
        /// </summary>
        public string SolarCommandString
        {
            get
            {
                var result = "";
                if ((_SolarCommand != null) && (_SolarCommand.Response.Any()))
                {
                    result = string.Join(result, _SolarCommand.Response.ToArray());
                }
                return result;
            }
            set { _SolarCommandString = value; }
        }

        private string _btnStartStopContent;

        public string btnStartStopContent
        {
            get { return _btnStartStopContent; }
            set
            {
                _btnStartStopContent = value;
                RaisePropertyChanged("btnStartStopContent");
            }
        }

        public ICommand ShowHostName { get; set; }

        /// <summary>
        /// Casts the system to SolarSerial, so it works only while a serial system is selected.
        /// That is also the only case where the command panel is visible.
        /// </summary>
        public void ShowHostNameExecute()
        {
            ((SolarSerial) SolarSystem).SendCommand(".show hostname;");
        }

        /// <summary>
        /// Reads ContinueReading from the system's SolarGD, so the label offers Stop while reading
        /// and Start otherwise.
        /// </summary>
        private void RefreshButtonContent()
        {
            if (SolarSystem.SolarGD.ContinueReading)
            {
                btnStartStopContent = "Stop";
            }
            else
            {
                btnStartStopContent = "Start";
            }
        }

        public ICommand StartStop { get; set; }

        /// <summary>
        /// Toggles reading on the current system's SolarGD. When starting, the label changes to
        /// Stop only if StartReadingData reports success, so a failed start leaves Start showing.
        /// </summary>
        public void StartStopExecute()
        {
            if (SolarSystem.SolarGD.ContinueReading)
            {
                SolarSystem.SolarGD.StopReadingData();
                btnStartStopContent = "Start";
            }
            else
            {
                if (SolarSystem.SolarGD.StartReadingData(false))
                {
                    btnStartStopContent = "Stop";
                }
            }
        }

        /// <summary>
        /// Dispatches on the name of the sender's changed property, and each branch reads the new
        /// value back from the sender.
        /// </summary>
        private void Event_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SolarMessage")
            {
                // A new message clears any earlier communication error text.
                SolarMessage = ((ISolarSystem) sender).SolarMessage;
                CommunicationInformation = "";
            }
            if (e.PropertyName == "SimpleSolarMessage")
            {
                SimpleSolarMessage = ((ISolarSystem) sender).SimpleSolarMessage;
                CommunicationInformation = "";
            }
            // The text is the sender's Error message, or empty when there is none. The label is
            // refreshed so it follows any change in reading state.
            if (e.PropertyName == "SolarErrorMessage")
            {
                CommunicationInformation = (((ISolarSystem) sender).Error != null)
                    ? ((ISolarSystem) sender).Error.Message
                    : "";
                RefreshButtonContent();
            }
            // Completion changes the reading state, so only the label is refreshed.
            if (e.PropertyName == "SolarCompleted")
            {
                RefreshButtonContent();
            }
            if (e.PropertyName == "SolarCommand")
            {
                // The command is stored and then handed to the command panel so the panel can show
                // the response.
                SolarCommand = ((ISolarSystem) sender).SolarCommand;
                ((CommandsViewModel) CommandViewModel).Response(SolarCommand);
            }
        }
    }
}
