/*
 * Hosts a frmFRNet form built from the given CIO and passes the plugin calls on to it. Execute
 * must run first, since it creates the form; any member that reads fio before then hits a null
 * reference. Without show it only calls DoRefresh; with show it opens the form modally or
 * modelessly, as io.doModel says.
 */
using System;
using LANNOTRA;

namespace LANNOTRA {
	public class I8172W : IPlugin {
        # region Event Handler
        #endregion

        #region Define Object
        // This is UI, Not Data!!!
        frmFRNet fio = null;
        #endregion

		#region Public Function
		public void Execute(CIO io, bool ifOffline,bool show) {
			try {
				#region Load Form
				fio = new frmFRNet(io);
				if (!show) {
                    DoRefresh();
                }
                else {
                    // ShowDialog blocks Execute until the form closes, while Show returns at once.
                    if (io.doModel) 
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
				
				#endregion
			}catch (Exception ex) {
				// Errors thrown while constructing the form land here too, raised with the module
				// ID prefixed to the title.
				EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
			}//catch
		}//Execute

        public void ExecuteClientP(ClientPort clientP, bool show) {}

        public void SaveOffline() {
        }

        public void DoRefresh() {
        }
		//Use for Runtime
		public UInt32 Update() {
			// Runtime polling passes the form's monitor result straight back to the host.
			return fio.RunMonitor();
		}

        public bool CanShutDown() { return fio.canShutdown; }

		public void Shutdown() {
			fio.Dispose();
		}

        public void OnExceptionMessage(string exceptionSource, string msg) {
			fio.OnExceptionMessage(exceptionSource, msg);
		}
		public void OnConfigEvent(int grade, string title, string message) {
			fio.OnConfigEvent(grade, title, message);
		}

		public void OnUpdateMessage(string msg) {
			fio.OnUpdateMessage(msg);
		}

        public CIO GetIO() { return fio.gIO; }

        public bool CanUpdate() { return fio.updateFinished; }

        public void DoActivate() 
        { 
            fio.UI_Activated();
        }

        public bool GetFocus() { return fio.gotFocus; }
		#endregion
    }//class I8172W
}//namespace
