using System;
using System.IO;
using System.Linq;
using FenroTia.Infrastructure.Boundary;
using FenroTia.Infrastructure.Factory;
using FenroTia.Model;
using FenroTia.WPF.ViewModel;
using Xunit;

namespace FenroTia.Tests
{
    /// <summary>
    /// The program as it starts: one TCP tracker stored, on a SOLYS stand-in that also answers Zeroconf.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        private readonly SolysDeviceProcess _device = new SolysDeviceProcess("SOLYS-MAIN", "--tcp 15201 --mdns");

        public ProgramFixture()
        {
            SettingsFactory.SetLogPath(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            SettingsFactory.SetSolarSystems(new[] { new SolysSettings { TcpSettings = new TcpSettings { ServerName = "SOLYS-MAIN", ServerIpAddress = "127.0.0.1", PortNumber = 15201 } } }.ToList());
            Main = new ViewModelLocator().Main;
        }

        public MainViewModel Main { get; }

        public void Dispose()
        {
            ViewModelLocator.Cleanup();
            _device.Dispose();
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    [Collection("Program")]
    public class ProgramTests
    {
        private readonly MainViewModel _main;
        private readonly AddSolysDialogViewModel _dialog;

        public ProgramTests(ProgramFixture program)
        {
            _main = program.Main;
            _dialog = _main.AddSolysDialogViewModel;
        }

        private ISolarSystem Added(string port)
        {
            return _main.SolarSystems.Single(s => s.Port == port);
        }

        private static bool Stored(string port)
        {
            return SettingsFactory.GetSolarSystems().Any(s => (s.TcpSettings?.ServerName ?? s.SerialSettings.Port) == port);
        }

        [Fact]
        public void StartLoadsAndStartsTheStoredTrackerAndShowsIt()
        {
            var tracker = (SolarTcp)Assert.Single(_main.SolarSystems);
            Assert.Equal("SOLYS-MAIN", ((TcpClientConnection)tracker.SolarGD).ServerName);
            var view = (SerialViewModel)_main.CurrentViewModel;
            Assert.Same(tracker, view.SolarSerial);
            Assert.True(TrackerEvents.Eventually(() => view.SolarMessage.HostName == "SOLYS-MAIN"));
            Assert.Equal("Stop", view.btnStartStopContent);
        }

        [Fact]
        public void AddTcpByNameAddsSavesAndStartsTheTracker()
        {
            _dialog.NewNetworkItem = "";
            _dialog.AddTcpPort.Execute(null);
            Assert.Single(_main.SolarSystems);

            using (new SolysDeviceProcess("SOLYS-NAMED", "--tcp 15202"))
            {
                _dialog.NewNetworkItem = "localhost";
                _dialog.TcpPortNumber = 15202;
                _dialog.AddTcpPort.Execute(null);
                var tracker = Added("localhost");
                Assert.True(Stored("localhost"));
                Assert.Same(tracker, _main.SelectedSolarSystem);
                Assert.True(TrackerEvents.Eventually(() => tracker.SolarMessage.HostName == "SOLYS-NAMED"));
                _main.RemoveSolys.Execute(null);
            }
        }

        [Fact]
        public void AddSerialAddsSavesAndStartsTheTracker()
        {
            _dialog.SerialPortSelected = null;
            _dialog.AddSerialPort.Execute(null);
            Assert.Single(_main.SolarSystems);

            using (var pty = new PtyPair())
            using (new SolysDeviceProcess("SOLYS-PTY", "--serial " + pty.DeviceEnd))
            {
                _dialog.SerialPortSelected = pty.ProgramEnd;
                _dialog.Baudrate = 9600;
                _dialog.AddSerialPort.Execute(null);
                var tracker = Added(pty.ProgramEnd);
                Assert.Equal(9600, SettingsFactory.GetSolarSystems().Single(s => s.SerialSettings?.Port == pty.ProgramEnd).SerialSettings.Baudrate);
                Assert.True(TrackerEvents.Eventually(() => tracker.SolarMessage.HostName == "SOLYS-PTY"));
                _main.RemoveSolys.Execute(null);
            }
        }

        [Fact]
        public void FoundTrackersLeaveOutTheAddedOnesAndThePickedOneIsAdded()
        {
            using (new SolysDeviceProcess("SOLYS-FOUND", "--tcp 15203 --mdns"))
            {
                var list = new SolysSystemListViewModel(_main);
                list.UpdateSerialList();
                Assert.Equal(new[] { "SOLYS-FOUND" }, list.SolysNetworkCollection.Select(p => p.name));

                _dialog.SolysNetworkCollection.Clear();
                _dialog.DropDownOpened.Execute(null);
                Assert.True(TrackerEvents.Eventually(() => _dialog.SolysNetworkCollection.Any()));
                var found = Assert.Single(_dialog.SolysNetworkCollection);
                Assert.Equal(new[] { "SOLYS-FOUND", "127.0.0.1" }, new[] { found.name, found.ip });

                _dialog.SolysSelected = found;
                _dialog.NewNetworkItem = found.name;
                _dialog.TcpPortNumber = 15203;
                _dialog.AddTcpPort.Execute(null);
                var tracker = Added("SOLYS-FOUND");
                Assert.Equal("127.0.0.1", ((TcpClientConnection)tracker.SolarGD).ServerIPAddress);
                Assert.True(TrackerEvents.Eventually(() => tracker.SolarMessage.HostName == "SOLYS-FOUND"));
                _main.RemoveSolys.Execute(null);
            }
        }

        [Fact]
        public void RemoveStopsTheTrackerAndForgetsIt()
        {
            using (new SolysDeviceProcess("SOLYS-GONE", "--tcp 15204"))
            {
                _dialog.NewNetworkItem = "localhost";
                _dialog.TcpPortNumber = 15204;
                _dialog.AddTcpPort.Execute(null);
                var tracker = Added("localhost");
                var events = new TrackerEvents(tracker);
                Assert.True(events.WaitFor("SolarMessage"));

                _main.RemoveSolys.Execute(null);
                Assert.True(events.WaitFor("SolarCompleted"));
                Assert.DoesNotContain(tracker, _main.SolarSystems);
                Assert.False(Stored("localhost"));
                Assert.Same(_main.SolarSystems.Single(), _main.SelectedSolarSystem);
            }
        }

        [Fact]
        public void CleanupStopsEveryTracker()
        {
            var tracker = _main.SolarSystems.Single();
            var events = new TrackerEvents(tracker);
            ViewModelLocator.Cleanup();
            Assert.True(events.WaitFor("SolarCompleted"));
            Assert.False(tracker.SolarGD.ContinueReading);
            tracker.Start();
        }
    }
}
