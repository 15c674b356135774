/*
 * Reads a text listing of I/O modules, one per line, into CIO objects and can write that listing
 * back. Load splits each line on semicolons and maps the fields by position: port name, module
 * name, slot or network address, baud rate, checksum, data format, then protocol and description
 * at index seven. It keeps the raw lines next to the parsed objects, and Save writes only those
 * raw lines, so changes made to the CIO objects are not saved through it. Every CIO built here
 * shares the SerialPort given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Ports;


namespace LANNOTRA
{
    public class SearchInfo
    {
        public SearchInfo(SerialPort com)
        {
            uart = com;
            ioInfoList = new List<string>();
            fileIOList = new List<CIO>();
        }

        /// <summary>
        /// This initializer runs before the constructor body, which then replaces the port with the
        /// one passed in.
        /// </summary>
        SerialPort uart = new SerialPort("COM1"); // default port is COM1
        public List<CIO> fileIOList = new List<CIO>();
        public List<string> ioInfoList = new List<string>();

        public bool Load(String path)
        {
            // Each Load replaces both the parsed list and the raw lines kept for Save.
            fileIOList = new List<CIO>();
            ioInfoList.Clear();

            if (FileUtil.IsFileExist(path))
            {
                // Encoding.Default is used here and in Save, so lines are written back with the
                // same encoding they were read with.
                StreamReader sr = new StreamReader(path, Encoding.Default);
                while (!sr.EndOfStream)
                {
                    String str = sr.ReadLine();

                    ioInfoList.Add(str);

                    // A line with fewer than eight fields throws an IndexOutOfRangeException when
                    // a missing index is read, which ends the whole Load.
                    String[] split = str.Split(';');

                    CIO io = new CIO(uart);
                    io.isRemote = false;
                    // Drops the first three characters of the port name, so "COM3" gives 3.
                    io.usePort = Convert.ToInt16(split[0].Substring(3));

                    // This branch runs when the field starts with "-" and carries a suffix in
                    // parentheses; a lone dash takes the plain-name branch below.
                    if (split[1].StartsWith("-") && split[1].IndexOf('(') >= 0)
                    {
                        if (split[1].IndexOf("(87K)") >= 0)
                        {
                            io.module.moduleType = 1;
                            // Removes the leading dash and the five-character "(87K)" suffix, so
                            // "-ABCD(87K)" (length 10) keeps Substring(1, 4), "ABCD".
                            io.module.ID = split[1].Substring(1, split[1].Length - 6);
                        }
                        else if (split[1].IndexOf("(8K)") >= 0)
                        {
                            io.module.moduleType = 2;
                            // Same trim for the four-character "(8K)" suffix: Length - 5 drops the
                            // dash plus the suffix.
                            io.module.ID = split[1].Substring(1, split[1].Length - 5);
                        }
                        else
                        {
                            io.module.moduleType = -1;
                            io.module.ru87K = true;
                            String[] tmp = split[1].Split('(');
                            // Takes the second character after "(" as a one-digit slot, so only
                            // slots 0 to 9 can be read; the ID trim below assumes a four-character
                            // suffix.
                            io.slotLocate = Convert.ToInt16(tmp[1].Substring(1, 1));
                            io.module.ID = split[1].Substring(1, split[1].Length - 5);
                        }
                    }
                    else
                    {
                        io.module.ID = split[1];
                        switch (split[1])
                        {
                            case "RU-87P1":
                            case "RU-87P2":
                            case "RU-87P4":
                            case "RU-87P8":
                            case "ET-87P4":
                            case "ET-87P8":
                            case "USB-87P1":
                            case "USB-87P2":
                            case "USB-87P4":
                            case "USB-87P8":
                                {
                                    string[] tmp = split[1].Split('-');
                                    // The text after the dash looks like "87P4", and its fourth
                                    // character is the slot count, so "USB-87P8" gives 8.
                                    Int16 slot_count = Convert.ToInt16(tmp[1].Substring(3, 1));
                                    io.module.slotCount = slot_count;
                                    break;
                                }
                        }
                    }

                    io.module.Aliases = io.module.ID;

                    // Both branches below set moduleType again, so the final moduleType comes from
                    // this field rather than from the name parsing above; slotLocate is also set
                    // again in both.
                    if (split[2].IndexOf("Slot") >= 0)
                    {
                        if (split[1].Substring(0, 2) == "87")
                        {// Local R-87

                            io.module.moduleType = -1;
                            io.netAddress = 0;
                        }
                        else
                        {                            
                            io.module.moduleType = 0;
                            io.netAddress = 0;
                        }

                        // The text after the four letters of "Slot" is the slot number, so "Slot5"
                        // gives 5.
                        io.slotLocate = Convert.ToInt16(split[2].Substring(4));
                    }
                    else
                    {// DCON protocl

                        io.module.moduleType = -1;
                        io.slotLocate = -1;

                        String[] tmp = split[2].Split('[');
                        // The address is the text before the first "[", read as a decimal number.
                        io.netAddress = Convert.ToInt16(tmp[0]);
                    }

                    // Rates map to the codes 10 down to 3 in falling order; any other text leaves
                    // useBaudrate unchanged.
                    if (split[3] == "115200")
                        io.useBaudrate = 10;
                    else if (split[3] == "57600")
                        io.useBaudrate = 9;
                    else if (split[3] == "38400")
                        io.useBaudrate = 8;
                    else if (split[3] == "19200")
                        io.useBaudrate = 7;
                    else if (split[3] == "9600")
                        io.useBaudrate = 6;
                    else if (split[3] == "4800")
                        io.useBaudrate = 5;
                    else if (split[3] == "2400")
                        io.useBaudrate = 4;
                    else if (split[3] == "1200")
                        io.useBaudrate = 3;

                    // Only the exact text "Enable" turns the checksum on; anything else, including
                    // other letter case, counts as off.
                    if (split[4] == "Enable")
                        io.useChecksum = 1;
                    else
                        io.useChecksum = 0;





                    String[] d = split[5].Split(',');

                    // Only the four listed formats set the parity, data and stop bits, and
                    // parityIndex follows their order from 0 to 3; any other three-part format
                    // leaves these fields unchanged.
                    if (d.Length == 3)
                    {
                        switch (split[5])
                        {
                            case ("N,8,1"):
                                io.useParity = 0;
                                io.useDataBit = 8;
                                io.useStopBit = 1;
                                io.parityIndex = 0;
                                break;
                            case ("N,8,2"):
                                io.useParity = 0;
                                io.useDataBit = 8;
                                io.useStopBit = 2;
                                io.parityIndex = 1;
                                break;
                            case ("E,8,1"):
                                io.useParity = 2; // Even
                                io.useDataBit = 8;
                                io.useStopBit = 1;
                                io.parityIndex = 2;
                                break;
                            case ("O,8,1"):
                                io.useParity = 1; // Odd
                                io.useDataBit = 8;
                                io.useStopBit = 1;
                                io.parityIndex = 3;
                                break;
                        }
                    }

                    // The description is taken only when the field holds exactly one "]", and it
                    // is the text after that bracket.
                    String[] c = split[7].Split(']');
                    if (c.Length==2)
                        io.module.ioDescr = c[1];

                    // Checked in this order, so a field naming both DCON and Modbus counts as
                    // DCON; no match leaves useProtocol unchanged.
                    if (split[7].IndexOf("DCON") >= 0)                    
                        io.useProtocol = 0;                    
                    else if (split[7].IndexOf("Modbus RTU") >= 0)                    
                        io.useProtocol = 1;                    
                    else if (split[7].IndexOf("Modbus ASCII") >= 0)                    
                        io.useProtocol = 3;                    

                    fileIOList.Add(io);
                }

                sr.Close();

                return true;

            }
            else
                return false;
        }

        public bool Save(String path)
        {
            bool ret = false;
            // With no lines from an earlier Load, nothing is written and the file stays as it is.
            if (ioInfoList.Count > 0)
            {
                // Opened with append set to false, so the file is replaced rather than extended.
                StreamWriter sw = new StreamWriter(path, false, Encoding.Default);
                foreach (String str in ioInfoList)
                {
                    sw.WriteLine(str);
                }
                sw.Close();
                return true;
            }
            else
                return ret;
            
        }
    }
}
