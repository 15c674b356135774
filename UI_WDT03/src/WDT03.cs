/*
 * Wraps the frmWDT03 form as an IPlugin: Execute builds the form, and every other member forwards
 * to it, so Execute must run before any of them.
 */
namespace LANNOTRA{
	using System;	
	using System.Windows.Forms;
	using LANNOTRA;
	
	public class WDT03: IPlugin{

		private  frmWDT03 fio;

		public void Execute(CIO io, bool ifOffline, bool show){
			try{			
				// When show is true the form opens modally if io.doModel is set, otherwise
				// modelessly; when false it is only refreshed. If construction throws, fio keeps
				// its previous value and the message goes to EventCenter.
				fio = new frmWDT03(io, ifOffline);
				if( show ){
					if( io.doModel )
						fio.ShowDialog();
					else
						fio.Show();
				}else
					DoRefresh();
			}catch(Exception e){
				EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
			}
		}

		public void ExecuteClientP(ClientPort clientP, bool show){}

		public  void SaveOffline(){
			fio.SaveOffCmd();
		}
		
		public void DoRefresh(){
			fio.UIRefresh();
		}
		
		public uint Update(){
			return fio.RunMonitor();
		}
		
		public bool CanShutDown(){
			return fio.canShutdown;
		}
		
		public void Shutdown(){
			// Spins without sleeping until the form reports updateFinished, then disposes it.
			while(true){
				if( fio.updateFinished ){
					fio.Dispose();
					return;
				}
			}
		}
		
		public void OnExceptionMessage(string exceptionSource, string msg){
			fio.OnExceptionMessage(exceptionSource, msg);
		}
		
		public void OnConfigEvent(int grade, string title, string message){
			fio.OnConfigEvent(grade, title, message);
		}

		public void OnUpdateMessage(string msg){
			fio.OnUpdateMessage( msg );
		}

		public CIO GetIO(){
			return fio.gIO;
		}

		public bool CanUpdate(){
			return fio.updateFinished;
		}
		
		public void DoActivate(){
			fio.UI_Activated();
		}
		
		public bool GetFocus(){
			return fio.gotFocus;
		}
		
	}

}

/* End Of File */
