/*
 * Holds lo, hi and wPoint values, each starting at -1.
 */
namespace LANNOTRA
{
	public class alarmWPoint
	{
		public int lo = -1;
		public int hi = -1;
		public short wPoint = -1;
	}
}
