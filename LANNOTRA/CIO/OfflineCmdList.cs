/*
 * Turns a firmware string into one integer. Plain hex text is parsed as a whole; a hex major and
 * minor pair split by a dot or comma is packed as major*0x100+minor.
 */
namespace LANNOTRA
{
    using System;

    public static partial class OfflineCmdList
    {
        public static int ToFirmware(string firm)
        {
            string[] parts;
            try
            {
                string[] commaParts = firm.Split(new char[] { ',' });
                string[] dotParts = firm.Split(new char[] { '.' });
                if ((firm.IndexOf(".") < 0) && (firm.IndexOf(",") < 0))
                {
                    // With no separator the whole string is hex, so "1A" gives 26.
                    return Convert.ToInt32(firm, 0x10);
                }
                int major = 0;
                int minor = 0;
                if (firm.IndexOf(".") > 0)
                {
                    parts = dotParts;
                }
                else
                {
                    parts = commaParts;
                }
                major = Convert.ToInt32(parts[0], 0x10);
                minor = Convert.ToInt32(parts[1], 0x10);
                // Major takes the high byte, so "1.2" gives 0x102 = 258.
                return ((major * 0x100) + minor);
            }
            catch (Exception)
            {
                // Any parse error, missing minor part or null input yields 0.
                return 0;
            }
        }
    }
}
