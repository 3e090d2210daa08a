/*
 * Declares the transport that SolarSerial and SolarTcp drive: start and stop reading, send
 * commands or a serial break, check the link, and subscribe observers to incoming lines.
 */
using System;

namespace FenroTia.Model
{
    public delegate void SerialCallback(string message);

    public interface ISolarConnection 
    {
        bool StartReadingData(bool resolveClient = false);
        void StopReadingData();
        bool ContinueReading { get; set; }
        string SendCommand(string command);
        IDisposable Subscribe(IObserver<string> observer);
        void SendSerialBreak();
        bool CheckConnection();
    }
}
