using System.Windows.Forms;
using Microsoft.Win32;

namespace LANNOTRA
{
    /// <summary>
    /// PWM/I-8088/I-8016 Form
    /// Support PWM/I-8088/I-8016
    /// The current version is 4.0.0.1
    /// </summary>
    public partial class DioPwmForm : System.Windows.Forms.Form
    {
		/// <summary>
		/// Shared by every instance of the form, since it is static.
		/// </summary>
		static int waitTicks = 0;
    }
}
