using System.Collections.Generic;

namespace LANNOTRA
{
	/// <summary>
	/// DCONCmdList contains the DCON protocol command list of Offline Analog/Counter/Frequency modules.
	/// </summary>
	public static partial class DCONCmdList
	{
		/// <summary>
		/// The command list of DCON 2 modules for offline test.
		/// </summary>
		/// <param name="DCONList">The command list of DCON 2 modules.</param>
		/// <returns>The command list of DCON 2 modules for offline test.</returns>
		public static List<string> DCON2OfflineCmdList(List<string> DCONList)
		{
			// The result starts empty and nothing is ever added, so every input, including an
			// empty list, yields an empty list.
			List<string> cmdList = new List<string>();

			if (DCONList.Count > 0)
			{
				foreach (string thisDCON in DCONList)
				{
				}
			}

			return cmdList;
		}
	}


}
