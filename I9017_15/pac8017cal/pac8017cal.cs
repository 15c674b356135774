/*
 * Declares entry points into the native pac_i8017HW.dll for hardware addressed by slot number:
 * reading a raw analog-input value, and setting, reading, saving, loading and recovering gain and
 * offset values, dates and per-channel mA settings. The declarations hold no state; each call goes
 * straight to the native function of the same name and returns its short result code. Parameters
 * marked ref are passed by address, so the native side can write results into the caller's
 * variables.
 */
using System;
using System.Runtime.InteropServices;

namespace LANNOTRA
{
    public class pac8017cal
    {
        public class LANNOTRA
        {
            /// <summary>
            /// The converted value comes back through h14BitVal, not through the return value,
            /// which is only the result code.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_ReadAI14(short slot, int iChannel, short Gain, ref short h14BitVal);
            /// <summary>
            /// Gain values are marshaled as unsigned 16-bit and offset values as signed 16-bit.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_SaveDefaultSetting(short slot, short Gain, UInt16 GainValue, Int16 OffsetValue, short RegistorType);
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
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_LoadDefaultDate(short slot, ref short year, ref short month, ref short day);
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_LoadUserDate(short slot, ref short year, ref short month, ref short day);
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_DumpEEP(short slot);

            /// <summary>
            /// The mA variants select a channel rather than a gain.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_Set_mA_GainOffset_Info(short slot, short ch, UInt16 GainValue, Int16 offsetValue);
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_SaveDefault_mA_Setting(short slot, short ch, UInt16 GainValue, Int16 OffsetValue);
            /// <summary>
            /// Here the channel is a 32-bit int, while the other two mA functions take a 16-bit
            /// short.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern short pac_i8017HW_LoadDefault_mA_Setting(short slot, int ch, ref UInt16 GainValue, ref Int16 OffsetValue);
        }
    }
}
