/*
 * Holds a TCP endpoint: server name, IP address and port number.
 */
namespace FenroTia.Model
{
    public class TcpSettings
    {
        public string ServerName { get; set; }
        public string ServerIpAddress { get; set; }
        public int PortNumber { get; set; }
    }
}
