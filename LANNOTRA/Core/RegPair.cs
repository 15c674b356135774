using System;

namespace LANNOTRA
{
	public class RegPair : IComparable<RegPair>
	{
		public string Key { get; set; }
		public int Val { get; set; }
		public ModbusReg mod;

		/// <summary>
		/// Orders by Val only, ignoring Key and mod. A null pair sorts before any pair.
		/// </summary>
		public int CompareTo(RegPair comparePart)
		{
			// A null value means that this object is greater. 
			if (comparePart == null)
				return 1;

			return Val.CompareTo(comparePart.Val);
		}
	}
}
