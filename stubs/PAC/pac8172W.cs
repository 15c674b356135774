// Stand-in for the controller's I-8172W library (pac_i8172WNet): the FRnet module in a slot of the
// controller, two FRnet ports of 16 groups of 16 bits. The sender groups 0-7 (outputs) are kept in
// memory, so what is written reads back; the receiver groups 8-15 (the remote inputs) are the row's
// rx<port>=hex,hex,... in the device stand-in's modules.ini (Platform.SlotModules).
using System;
using System.Collections.Generic;
using LANNOTRA;

namespace pac_i8172WNet
{
    public static class pac8172W
    {
        private static readonly Dictionary<int, ushort> senders = new Dictionary<int, ushort>();

        public static string GetFirmwareVersion(byte slot)
        {
            return Platform.IsSlot(slot) ? Platform.SlotModules[slot][5] : string.Empty;
        }

        public static void FRNET_WriteGroup(byte slot, byte port, byte group, ushort value)
        {
            senders[(slot * 2 + port) * 16 + group] = value;
        }

        public static ushort FRNET_ReadGroup(byte slot, byte port, byte group)
        {
            ushort v;
            if (group < 8) return senders.TryGetValue((slot * 2 + port) * 16 + group, out v) ? v : (ushort)0;
            string[] rx = Platform.SlotValue(slot, "rx" + port, "").Split(',');
            return group - 8 < rx.Length && rx[group - 8] != "" ? Convert.ToUInt16(rx[group - 8], 16) : (ushort)0;
        }
    }
}
