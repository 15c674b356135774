/*
 * Declares a second set of P/Invoke signatures for pac_i8017HW.dll, the same library as
 * pac8017cal. Int16 is the C# name for short, so the voltage, date and recovery entries have the
 * same types as the pac8017cal declarations. The current section adds calls keyed by a channel
 * number instead of a gain selector, each carrying a 16-bit gain/offset pair. Argument widths are
 * not uniform: some current calls declare slot or channel as int, which passes a 32-bit value
 * where other calls pass 16 bits. Nothing is cached, and each call goes straight to the native
 * library.
 */
using System;
using System.Runtime.InteropServices;

namespace LANNOTRA
{
    public class pac9017cal
    {

        /// <summary>
        /// Same entry points as pac8017cal.LANNOTRA, plus per-channel current-range calls; both
        /// classes map to the same native library.
        /// </summary>
        public class LANNOTRA
        {
            #region DllImport
            #region Voltage
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_ReadAI14(short slot, int iChannel, Int16 Gain, ref Int16 h14BitVal);
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_SaveDefaultSetting(short slot, Int16 Gain, UInt16 GainValue, Int16 OffsetValue, Int16 RegistorType);
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_ReadGainOffset_Info(short slot, Int16 Gain, ref UInt16 GainValue, ref Int16 OffsetValue);
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_LoadDefaultSetting(short slot, Int16 Gain, ref UInt16 GainValue, ref Int16 OffsetValue, Int16 RegistorType);
            #endregion
            #region Current



            /// <summary>
            /// Slot is declared int here, unlike the short slot in the other declarations.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_Read_mA_GainOffset(int slot, Int16 ch, ref UInt16 GainValue, ref Int16 offsetValue);
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_Set_mA_GainOffset_Info(short slot, Int16 ch, UInt16 GainValue, Int16 offsetValue);
            /// <summary>
            /// Unlike SaveDefaultSetting, this takes a channel instead of a gain selector and has
            /// no register-type argument.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_SaveDefault_mA_Setting(short slot, Int16 ch, UInt16 GainValue, Int16 OffsetValue);
            /// <summary>
            /// Channel is declared int here while the other current calls use Int16.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_LoadDefault_mA_Setting(short slot, int ch, ref UInt16 GainValue, ref Int16 OffsetValue);

            #endregion
            /// <summary>
            /// Takes only a slot and a register-type selector, with no gain or channel.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_RecoverDefaultSetting(short slot, Int16 RegistorType);
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_SetGainOffset_Info(short slot, Int16 Gain, UInt16 GainValue, Int16 offsetValue);
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_SaveUserDate(short slot, Int16 year, Int16 month, Int16 day);
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_SaveDefaultDate(Int16 slot, Int16 year, Int16 month, Int16 day);
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_LoadDefaultDate(Int16 slot, ref Int16 year, ref Int16 month, ref Int16 day);
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_LoadUserDate(Int16 slot, ref Int16 year, ref Int16 month, ref Int16 day);
            /// <summary>
            /// Returns only the status value, with no ref output.
            /// </summary>
            [DllImport("pac_i8017HW.dll")]
            public static extern Int16 pac_i8017HW_DumpEEP(Int16 slot);


            #endregion

        }
    }
}
