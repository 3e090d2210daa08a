/*
 * Runs TCP and serial trackers from ConnectionFactory against the SolysDevice.exe program, a pty
 * pair or a bare TcpListener. Each test waits for the tracker's PropertyChanged events before
 * checking decoded status lines, command replies, errors or mDNS lookups. A wait gives up after 10
 * seconds unless a longer time is passed.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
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
            // With no status lines given, the program sends the extended line with this name once
            // a second on port 15101.
            using (new SolysDeviceProcess("SOLYS-TCP", "--tcp 15101"))
            {
                var tracker = ConnectionFactory.GetSolarTcpConnection("SOLYS-TCP", "127.0.0.1", 15101, false);
                var events = new TrackerEvents(tracker);
                tracker.Start();
                Assert.True(events.WaitFor("SolarMessage"));
                Assert.Equal("SOLYS-TCP", tracker.SolarMessage.HostName);
                Assert.Equal("0000010b34", tracker.SolarMessage.InstrumentStatus);

                // The program answers with the hostname line and then .ok;, and only the hostname
                // line is expected in Response.
                tracker.SendCommand(".show hostname;");
                Assert.True(events.WaitFor("SolarCommand"));
                Assert.Equal(new[] { ".hostname=SOLYS-TCP" }, tracker.SolarCommand.Response);
                tracker.Stop();
            }
        }

        [Fact]
        public void TcpTrackerPassesOnEveryLineOfARead()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint for
            // the tracker.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var tracker = ConnectionFactory.GetSolarTcpConnection("SOLYS-LINES", "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, false);
            var events = new TrackerEvents(tracker);
            tracker.Start();
            using (var client = listener.AcceptTcpClient())
            {
                Action<string> send = text =>
                {
                    var bytes = Encoding.ASCII.GetBytes(text);
                    client.GetStream().Write(bytes, 0, bytes.Length);
                };
                // A line split across two reads, then two lines in one read
                var status = string.Format(SolysDeviceProcess.Extended, "SOLYS-LINES");
                // The first 30 characters and the 300 ms pause make the line arrive in two reads.
                // The second send finishes that line and adds a whole simple line, so the tracker
                // must join the parts and then split one read into two lines.
                send(status.Substring(0, 30));
                Thread.Sleep(300);
                send(status.Substring(30) + "\n.status=0;SOLYS-LINES;2026-12-10;12:00:00;180.5;45.2;44;CD;\n");
                Assert.True(events.WaitFor("SolarMessage"));
                // WaitFor takes names in order, so the simple message event must come after the
                // extended one.
                Assert.True(events.WaitFor("SimpleSolarMessage"));
                Assert.Equal("44", tracker.SimpleSolarMessage.StatusCode);
                tracker.Stop();
            }
            listener.Stop();
        }

        [Fact]
        public void SerialTrackerDecodesStatusAndSendsBreak()
        {
            using (var pty = new PtyPair())
            using (new SolysDeviceProcess("SOLYS-SERIAL", "--serial " + pty.DeviceEnd, ".status=0;SOLYS-SERIAL;2026-12-10;12:00:00;180.5;45.2;44;CD;"))
            {
                // The tracker opens the pty end the program did not, so their bytes pass to each
                // other through socat.
                var tracker = ConnectionFactory.GetSolarSerialConnection(pty.ProgramEnd, 19200, logging: false);
                var events = new TrackerEvents(tracker);
                tracker.Start();
                Assert.True(events.WaitFor("SimpleSolarMessage"));
                Assert.Equal("SOLYS-SERIAL", tracker.SimpleSolarMessage.HostName);
                Assert.Equal("44", tracker.SimpleSolarMessage.StatusCode);

                // Sending a break must leave Error null.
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
                // Assert.Single fails if any other responder answers the query, so only this
                // program may answer on the network.
                var host = Assert.Single(ConnectionFactory.GetNetworkCollection());
                Assert.Equal(new[] { "SOLYS-ZC", "127.0.0.1" }, new[] { host.Id, host.IPAddress });
                Assert.Equal("127.0.0.1", ConnectionFactory.GetNetworkIpAddress("SOLYS-ZC"));
                Assert.Equal("", ConnectionFactory.GetNetworkIpAddress("UNKNOWN"));
            }
        }

        [Fact]
        public void TcpTrackerReportsErrorsAndReconnectsByZeroconf()
        {
            // Nothing listens on 15104 yet, so the tracker is expected to report an error first.
            var tracker = ConnectionFactory.GetSolarTcpConnection("SOLYS-BACK", "", 15104, false);
            var events = new TrackerEvents(tracker);
            tracker.Start();
            Assert.True(events.WaitFor("SolarErrorMessage"));
            Assert.NotNull(tracker.Error);

            using (new SolysDeviceProcess("SOLYS-BACK", "--tcp 15104 --mdns"))
            {
                // Allows 20 seconds for the tracker to find the program by name through mDNS and
                // connect; the address then comes from the answer.
                Assert.True(events.WaitFor("SolarMessage", 20));
                Assert.Null(tracker.Error);
                Assert.Equal("127.0.0.1", ((TcpClientConnection)tracker.SolarGD).ServerIPAddress);
            }
            // Disposing kills the program, and the lost connection must raise an error event
            // again.
            Assert.True(events.WaitFor("SolarErrorMessage"));
            tracker.Stop();
        }
    }
}
