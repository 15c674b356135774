/*
 * Declares static P/Invoke signatures for functions in pac_i8017HW.dll, addressed by slot, with
 * gain and register-type selectors as 16-bit integers and a short return value from each. The
 * class holds no state, and each call goes straight to the native library, so that DLL must be
 * loadable when a method is first called. Parameters marked ref pass the caller's variable by
 * reference, which lets the native side write results into it.
 */
using System;
using System.Runtime.InteropServices;

namespace LANNOTRA
{

    public class pac8017cal
    {
        /// <summary>
        /// Nested class with the same name as the namespace, so callers reach these entry points as
        /// pac8017cal.LANNOTRA.
        /// </summary>
        public class LANNOTRA
        {
			#region Function

            #region DllImport

          
            /// <summary>
            /// iChannel is the only 32-bit argument here; the reading comes back through h14BitVal.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
			public static extern short pac_i8017HW_ReadAI14(short slot, int iChannel, short Gain, ref short h14BitVal);
			[DllImport("pac_i8017HW.dll")]
			public static extern short pac_i8017HW_SaveDefaultSetting(short slot, short Gain, UInt16 GainValue, Int16 OffsetValue, short RegistorType);			
            /// <summary>
            /// GainValue is unsigned 16-bit and OffsetValue signed 16-bit, in this and the other
            /// gain/offset calls.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_ReadGainOffset_Info(short slot, short Gain, ref UInt16 GainValue, ref Int16 OffsetValue);
			[DllImport("pac_i8017HW.dll")]
			public static extern short pac_i8017HW_LoadDefaultSetting(short slot, short Gain, ref UInt16 GainValue, ref Int16 OffsetValue, short RegistorType);			
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_RecoverDefaultSetting(short slot, short RegistorType);
            [DllImport("pac_i8017HW.dll")]
			public static extern short pac_i8017HW_SetGainOffset_Info(short slot, short Gain, UInt16 GainValue, Int16 offsetValue);
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_SaveUserDate(short slot, short year, short month, short day);
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_SaveDefaultDate(short slot, short year, short month, short day);
            /// <summary>
            /// Year, month and day are returned through the three ref arguments, as in LoadUserDate
            /// below.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_LoadDefaultDate(short slot, ref short year, ref short month, ref short day);

            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_LoadUserDate(short slot, ref short year, ref short month, ref short day);

            /// <summary>
            /// Takes only the slot and returns just the status short.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_DumpEEP(short slot);
			#endregion

			#endregion

		}


	}
}
