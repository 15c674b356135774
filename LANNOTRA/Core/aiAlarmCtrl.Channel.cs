using System;

namespace LANNOTRA
{
    /// <summary>
    /// The form of the AI alarm control that the analog windows use: it takes the channel type
    /// codes from the module (CIO.useAITypeCode) and is told of one channel's range change at a time.
    /// </summary>
    public partial class aiAlarmCtrl
    {
        public aiAlarmCtrl(CIO io)
            : this(io, io.isOffline, ChannelTypes(io))
        {
        }

        /// <summary>A copy of the module's per-channel type codes, at least one entry per DO channel.</summary>
        private static byte[] ChannelTypes(CIO io)
        {
            int n = Math.Max(1, Math.Max(io.module.doCh, io.useAITypeCode == null ? 0 : io.useAITypeCode.Length));
            byte[] codes = new byte[n];
            if (io.useAITypeCode != null)
                Array.Copy(io.useAITypeCode, codes, io.useAITypeCode.Length);
            return codes;
        }

        /// <summary>Takes channel ch's type code from the module into the control and its limit boxes.</summary>
        private void TakeChannelType(short ch)
        {
            if (gIO.useAITypeCode == null || ch < 0 || ch >= gIO.useAITypeCode.Length || ch >= channelTypeCode.Length)
                return;
            channelTypeCode[ch] = gIO.useAITypeCode[ch];
            if (txtHLimit != null && ch < txtHLimit.Length)
            {
                txtHLimit[ch].Text = Var.gTypeMax[channelTypeCode[ch]].ToString();
                txtLLimit[ch].Text = Var.gTypeMin[channelTypeCode[ch]].ToString();
            }
        }

        /// <summary>
        /// Channel ch's input range changed: its limits go back to the full range of the new type
        /// (the alarms are disabled and the type ranges written, as the control's own reset does),
        /// then the control reads the device's alarm settings again.
        /// </summary>
        public void SetDefaultAlarmConfig(short ch)
        {
            TakeChannelType(ch);
            SetDefaultAlarmConfig();
            GetAlarmConfig();
        }

        /// <summary>Channel ch's type code changed: the limit boxes show the new type's range.</summary>
        public short[] UpdateUseTypeCode(short ch)
        {
            TakeChannelType(ch);
            return alarmArr;
        }
    }
}
