/*
 * Checks how the two status line forms decode into fields, how status codes map to texts and
 * flags, and how SolarCommand and ShowHostNameCommand take reply lines. The assembly attribute
 * runs the tests of the whole assembly one at a time. Tests that share stored settings, the log
 * path and fixed ports therefore never overlap.
 */
using System.Linq;
using FenroTia.Model;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenroTia.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Extended form, starting .status=1. The test expects the host name, axis azimuth, status
        /// code, instrument status, both motor statuses and the checksum from its fields.
        /// </summary>
        private const string Extended = ".status=1;SOLYS1;2026-12-10;12:00:00;180.5;45.2;180.4;45.1;52.1;4.3;1013;1022;0000010b34;00010B;0000F1;AB;";
        /// <summary>
        /// Simple form, starting .status=0, with fewer fields and no motor statuses.
        /// </summary>
        private const string Simple = ".status=0;SOLYS1;2026-12-10;12:00:00;180.5;45.2;44;CD;";

        [Fact]
        public void StatusLinesDecodeIntoTheirFields()
        {
            var extended = new SolarMessage();
            Assert.True(extended.AddMessage(Extended));
            Assert.Equal("SOLYS1", extended.HostName);
            Assert.Equal("180.4", extended.AxisAngleAzimuth);
            Assert.Equal("1022", extended.StatusCode);
            Assert.Equal("0000010b34", extended.InstrumentStatus);
            Assert.Equal("00010B", extended.AzimuthMotorStatus);
            Assert.Equal("0000F1", extended.ZenithMotorStatus);
            Assert.Equal("AB", extended.Checksum);
            // SolarMessage returns false for the simple form.
            Assert.False(extended.AddMessage(Simple));

            var simple = new SimpleSolarMessage();
            Assert.True(simple.AddMessage(Simple));
            Assert.Equal("45.2", simple.SolarAngleZenith);
            Assert.Equal("44", simple.StatusCode);
            Assert.Equal("CD", simple.Checksum);
            Assert.Equal("", simple.AzimuthMotorStatus);

            // A cut-short line is refused, and the fields filled by the decode above are expected
            // to read "" again.
            Assert.False(simple.AddMessage(".status=0;SOLYS1;2026-12-10;"));
            Assert.Equal("", simple.HostName);
            Assert.Equal("", simple.StatusCode);

            // The line handed to the constructor is decoded as by AddMessage
            Assert.Equal("0000F1", new SolarMessage(Extended).ZenithMotorStatus);
            Assert.Equal("44", new SimpleSolarMessage(Simple).StatusCode);
        }

        [Fact]
        public void StatusCodesGiveTheirTexts()
        {
            var statusCode = new StatusCode();
            // An unknown code gives "" and LedStatusColor.None.
            Assert.Equal("Suntracking GPS clock sunsensor", statusCode.getStatusCode("1022"));
            Assert.Equal("Hardware error", statusCode.getLedStatusCode("03"));
            Assert.Equal("", statusCode.getStatusCode("7777"));
            Assert.Equal(StatusCode.LedStatusColor.Green, statusCode.getLedStatusColor("1022"));
            Assert.Equal(StatusCode.LedStatusColor.Orange, statusCode.getLedStatusColor("44"));
            Assert.Equal(StatusCode.LedStatusColor.Red, statusCode.getLedStatusColor("342"));
            Assert.Equal(StatusCode.LedStatusColor.None, statusCode.getLedStatusColor("7777"));

            var instrument = new InstrumentStatus();
            Assert.Equal("Calculating sun position tracking", instrument.getInstrumentStatus("0000010b34"));
            // Flags come back in the order listed.
            Assert.Equal(new[] { "Ref search", "Op auto", "Valid GPS position", "Adjustment ok" },
                         instrument.getInstrumentFlags("0000010b34"));

            var motor = new MotorStatus();
            Assert.Equal("Following sun", motor.getMotorStatus("00010B"));
            Assert.Equal("Moving due to encoder failure", motor.getMotorStatus("0000F1"));
            Assert.Equal(new[] { "In motion" }, motor.getMotorFlags("00010B"));
            Assert.Equal(new[] { "In motion", "Ref flag set", "Cw flag set" }, motor.getMotorFlags("00A10B"));
            // An empty status gives no flags.
            Assert.Empty(motor.getMotorFlags(""));
        }

        [Fact]
        public void CommandGathersReplyLinesUntilOkOrError()
        {
            // These checks do not use the callback passed in.
            var command = new SolarCommand(state => { });
            // AddCommandResponse returns false while data lines come, and true once .ok; or an
            // .error line ends the reply. The .ok; line is not kept in Response, but the .error
            // line is.
            Assert.False(command.AddCommandResponse(".hostname=SOLYS1"));
            Assert.Equal(SolarCommand.ResponseStatus.data, command.responseStatus);
            Assert.True(command.AddCommandResponse(".ok;"));
            Assert.Equal(SolarCommand.ResponseStatus.ok, command.responseStatus);
            Assert.Equal(new[] { ".hostname=SOLYS1" }, command.Response);

            var failed = new SolarCommand(state => { });
            Assert.True(failed.AddCommandResponse(".error unknown command"));
            Assert.Equal(SolarCommand.ResponseStatus.error, failed.responseStatus);
            Assert.Equal(new[] { ".error unknown command" }, failed.Response);

            ISolarCommand showHostName = new ShowHostNameCommand();
            Assert.Equal(".show hostname;", showHostName.request);
            // The response setter keeps the text after '='; a reply with no '=' gives "".
            showHostName.response = command.Response.Single();
            Assert.Equal("SOLYS1", showHostName.response);
            showHostName.response = ".hostname";
            Assert.Equal("", showHostName.response);
        }
    }
}
