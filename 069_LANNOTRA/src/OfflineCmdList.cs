namespace LANNOTRA
{
    using System;

    public static partial class OfflineCmdList
    {
        /// <summary>
        /// Parses firmware text as hex; a dot or comma splits major and minor, giving
        /// major*256+minor, e.g. "1.2A" gives 0x12A (298). Null or unparsable text returns 0.
        /// </summary>
        public static int ToFirmware(string firm)
        {
            string[] strArray;
            try
            {
                string[] strArray1 = firm.Split(new char[] { ',' });
                string[] strArray2 = firm.Split(new char[] { '.' });
                if ((firm.IndexOf(".") < 0) && (firm.IndexOf(",") < 0))
                {
                    return Convert.ToInt32(firm, 0x10);
                }
                int num = 0;
                int num2 = 0;
                // A dot at index 0 falls to the comma split, which then has one part, so indexing
                // [1] throws and yields 0.
                if (firm.IndexOf(".") > 0)
                {
                    strArray = strArray2;
                }
                else
                {
                    strArray = strArray1;
                }
                num = Convert.ToInt32(strArray[0], 0x10);
                num2 = Convert.ToInt32(strArray[1], 0x10);
                return ((num * 0x100) + num2);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
