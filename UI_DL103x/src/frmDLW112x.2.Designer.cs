using System.Windows.Forms;


using ClientPort;
using ConfigCtrl;
using LogCtrl;
using eventLog;
using FormUICtrl;
using iniComment;
using WDTCtrl;
using wifiCtrl;

using pirCtrl;

namespace LANNOTRA {
	public partial class frmDLW112x : System.Windows.Forms.Form {
		
		private static int waitTicks = 0;
		
	}
	
}
