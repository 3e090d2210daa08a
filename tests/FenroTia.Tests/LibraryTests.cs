/*
 * Checks how enum values get display texts, reading settings from app.config, and the system log
 * file.
 */
using System.ComponentModel;
using System.IO;
using FenroTia.HelperClasses;
using FenroTia.Infrastructure.Factory;
using FenroTia.Resources;
using Xunit;
using SystemLogger = FenroTia.Infrastructure.SingletonLogger.SingletonLogger;

namespace FenroTia.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// LocalizedResource points Status at the Resource class; the tests expect the texts for
        /// EncoderDisabled and Renamed to come from there.
        /// </summary>
        [LocalizedResource(typeof(Resource))]
        private enum Status
        {
            EncoderDisabled,
            /// <summary>
            /// Renamed takes its text from the key given, not from its own name.
            /// </summary>
            [LocalizedDescription("StatusFlags_FanOn")] Renamed,
            [Description("Described")] WithDescription,
            NotInResource
        }

        private enum Plain
        {
            [GeneralHelpers.LocalizedDescription("Status_WakeUp")] Localized,
            Undescribed
        }

        [Fact]
        public void EnumValuesGiveTheirDescriptions()
        {
            Assert.Equal("Encoder disabled", new NameValuePair { Value = Status.EncoderDisabled }.Name);
            Assert.Equal("Fan on", Status.Renamed.GetDescription());
            Assert.Equal("Described", GenericEnum<Status>.GetDescription(Status.WithDescription));
            // GetDescription here and in GenericEnum gives "" when no text is found.
            // GeneralHelpers.GetDescription gives the value's name instead, and "" for null.
            Assert.Equal("", GenericEnum<Status>.GetDescription(Status.NotInResource));
            Assert.Equal("", Plain.Undescribed.GetDescription());

            Assert.Equal("Wake up", GeneralHelpers.GetDescription(Plain.Localized));
            Assert.Equal("Undescribed", GeneralHelpers.GetDescription(Plain.Undescribed));
            Assert.Equal("", GeneralHelpers.GetDescription(null));
        }

        [Fact]
        public void SettingsAreReadFromTheAppConfig()
        {
            // Expects these keys in the test assembly's config; a missing key gives "" and 0, not
            // the second argument.
            Assert.Equal("_solysstatus._tcp.local", GeneralHelpers.ReadSetting("ZeroconfResolver.Protocol", "x"));
            Assert.Equal(2, GeneralHelpers.ReadSettingInt("ZeroconfResolver.Timeout", 9));
            Assert.Equal(2m, GeneralHelpers.ReadSettingDecimal("ZeroconfResolver.Timeout", 9));
            Assert.Equal("", GeneralHelpers.ReadSetting("missing", "x"));
            Assert.Equal(0, GeneralHelpers.ReadSettingInt("missing", 9));
        }

        [Fact]
        public void SystemLogWritesUnderTheLogPath()
        {
            var logPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SettingsFactory.SetLogPath(logPath);
            // The singleton logger writes to LogInfo_SystemLog.log under the log path set just
            // before.
            SystemLogger.Instance.StandardLogger.LogInfo("started");
            Assert.Contains("started", File.ReadAllText(Path.Combine(logPath, "LogInfo_SystemLog.log")));
        }
    }
}
