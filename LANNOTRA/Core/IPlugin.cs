using System.Windows.Forms;				// For Form
using System.Xml;						// For XmlDocument

namespace LANNOTRA
{
	//
	// An interface that defines all of the methods that an AI,AO,DI or DO plug in must implement.
	//
	public interface IPlugin
	{
		void Execute(CIO io, bool ifOffline, bool show);
		void ExecuteClientP(ClientPort clientP, bool show);

		/// <summary>
		/// Returns a status code. Call it only when CanUpdate returns true.
		/// </summary>
		uint Update();
		void SaveOffline();
		void DoRefresh();
		
		/// <summary>
		/// Check this before calling Shutdown.
		/// </summary>
		bool CanShutDown();
		void Shutdown();
		
		void OnUpdateMessage(string msg);
		void OnExceptionMessage(string exceptionSource, string msg);
		void OnConfigEvent(int grade, string title, string message);
		
		CIO GetIO();
		bool CanUpdate();
		
		void DoActivate();
		bool GetFocus();
	}
}
