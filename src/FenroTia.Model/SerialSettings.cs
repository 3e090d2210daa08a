/*
 * Holds serial port parameters: port name, baud rate, parity, data bits and stop bits.
 */
using System.IO.Ports;
namespace FenroTia.Model
{
    public class SerialSettings
    {
        public string Port { get; set; }
        public int Baudrate { get; set; }
        public Parity Parity { get; set; }
        public int Databits { get; set; }
        public StopBits StopBits { get; set; }
    }
}
