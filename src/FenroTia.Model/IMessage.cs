/*
 * Declares the telemetry fields, all strings, that SolarMessage and SimpleSolarMessage expose from
 * a split status line; SimpleSolarMessage returns empty strings for the fields its shorter format
 * lacks.
 */
namespace FenroTia.Model
{
    public interface IMessage
    {
        string HostName { get; set; }
        string Date { get; set; }
        string Time { get; set; }
        string SolarAngleAzimuth { get; set; }
        string SolarAngleZenith { get; set; }
        string AxisAngleAzimuth { get; set; }
        string AxisAngleZenith { get; set; }
        string Latitude { get; set; }
        string AirPressure { get; set; }
        string InstrumentStatus { get; set; }
        string AzimuthMotorStatus { get; set; }
        string ZenithMotorStatus { get; set; }
        string StatusCode { get; set; }
        string Checksum { get; set; }
    }
}
