/*
 * Holds one DCON command's name, text, last response and record flags; recStatus starts as "-" and
 * offlineGrade as "F".
 */
using System;

namespace LANNOTRA
{
	public class DCONReg
	{
		public String cmdName = String.Empty;
		public String cmd = String.Empty;
		public String rec = String.Empty;
		public String recStatus = "-";

		public bool hasRecorded = false;
		public bool hasFile = false;
		public bool hasDefined = false;

		public string offlineSetCmd = String.Empty;
		public string offlineGrade = "F";
	}
}
