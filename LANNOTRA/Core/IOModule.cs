/*
 * Reports the executing assembly's name and version, either freshly on each GetVersion call or
 * once through static fields.
 */
using System;
using System.Reflection;

namespace LANNOTRA
{
	public static class IOModule
	{
		public static string GetVersion()
		{
			Assembly _currentAssem = Assembly.GetExecutingAssembly();
			AssemblyName _currentAssemName = _currentAssem.GetName();
			return _currentAssemName.Version.ToString();
		}

		/// <summary>
		/// Static initializers run in textual order, so assem must come before assemN, which the
		/// next two fields read.
		/// </summary>
		static Assembly assem = Assembly.GetExecutingAssembly();
		static AssemblyName assemN = assem.GetName();
		public static string assemName = assemN.Name;
		public static string assemVer = assemN.Version.ToString();
	}
}
