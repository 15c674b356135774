using System.Windows.Forms;

using IOModule;

namespace LANNOTRA
{
    #region struct DO_AlarmMap

    // Represents related analog input of DO alarm mapping.
    public struct DO_AlarmMap
    {
        /// <summary>
        /// A struct copy shares these channel arrays with the original, so changing an element
        /// through one copy changes it in the other.
        /// </summary>
        public bool isAlarmDO;
        public byte[] hiAlarmAICh;   // hi alarm analog input channels of this digital output.
        public byte[] loAlarmAICh;   // lo alarm analog input channels of this digital output.
        public byte[] hiONAICh;      // high AI channels map to this DO channel.
        public byte[] loONAICh;      // low AI channels target to this DO channel.
        /// <summary>
        /// No status codes are defined alongside this field.
        /// </summary>
        public short status;
    }
    #endregion
}
