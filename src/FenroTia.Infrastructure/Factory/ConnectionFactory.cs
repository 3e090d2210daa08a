using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net.Core;
using FenroTia.HelperClasses;
using FenroTia.Infrastructure.Boundary;
using FenroTia.Infrastructure.Loggers;
using FenroTia.Model;
using Zeroconf;

namespace FenroTia.Infrastructure.Factory
{
    public class ConnectionFactory
    {
        /// <summary>
        /// Protocol definition for zeroconf discover 
        /// </summary>
        private const string ZeroconfProtocol = "_solysstatus._tcp.local";

        #region Connections 
        /// <summary>
        /// Generates a SolarSerial connection with a logger
        /// </summary>
        /// <param name="portName">Com port</param>
        /// <param name="baudrate">Baudrate</param>
        /// <param name="parity">Parity none</param>
        /// <param name="databits">8</param>
        /// <param name="stopBits">1</param>
        /// <param name="logging">on/off <see cref="Level"/></param>
        /// <value>The solar serial connection with the standardlogger.</value>
        public static ISolarSystem GetSolarSerialConnection(string portName,
                                                            int baudrate,
                                                            Parity parity = Parity.None,
                                                            int databits = 8,
                                                            StopBits stopBits = StopBits.One,
                                                            bool logging = true)
        {

            var solarSystem = new SolarSerial(null) { Comport = portName, Name = "", Id = 0 };
            // The port is not opened here; StartReadingData opens it.
            solarSystem.SolarGD = new SerialConnection(portName, baudrate, parity, databits, stopBits);
            // Subscribe solarsystem to the serial connection , this will syncronize all the inbound traffic form the solarcore
            solarSystem.SolarGD.Subscribe(solarSystem);
            // The logger is named after the port, so each system logs under its own name. A
            // logging value of true maps to Level.All, and false to Level.Off.
            solarSystem.Logger = new StandardLogger(portName);
            ((StandardLogger)solarSystem.Logger).level = logging ? Level.All : Level.Off;
            return solarSystem;
        }

        public static void RemoveLogger(FenroTia.Model.ILogger logger)
        {
            logger.shutdown();    
        }

  
        /// <summary>
        /// Generates a SolarTcp connection  with a logger
        /// </summary>
        /// <param name="serverName">Server name</param>
        /// <param name="serverIPAddress">Server IP address</param>
        /// <param name="port">Port number</param>
        /// <param name="logging">on/off</param>
        /// <returns></returns>
        public static ISolarSystem GetSolarTcpConnection(string serverName , 
                                                        string serverIPAddress, 
                                                        int port,
                                                        bool logging = true)
        {

            var solarSystem = new SolarTcp(null) { Name = "",   Port =  serverName };
            // The connection is only created here; nothing connects until StartReadingData.
            solarSystem.SolarGD = new TcpClientConnection(serverName, serverIPAddress, port);
            // Subscribe solarsystem to the tcp connection , this will syncronize all the inbound traffic form the solarcore
            solarSystem.SolarGD.Subscribe(solarSystem);
        
            solarSystem.Logger = new StandardLogger(serverName);
            ((StandardLogger)solarSystem.Logger).level = logging ? Level.All : Level.Off;
            return solarSystem;
        }

        /// <summary>
        /// Generates a collection for the TCP connection wizard view mode.
        /// The Solarsystem name is gotten by means of the Zeroconf protocol.
        /// </summary>
        /// <param name="protocol">The protocol string</param>
        /// <returns>List of the discovered hosts</returns>
        public static IReadOnlyList<IZeroconfHost> GetNetworkCollection(string protocol = ZeroconfProtocol)
        {
            // Find available solarsystems
            var timeoutvalue = GeneralHelpers.ReadSettingInt("ZeroconfResolver.Timeout", 2);
            // The setting is in whole seconds, so a value of 2 gives a 2 s scan per attempt.
            var timeout = new System.TimeSpan(0, 0, timeoutvalue);
            // The arguments after the scan time are 2 retries, 2000 ms between retries, no
            // per-host callback and no cancellation.
            Task<IReadOnlyList<IZeroconfHost>> hosts = 
                ZeroconfResolver.ResolveAsync(protocol, timeout, 2, 2000, null, new CancellationToken());
            // Result blocks the caller until the scan and its retries finish. A failed scan throws
            // AggregateException.
            return hosts.Result;    
        }
      

  
        public static string GetNetworkIpAddress(string serverName, string protocol = ZeroconfProtocol)
        {
            var ipAddress = "";
            // Find available solarsystems
            var timeoutvalue = GeneralHelpers.ReadSettingInt("ZeroconfResolver.Timeout", 2);
            var timeout = new System.TimeSpan(0, 0, timeoutvalue);
            Task<IReadOnlyList<IZeroconfHost>> hosts =
                ZeroconfResolver.ResolveAsync(protocol, timeout, 2, 2000, null, new CancellationToken());
            // The host Id must match serverName exactly, as an ordinal, case-sensitive comparison.
            // No match gives an empty string.
            if (hosts != null && hosts.Result != null && hosts.Result.Any(x => x.Id == serverName))
            {
                // Single throws InvalidOperationException when two discovered hosts report the
                // same Id.
                ipAddress = hosts.Result.Single(x => x.Id == serverName).IPAddress;
            }
            return ipAddress;
        }
 #endregion
    }
}
