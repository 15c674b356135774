/*
 * Value struct holding an alarm mode string, a float limit and an Int16 channel number.
 */
using System;

namespace LANNOTRA
{
    public struct AI_AlarmStruc
    {
        public string alarmMode;
        public float alarmLimit;
        public Int16 alarmDOCh;
    }
}
