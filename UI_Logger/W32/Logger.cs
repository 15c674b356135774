/*
 * Provides a logger plugin that shows the frm_Logger dialog on request. It also declares two
 * structs that group the state kept for a log file and for a logged command exchange. Execute must
 * run before GetIO or Shutdown, because only Execute creates the form they read.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using Microsoft.Win32;
using Utility;
using Service;
using Core;
using ApplicationHost;
using PluginModel;
using DAQ;
using DAQ.Interface;
using DAQ.CMMLanguage;

namespace LANNOTRA {
	#region IPlugin Interface Implementation
	public class Logger_W32 : IPlugin {
		private frm_Logger fio = null;

		#region IPlugin member functions
		/// <summary>
		/// A new form is built on every call and replaces any earlier one. When show is false, the
		/// dialog is skipped. Otherwise it runs modally and is disposed once it closes, whatever it
		/// returned. Failures are reported through EventCenter under the module ID.
		/// </summary>
		public void Execute(CIO io, bool ifOffline, bool show) {
			try {
				fio = new frm_Logger();
				if (!show) {
					DoRefresh();
				} else {
					if (fio.ShowDialog() == DialogResult.OK) {
					}
					fio.Dispose();
				}
			} catch (Exception e) {
				EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
				return;
			}
		}
		public void SaveOffline() {}
		public void DoRefresh() {}
		public uint Update() { return 0; }
		public bool CanShutDown() { return false; }
		public void Shutdown() { fio.Dispose(); }
		public void OnExceptionMessage(string exceptionSource, string msg) { }
		public void OnConfigEvent(int grade, string title, string message) { }
		public void OnUpdateMessage(string msg) {}
		/// <summary>
		/// Returns gIO from the form created by the latest Execute call.
		/// </summary>
		public CIO GetIO() { return fio.gIO; }
		public bool CanUpdate() { return false; }
		public void DoActivate() { }
		public bool GetFocus() { return true; }
		#endregion IPlugin member functions
	}
	#endregion

	/// <summary>
	/// Holds the save settings, the file name and the StreamWriter for one log file.
	/// </summary>
	public struct FilePattern {
		public short saveMode, saveInterval;
		public bool ifDefaultName;
		public string fileName;
		public StreamWriter useLog;
		public bool fOpened;
		public string fileStamp;
	};

	/// <summary>
	/// Bundles a CIO with tick values, a compare string and mode, a CmdDebug, and counters for send
	/// loops, timeouts and errors.
	/// </summary>
	public struct LogPattern {
		public CIO io;
		public double preTicks;
		public double nextCmdTicks;
		public string comparedStr;
		public short compareMode;
		public CmdDebug cmdPtn;
		public uint sendLoopCnt;
		public short errType;
		public uint timeoutCnt, errorCnt;
		public bool finished;
	};
}
