// Stand-in for the controller's I-8050W library (pac_i8050WNet): the 16-channel universal DI/DO
// module in a slot of the controller. It keeps each slot's channel directions and outputs in
// memory, so what is written reads back; inputs are the row's di=hex in the device stand-in's
// modules.ini (Platform.SlotModules), with the output channels reading their outputs.
using System;
using System.Collections.Generic;
using LANNOTRA;

namespace pac_i8050WNet
{
    public static class pac8050W
    {
        private static readonly Dictionary<byte, ushort> config = new Dictionary<byte, ushort>();
        private static readonly Dictionary<byte, ushort> outputs = new Dictionary<byte, ushort>();

        public static string GetFirmwareVersion(byte slot)
        {
            return Platform.IsSlot(slot) ? Platform.SlotModules[slot][5] : string.Empty;
        }

        public static void UDIO_WriteConfig_16(byte slot, ushort cfg) { config[slot] = cfg; }

        public static ushort UDIO_ReadConfig_16(byte slot)
        {
            ushort v;
            return config.TryGetValue(slot, out v) ? v : (ushort)0;
        }

        public static void UDIO_WriteDO16(byte slot, ushort value) { outputs[slot] = value; }

        public static ushort UDIO_ReadDO16(byte slot)
        {
            ushort v;
            return outputs.TryGetValue(slot, out v) ? v : (ushort)0;
        }

        public static ushort UDIO_DI16(byte slot)
        {
            ushort cfg = UDIO_ReadConfig_16(slot);
            ushort di = Convert.ToUInt16(Platform.SlotValue(slot, "di", "0"), 16);
            return (ushort)((di & ~cfg) | (UDIO_ReadDO16(slot) & cfg));
        }
    }
}
