/*
 * Test helpers. SolysDeviceProcess runs SolysDevice.exe under mono and waits for its ready line,
 * and PtyPair runs socat to link two raw ptys at symlink paths. TrackerEvents queues a tracker's
 * PropertyChanged names so a test can wait for one. The two process wrappers kill and await their
 * process on Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FenroTia.Model;
using Xunit;

namespace FenroTia.Tests
{
    /// <summary>
    /// The SOLYS stand-in (stubs/SolysDevice) in a process of its own, sending the status lines given.
    /// </summary>
    internal sealed class SolysDeviceProcess : IDisposable
    {
        public const string Extended = ".status=1;{0};2026-12-10;12:00:00;180.5;45.2;180.4;45.1;52.1;4.3;1013;1022;0000010b34;00010B;0000F1;AB;";
        private readonly Process _process;

        public SolysDeviceProcess(string name, string options, params string[] statusLines)
        {
            var statusFile = Path.GetTempFileName();
            // The lines go to a new temp file passed with --status; when none are given, the
            // extended line with the name is used.
            File.WriteAllLines(statusFile, statusLines.Length > 0 ? statusLines : new[] { string.Format(Extended, name) });
            _process = Start("mono", $"\"{Path.Combine(TestFolder, "SolysDevice.exe")}\" --name {name} --status {statusFile} {options}");
            // Reading ready blocks until the program has set up every listener it was asked for;
            // if the program exits first, ReadLine gives null and the assert fails.
            Assert.Equal("ready", _process.StandardOutput.ReadLine());
        }

        public static string TestFolder => Path.GetDirectoryName(new Uri(typeof(SolysDeviceProcess).Assembly.CodeBase).LocalPath);

        public static Process Start(string program, string arguments)
        {
            // UseShellExecute must be false for standard output to be redirected, and the ready
            // check needs that output.
            return Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }

    /// <summary>
    /// A pty pair made by socat: the program opens one end, the stand-in the other.
    /// </summary>
    internal sealed class PtyPair : IDisposable
    {
        private readonly Process _socat;
        public readonly string ProgramEnd = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly string DeviceEnd = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public PtyPair()
        {
            _socat = SolysDeviceProcess.Start("socat", $"pty,raw,echo=0,link={ProgramEnd} pty,raw,echo=0,link={DeviceEnd}");
            // Waits up to 50 × 100 ms for both links to appear, and goes on without error if they
            // don't.
            for (var i = 0; i < 50 && !(File.Exists(ProgramEnd) && File.Exists(DeviceEnd)); i++)
            {
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            _socat.Kill();
            _socat.WaitForExit();
        }
    }

    /// <summary>
    /// The names of the PropertyChanged events a tracker raises, in turn.
    /// </summary>
    internal sealed class TrackerEvents
    {
        private readonly BlockingCollection<string> _names = new BlockingCollection<string>();

        public TrackerEvents(ISolarSystem tracker)
        {
            tracker.PropertyChanged += (sender, e) => _names.Add(e.PropertyName);
        }

        public static bool Eventually(Func<bool> condition, int seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition() && DateTime.UtcNow < end)
            {
                Thread.Sleep(100);
            }
            // The condition is checked once more after the deadline, so the result reflects the
            // state at the end.
            return condition();
        }

        public bool WaitFor(string name, int seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            string next;
            // The remaining time is clamped at 0, so after the deadline only names already queued
            // are taken. Names other than the one sought are dropped, so a later WaitFor sees only
            // events after the match.
            while (_names.TryTake(out next, Math.Max(0, (int)(end - DateTime.UtcNow).TotalMilliseconds)))
            {
                if (next == name)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
