/*
 * Connects to a TCP server by IP or host name with a 500 ms connect limit, then runs a reader
 * thread that turns the byte stream into newline-delimited text lines for subscribed observers.
 * StartReadingData can first resolve the server's IP through a Zeroconf lookup in
 * ConnectionFactory, then connects through the nested TcpClientWithTimeout and starts ReadTcpPort.
 * ReadTcpPort carries partial lines across reads and reports errors through OnError. When the loop
 * ends, it closes the stream and client and signals OnCompleted or OnError. SendCommand writes on
 * the same connection.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using FenroTia.Model;
using FenroTia.HelperClasses;
using System.Text;
using System.Threading;
using FenroTia.Infrastructure.Factory;


namespace FenroTia.Infrastructure.Boundary
{
    public class TcpClientConnection : ISolarConnection, IObservable<string>
    {

        /// <summary>
        /// Runs TcpClient's blocking constructor on a background thread, so Connect can stop
        /// waiting after TimeoutMilliseconds. The worker reports back only through the Connected,
        /// Connection and Exception fields.
        /// </summary>
        public class TcpClientWithTimeout
        {
            protected string Hostname;
            protected int _port;
            protected int TimeoutMilliseconds;
            protected TcpClient Connection;
            protected bool Connected;
            protected Exception Exception;

            public TcpClientWithTimeout(string hostname, int port, int timeoutMilliseconds)
            {
                Hostname = hostname;
                _port = port;
                TimeoutMilliseconds = timeoutMilliseconds;
            }

            /// <summary>
            /// Waits up to the timeout for the worker. On success it returns the connected client,
            /// and a connect exception is rethrown. Otherwise it throws a TimeoutException: for
            /// example, a host on port 4000 that does not answer within the 500 ms StartReadingData
            /// uses gives "TcpClient connection to host:4000 timed out".
            /// </summary>
            public TcpClient Connect()
            {
                Connected = false;
                Exception = null;

                // kick off asynchronous connect
                var thread = new Thread(BeginConnect);
                // A background thread cannot keep the process alive while its connect attempt is
                // still pending.
                thread.IsBackground = true;
                thread.Start();

                // wait for connection or timeout
                thread.Join(TimeoutMilliseconds);
                if(Connected)
                {
                    thread.Abort();
                    return Connection;
                }

                if (Exception != null)
                {
                    thread.Abort();
                    throw Exception;
                }

                thread.Abort();
                var msg = string.Format("TcpClient connection to {0}:{1} timed out", Hostname, _port);
                throw new TimeoutException(msg);
            }

            protected void BeginConnect()
            {
                try
                {
                    Connection = new TcpClient(Hostname, _port);
                    Connected = true;
                }
                catch (Exception ex)
                {
                    Exception = ex;
                }
            }
        }

        private TcpClient _tcpClient;
        private string serverName;
        /// <summary>
        /// Set by the three-argument constructor or by Zeroconf resolution; when not empty, it is
        /// used instead of serverName to connect.
        /// </summary>
        private string _serverIpAddress;
        private int port;
        private bool _ContinueReading;
        private Thread _thread;

        /// <summary>
        /// Keys that are loaded from the configuration
        /// </summary>
        private const string TcpserverName = "tcpserver_name";
        private const string TcpserverPort = "tcpserver_port";

        /// <summary>
        /// Loop condition of ReadTcpPort, checked once per read, so a stop takes effect only after
        /// the current Read returns or times out.
        /// </summary>
        public bool ContinueReading { get; set; }
        private List<IObserver<string>> observers = new List<IObserver<string>>();

        /// <summary>
        /// Reads the server name and port from settings. No IP address is set, so connecting uses
        /// the name unless StartReadingData resolves one.
        /// </summary>
        public TcpClientConnection()
        {
            serverName = GeneralHelpers.ReadSetting(TcpserverName, "");
            port = GeneralHelpers.ReadSettingInt(TcpserverPort, 0);
        }

        public string ServerName
        {
            get { return serverName; }
        }

        public int Port
        {
            get { return port; }
        }

        public string ServerIPAddress
        {
            get { return _serverIpAddress;}
        }

        public TcpClientConnection(string serverName, string serverIpAddress, int port)
        {
            this.serverName = serverName;
            _serverIpAddress = serverIpAddress;
            this.port = port;
        }



        public void SendSerialBreak()
        {

        }

        public string SendCommand(string command)
        {
            // Writes only after StartReadingData has connected. Encoding is ASCII, so characters
            // outside ASCII become '?'. No line ending is appended, unlike
            // SerialConnection.SendCommand, so the caller must include any terminator.
            if (_tcpClient != null)
            {
                NetworkStream tcpStream = _tcpClient.GetStream();

                Byte[] bytesToSend = System.Text.Encoding.ASCII.GetBytes(command);
                if (tcpStream.CanWrite)
                {
                    tcpStream.Write(bytesToSend, 0, bytesToSend.Length);
                }
            }

            return "";
        }

        public bool StartReadingData(bool resolveClient = false)
        {
            var retval = false;
            ContinueReading = true;
            try
            {
                if (resolveClient)
                {
                    // Takes the IP of the discovered host whose Id equals serverName; with no
                    // match the address becomes empty and the name is used below.
                    var ipAddress = ConnectionFactory.GetNetworkIpAddress(serverName, "_solysstatus._tcp.local");
                    _serverIpAddress = !string.IsNullOrEmpty(ipAddress) ? ipAddress : "";
                }
                string ipAddressOrName = string.IsNullOrEmpty(_serverIpAddress) ? serverName : _serverIpAddress;
                // Connect throws on failure or after 500 ms. The catch turns that into OnError for
                // every observer and a false result, and no reader thread is started.
                _tcpClient = new TcpClientWithTimeout(ipAddressOrName, port, 500).Connect();
                _thread = new Thread(ReadTcpPort);
                ContinueReading = true;
                _thread.Start();
                retval = true;
            }
            catch (Exception e)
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
        /// Reader thread to read Tcp data synchronously
        /// </summary>
        public void ReadTcpPort()
        {
            // The buffer matches the socket's receive buffer size, so one Read takes at most that
            // many bytes.
            byte[] readBuffer = new byte[_tcpClient.ReceiveBufferSize];
            NetworkStream tcpstream = _tcpClient.GetStream();
            // After 3000 ms without data, Read throws an IOException, which is reported through
            // OnError while the loop continues.
            tcpstream.ReadTimeout = 3000;
               
            // timeout counts consecutive zero-byte reads; received carries a trailing partial line
            // into the next read.
            var timeout = 0;
            var received = "";
            while (ContinueReading)
            {
                try
                {
                    var readbytes = tcpstream.Read(readBuffer, 0, readBuffer.Length);
                    if (readbytes > 0)
                    {
                        // Lines are cut at '\n' and the rest is kept. With received "AB" and a
                        // read of "C\nDE\nF", observers get "ABC" and "DE", and received becomes
                        // "F". A '\r' before '\n' stays part of the line.
                        var message = received + Encoding.ASCII.GetString(readBuffer, 0, readbytes);
                        int length;
                        while ((length = message.IndexOf('\n')) != -1)
                        {
                            var line = message.Substring(0, length);
                            message = message.Substring(length + 1);
                            // Consecutive '\n' characters produce empty lines, which are skipped.
                            if (!string.IsNullOrEmpty(line))
                            {
                                foreach (var observer in observers)
                                {
                                    observer.OnNext(line);
                                }
                            }
                        }
                        received = message;
                        timeout = 0;
                    }
                    else
                    {
                        // Read returns 0 once the remote side has closed. Because of the
                        // post-increment, the 21st consecutive zero read (about 2.1 s of sleeps)
                        // throws. Since timeout is not reset in the catch, each later zero read
                        // throws again.
                        Thread.Sleep(100);
                        if( timeout++ >= 20)
                        {
                            throw new Exception("Tcpclient connection has been closed unexpectedly");
                        }
                    }
                   
                   
                }
                catch (System.Exception e)
                {
                    // Errors are reported but do not end the loop; only ContinueReading does.
                    foreach (var observer in observers)
                    {
                        observer.OnError(e);
                    }

                }
            }
            // Connected reflects the state at the last socket operation. If it is still true,
            // observers get OnCompleted; otherwise they get OnError saying the connection closed
            // unexpectedly. The stream and client are closed either way.
            if (_tcpClient.Connected)
            {
                tcpstream.Close();
                _tcpClient.Close();
                foreach (var observer in observers)
                {
                    observer.OnCompleted();
                }

            }
            else
            {
                tcpstream.Close();
                _tcpClient.Close();
                Exception e = new Exception("Tcpclient connection has been closed unexpectedly");
                foreach (var observer in observers)
                {
                    observer.OnError(e);
                }
            }
            Thread.CurrentThread.Abort();
        }

        /// <summary>
        /// Read port asynchronously
        /// </summary>
        /// <param name="result"></param>
        private void ReadCallBack(IAsyncResult result)
        {
            try
            {
                NetworkStream tcpstream = _tcpClient.GetStream();
                tcpstream.ReadTimeout = 5000;

                // Get the buffer that just got data from the TCP port.
                Byte[] data = result.AsyncState as Byte[];

                // Transmit the data read through the Observable pattern to all the listening observers
                if (data != null)
                {
                    String message = Encoding.ASCII.GetString(data, 0, data.Length);
                    if (!string.IsNullOrEmpty(message))
                    {
                        int length = message.IndexOf('\n') == -1 ? 0 : message.IndexOf('\n');
                        message = message.Substring(0, length);
                        if (!string.IsNullOrEmpty(message))
                        {
                            foreach (var observer in observers)
                            {
                                observer.OnNext(message);
                            }
                        }
                    }
                }

                // start another read until the dies or the connection is broken
                data = new byte[_tcpClient.ReceiveBufferSize];
                if (ContinueReading)
                {
                    tcpstream.BeginRead(data, 0, data.Length, ReadCallBack, data);
                }
                else
                {
                    tcpstream.EndRead(result);
                    _tcpClient.Close();
                    foreach (var observer in observers)
                    {
                        observer.OnCompleted();
                    }
                }

            }
            catch (Exception e)
            {
                foreach(var observer in observers)
                {
                    observer.OnError(e);
                }
            }
        }

        public IDisposable Subscribe(IObserver<string> observer)
        {
           // Adds each observer once; a repeated Subscribe is ignored, and no disposable is handed
           // back.
           if (!observers.Contains(observer))
           {
             observers.Add(observer);
           }
            return null;
        }

        public bool CheckConnection()
        {
                return false;
        }
    }
}
