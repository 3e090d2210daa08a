/*
 * Turns a motor status string into readable text the same way InstrumentStatus does, but from
 * other positions. From index 4 on, the text is a hexadecimal state number mapped to a Status
 * description. The two characters at indexes 2 and 3 are a hex bit mask mapped to StatusFlags
 * descriptions.
 */
using FenroTia.Resources;
using System;
using System.Collections.Generic;

namespace FenroTia.Model
{
    public class MotorStatus
    {
        [LocalizedResource(typeof(Resource))]
        private enum Status
        {
            MovingTowardsResetPosition = 0x01,
            OnResetPosition = 0x02,
            MovingTowardsRefSensor = 0x03,
            AccFindingEdgeOfRefSensor = 0x04,
            OperatingNormally = 0x06,
            FindingSun = 0x0A,
            FollowingSun = 0x0B,
            MotorEncoderDisabled = 0xF0,
            MovingDueToEncoderFailure = 0xF1,
            EncodeFailure = 0xF2,
            MovementDone = 0xF3,
            MovingOverTrafelRange = 0xF4,
            WaitingInRef = 0xF5,
            WakeUp = 0xF6,
            PowerSave = 0xF7,
            MotorSlipped = 0xF8,
            FailedToFindRefSensor = 0xF9,
            FindingEdgeOfRefSensor = 0xFC,
            Synchronizing = 0xFD,
            Stopped = 0xFE,
            Stopping = 0xFF
        }
        
         [LocalizedResource(typeof(Resource))]
        private enum StatusFlags
        {
            InMotion = 0x01,
            RefSensorError = 0x02,
            RefSensorActivated = 0x04,
            CcmLimitSensorActivated = 0x08,
            CwLimitSensorActivated = 0x10,
            RefFlagSet = 0x20,
            CcwFlagSet =0x40,
            CwFlagSet =0x80
            
        }

        /// <summary>
        /// Kept in ascending value order by Enum.GetValues, so flag names come out lowest bit
        /// first.
        /// </summary>
        private StatusFlags[] StatusFlagsValues = (StatusFlags[])Enum.GetValues(typeof(StatusFlags));


        public string getMotorStatus(string motorStatus)
        {
          if(!String.IsNullOrEmpty(motorStatus)){
              // Input shorter than 4 characters makes Substring throw; for "0A210B" the code is
              // "0B", value 11, FollowingSun.
              string statusCode = motorStatus.Substring(4);
              int statusCodeInt = Convert.ToInt32(statusCode, 16);
              return GenericEnum<Status>.GetDescription((Status)statusCodeInt);
          }
          return "";
        }

        public List<string> getMotorFlags(string motorStatus)
        {
            List<string> flags = new List<string>();
            if (!String.IsNullOrEmpty(motorStatus))
            {
                // For "0A210B" this is "21" = 0x21, giving InMotion then RefFlagSet; neither
                // method reads the first two characters.
                string flagsCode = motorStatus.Substring(2, 2);
                if (!String.IsNullOrEmpty(flagsCode))
                {
                    StatusFlags flagsCodeInt = (StatusFlags)Convert.ToUInt32(flagsCode, 16);
                    foreach (StatusFlags sf in StatusFlagsValues)
                    {
                        if((flagsCodeInt & sf) == sf)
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
