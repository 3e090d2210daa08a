/*
 * Parses a short status line split on ';' and exposes its pieces by position through IMessage.
 * AddMessage replaces the stored line and split array on every call. It reports whether the line
 * has exactly nine pieces and starts with ".status=0". Each getter returns an empty string unless
 * the current split has nine pieces, and setters write straight into the split array. The IMessage
 * fields this format lacks are fixed at empty.
 */
using System;

namespace FenroTia.Model
{
    public class SimpleSolarMessage : IMessage
    {
        private const int NumberOfMessageFields = 9;
        private const String _SimpleMessage = ".status=0";
        private string _Message;
        private string[] _SplittedMessage;
        private String _MessageType;

        /// <summary>
        /// The default empty string splits into one empty piece, so every getter returns "" until a
        /// nine-piece line is added; a null message makes Split throw.
        /// </summary>
        public SimpleSolarMessage(string message = "")
        {
            AddMessage(message);
        }

        public bool AddMessage(string message)
        {
            this._Message = message;
            // For ".status=0;h;d;t;a;z;s;c;" the trailing ';' gives nine pieces, the last one
            // empty, so the checks pass and Checksum returns "c".
            this._SplittedMessage = message.Split(';');
            // A nine-piece line with another first piece returns false, and so does a ".status=0"
            // line with another piece count; the split is replaced either way.
            return (this.MessageType == _SimpleMessage);
        }

        public string MessageType
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[0];
                }
                return "";
            }
            // Setters index the array without the count check, so on a short split they throw
            // IndexOutOfRangeException; they change only the split, not the stored raw line.
            set { _SplittedMessage[0] = value; }
        }
        public string HostName
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[1];
                }
                return "";
            }
            set { _SplittedMessage[1] = value; }
        }

        public string Date
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[2];
                }
                return "";
            }
            set { _SplittedMessage[2] = value; }
        }

        public string Time
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[3];
                }
                return "";
            }
            set { _SplittedMessage[3] = value; }
        }

        public string SolarAngleAzimuth
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[4];
                }
                return "";
            }
            set { _SplittedMessage[4] = value; }
        }

        public string SolarAngleZenith
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[5];
                }
                return "";
            }
            set { _SplittedMessage[5] = value; }
        }

        public string StatusCode
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[6];
                }
                return "";
            }
            set { _SplittedMessage[6] = value; }
        }

        public string Checksum
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[7];
                }
                return "";
            }
            set { _SplittedMessage[7] = value; }
        }

        public string InstrumentStatus
        {
            // These always read as empty and discard assignments, so callers using this type
            // through IMessage see blanks for instrument, axis, position, pressure and motor data.
            get { return ""; }
            set { }
        }

        public string AxisAngleAzimuth
        {
            get { return ""; }
            set { }
        }

        public string AxisAngleZenith
        {
            get { return ""; }
            set { }
        }

        public string Latitude
        {
            get { return ""; }
            set { }
        }

        public string AirPressure
        {
            get { return ""; }
            set { }
        }

        public string AzimuthMotorStatus
        {
            get { return ""; }
            set { }
        }

        public string ZenithMotorStatus
        {
            get { return ""; }
            set { }
        }
    }
}
