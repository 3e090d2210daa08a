/*
 * Tracks the reply to one sent command: a timer waits for an answer, while AddCommandResponse
 * sorts incoming lines into ok, error or data and collects the lines that are not ok in Response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Threading;

namespace FenroTia.Model
{
    public class SolarCommand
    {
        /// <summary>
        /// Command responses
        /// </summary>
        private const String ok = ".ok;";
        private const String error = ".error";

        private String _CommandResponse;
        private String[] _SplittedCommandResponse;
        private List<String> _Response;

        public enum ResponseStatus
        {
            ok,
            error,
            data
        }
        public System.Threading.Timer WaitResponseTimer { get; set; }
        public ResponseStatus responseStatus;
        public List<string> Response { get { return _Response; } }

        public SolarCommand(TimerCallback timerCallBack)
        {
            _Response = new List<string>();
            // The callback receives this object as its state; it first fires after 3000 ms and
            // then every 1000 ms until the timer is disposed.
            WaitResponseTimer = new System.Threading.Timer(timerCallBack, this, 3000, 1000);
        }

        /// <summary>
        /// Leaves Response and WaitResponseTimer null, so AddCommandResponse needs the callback
        /// constructor.
        /// </summary>
        public SolarCommand()
        {

        }

        public bool AddCommandResponse(string command)
        {
            bool isSolarCommand = false;
            // Only the exact line ".ok;" stops the timer, and it is not added to Response.
            if(command == ok)
            {
                WaitResponseTimer.Dispose();
                this.responseStatus = ResponseStatus.ok;
                isSolarCommand = true;

            }
            else if(command.Contains(error))
            {
                // Any line containing ".error" counts, e.g. "x.error=2"; the timer keeps running.
                this.responseStatus = ResponseStatus.error;
                _Response.Add(command);
                isSolarCommand = true;
            }
            else
            {
                // Data lines return false, so callers treat them as no command reply even though
                // they are collected.
                this.responseStatus = ResponseStatus.data;
                if (!String.IsNullOrEmpty(command))
                {
                    _Response.Add(command);
                }
            }
            return isSolarCommand;
        }
    }
}
