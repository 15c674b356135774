/*
 * Holds a named element's position, size and text.
 */
using System;

namespace LANNOTRA
{
	public class UIConfig
	{
		public String name = String.Empty;
		public int x;
		public int y;
		public int w;
		public int h;
		public String text = String.Empty;
	}
}
