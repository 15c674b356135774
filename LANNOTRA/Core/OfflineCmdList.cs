/*
 * Converts a hex firmware version string to an integer: a plain value is parsed directly, while
 * "major.minor" or "major,minor" gives major*256 + minor; any parsing exception returns 0.
 */
using System;

namespace LANNOTRA
{    
    
    public static class OfflineCmdList
    {
        public static int ToFirmware(string firm) {
            try
            {
                if (firm.IndexOf(".") < 0 && firm.IndexOf(",") < 0)
                {
                    return Convert.ToInt32(firm, 16);
                }

                string[] key_arry;
                if (firm.IndexOf(".") > 0)
                {
                    key_arry = firm.Split('.');
                    // For example "1.2A" gives 1*256 + 0x2A = 298; any parts after the second are
                    // ignored.
                    return (Convert.ToInt32(key_arry[0], 16) * 256) + Convert.ToInt32(key_arry[1], 16);
                }

                key_arry = firm.Split(',');
                return (Convert.ToInt32(key_arry[0], 16) * 256) + Convert.ToInt32(key_arry[1], 16);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
