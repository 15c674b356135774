/*
 * Adds one static integer field to the form, starting at zero.
 */
using System.Windows.Forms;

namespace LANNOTRA
{
	public partial class PwmControlForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Being static, its value is shared by every instance of the form.
		/// </summary>
		private static int waitTicks = 0;
	}
}
