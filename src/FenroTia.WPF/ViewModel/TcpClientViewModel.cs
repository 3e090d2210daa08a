/*
 * Shows the latest message from one TCP solar system and lets the user start or stop its data
 * reading. Assigning SolarTcp subscribes to its PropertyChanged events. Each "SolarMessage" change
 * copies the system's current message into SolarMessage for binding. StartStop toggles reading on
 * the system's SolarGD and swaps the button label.
 */
using System.ComponentModel;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using FenroTia.Model;

namespace FenroTia.WPF.ViewModel
{
    public class TcpClientViewModel : ViewModelBase
    {
        private SolarTcp _SolarTcp { get; set; }

        public SolarTcp SolarTcp
        {
            get { return _SolarTcp; }
            set
            {
                _SolarTcp = value;
                RaisePropertyChanged("SolarTcp");
                // Subscription happens after the value is stored and announced. The handler reads
                // from SolarTcp itself, not from the sender.
                _SolarTcp.PropertyChanged += Event_PropertyChanged;
            }
        }

        private SolarMessage _SolarMessage;

        public SolarMessage SolarMessage
        {
            // When no system is assigned, a new empty message is returned so bindings still get an
            // object.
            get { return (SolarTcp != null) ? _SolarMessage : new SolarMessage(""); }
            set
            {
                _SolarMessage = value;
                RaisePropertyChanged("SolarMessage");
            }
        }

        public TcpClientViewModel()
        {
            StartStop = new RelayCommand(StartStopExecute, () => true);
            SolarMessage = new SolarMessage("");
            btnStartStopContent = "Start";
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

        public ICommand StartStop { get; set; }

        /// <summary>
        /// The label becomes Stop without checking the result of StartReadingData.
        /// </summary>
        public void StartStopExecute()
        {
            
            if (SolarTcp.SolarGD.ContinueReading)
            {
                SolarTcp.SolarGD.StopReadingData();
                btnStartStopContent = "Start";
            }
            else
            {
                SolarTcp.SolarGD.StartReadingData(false);
                btnStartStopContent = "Stop";
            }
        }

        private void Event_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SolarMessage")
            {
                SolarMessage = SolarTcp.SolarMessage;
            }
        }
    }
}
