// EventCenter: the members that only EventCenter.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Runtime.CompilerServices;

namespace LANNOTRA
{
    public static partial class EventCenter
    {
        /// <summary>The grades of OnConfigEvent (the numbers the windows switch on).</summary>
        public enum EventLevel { INFO, ERROR, COMM_CONFIG_INFO, COMM_CONFIG_ERROR, HAPPEN, MODBUS_CONFIG_INFO, Z7_CONFIG_INFO, DETECT_INFO }
        /// <summary>The same grades as part 014's frmAutoConfig names them (part 011's copy of that window switches on the numbers).</summary>
        public enum DoConfigCmdResult { Result_Info, Result_OK, Result_CommunicationFailed, Result_CommunicationError, Result_Message, Result_Warning }

		public static event RestoreIOHandler updateRestoreEvent;


		public static event UpdateCalibrateHandler CalibrateUpdateEvent;


		public delegate void RestoreIOHandler(CIO io);


		public delegate void UpdateCalibrateHandler();


		public static event IOSetChTypeCodeHandler IOChTypeCodeChanged;

		public delegate void IOSetChTypeCodeHandler(short chIndex, short typeCode, short ai_aoType, short direction);


		/// <summary>
		/// Each raise method invokes its event without a null check. At least one handler must be
		/// subscribed first, or a NullReferenceException is thrown.
		/// </summary>
		public static void OnChTypeCodeChanged(short chIndex, short typeCode, short ai_aoType, short direction)
		{
			IOChTypeCodeChanged(chIndex,typeCode,ai_aoType,direction);
		}


		public static void OnUpdateRestoreResult(CIO io)
		{
			updateRestoreEvent(io);
		}


		public static void OnUpdateCalibrate()
		{
			CalibrateUpdateEvent();
		}

    }
}
