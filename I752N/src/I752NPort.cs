/*
 * Per-port serial settings, defaulting to 115200 baud, 8 data bits and 1 stop bit.
 */
namespace LANNOTRA
{
	public class I752NPort
	{
		public int AA = 0, baud = 115200, dataBit = 8, parity = 0, stopBit = 1, transmitMode = 0;
		public string delimeter = ":", alias = "";
	}
}
