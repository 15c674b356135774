/*
 * Describes a port by number, name, slot range and flags; both slot bounds start at -1.
 */
namespace LANNOTRA
{
	public class pacCOM
	{
		public bool isBackplaneCOM;
		public bool xVBoard;
		public bool slotCOM;
		public short portNum;
		public short startSlot = -1;
		public short endSlot = -1;
		public string portName;
		public bool validCom = true;
	}
}
