/*
 * Wraps a SerialPort as a push source of text lines for IObserver<string> subscribers.
 * StartReadingData opens the port and starts a thread running ReadSerialPort, which reads one line
 * at a time and hands each line to every observer in the list that Subscribe fills. Read failures
 * go to observers through OnError. StopReadingData only clears ContinueReading; the reader notices
 * this between reads, closes the port and calls OnCompleted.
 */
using System;
using System.Collections.Generic;
using FenroTia.HelperClasses;
using FenroTia.Model;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;

namespace FenroTia.Infrastructure.Boundary
{
    public class SerialConnection : ISolarConnection, IObservable<string>
    {
        private const string _PortName = "serialport_name";
        private const string _Baudrate = "serialport_baudrate";

        private SerialPort serialPort;
        private Thread thread;		
		
		/// <summary>
		/// Loop condition of ReadSerialPort. It is checked only between reads, so after
		/// StopReadingData the thread first finishes its current ReadLine, which returns on the
		/// next line or throws when the read timeout expires.
		/// </summary>
		public bool ContinueReading { get; set; }

        private List<IObserver<string>> observers = new List<IObserver<string>>(); 

	     /// <summary>
	     /// Port name and baud rate come from the settings keys above. Parity, data bits, stop bits
	     /// and ReadTimeout keep their SerialPort defaults, and the default ReadTimeout is
	     /// infinite, so ReadLine blocks until a line arrives.
	     /// </summary>
	     public SerialConnection()
        {
            serialPort = new SerialPort
            {
                PortName = GeneralHelpers.ReadSetting(_PortName,""),
                BaudRate = GeneralHelpers.ReadSettingInt(_Baudrate,0)
            };
         }

	     public IDisposable Subscribe(IObserver<string> observer)
	     {
	         // Adds each observer once; a repeated Subscribe is ignored, and no disposable is
	         // handed back.
	         if (!observers.Contains(observer))
	         {
	             observers.Add(observer);
	         }
	         return null;
	     }



	     public SerialConnection(string portName, 
                                 int baudrate = 19200,
                                 Parity parity = Parity.None,
                                 int dataBits = 8,
                                 StopBits stopBits = StopBits.One)
        {
            // The 3000 ms read timeout makes ReadLine throw a TimeoutException when no complete
            // line arrives within three seconds; ReadSerialPort passes it to OnError and keeps
            // looping.
            serialPort = new SerialPort
            {
                PortName = portName,
                BaudRate = baudrate,
                Parity = parity,
                DataBits = dataBits,
                StopBits = stopBits,
                ReadTimeout = 3000
            };
        
        }

      
        public bool CheckConnection()
        {
            return true;
        }

        public void ChangeSerialSettings(int baudrate = 19200,
                                        Parity parity = Parity.None,
                                        int dataBits = 8,
                                        StopBits stopBits = StopBits.One)

        {
            serialPort.BaudRate = baudrate;
            serialPort.DataBits = dataBits;
            serialPort.StopBits = stopBits;
            serialPort.Parity = parity;

            // Bytes already buffered were received under the old settings, so an open port drops
            // them instead of delivering them to the reader.
            if (serialPort.IsOpen)
            {
                // Clear incoming buffer
                serialPort.DiscardInBuffer();
            }
        }

   
         public string PortName => serialPort.PortName;

	     public SerialPort SerialPort => serialPort;


	     ~SerialConnection()
        {
            serialPort.Close();
        }

     
        public string SendCommand(string command)
        {
            // Writes only when there is text and the port is open; otherwise the command is
            // dropped without error. WriteLine appends the port's NewLine.
            if (!string.IsNullOrEmpty(command) && serialPort.IsOpen)
            {
				serialPort.WriteLine(command);
            }

            return "";
        }

    

        public void SendSerialBreak()
        {
            if (!serialPort.IsOpen)
            {
                serialPort.Open();
            }
            
            // Serial break is set to true for 1/4 second
            serialPort.BreakState = true;
            Thread.Sleep(250);
            serialPort.BreakState = false;
            if (!serialPort.IsOpen)
            {
                serialPort.Open();            
            }
        }

        /// <summary>
        /// Threaded reading of serial port
        /// </summary>
        public bool StartReadingData(bool resolveClient = false)
        {
            bool retval = false;
            // Opens the port if needed and starts a new reader thread. If Open or Start throws,
            // every observer gets OnError and false is returned. resolveClient has no effect here.
            try
            {
                if (!serialPort.IsOpen)
                {
                    serialPort.Open();
                }

                thread = new Thread(ReadSerialPort);
                ContinueReading = true;
                thread.Start();
                retval = true;
            }
            catch(Exception e)
            {
                foreach (var observer in observers)
                {
                    observer.OnError(e);
                }


            }
            return retval;
        }

        public void StopReadingData()
        {
            ContinueReading = false;
        }

        /// <summary>
        /// Reader thread
        /// </summary>
        public void ReadSerialPort()
        {

            while (ContinueReading)
            {
                try
                {
                    // While the port is closed, an iteration does nothing and the loop repeats at
                    // once until ContinueReading is cleared.
                    if (serialPort.IsOpen)
                    {
                        // Should never timeout because of the constant broadcasting from the solarsystem
                        string message = serialPort.ReadLine();
                            foreach (var observer in observers)
                            {
                                observer.OnNext(message);
                            }

                    }
                    
                }
                catch(Exception e)
                {
                    // Timeouts and other read errors are reported but do not end the loop; only
                    // ContinueReading does.
                    foreach (var observer in observers)
                    {
                        observer.OnError(e);
                    }

                }

            
            }

            // Ensure that the port is closed
            serialPort.Close();

            foreach (var observer in observers)
            {
                observer.OnCompleted();
            }

            // Finally abort the thread
            Thread.CurrentThread.Abort();


        }
    }
}
