/*
 * Connects a connection to the message parsers for a serial-attached device. As an observer,
 * OnNext offers each line to SolarMessage, then SimpleSolarMessage, then the pending SolarCommand.
 * It raises a PropertyChanged event naming the first that accepts, or "Unknown" if none does.
 * OnError records the exception and stops reading. A 5-second retry timer, started in the
 * constructor and by Start, calls Start again while an error is recorded or CheckConnection
 * reports false. SendCommand replaces SolarCommand with a fresh one whose timer raises a timeout
 * notification.
 */
using System;
using System.Timers;
using System.Threading;
using System.ComponentModel;

namespace FenroTia.Model
{
    public class SolarSerial : ISolarSystem, INotifyPropertyChanged, IObserver<string>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Comport { get; set; }
        /// <summary>
        /// Port and Comport are one value under two names.
        /// </summary>
        public string Port { get { return Comport; } set { Comport = value; } }
        public ISolarConnection SolarGD { get; set; }
        public ILogger Logger { get; set; }
        public ILogger ErrorLogger { get; set; }
        public SolarMessage SolarMessage { get; set; }
        public SimpleSolarMessage SimpleSolarMessage { get; set; }
        public Exception Error { get; set; }

        public SolarCommand SolarCommand { get; set; }

        private System.Timers.Timer RetryConnectionTimer;

        public SolarSerial(ISolarConnection solarGD = null)
        {
            this.SolarGD = solarGD;
            this.SolarMessage = new SolarMessage();
            this.SimpleSolarMessage = new SimpleSolarMessage();
            RetryConnectionTimer = new System.Timers.Timer(5000);
            RetryConnectionTimer.Elapsed += TimerTask;
            // The timer repeats every 5000 ms on a thread-pool thread from construction onward,
            // even before Start; with SolarGD null, Start does nothing.
            RetryConnectionTimer.Start();

        }

        private void TimerTask(Object timerObject, ElapsedEventArgs e)
        {
            if ((this.Error != null || ((this.SolarGD != null) && (!this.SolarGD.CheckConnection()))))
            {
                Start();
            }
        }

        /// <summary>
        /// Runs about 3 s after SendCommand unless a ".ok;" reply disposed the timer first;
        /// disposing here stops the 1 s repeats.
        /// </summary>
        private void CommandResponseTask(Object timerObject)
        {
            this.OnPropertyChanged("SolarCommandResponseTimeOut");
            ((SolarCommand)timerObject).WaitResponseTimer.Dispose();
        }

        public void Start()
        {
            if (SolarGD != null)
            {
                SolarGD.StartReadingData();
                RetryConnectionTimer.Start();
            }
        }

        public void Stop()
        {
            if (SolarGD != null)
            {

                SolarGD.StopReadingData();
                RetryConnectionTimer.Stop();
            }
        }



        public void SendCommand(string command)
        {
            try
            {
                Logger.LogInfo(command);
                // Each call replaces the previous SolarCommand, so later replies are matched only
                // against the newest one; Logger must be set before any call.
                this.SolarCommand = new SolarCommand(CommandResponseTask);
                SolarGD.SendCommand(command);
            }
            catch (Exception e)
            {
                Logger.LogError(e.Message);
                throw e;
            }
        }

        public void SendSerialBreak()
        {
            try
            {
                Logger.LogInfo("Serial Break Command");
                SolarGD.SendSerialBreak();
            }
            catch (Exception e)
            {
                Logger.LogError(e.Message);
                throw e;
            }


        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region IObserver Implementation
        public void OnCompleted()
        {
            OnPropertyChanged("SolarCompleted");
        }

        public void OnError(Exception error)
        {
            Logger.LogError(error.Message);
            this.Error = error;
            // Error stays set until the next line arrives, so the retry timer keeps calling Start
            // every 5 s in the meantime.
            SolarGD.StopReadingData();
            OnPropertyChanged("SolarErrorMessage");
        }

        public void OnNext(string message)
        {
            this.Error = null;
            // AddMessage overwrites the parser's stored split even when it returns false, so after
            // any line that is not an extended status the SolarMessage getters read blank until
            // the next one arrives.
            if (this.SolarMessage.AddMessage(message))
            {
                this.OnPropertyChanged("SolarMessage");
            }
            else if (this.SimpleSolarMessage.AddMessage(message))
            {
                this.OnPropertyChanged("SimpleSolarMessage");
            }
            else if (this.SolarCommand != null && this.SolarCommand.AddCommandResponse(message))
            {
                // Data replies make AddCommandResponse return false, so those lines are collected
                // in Response but still reported as "Unknown".
                this.OnPropertyChanged("SolarCommand");
            }
            else
            {
                this.OnPropertyChanged("Unknown");
            }

            if (!String.IsNullOrEmpty(message))
            {
                Logger.LogInfo(message);
            }
        }

        #endregion
    }

}
