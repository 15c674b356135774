/*
 * Adds a shared static tick counter, starting at zero, to frm102x.
 */
using System.Windows.Forms;
using System.Security.Cryptography;





using System.Reflection.Emit;




using System.Xml.Serialization;

namespace LANNOTRA
{
    public partial class frm102x : Form
    {
        static int waitTicks = 0;
    }
}
