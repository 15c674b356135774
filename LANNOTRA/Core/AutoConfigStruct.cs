/*
 * Carries one slot's auto-configuration state, which EventCenter.OnAutoConfig hands to
 * AutoConfigEvent handlers along with a slot number.
 */
using System;
using System.Collections.Generic;

namespace LANNOTRA
{
	public class AutoConfigStruct
    {
        public short SlotStatus;
        public string ConfigID = String.Empty;
        public string ScanedID = String.Empty;
        /// <summary>
        /// Every list starts empty rather than null, so callers can append without null checks.
        /// </summary>
        public List<string> ConfigCmd = new List<string>();
        public List<string> DebugCmd = new List<string>();
        public List<string> DebugRec = new List<string>();
        public List<short> CmdExecuteStatus = new List<short>();
        public List<string> ConfigDescrName = new List<string>();
        public List<string> ConfigDescr = new List<string>();
        public List<string> CmdType = new List<string>();
    }
}
