namespace LANNOTRA
{
    /// <summary>
    /// The EEPROM dump that part 053's digital I/O window calls from a handler that no button is
    /// wired to. No file shows the command's text or reply, so no module is asked: it returns 15
    /// (not supported) and leaves the text empty.
    /// </summary>
    public static partial class Protocol
    {
        public static short DumpEEP(CIO io, ref CmdDebug p, byte block, ref string result)
        {
            result = string.Empty;
            return 15;
        }
    }
}
