/*
 * Checks that trackers saved through SettingsFactory load back with their port settings and a
 * silenced logger. Also checks that StandardLogger writes info and error lines to files named
 * after it under the log path.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using FenroTia.Infrastructure.Boundary;
using FenroTia.Infrastructure.Factory;
using FenroTia.Infrastructure.Loggers;
using FenroTia.Model;
using log4net.Core;
using Xunit;

namespace FenroTia.Tests
{
    public class InfrastructureTests
    {
        [Fact]
        public void StoredTrackersComeBackWithTheirSettings()
        {
            // Every serial setting is given explicitly, so the check below sees each one come
            // back.
            var serial = ConnectionFactory.GetSolarSerialConnection("/dev/ttyStored", 9600, Parity.Odd, 7, StopBits.Two, false);
            var tcp = ConnectionFactory.GetSolarTcpConnection("SOLYS-STORED", "127.0.0.1", 15002, false);
            SettingsFactory.SaveSolarSystems(new List<ISolarSystem> { serial, tcp });
            // Logging is turned off before the load, and every loaded logger is expected at
            // Level.Off.
            SettingsFactory.SetLogging(false);
            SettingsFactory.SetLogPath(Path.GetTempPath());

            var loaded = SettingsFactory.LoadSolarSystems();

            Assert.Equal(2, loaded.Count);
            var port = ((SerialConnection)loaded.OfType<SolarSerial>().Single().SolarGD).SerialPort;
            Assert.Equal(new object[] { "/dev/ttyStored", 9600, Parity.Odd, 7, StopBits.Two },
                         new object[] { port.PortName, port.BaudRate, port.Parity, port.DataBits, port.StopBits });
            var connection = (TcpClientConnection)loaded.OfType<SolarTcp>().Single().SolarGD;
            Assert.Equal(new object[] { "SOLYS-STORED", "127.0.0.1", 15002 },
                         new object[] { connection.ServerName, connection.ServerIPAddress, connection.Port });
            Assert.All(loaded, s => Assert.Equal(Level.Off, ((StandardLogger)s.Logger).level));
            Assert.Equal(Path.GetTempPath(), SettingsFactory.GetLogPath());
            Assert.False(SettingsFactory.GetLogging());

            // Clears the stored list and turns logging back on, so later tests start from these
            // settings.
            SettingsFactory.SetSolarSystems(new List<SolysSettings>());
            Assert.Empty(SettingsFactory.GetSolarSystems());
            SettingsFactory.SetLogging(true);
        }

        [Fact]
        public void LoggerWritesInfoAndErrorFilesUnderTheLogPath()
        {
            // A new random folder, so the log files checked below can only come from this test.
            var logPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SettingsFactory.SetLogPath(logPath);

            var logger = new StandardLogger("LoggerTest");
            logger.LogInfo("status line");
            logger.LogError("connection lost");
            // Shutdown comes before the reads, so the files are read only after the logger is done
            // with them.
            logger.shutdown();
            Assert.Contains("status line", File.ReadAllText(Path.Combine(logPath, "LogInfo_LoggerTest.log")));
            Assert.Contains("connection lost", File.ReadAllText(Path.Combine(logPath, "LogError_LoggerTest.log")));

            var silent = new StandardLogger("SilentTest") { level = Level.Off };
            silent.LogInfo("not written");
            silent.LogError("not written");
            // At Level.Off the info file exists but stays empty, and the error file is never made.
            Assert.Equal("", File.ReadAllText(Path.Combine(logPath, "LogInfo_SilentTest.log")));
            Assert.False(File.Exists(Path.Combine(logPath, "LogError_SilentTest.log")));
        }
    }
}
