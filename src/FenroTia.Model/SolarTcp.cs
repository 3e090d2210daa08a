/*
 * Connects a connection to the message parsers for a network-attached device, in the same shape as
 * SolarSerial. OnNext tries SolarMessage, SimpleSolarMessage and the pending SolarCommand in that
 * order and raises PropertyChanged for the first that accepts. Unmatched lines raise nothing. A
 * 5-second timer calls StartAgain only while an error from OnError is recorded, with no connection
 * check. SendCommand starts a new SolarCommand with a timeout callback, and a serial break is only
 * logged.
 */
using System;
using System.Timers;
using System.Threading;
using System.ComponentModel;

namespace FenroTia.Model
{
    public class SolarTcp : ISolarSystem, INotifyPropertyChanged, IObserver<string>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string Port { get; set; }
        public ISolarConnection SolarGD { get; set; }
        public ILogger Logger { get; set; }
        public ILogger ErrorLogger { get; set; }
        public SolarMessage SolarMessage { get; set; }
        public SimpleSolarMessage SimpleSolarMessage { get; set; }

        private string[] _SplittedMessage;
        public Exception Error { get; set; }
        public SolarCommand SolarCommand { get; set; }

        private System.Timers.Timer RetryConnectionTimer;

        /// <summary>
        /// Runs on a thread-pool thread every 5000 ms from construction onward; since each incoming
        /// line clears Error, reconnect attempts repeat every 5 s until a line arrives.
        /// </summary>
        private void TimerTask(Object timerObject, ElapsedEventArgs e)
        {
            if (this.Error != null)
            {
                this.StartAgain();
            }
        }
        public SolarTcp(ISolarConnection solarGD = null)
        {
            this.SolarGD = solarGD;
            this.SolarMessage = new SolarMessage();
            this.SimpleSolarMessage = new SimpleSolarMessage();
            RetryConnectionTimer = new System.Timers.Timer(5000);
            RetryConnectionTimer.Elapsed += TimerTask;
            RetryConnectionTimer.Start();
        }
        public void Start()
        {
            if (SolarGD != null)
            {
                SolarGD.StartReadingData(false);
                RetryConnectionTimer.Start();
            }

        }

        /// <summary>
        /// Passes true for resolveClient, unlike Start, and does not check SolarGD for null; the
        /// restart is logged at error level.
        /// </summary>
        public void StartAgain()
        {
            SolarGD.StartReadingData(true);
            RetryConnectionTimer.Start();
            Logger.LogError("TcpClient Connection restart."); 
        }

        public void Stop()
        {
            if (SolarGD != null)
            {

                SolarGD.StopReadingData();
                RetryConnectionTimer.Stop();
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
        public void OnError(Exception error)
        {
            Logger.LogError(error.Message);
            this.Error = error;
            SolarGD.StopReadingData();
            OnPropertyChanged("SolarErrorMessage");
        }

        public void OnCompleted()
        {
            OnPropertyChanged("SolarCompleted");
        }

        public void OnNext(string message)
        {
            // A line arriving clears any recorded error, which ends the retry timer's reconnect
            // attempts.
            this.Error = null;
            // Each line overwrites SolarMessage's split, and SimpleSolarMessage's when the first
            // check fails, so a parser's getters read blank after a line of another kind.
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
                this.OnPropertyChanged("SolarCommand");
            }

            if (!String.IsNullOrEmpty(message))
            {
                Logger.LogInfo(message);
            }

        }

        #endregion



        public void SendCommand(string command)
        {
            Logger.LogInfo(command);
            // Replaces any earlier SolarCommand; exceptions from the connection pass straight to
            // the caller without logging, unlike in SolarSerial; Logger must be set.
            this.SolarCommand = new SolarCommand(CommandResponseTask);
            SolarGD.SendCommand(command);
        }


        public void SendSerialBreak()
        {
            Logger.LogInfo("Serial Break Not Implemented for TCP/IP");
        }

        /// <summary>
        /// Raised about 3 s after SendCommand unless a ".ok;" reply disposed the timer first;
        /// disposing stops the 1 s repeats.
        /// </summary>
        private void CommandResponseTask(Object timerObject)
        {
            this.OnPropertyChanged("SolarCommandResponseTimeOut");
            ((SolarCommand)timerObject).WaitResponseTimer.Dispose();
        }



    }
}
