using System;

namespace LANNOTRA
{
    public partial class CIO
    {
        /// <summary>
        /// The alarm mode of each AI channel (0 disabled, 1 momentary, 2 latch), as the AI alarm
        /// page last read or set it. DOAlarmCtrl takes it on every UpdateAlarmDO poll to enable the
        /// clear buttons (latch) and lock the DO check boxes (any alarm) of the modules whose alarm
        /// mode is set per channel.
        /// </summary>
        public Int16[] aiAlarmMode = new Int16[64];
    }
}
