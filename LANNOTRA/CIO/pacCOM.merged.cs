// pacCOM: the members that only pacCOM.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.

namespace LANNOTRA
{
    public partial class pacCOM
    {
		public bool slotCOM;

		public bool validCom = true;

    }
}
