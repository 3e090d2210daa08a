using System.Linq;
using FenroTia.Infrastructure.Boundary;
using FenroTia.Infrastructure.Factory;
using Xunit;

namespace FenroTia.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void TcpTrackerDecodesStatusAndGathersCommandReply()
        {
            using (new SolysDeviceProcess("SOLYS-TCP", "--tcp 15101"))
            {
                var tracker = ConnectionFactory.GetSolarTcpConnection("SOLYS-TCP", "127.0.0.1", 15101, false);
                var events = new TrackerEvents(tracker);
                tracker.Start();
                Assert.True(events.WaitFor("SolarMessage"));
                Assert.Equal("SOLYS-TCP", tracker.SolarMessage.HostName);
                Assert.Equal("0000010b34", tracker.SolarMessage.InstrumentStatus);

                tracker.SendCommand(".show hostname;");
                Assert.True(events.WaitFor("SolarCommand"));
                Assert.Equal(new[] { ".hostname=SOLYS-TCP" }, tracker.SolarCommand.Response);
                tracker.Stop();
            }
        }

        [Fact]
        public void SerialTrackerDecodesStatusAndSendsBreak()
        {
            using (var pty = new PtyPair())
            using (new SolysDeviceProcess("SOLYS-SERIAL", "--serial " + pty.DeviceEnd, ".status=0;SOLYS-SERIAL;2026-12-10;12:00:00;180.5;45.2;44;CD;"))
            {
                var tracker = ConnectionFactory.GetSolarSerialConnection(pty.ProgramEnd, 19200, logging: false);
                var events = new TrackerEvents(tracker);
                tracker.Start();
                Assert.True(events.WaitFor("SimpleSolarMessage"));
                Assert.Equal("SOLYS-SERIAL", tracker.SimpleSolarMessage.HostName);
                Assert.Equal("44", tracker.SimpleSolarMessage.StatusCode);

                tracker.SendSerialBreak();
                Assert.Null(tracker.Error);
                tracker.Stop();
            }
        }

        [Fact]
        public void ZeroconfFindsTheTrackerByName()
        {
            using (new SolysDeviceProcess("SOLYS-ZC", "--tcp 15103 --mdns"))
            {
                var host = Assert.Single(ConnectionFactory.GetNetworkCollection());
                Assert.Equal(new[] { "SOLYS-ZC", "127.0.0.1" }, new[] { host.Id, host.IPAddress });
                Assert.Equal("127.0.0.1", ConnectionFactory.GetNetworkIpAddress("SOLYS-ZC"));
                Assert.Equal("", ConnectionFactory.GetNetworkIpAddress("UNKNOWN"));
            }
        }

        [Fact]
        public void TcpTrackerReportsErrorsAndReconnectsByZeroconf()
        {
            var tracker = ConnectionFactory.GetSolarTcpConnection("SOLYS-BACK", "", 15104, false);
            var events = new TrackerEvents(tracker);
            tracker.Start();
            Assert.True(events.WaitFor("SolarErrorMessage"));
            Assert.NotNull(tracker.Error);

            using (new SolysDeviceProcess("SOLYS-BACK", "--tcp 15104 --mdns"))
            {
                Assert.True(events.WaitFor("SolarMessage", 20));
                Assert.Null(tracker.Error);
                Assert.Equal("127.0.0.1", ((TcpClientConnection)tracker.SolarGD).ServerIPAddress);
            }
            Assert.True(events.WaitFor("SolarErrorMessage"));
            tracker.Stop();
        }
    }
}
