/*
 * Declares what SolarSerial and SolarTcp share: identity and port, the latest parsed messages and
 * pending command, the connection and logger they use, the last error, start and stop, command
 * sending and property-change notifications.
 */
using System.ComponentModel;
using System;
using System.Runtime.CompilerServices;

namespace FenroTia.Model
{
    public interface ISolarSystem
    {
        int Id { get; set; }
        string Name { get; set; }
        string Port { get; set; }
        event PropertyChangedEventHandler PropertyChanged;
        SolarMessage SolarMessage { get; set; }
        SimpleSolarMessage SimpleSolarMessage { get; set; }
        SolarCommand SolarCommand { get; set; }
        ISolarConnection SolarGD { get; set; }
        Exception Error { get; set; }
        void SendCommand(string Command);
        void SendSerialBreak();
        void Start();
        void Stop();
        ILogger Logger { get; set; }
    }
}
