/*
 * Parses a hex firmware version, given as one number or as major and minor parts joined by a dot
 * or comma, into one integer with the major part shifted up a byte.
 */
namespace LANNOTRA {
    using System;
    using System.Resources;
    using System.Runtime.CompilerServices;
    
    
    public static partial class DCONDatabase {
        public static int ToFirmware(string firm)
        {
            //Firmware : Convert hex string (0xXX.YY ,...) to BCD (XXYY ...)
            try {

                // 0xXX.YY
                string h = string.Empty;

                if((firm.IndexOf(".") < 0) && (firm.IndexOf(",") < 0)){

                    return Convert.ToInt32(firm, 16);

                }
                else {

                    string w = string.Empty;

                    string[] s;

                    if(firm.IndexOf(".") > 0){

                        s = firm.Split('.');
                        // Example: "0x01.23" gives 1*256 + 0x23 = 291, which is 0x0123.
                        return Convert.ToInt32(s[0], 16)*256 + Convert.ToInt32(s[1], 16);

                    }else{

                        s = firm.Split(',');
                        return Convert.ToInt32(s[0], 16)*256 + Convert.ToInt32(s[1], 16);

                    }

                }

            }
            catch(Exception) {

                // Null, empty or non-hex text, or a separator with nothing after it, ends here and
                // yields 0.
                return 0;

            }
        }
    }
}
