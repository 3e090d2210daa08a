/*
 * End-to-end tests drive the main view model as the program starts, against SOLYS device processes
 * reached over TCP, over pseudo-terminal serial pairs and through Zeroconf discovery.
 * ProgramFixture stores one TCP tracker in settings before the ViewModelLocator is built, and
 * every test in the "Program" collection shares the resulting MainViewModel. Tests add trackers
 * through the add dialog's commands, then check both the in-memory list and the stored settings.
 * They wait on tracker events or polled conditions and remove what they added, so the next test
 * again finds only the stored tracker.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using FenroTia.Infrastructure.Boundary;
using FenroTia.Infrastructure.Factory;
using FenroTia.Infrastructure.Loggers;
using FenroTia.Model;
using FenroTia.WPF.ViewModel;
using log4net.Core;
using Xunit;

namespace FenroTia.Tests
{
    /// <summary>
    /// The program as it starts: one TCP tracker stored, on a SOLYS stand-in that also answers Zeroconf.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        /// <summary>
        /// Listens on TCP port 15201, the port stored for SOLYS-MAIN below, and answers discovery
        /// queries; it lives as long as the fixture.
        /// </summary>
        private readonly SolysDeviceProcess _device = new SolysDeviceProcess("SOLYS-MAIN", "--tcp 15201 --mdns");

        public ProgramFixture()
        {
            // Settings are written before the locator is created, because Main loads and starts
            // whatever trackers the settings hold at that moment.
            SettingsFactory.SetLogPath(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            // Exactly one tracker is stored, and many tests rely on that through Single() on
            // SolarSystems.
            SettingsFactory.SetSolarSystems(new[] { new SolysSettings { TcpSettings = new TcpSettings { ServerName = "SOLYS-MAIN", ServerIpAddress = "127.0.0.1", PortNumber = 15201 } } }.ToList());
            Main = new ViewModelLocator().Main;
        }

        public MainViewModel Main { get; }

        public void Dispose()
        {
            // Trackers are stopped before their device process ends.
            ViewModelLocator.Cleanup();
            _device.Dispose();
        }
    }

    /// <summary>
    /// xUnit creates one ProgramFixture for the whole collection and runs the collection's tests
    /// one at a time, which the shared view model needs.
    /// </summary>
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

        /// <summary>
        /// For a TCP tracker, Port holds the server name passed to AddTcp. Single throws if no
        /// tracker or more than one tracker matches.
        /// </summary>
        private ISolarSystem Added(string port)
        {
            return _main.SolarSystems.Single(s => s.Port == port);
        }

        /// <summary>
        /// Throws InvalidCastException if the current view is not a SerialViewModel.
        /// </summary>
        private SerialViewModel View => (SerialViewModel)_main.CurrentViewModel;

        private ISolarSystem AddTcp(string name, int port)
        {
            _dialog.NewNetworkItem = name;
            _dialog.TcpPortNumber = port;
            _dialog.AddTcpPort.Execute(null);
            return Added(name);
        }

        private ISolarSystem AddSerial(string port)
        {
            _dialog.SerialPortSelected = port;
            _dialog.AddSerialPort.Execute(null);
            return Added(port);
        }

        /// <summary>
        /// Reads the persisted settings rather than the in-memory list. When TcpSettings is null,
        /// the entry is matched by its serial port.
        /// </summary>
        private static bool Stored(string port)
        {
            return SettingsFactory.GetSolarSystems().Any(s => (s.TcpSettings?.ServerName ?? s.SerialSettings.Port) == port);
        }

        [Fact]
        public void StartLoadsAndStartsTheStoredTrackerAndShowsIt()
        {
            // Assert.Single returns the only tracker, and the cast also checks that it is a
            // SolarTcp.
            var tracker = (SolarTcp)Assert.Single(_main.SolarSystems);
            Assert.Equal("SOLYS-MAIN", ((TcpClientConnection)tracker.SolarGD).ServerName);
            var view = View;
            Assert.Same(tracker, view.SolarSystem);
            // Messages arrive asynchronously from the device, so the condition is polled.
            Assert.True(TrackerEvents.Eventually(() => view.SolarMessage.HostName == "SOLYS-MAIN"));
            Assert.Equal("Stop", view.btnStartStopContent);
        }

        [Fact]
        public void AddTcpByNameAddsSavesAndStartsTheTracker()
        {
            // An add with an empty name must leave the list at the single stored tracker.
            _dialog.NewNetworkItem = "";
            _dialog.AddTcpPort.Execute(null);
            Assert.Single(_main.SolarSystems);

            using (new SolysDeviceProcess("SOLYS-NAMED", "--tcp 15202"))
            {
                // The tracker is added as "localhost", but it reports SOLYS-NAMED, so the name was
                // resolved to the device on port 15202.
                var tracker = AddTcp("localhost", 15202);
                Assert.True(Stored("localhost"));
                Assert.Same(tracker, _main.SelectedSolarSystem);
                Assert.True(TrackerEvents.Eventually(() => tracker.SolarMessage.HostName == "SOLYS-NAMED"));
                // RemoveSolys acts on the selected tracker. It runs inside the using block so the
                // tracker stops before its device process ends.
                _main.RemoveSolys.Execute(null);
            }
        }

        [Fact]
        public void AddSerialAddsSavesAndStartsTheTracker()
        {
            var changed = new List<string>();
            // Setting the port to null must still raise PropertyChanged, and an add with no port
            // selected must be ignored.
            _dialog.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            _dialog.SerialPortSelected = null;
            Assert.Contains("SerialPortSelected", changed);
            _dialog.AddSerialPort.Execute(null);
            Assert.Single(_main.SolarSystems);

            // The device process opens one end of the pseudo-terminal pair, and the program opens
            // the other.
            using (var pty = new PtyPair())
            using (new SolysDeviceProcess("SOLYS-PTY", "--serial " + pty.DeviceEnd))
            {
                // A baudrate set before the add must end up in the stored serial settings.
                _dialog.Baudrate = 9600;
                var tracker = AddSerial(pty.ProgramEnd);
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
                list.UpdateNetworkList();
                // SOLYS-MAIN also answers discovery, but it is already added, so only SOLYS-FOUND
                // is listed.
                Assert.Equal(new[] { "SOLYS-FOUND" }, list.SolysNetworkCollection.Select(p => p.name));

                _dialog.SolysNetworkCollection.Clear();
                var rebuilt = 0;
                // Counts Reset notifications, so that opening the drop-down twice can be shown to
                // rebuild the list only once.
                _dialog.SolysNetworkCollection.CollectionChanged += (sender, e) => rebuilt += e.Action == NotifyCollectionChangedAction.Reset ? 1 : 0;
                _dialog.DropDownOpened.Execute(null);
                _dialog.DropDownOpened.Execute(null); // opened again while the first search runs
                Assert.True(TrackerEvents.Eventually(() => _dialog.SolysNetworkCollection.Any()));
                // Gives a second search time to finish; had it also rebuilt the list, rebuilt
                // would be 2.
                Thread.Sleep(1000);
                Assert.Equal(1, rebuilt);
                var found = Assert.Single(_dialog.SolysNetworkCollection);
                Assert.Equal(new[] { "SOLYS-FOUND", "127.0.0.1" }, new[] { found.name, found.ip });

                _dialog.SolysSelected = found;
                _dialog.NewNetworkItem = found.name;
                _dialog.TcpPortNumber = 15203;
                _dialog.AddTcpPort.Execute(null);
                var tracker = Added("SOLYS-FOUND");
                // The tracker's address comes from the ip of the picked discovery result, not from
                // the name.
                Assert.Equal("127.0.0.1", ((TcpClientConnection)tracker.SolarGD).ServerIPAddress);
                Assert.True(TrackerEvents.Eventually(() => tracker.SolarMessage.HostName == "SOLYS-FOUND"));
                _main.RemoveSolys.Execute(null);
            }

            // No network: both lists tell why they are empty
            var route = SolysDeviceProcess.Start("ip", "route del 224.0.0.0/4 dev lo");
            // Deleting the multicast route on loopback leaves discovery queries with no route. The
            // test cannot proceed unless the ip command exits with 0.
            route.WaitForExit();
            Assert.Equal(0, route.ExitCode);
            // The finally block restores the route so that later tests can discover devices again.
            try
            {
                _dialog.SolysNetworkCollection.Clear();
                _dialog.DropDownOpened.Execute(null);
                var list = new SolysSystemListViewModel(_main);
                list.UpdateNetworkList();
                // The list view model searches synchronously, while the dialog searches in the
                // background and is therefore polled.
                Assert.Equal("Network is unreachable", list.Error);
                Assert.True(TrackerEvents.Eventually(() => _dialog.Error == "Network is unreachable"));
            }
            finally
            {
                SolysDeviceProcess.Start("ip", "route add 224.0.0.0/4 dev lo").WaitForExit();
            }
        }

        [Fact]
        public void RemoveStopsTheTrackerAndForgetsIt()
        {
            using (new SolysDeviceProcess("SOLYS-GONE", "--tcp 15204"))
            {
                var tracker = AddTcp("localhost", 15204);
                // Events are subscribed before the remove so that SolarCompleted cannot be missed.
                // Waiting for SolarMessage first proves the tracker was running.
                var events = new TrackerEvents(tracker);
                Assert.True(events.WaitFor("SolarMessage"));

                _main.RemoveSolys.Execute(null);
                Assert.True(events.WaitFor("SolarCompleted"));
                Assert.DoesNotContain(tracker, _main.SolarSystems);
                Assert.False(Stored("localhost"));
                // After removal, the selection falls back to the one remaining stored tracker.
                Assert.Same(_main.SolarSystems.Single(), _main.SelectedSolarSystem);
            }
        }

        [Fact]
        public void CleanupStopsEveryTracker()
        {
            var tracker = _main.SolarSystems.Single();
            var events = new TrackerEvents(tracker);
            // Cleanup must stop even the fixture's tracker, which the fixture's own Dispose also
            // relies on.
            ViewModelLocator.Cleanup();
            Assert.True(events.WaitFor("SolarCompleted"));
            Assert.False(tracker.SolarGD.ContinueReading);
            // Restarts the shared tracker so later tests find it reading again.
            tracker.Start();
        }

        [Fact]
        public void TrackerViewShowsStatusTextsErrorsAndStartStop()
        {
            var tracker = _main.SolarSystems.Single();
            _main.SelectedSolarSystem = tracker;
            var view = View;
            // These texts are what the view shows for the status SOLYS-MAIN reports; every field
            // is compared together in one array.
            Assert.True(TrackerEvents.Eventually(() => view.StatusCode == "Suntracking GPS clock sunsensor"));
            Assert.Equal(new[] { "Suntracking GPS clock sunsensor", "Calculating sun position tracking", "Ref search\nOp auto\nValid GPS position\nAdjustment ok",
                                 "Following sun", "In motion", "Moving due to encoder failure", "" },
                         new[] { view.LedStatusCode, view.InstrumentStatus, view.InstrumentFlags,
                                 view.AzimuthMotorStatus, view.AzimuthMotorFlags, view.ZenithMotorStatus, view.ZenithMotorFlags });
            // Commands are hidden for this TCP tracker but shown for the serial tracker in the
            // next test.
            Assert.Equal("Collapsed", view.CommandsVisible);

            var events = new TrackerEvents(tracker);
            // The button label flips at once, while the stop itself completes asynchronously
            // through SolarCompleted.
            view.StartStop.Execute(null);
            Assert.Equal("Start", view.btnStartStopContent);
            Assert.True(events.WaitFor("SolarCompleted"));
            view.StartStop.Execute(null);
            Assert.Equal("Stop", view.btnStartStopContent);
            Assert.True(events.WaitFor("SolarMessage"));

            using (var pty = new PtyPair())
            {
                // The device is given a fixed status reply. It is not in a using block, so the
                // test can end it partway through.
                var device = new SolysDeviceProcess("SOLYS-WATCH", "--serial " + pty.DeviceEnd, ".status=0;SOLYS-WATCH;2026-12-10;12:00:00;180.5;45.2;44;CD;");
                AddSerial(pty.ProgramEnd);
                Assert.True(TrackerEvents.Eventually(() => view.StatusCode == "Suntracking stored"));
                Assert.Equal(new[] { "Suntracking stored", "", "" }, new[] { view.LedStatusCode, view.InstrumentStatus, view.AzimuthMotorFlags });
                // CommunicationInformation stays empty while replies arrive and gets text once the
                // device process is gone.
                Assert.True(string.IsNullOrEmpty(view.CommunicationInformation));
                device.Dispose();
                Assert.True(TrackerEvents.Eventually(() => !string.IsNullOrEmpty(view.CommunicationInformation)));
                _main.RemoveSolys.Execute(null);
            }
        }

        [Fact]
        public void ShowHostNameShowsTheReplyClearEmptiesItAndNoReplyTimesOut()
        {
            using (var pty = new PtyPair())
            {
                var device = new SolysDeviceProcess("SOLYS-CMD", "--serial " + pty.DeviceEnd);
                var tracker = AddSerial(pty.ProgramEnd);
                var view = View;
                var commands = (CommandsViewModel)view.CommandViewModel;
                Assert.Equal("Visible", view.CommandsVisible);
                var events = new TrackerEvents(tracker);
                // The command's reply reaches CommandResponse only after the SolarCommand event
                // fires.
                view.ShowHostName.Execute(null);
                Assert.True(events.WaitFor("SolarCommand"));
                Assert.Equal(".hostname=SOLYS-CMD\n", commands.CommandResponse);
                commands.ClearCommands.Execute(null);
                Assert.Equal("", commands.CommandResponse);

                // With the device gone, there is no reply: the command times out and the response
                // stays empty.
                device.Dispose();
                view.ShowHostName.Execute(null);
                Assert.True(events.WaitFor("SolarCommandResponseTimeOut"));
                Assert.Equal("", commands.CommandResponse);
                _main.RemoveSolys.Execute(null);
            }
        }

        [Fact]
        public void WebPageOfTheSelectedTcpTrackerIsItsAddressOrElseItsName()
        {
            _main.SelectedSolarSystem = _main.SolarSystems.Single();
            var browser = (SystemBrowserViewModel)View.SystemBrowserViewModel;
            browser.BrowserTabItemSelected.Execute(null);
            // The stored tracker has an IP address, so the page is built from that address.
            Assert.Equal(new Uri("http://127.0.0.1/"), browser.BrowserFrameSource);
            Assert.Equal("Show the SOLYS in the default web browser", browser.ShowContent);

            // Nothing listens on 15299; the tracker has only a name, so its page is built from the
            // name.
            AddTcp("localhost", 15299);
            browser.BrowserTabItemSelected.Execute(null);
            Assert.Equal(new Uri("http://localhost/"), browser.BrowserFrameSource);
            _main.RemoveSolys.Execute(null);
        }

        [Fact]
        public void LoggingSettingsReachEveryTrackerAndTheLogFiles()
        {
            var configuration = (ConfigurationViewModel)View.ConfigurationViewModel;
            var logger = (StandardLogger)_main.SolarSystems.Single().Logger;
            // Turning logging off must set every tracker logger to Off and persist the setting;
            // turning it on sets All.
            configuration.Logging = false;
            Assert.Equal(Level.Off, logger.level);
            Assert.False(SettingsFactory.GetLogging());
            configuration.Logging = true;
            Assert.Equal(Level.All, logger.level);
            Assert.True(SettingsFactory.GetLogging());

            var logPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            configuration.LogPath = logPath;
            Assert.Equal(logPath, SettingsFactory.GetLogPath());
            // The log file is named after the tracker's server name and is created in the new path
            // asynchronously.
            Assert.True(TrackerEvents.Eventually(() => File.Exists(Path.Combine(logPath, "LogInfo_SOLYS-MAIN.log"))));
        }
    }
}
