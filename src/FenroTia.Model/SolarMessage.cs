/*
 * Parses the extended status line, split on ';', and exposes each piece by fixed position. The
 * pieces are host name, date, time, solar and axis angles, latitude, longitude, air pressure,
 * status code, instrument and motor status strings, and checksum. AddMessage replaces the raw line
 * and split on every call. It returns true only for a line of exactly seventeen pieces whose first
 * piece is ".status=1". Each getter returns an empty string unless the current split has seventeen
 * pieces, so a line of any other shape blanks every field instead of keeping earlier values.
 */
using System;

namespace FenroTia.Model
{
    public class SolarMessage : IMessage
    {
        /// <summary>
        /// Seventeen pieces, but the getters read only indexes 0 to 15; a line of sixteen fields
        /// ending in ';' produces this count, with an empty seventeenth piece.
        /// </summary>
        private const int NumberOfMessageFields = 17;
        private const String _ExtendedMessage = ".status=1";
        private string _Message;
        private string[] _SplittedMessage;
        private String _MessageType;

        /// <summary>
        /// With the default empty string the split has one piece, so every getter returns "" until
        /// a matching line arrives; Split throws on null.
        /// </summary>
        public SolarMessage(string message = "")
        {
            AddMessage(message);
        }

        public bool AddMessage(string message)
        {
            this._Message = message;
            // Example: ".status=1;h;d;t;1;2;3;4;5;6;7;8;9;A;B;C;" splits into seventeen pieces, so
            // AddMessage returns true, SolarAngleAzimuth returns "1" and Checksum returns "C".
            this._SplittedMessage = message.Split(';');
            // The comparison is exact and case-sensitive, and it goes through MessageType, which
            // is blank for other counts, so a ".status=1" line of the wrong length returns false.
            return (this.MessageType == _ExtendedMessage);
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
            // Setters skip the count check: on a split shorter than the index they throw
            // IndexOutOfRangeException, and they never update the raw line returned by Name.
            set { _SplittedMessage[0] = value; }
        }
        public string HostName {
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

        public string AxisAngleAzimuth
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

        public string AxisAngleZenith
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

        public string Latitude
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[8];
                }
                return "";
            }
            set { _SplittedMessage[8] = value; }
        }

        /// <summary>
        /// Longitude is not part of IMessage, so it can be reached only through a SolarMessage
        /// reference.
        /// </summary>
        public string Longitude
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[9];
                }
                return "";
            }
            set { _SplittedMessage[9] = value; }
        }

        public string AirPressure
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[10];
                }
                return "";
            }
            set { _SplittedMessage[10] = value; }
        }

        public string StatusCode
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[11];
                }
                return "";
            }
            set { _SplittedMessage[11] = value; }
        }

        public string InstrumentStatus
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[12];
                }
                return "";
            }
            set { _SplittedMessage[12] = value; }
        }

        public string AzimuthMotorStatus
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[13];
                }
                return "";
            }
            set { _SplittedMessage[13] = value; }
        }

        public string ZenithMotorStatus
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[14];
                }
                return "";
            }
            set { _SplittedMessage[14] = value; }
        }

        public string Checksum
        {
            get
            {
                if (_SplittedMessage.Length == NumberOfMessageFields)
                {
                    return _SplittedMessage[15];
                }
                return "";
            }
            set { _SplittedMessage[15] = value; }
        }

        /// <summary>
        /// Returns the whole unsplit line from the last AddMessage; setting it replaces that text
        /// without re-splitting, so the positional fields keep their values.
        /// </summary>
        public string Name
        {
            get { return _Message; }
            set { _Message = value; }
        }
    }
}
