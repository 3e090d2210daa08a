using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
namespace FenroTia.Resources
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	public class Resource
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(Resource.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager("FenroTia.Resources.Resource", typeof(Resource).Assembly);
					Resource.resourceMan = resourceManager;
				}
				return Resource.resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return Resource.resourceCulture;
			}
			set
			{
				Resource.resourceCulture = value;
			}
		}
		public static string lblApplicatie
		{
			get
			{
				return Resource.ResourceManager.GetString("lblApplicatie", Resource.resourceCulture);
			}
		}
		public static string lblCommandos
		{
			get
			{
				return Resource.ResourceManager.GetString("lblCommandos", Resource.resourceCulture);
			}
		}
		public static string lblTrackingCommandos
		{
			get
			{
				return Resource.ResourceManager.GetString("lblTrackingCommandos", Resource.resourceCulture);
			}
		}
		public static string LedStatus_CheckReferences
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_CheckReferences", Resource.resourceCulture);
			}
		}
		public static string LedStatus_HarwareError
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_HarwareError", Resource.resourceCulture);
			}
		}
		public static string LedStatus_Initializing
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_Initializing", Resource.resourceCulture);
			}
		}
		public static string LedStatus_PositioningMovingToPosition
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_PositioningMovingToPosition", Resource.resourceCulture);
			}
		}
		public static string LedStatus_PositioningReachedPosition
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_PositioningReachedPosition", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingGPSClockAdjust
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingGPSClockAdjust", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingGPSClockNoSensorPower
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingGPSClockNoSensorPower", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingGPSClockNoSunsensor
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingGPSClockNoSunsensor", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingGPSClockPower
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingGPSClockPower", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingGPSClockSensorLess
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingGPSClockSensorLess", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingGPSClockSensorLessPower
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingGPSClockSensorLessPower", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingGPSClockSensorPower
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingGPSClockSensorPower", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingGPSClockSunsensor
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingGPSClockSunsensor", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingLastClock
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingLastClock", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingStored
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingStored", Resource.resourceCulture);
			}
		}
		public static string LedStatus_SuntrackingStoredPower
		{
			get
			{
				return Resource.ResourceManager.GetString("LedStatus_SuntrackingStoredPower", Resource.resourceCulture);
			}
		}
		public static string MainWindow_Title
		{
			get
			{
				return Resource.ResourceManager.GetString("MainWindow_Title", Resource.resourceCulture);
			}
		}
		public static string Status_MovingDueToEncoderFailure
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_MovingDueToEncoderFailure", Resource.resourceCulture);
			}
		}
		public static string Status_AcceptingMotionCommands
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_AcceptingMotionCommands", Resource.resourceCulture);
			}
		}
		public static string Status_AccFindingEdgeOfRefSensor
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_AccFindingEdgeOfRefSensor", Resource.resourceCulture);
			}
		}
		public static string Status_CalculatingSunPositionClear
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_CalculatingSunPositionClear", Resource.resourceCulture);
			}
		}
		public static string Status_CalculatingSunPositionRewinding
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_CalculatingSunPositionRewinding", Resource.resourceCulture);
			}
		}
		public static string Status_CalculatingSunPositionTracking
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_CalculatingSunPositionTracking", Resource.resourceCulture);
			}
		}
		public static string Status_CalculatingSunPositionWaiting
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_CalculatingSunPositionWaiting", Resource.resourceCulture);
			}
		}
		public static string Status_CheckReferences
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_CheckReferences", Resource.resourceCulture);
			}
		}
		public static string Status_EncodeFailure
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_EncodeFailure", Resource.resourceCulture);
			}
		}
		public static string Status_EncoderDisabled
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_EncoderDisabled", Resource.resourceCulture);
			}
		}
		public static string Status_FailedToFindRefSensor
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_FailedToFindRefSensor", Resource.resourceCulture);
			}
		}
		public static string Status_FailedToFindSensor
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_FailedToFindSensor", Resource.resourceCulture);
			}
		}
		public static string Status_FindingEdgeOfRefSensor
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_FindingEdgeOfRefSensor", Resource.resourceCulture);
			}
		}
		public static string Status_FindingSun
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_FindingSun", Resource.resourceCulture);
			}
		}
		public static string Status_FollowingSun
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_FollowingSun", Resource.resourceCulture);
			}
		}
		public static string Status_GettingEncoderOffsetFailed
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_GettingEncoderOffsetFailed", Resource.resourceCulture);
			}
		}
		public static string Status_HarwareError
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_HarwareError", Resource.resourceCulture);
			}
		}
		public static string Status_Initializing
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_Initializing", Resource.resourceCulture);
			}
		}
		public static string Status_InProcessOfStopping
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_InProcessOfStopping", Resource.resourceCulture);
			}
		}
		public static string Status_MotorEncoderDisabled
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_MotorEncoderDisabled", Resource.resourceCulture);
			}
		}
		public static string Status_MotorSlipped
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_MotorSlipped", Resource.resourceCulture);
			}
		}
		public static string Status_MovementDone
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_MovementDone", Resource.resourceCulture);
			}
		}
		public static string Status_MovingOverTrafelRange
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_MovingOverTrafelRange", Resource.resourceCulture);
			}
		}
		public static string Status_MovingTowardsRefSensor
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_MovingTowardsRefSensor", Resource.resourceCulture);
			}
		}
		public static string Status_MovingTowardsResetPosition
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_MovingTowardsResetPosition", Resource.resourceCulture);
			}
		}
		public static string Status_NotFunctioning
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_NotFunctioning", Resource.resourceCulture);
			}
		}
		public static string Status_OnResetPosition
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_OnResetPosition", Resource.resourceCulture);
			}
		}
		public static string Status_OperatingNormally
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_OperatingNormally", Resource.resourceCulture);
			}
		}
		public static string Status_PositioningMovingToPosition
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_PositioningMovingToPosition", Resource.resourceCulture);
			}
		}
		public static string Status_PositioningReachedPosition
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_PositioningReachedPosition", Resource.resourceCulture);
			}
		}
		public static string Status_PowerSave
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_PowerSave", Resource.resourceCulture);
			}
		}
		public static string Status_RefSensorTestFailed
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_RefSensorTestFailed", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingAcceptingReset
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingAcceptingReset", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingAccuratelyRefSensors
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingAccuratelyRefSensors", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingGettingEncoderOffsets
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingGettingEncoderOffsets", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingGloballyFindingRefSensors
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingGloballyFindingRefSensors", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingMovingToResetPosition
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingMovingToResetPosition", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingMovingTowardsSensors
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingMovingTowardsSensors", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingPreparingSelectedFunctionFU
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingPreparingSelectedFunctionFU", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingPreparingSelectedFunctionFUAtHome
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingPreparingSelectedFunctionFUAtHome", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingPreparingSelectedFunctionFUDefaultCircle
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingPreparingSelectedFunctionFUDefaultCircle", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingRequestEncoderOffsets
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingRequestEncoderOffsets", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingTestingSensors
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingTestingSensors", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingWaitingAndMovingOverTravelRange
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingWaitingAndMovingOverTravelRange", Resource.resourceCulture);
			}
		}
		public static string Status_ResettingWaitingTillReset
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_ResettingWaitingTillReset", Resource.resourceCulture);
			}
		}
		public static string Status_Slipped
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_Slipped", Resource.resourceCulture);
			}
		}
		public static string Status_Stopped
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_Stopped", Resource.resourceCulture);
			}
		}
		public static string Status_Stopping
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_Stopping", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingGPSClockAdjust
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingGPSClockAdjust", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingGPSClockNoSensorPower
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingGPSClockNoSensorPower", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingGPSClockNoSunsensor
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingGPSClockNoSunsensor", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingGPSClockPower
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingGPSClockPower", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingGPSClockSensorLess
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingGPSClockSensorLess", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingGPSClockSensorLessPower
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingGPSClockSensorLessPower", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingGPSClockSensorPower
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingGPSClockSensorPower", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingGPSClockSunsensor
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingGPSClockSunsensor", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingLastClock
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingLastClock", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingStored
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingStored", Resource.resourceCulture);
			}
		}
		public static string Status_SuntrackingStoredPower
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_SuntrackingStoredPower", Resource.resourceCulture);
			}
		}
		public static string Status_Synchronizing
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_Synchronizing", Resource.resourceCulture);
			}
		}
		public static string Status_WaitingForConditions
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_WaitingForConditions", Resource.resourceCulture);
			}
		}
		public static string Status_WaitingInRef
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_WaitingInRef", Resource.resourceCulture);
			}
		}
		public static string Status_WakeUp
		{
			get
			{
				return Resource.ResourceManager.GetString("Status_WakeUp", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_AdsjustmentOk
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_AdsjustmentOk", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_CcmLimitSensorActivated
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_CcmLimitSensorActivated", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_CcwFlagSet
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_CcwFlagSet", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_CwFlagSet
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_CwFlagSet", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_CwLimitSensorActivated
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_CwLimitSensorActivated", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_FanOn
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_FanOn", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_InMotion
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_InMotion", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_OpAuto
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_OpAuto", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_RefFlagSet
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_RefFlagSet", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_RefSearch
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_RefSearch", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_RefSensorActivated
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_RefSensorActivated", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_RefSensorError
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_RefSensorError", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_SystemTime
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_SystemTime", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_UsingSunSensor
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_UsingSunSensor", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_ValidGPSAltitude
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_ValidGPSAltitude", Resource.resourceCulture);
			}
		}
		public static string StatusFlags_ValidGPSPosition
		{
			get
			{
				return Resource.ResourceManager.GetString("StatusFlags_ValidGPSPosition", Resource.resourceCulture);
			}
		}
		internal Resource()
		{
		}
	}
}
