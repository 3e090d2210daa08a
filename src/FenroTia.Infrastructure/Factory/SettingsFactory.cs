using log4net;
using System.Linq;
using FenroTia.Infrastructure.Boundary;
using FenroTia.Infrastructure.Loggers;
using FenroTia.Model;
using System.Collections.Generic;
using System.Collections.Specialized;
using System;
using System.IO.Ports;
using Infrastructure.Settings;

namespace FenroTia.Infrastructure.Factory
{
    public class SettingsFactory 
    {
        private const string FenroTiaLoggingPath = @"C:\Solys\Logging";

        public static string GetLogPath()
        {
            var fenroTiaSettings = new FenroTiaSettings();
           
            // An empty stored path is replaced by the default and saved, so later calls return the
            // same value.
            if (string.IsNullOrEmpty(fenroTiaSettings.LogPath))
            {
                fenroTiaSettings.LogPath = FenroTiaLoggingPath;
                fenroTiaSettings.Save();
            }
            // Published to log4net's global context as "LogPath" on every call, for use by the
            // logging configuration.
            GlobalContext.Properties["LogPath"] = fenroTiaSettings.LogPath;
            return fenroTiaSettings.LogPath;
        }

        public static void SetLogPath(string logPath)
        {
            // An empty path is ignored and the stored one is kept.
            if (!string.IsNullOrEmpty(logPath))
            {
                var fenroTiaSettings = new FenroTiaSettings();
                fenroTiaSettings.LogPath = logPath;
                GlobalContext.Properties["LogPath"] = logPath;
                fenroTiaSettings.Save();
            }
        }


        public static bool GetLogging()
        {
            var fenroTiaSettings = new FenroTiaSettings();
            return fenroTiaSettings.Logging;
        }


        public static void SetLogging( bool logging)
        {
            // Only the stored flag changes. Loggers already running keep their level until
            // SetLog4NetLogger is called.
            var fenroTiaSettings = new FenroTiaSettings() { Logging = logging };
              fenroTiaSettings.Save();
        }

        public static void SetLog4NetLogger(List<ISolarSystem> solarSystems, bool logging)
        {
            // Every Logger must be a StandardLogger. Any other type throws InvalidCastException
            // and stops the loop part way.
            foreach (var solarsystem in solarSystems)
            {
                ((StandardLogger) solarsystem.Logger).level = logging ? log4net.Core.Level.All : log4net.Core.Level.Off;
            }

        }

        private static void SetLog4Net(bool logging)
        {
            GlobalContext.Properties["ONOFF"] = "OFF";

        }

        

      
        /// <summary>
        /// Get the solar systems stored in the user settings.
        /// Every stored entry is a semicolon separated string of values.
        /// </summary>
        /// <returns> A List containing the settings of every stored solar system </returns>
        public static List<SolysSettings> GetSolarSystems()
        {
            string[] parts;
            var fenroTiaSettings = new FenroTiaSettings();
        
            StringCollection serialPortSection = fenroTiaSettings.SerialPort;
            StringCollection tcpPortSection = fenroTiaSettings.TcpPort;
            //
            // Initialize the return list
            List<SolysSettings> solysSettings = new List<SolysSettings>();
            //
            if (serialPortSection != null)
            {
                //
                // Set the result to the semicolon string
                foreach (var solSys in serialPortSection)
                {
                    // The serial entry format is port;baudrate;databits;parity;stopbits, with the
                    // enums stored as their int values. For example, "COM3;9600;8;0;1" gives 9600
                    // baud, 8 data bits, Parity.None and StopBits.One. An entry with fewer than
                    // five fields throws IndexOutOfRangeException.
                    parts = solSys.Split(';');
                    // Empty fields fall back to 19200, 8, Parity.Even and StopBits.Two. The parity
                    // and stop bits differ from the None and One defaults of the connection
                    // constructors.
                    solysSettings.Add(new SolysSettings()
                    {
                        SerialSettings =
                            new SerialSettings()
                            {
                                Port = parts[0],
                                Baudrate = string.IsNullOrEmpty(parts[1]) ? 19200 : Convert.ToInt32(parts[1]),
                                Databits = string.IsNullOrEmpty(parts[2]) ? 8 : Convert.ToInt32(parts[2]),
                                Parity = string.IsNullOrEmpty(parts[3]) ? Parity.Even : (Parity)Convert.ToInt32(parts[3]),
                                StopBits = string.IsNullOrEmpty(parts[4]) ? StopBits.Two : (StopBits)Convert.ToInt32(parts[4])
                            }
                    });
                }

            }

            if (tcpPortSection != null)
            {
                //
                // Set the result to the semicolon string
                foreach (var solSys in tcpPortSection)
                {
                    // The TCP entry format is servername;ipaddress;port. For example,
                    // "Station1;;15001" has no stored address and uses port 15001; an empty port
                    // field also gives 15001. Fewer than three fields throws
                    // IndexOutOfRangeException.
                    parts = solSys.Split(';');
                    solysSettings.Add(new SolysSettings()
                    {
                        TcpSettings =
                            new TcpSettings()
                            {
                                ServerName = parts[0],
                                ServerIpAddress = parts[1],
                                PortNumber = string.IsNullOrEmpty(parts[2]) ? 15001 : Convert.ToInt32(parts[2])
                            }
                    });
                }
            }

          
            // Serial systems always come before TCP systems, whatever order they were saved in.
            return solysSettings;
        }

