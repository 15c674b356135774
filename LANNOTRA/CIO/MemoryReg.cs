/*
 * Plain data holder describing one named register entry, with all fields public and writable.
 */
using System;

namespace LANNOTRA
{
    public class MemoryReg
    {
        #region MemoryReg
        public string RegName;
        public RegType regType;
        public int RefAddress;
        public int RegCount;

        public string TagName;

        public string Location;

        public string Note;

        public short typeCode;

        public Single Scaling;

        /// <summary>
        /// Sets only RegName; the other strings stay null and the numeric fields stay zero until
        /// assigned.
        /// </summary>
        public MemoryReg(string name)
        {
            RegName = name;
        }
        #endregion
    }

}
