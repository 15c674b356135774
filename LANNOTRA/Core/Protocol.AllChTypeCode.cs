namespace LANNOTRA
{
    public static partial class Protocol
    {
        /// <summary>
        /// The type codes of the channels 0 to typeCode.Length - 1 (usbAICtrl passes one entry per
        /// AI channel), read one channel at a time with GetChTypeCode. Stops at the first channel
        /// that fails and returns its error code; channels not read keep their entries. 0 when all
        /// were read.
        /// </summary>
        public static short GetAllChTypeCode(CIO io, ref CmdDebug p, byte[] typeCode)
        {
            for (short ch = 0; ch < typeCode.Length; ch++)
            {
                byte code = 0;
                short ret = GetChTypeCode(io, ref p, ch, ref code);
                if (ret != 0)
                {
                    return ret;
                }
                typeCode[ch] = code;
            }
            return 0;
        }
    }
}
