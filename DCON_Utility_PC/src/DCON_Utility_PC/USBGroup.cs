/*
 * Keeps a list of USBIO entries, each pairing an ID with a COM port name, in which no two entries
 * share both values. Add and Remove match entries by comparing that pair of strings, not by object
 * reference, so a separately built USBIO with equal values counts as the same entry.
 */
using System.Collections;
using System.Collections.Generic;

namespace DCON_Utility_PC
{
    public class USBIO
    {
        public string ID = string.Empty; // virtual COM package ID
        public string COMPort = string.Empty;//Com Port
    }

    public class USBGroup : System.Collections.CollectionBase
    {
        /// <summary>
        /// The entry is added only if no stored entry has the same COMPort and ID. When the list is
        /// empty it is added without the search.
        /// </summary>
        public void Add(USBIO usb)
        {
            bool exists;
            if (List.Count == 0)
                List.Add(usb);
            else
            {
                exists = false;
                foreach (USBIO item in List)
                {
                    if (item.COMPort == usb.COMPort && item.ID == usb.ID)
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    List.Add(usb);
                }
            }
        }

        public void Clear()
        {
            List.Clear();
        }

        /// <summary>
        /// Removes only the first entry whose COMPort and ID both equal those of usb, and does
        /// nothing if none match. cnt counts the position during the search, and the break right
        /// after RemoveAt is required because the list has just changed under the running foreach.
        /// </summary>
        public void Remove(USBIO usb)
        {
            int cnt = 0;
            if (List.Count > 0)
            {
                foreach (USBIO item in List)
                {
                    if (item.COMPort == usb.COMPort && item.ID == usb.ID)
                    {
                        RemoveAt(cnt);
                        break;
                    }
                    cnt++;
                }
            }
        }
    }
}