        /// <summary>
        /// Store the settings of the solar systems in the user settings.
        /// Every system is stored as a ; separated list of its values. 
        /// </summary>
        /// <param name="SolysSettings">The settings of the solar systems that need to be saved</param>
        /// <returns>N.A</returns>
        public static void SetSolarSystems(List<SolysSettings> SolysSettings)
        {
            // Refresh the collections
            var fenroTiaSettings = new FenroTiaSettings();

            // Both collections are replaced, so systems missing from the list are removed from the
            // settings.
            fenroTiaSettings.SerialPort = new StringCollection();
            fenroTiaSettings.TcpPort= new StringCollection();

            foreach (var solysSettings in SolysSettings)
            {
                // An entry with both serial and TCP settings is stored as serial only.
                if (solysSettings.SerialSettings != null)
                {
                    // Values must not contain ';', or they split into extra fields when read back
                    // by GetSolarSystems.
                    var SerialString = $"{solysSettings.SerialSettings.Port};{solysSettings.SerialSettings.Baudrate};{solysSettings.SerialSettings.Databits};{(int)solysSettings.SerialSettings.Parity};{(int)solysSettings.SerialSettings.StopBits}";

                    fenroTiaSettings.SerialPort.Add(SerialString);
                }
                else
                if (solysSettings.TcpSettings != null)
                {
                    var TcpString = $"{solysSettings.TcpSettings.ServerName};{solysSettings.TcpSettings.ServerIpAddress};{solysSettings.TcpSettings.PortNumber}";  
                    fenroTiaSettings.TcpPort.Add(TcpString);
                }
            }

            fenroTiaSettings.Save();

        }

        /// <summary>
        /// Store the connection settings of the given solar systems
        /// in the user settings.
        /// </summary>
        /// <param name="solarSystems">The solar systems to save</param>
        public static void SaveSolarSystems(List<ISolarSystem> solarSystems)
        {
            List<SolysSettings> solysSettings = new List<SolysSettings>();

            // Systems that are neither SolarSerial nor SolarTcp are not saved.
            foreach (var solarSystem in solarSystems)
            {
                if (solarSystem is SolarSerial)
                {
                    // A SolarSerial must hold a SerialConnection for this cast. The current port
                    // values are saved, including changes made through ChangeSerialSettings.
                    SerialPort serialPort = ((SerialConnection)solarSystem.SolarGD).SerialPort;
                    solysSettings.Add(new SolysSettings()
                    {
                        SerialSettings =
                            new SerialSettings()
                            {
                                Port = serialPort.PortName,
                                Baudrate = serialPort.BaudRate,
                                Databits = serialPort.DataBits,
                                Parity = serialPort.Parity,
                                StopBits = serialPort.StopBits
                            }
                    });
                }
                else
                if (solarSystem is SolarTcp)
                {
                    // ServerIPAddress may be empty after a failed name lookup, in which case only
                    // the name is stored.
                    var tcpConnection = (TcpClientConnection)solarSystem.SolarGD;
                    solysSettings.Add(new SolysSettings()
                    {
                        TcpSettings =
                            new TcpSettings()
                            {
                                PortNumber = tcpConnection.Port,
                                ServerIpAddress = tcpConnection.ServerIPAddress,
                                ServerName = tcpConnection.ServerName
                            }
                    });
                }
            }

            SetSolarSystems(solysSettings);
        }

        /// <summary>
        /// Load a list of the systems being used in the app from the  
        /// user settings.
        /// 
        /// The SolysSettings class contain all the information to establish a connection 
        /// with the systems. An example is the Port and the connectionstrings that are 
        /// being used to create a connection with the Solarsystem.
        /// 
        /// </summary>
        /// <returns></returns>
        public static List<ISolarSystem> LoadSolarSystems()
        {
            //
            // Create the result list
            List<ISolarSystem> result = new List<ISolarSystem>();
            //
            // Load the solarsystems from the settings

            var solysSettings = GetSolarSystems();
            // One logging flag applies to every loaded system.
            bool logging = GetLogging();

            // Connections are created here but not opened or started.
            foreach (var solSys in solysSettings)
            {
                if (solSys.SerialSettings != null)
                {
                    result.Add(ConnectionFactory.GetSolarSerialConnection(
                       solSys.SerialSettings.Port,
                       solSys.SerialSettings.Baudrate,
                       solSys.SerialSettings.Parity,
                       solSys.SerialSettings.Databits,
                       solSys.SerialSettings.StopBits,
                       logging));
                }
                else
                if (solSys.TcpSettings !=null)
                {
                    result.Add(ConnectionFactory.GetSolarTcpConnection(
                        solSys.TcpSettings.ServerName,
                        solSys.TcpSettings.ServerIpAddress,
                        solSys.TcpSettings.PortNumber,
                        logging));
                }
            }
            return result;
        }


    }

}
