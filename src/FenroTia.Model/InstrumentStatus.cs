/*
 * Turns an instrument status string into readable text. One part of the string is read as a
 * hexadecimal state number and mapped to a Status description; another is read as a hexadecimal
 * bit mask, and each set bit maps to a StatusFlags description. Descriptions come from
 * GenericEnum.GetDescription, and both enums are marked for localized resources. The two methods
 * read different fixed positions of the same string and do not depend on each other.
 */
using FenroTia.Resources;
using System;
using System.Collections.Generic;

namespace FenroTia.Model
{
    public class InstrumentStatus
    {
        [LocalizedResource(typeof(Resource))]
        private enum Status
        {
            EncoderDisabled = 2,
            GettingEncoderOffsetFailed = 3,
            FailedToFindSensor = 4,
            RefSensorTestFailed = 5,
            Slipped = 6,
            NotFunctioning = 7,
            WaitingForConditions = 10,
            InProcessOfStopping = 11,
            ResettingRequestEncoderOffsets = 15,
            ResettingGettingEncoderOffsets = 16,
            ResettingMovingToResetPosition = 19,
            ResettingWaitingTillReset = 20,
            ResettingTestingSensors = 21,
            ResettingMovingTowardsSensors = 22,
            ResettingGloballyFindingRefSensors = 23,
            ResettingAccuratelyRefSensors = 24,
            ResettingAcceptingReset = 25,
            ResettingWaitingAndMovingOverTravelRange= 26,
            ResettingPreparingSelectedFunctionFU = 27,
            ResettingPreparingSelectedFunctionFUAtHome = 28,
            ResettingPreparingSelectedFunctionFUDefaultCircle = 29,
            AcceptingMotionCommands = 40,
            CalculatingSunPositionClear = 50,
            CalculatingSunPositionWaiting = 51,
            CalculatingSunPositionTracking = 52,
            CalculatingSunPositionRewinding = 53 
        }


        [LocalizedResource(typeof(Resource))]
        private enum StatusFlags
        {
            RefSearch = 0x000001,
            OpAuto = 0x000002,
            ValidGPSPosition = 0x000008,
            ValidGPSAltitude = 0x000010,
            SystemTime = 0x000020,
            UsingSunSensor = 0x000040,
            FanOn = 0x000080,
            AdsjustmentOk = 0x000100
            
        }

        /// <summary>
        /// Cached per instance; Enum.GetValues returns the flags in ascending value order, which
        /// fixes the order of names in getInstrumentFlags.
        /// </summary>
        private StatusFlags[] StatusFlagsValues = (StatusFlags[])Enum.GetValues(typeof(StatusFlags));

        public string getInstrumentStatus(string instrumentStatus)
        {
            if (!String.IsNullOrEmpty(instrumentStatus))
            {
                // Everything from index 8 on is the state number, so the input must be at least 8
                // characters or Substring throws; for "0000010A34" this takes "34", hex 0x34 = 52,
                // CalculatingSunPositionTracking.
                string statusCode = instrumentStatus.Substring(8);
                int statusCodeInt = Convert.ToInt32(statusCode, 16);
                return GenericEnum<Status>.GetDescription((Status)statusCodeInt);
            }
            return "";
        }
        public List<string> getInstrumentFlags(string instrumentStatus)
        {
            List<string> flags = new List<string>();
            if (!String.IsNullOrEmpty(instrumentStatus))
            {
                // Exactly the three characters at indexes 5 to 7 form the mask; for "0000010A34"
                // that is "10A" = 0x10A, whose bits 0x002, 0x008 and 0x100 give OpAuto,
                // ValidGPSPosition and AdsjustmentOk in that order.
                string flagsCode = instrumentStatus.Substring(5, 3);
                if (!String.IsNullOrEmpty(flagsCode))
                {
                    StatusFlags flagsCodeInt = (StatusFlags)Convert.ToUInt32(flagsCode, 16);
                    foreach (StatusFlags sf in StatusFlagsValues)
                    {
                        if ((flagsCodeInt & sf) == sf)
                        {
                            flags.Add(GenericEnum<StatusFlags>.GetDescription(sf));

                        }
                    }
                }
            }
            return flags;
        }
    }
}
