/*
 * Defines plain data holders: a UI element's bounds and text, a shared register record, and the
 * assembly name and version read by reflection, either cached in static fields or read fresh on
 * each GetVersion call.
 */
using System;

namespace LANNOTRA
{
	public class UIConfig
	{
		public int x;
		public int y;
		public int w;
		public int h;
		public string name = string.Empty;
		public string text = string.Empty;
	}

	public static class IOModule
	{
		public static string GetVersion()
		{
			System.Reflection.Assembly assem_get_ver = System.Reflection.Assembly.GetExecutingAssembly();
			System.Reflection.AssemblyName assemN_get_ver = assem_get_ver.GetName();
			return assemN_get_ver.Version.ToString();
		}

		/// <summary>
		/// Static initializers run in textual order, so assem must come before the fields that read
		/// from it.
		/// </summary>
		static System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
		static System.Reflection.AssemblyName assemN = assem.GetName();
		public static string assemName = assemN.Name;
		public static string assemVer = assemN.Version.ToString();
	}

	public class SharedReg
	{
		public uint serviceIndex;

		public string regName;

		public bool activated;

		public RegType regType;

		public uint regCount = 1;

		public uint globalIndex;

		public uint refAddress;

		public int Intdata;

		public bool bitData;

		public string tagName;

		public string note;

		public string location = "Empty";

		public short typeCode;

		public int scaling;

		public SharedReg(string name, RegType _regType)
		{
			regName = name;
			regType = _regType;
		}

		public string toString()
		{
			// globalIndex is zero-padded to five digits, so "Pump", 42 and "Empty" give
			// "Pump_00042_Empty".
			return regName + "_" + globalIndex.ToString("D5") + "_" + location;
		}
	}
}
