/*
 * Adapts a UI_RTD form to the IPlugin interface. Execute builds the form, and every member except
 * the empty ExecuteClientP forwards to it. Execute must therefore run first, because fio is only
 * assigned there.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA {
		public class RTD : IPlugin
		{
				private UI_RTD fio;
				public void Execute(CIO io, bool ifOffline, bool show)
				{
						try {
								// Each call builds a fresh form and replaces whatever fio held
								// before.
								fio = new UI_RTD(io, ifOffline);
								
								// When show is false, the form is refreshed but never displayed.
								if(show == false){
										DoRefresh();
								}
								else{
										// doModel chooses between Show, which returns at once, and
										// ShowDialog, which blocks until the form closes.
										if( io.doModel == false ){
												fio.Show();
										}
										else{
												fio.ShowDialog();
										}
								}
								
						}
						catch(System.Exception ex) { 
								// Errors from building or showing the form are raised through
								// EventCenter, titled with the module ID, and not rethrown.
								EventCenter.Raise (io.module.ID + "Load Form Failed", ex.Message);
						}

				}

				public  void ExecuteClientP( ClientPort clientP, bool show )
				{
				}
				public void SaveOffline()
				{ 
						fio.SaveOffCmd();
				}
				public void DoRefresh()
				{	
						fio.UIRefresh();
				}
				public uint Update() 
				{
						return fio.RunMonitor();
		
				}
				public bool CanShutDown()
				{
						return fio.canShutdown;
				}
				public void Shutdown() 
				{
						fio.Dispose ();
				}
		public void OnExceptionMessage(string exceptionSource, String msg){
			fio.OnExceptionMessage (exceptionSource, msg);
		}
		public void OnConfigEvent(Int32 grade, String title, String message){
			fio.OnConfigEvent (grade, title, message);
		}
		public void OnUpdateMessage(String msg){
			fio.OnUpdateMessage (msg);
		}
		public CIO GetIO(){
			return fio.gIO;
		}
		public Boolean CanUpdate(){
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
