using FenroTia.Resources;
using System;

namespace FenroTia.Model
{
    /// <summary>
    /// Turns a hex status code string into localized text and an LED colour.
    /// </summary>
    public class StatusCode
    {
        [LocalizedResource(typeof(Resource))]
        private enum Status
        {
            HarwareError = 0x03,
            Initializing = 0x13,
            CheckReferences = 0x342,
            PositioningMovingToPosition = 0x04,
            PositioningReachedPosition = 0x02,
            SuntrackingStored = 0x44,
            SuntrackingStoredPower = 0x144,
            SuntrackingLastClock = 0x42,
            SuntrackingGPSClockPower = 0x142,
            SuntrackingGPSClockNoSunsensor = 0x22,
            SuntrackingGPSClockSunsensor = 0x1022,
            SuntrackingGPSClockNoSensorPower = 0x122,
            SuntrackingGPSClockSensorPower = 0x1122,
            SuntrackingGPSClockAdjust = 0x1032,
            SuntrackingGPSClockSensorLess = 0x1012,
            SuntrackingGPSClockSensorLessPower = 0x1112,
        }

         /// <summary>
         /// Green, Orange and Red split the Status values between them and share none, so each
         /// known code maps to exactly one colour.
         /// </summary>
         private enum StatusGreen
        {
            PositioningReachedPosition = 0x02,
            SuntrackingGPSClockNoSunsensor = 0x22,
            SuntrackingGPSClockSunsensor = 0x1022,
            SuntrackingGPSClockNoSensorPower = 0x122,
            SuntrackingGPSClockSensorPower = 0x1122,
            SuntrackingGPSClockSensorLess = 0x1012,
            SuntrackingGPSClockSensorLessPower = 0x1112
        }

        private enum StatusOrange
        {
            PositioningMovingToPosition = 0x04,
            SuntrackingStored = 0x44,
            SuntrackingStoredPower = 0x144,
            SuntrackingLastClock = 0x42,
            SuntrackingGPSClockPower = 0x142,
            SuntrackingGPSClockAdjust = 0x1032
        }

        private enum StatusRed
        {
            HarwareError = 0x03,
            Initializing = 0x13,
            CheckReferences = 0x342
        }

        /// <summary>
        /// Holds the same values as Status. getLedStatusCode takes its descriptions from this type
        /// instead.
        /// </summary>
        [LocalizedResource(typeof(Resource))]
        private enum LedStatus
        {
            HarwareError = 0x03,
            Initializing = 0x13,
            CheckReferences = 0x342,
            PositioningMovingToPosition = 0x04,
            PositioningReachedPosition = 0x02,
            SuntrackingStored = 0x44,
            SuntrackingStoredPower = 0x144,
            SuntrackingLastClock = 0x42,
            SuntrackingGPSClockPower = 0x142,
            SuntrackingGPSClockNoSunsensor = 0x22,
            SuntrackingGPSClockSunsensor = 0x1022,
            SuntrackingGPSClockNoSensorPower = 0x122,
            SuntrackingGPSClockSensorPower = 0x1122,
            SuntrackingGPSClockAdjust = 0x1032,
            SuntrackingGPSClockSensorLess = 0x1012,
            SuntrackingGPSClockSensorLessPower = 0x1112,
        }
        public enum LedStatusColor
        {
            None,
            Red,
            Orange,
            Green
        }

        public string getStatusCode(string statusCode)
        {
            if (!String.IsNullOrEmpty(statusCode))
            {
                // The whole string is read as hex. For example, "1022" gives 0x1022, which is
                // SuntrackingGPSClockSunsensor. A non-hex string makes Convert throw.
                int statusCodeInt = Convert.ToInt32(statusCode, 16);
                return GenericEnum<Status>.GetDescription((Status)statusCodeInt);
            }
            return "";
        }

        public string getLedStatusCode(string statusCode)
        {
            if (!String.IsNullOrEmpty(statusCode))
            {
                int statusCodeInt = Convert.ToInt32(statusCode, 16);
                return GenericEnum<LedStatus>.GetDescription((LedStatus)statusCodeInt);
            }
            return "";
        }
        public LedStatusColor getLedStatusColor(string statusCode)
        {
            if (!String.IsNullOrEmpty(statusCode))
            {
                int statusCodeInt = Convert.ToInt32(statusCode, 16);
                // The colour sets do not overlap, so the order of these checks does not change the
                // result. A code in none of them, or an empty input, gives None.
                if (Enum.IsDefined(typeof(StatusGreen), statusCodeInt))
                {
                    return LedStatusColor.Green;
                }
                else if (Enum.IsDefined(typeof(StatusOrange), statusCodeInt))
                {
                    return LedStatusColor.Orange;
                }
                else if (Enum.IsDefined(typeof(StatusRed), statusCodeInt))
                {
                    return LedStatusColor.Red;
                }
                else
                {
                    return LedStatusColor.None;
                }
            }
            return LedStatusColor.None;
        }
    }
}
