/*
 * Declares the RUType enum, the EM record of six strings, and three static fields shared by every
 * frmRU instance.
 */
using System.Windows.Forms;

namespace LANNOTRA
{
	public enum RUType: int
	{
		RU = 0,
		USB = 1,
		ET = 2
	}

	public struct EM
	{
		public string des;
		public string level;
		public string sLED;
		public string sysLed;
		public string autoLed;
		public string doWith;
	}

	public partial class frmRU : System.Windows.Forms.Form
	{
		private static short resetTime = 0;
		private static string configFile = string.Empty;
		private static short updateSlotIndex = 0;
	}
}
