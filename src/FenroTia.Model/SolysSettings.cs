/*
 * Groups the serial and TCP connection settings in one object.
 */
namespace FenroTia.Model
{
    public class SolysSettings
    {
        public SerialSettings SerialSettings { get; set; }
        public TcpSettings TcpSettings { get; set; }
    }
}
