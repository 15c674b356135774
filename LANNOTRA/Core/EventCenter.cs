/*
 * Serves as a process-wide publish/subscribe hub: code elsewhere calls a static raise method,
 * which invokes the matching static event. This lets search, configuration, message and error
 * notifications reach subscribed handlers without direct references between the parts. The only
 * shared state is each event's subscriber list, which lasts for the whole process. Handlers run
 * synchronously on the caller's thread, in subscription order. Every raise method except OnIORase
 * invokes its event directly, so a handler must be attached first, and with none the call throws
 * NullReferenceException.
 */
using System;
using System.Runtime.CompilerServices;

namespace LANNOTRA
{
	[Serializable]
	public static class EventCenter
	{
		#region Events
		/// <summary>
		/// Raised by Raise with a source label and a message.
		/// </summary>
		public static event ExceptionHandler ExceptionEvent;

		/// <summary>
		/// Raised by FindIO with a found module.
		/// </summary>
		public static event IOFoundEventHandler FindIOEvent;

		/// <summary>
		/// Raised by SearchProgress with the search options and a module.
		/// </summary>
		public static event SearchingProgressHandler SearchingEvent;

		/// <summary>
		/// Raised by OnSearchDone and carries no data.
		/// </summary>
		public static event SearchingDoneHandler SearchDoneEvent;

		public static event ChangeAddressHandler updateAddressEvent;

		public static event RestoreIOHandler updateRestoreEvent;

		public static event ConfigEventHandler doConfigEvent;

		public static event FormActivatedHandler FormActivatedEvent;

		public static event UpdatedIOHandler doUpdateIOEvent;

		public static event ActivateUIHandler doActivateUIEvent;

		public static event UpdatedMessageHandler doUpdateMessageEvent;

		public static event UpdateCalibrateHandler CalibrateUpdateEvent;

		public static event SearchingUDPHandler UDPSearchEvent;

		/// <summary>
		/// Raised by OnResponseEvent with the module and the CmdDebug that holds the command and
		/// its reply fields.
		/// </summary>
		public static event ForwardResponseHandler ResponseEvent;

		/// <summary>
		/// Raised by OnAutoConfig with a slot number and its AutoConfigStruct.
		/// </summary>
		public static event AutoConfigEventHandler AutoConfigEvent;

		public static event ProtocolChangedHandler ProtocolChangedEvent;

		public static event ForIOConfigEventHandler doIOConfigEvent;

		public static event ForIOExceptionHandler IOExceptionEvent;

		public static event AddCOMNodeHandler OnAddCOMNodeEvent;

		public static event AddTcpNodeHandler OnAddTcpNodeEvent;
		#endregion

		#region Handlers
		public delegate void ExceptionHandler(string exceptionSource, String msg);

		public delegate void IOFoundEventHandler(CIO ioModule);

		public delegate void SearchingProgressHandler(SearchComportOption sOption, CIO io);

		public delegate void SearchingDoneHandler();

		public delegate void ChangeAddressHandler(CIO io);

		public delegate void RestoreIOHandler(CIO io);

		public delegate void ConfigEventHandler(int grade, string title, string message);

		public delegate void FormActivatedHandler(String id, IntPtr handle);

		public delegate void UpdatedIOHandler(CIO io);

		public delegate void ActivateUIHandler(CIO io);

		public delegate void UpdatedMessageHandler(CIO io, String msg);

		public delegate void UpdateCalibrateHandler();

		public delegate void SearchingUDPHandler(int cntIndex);

		public delegate void ForwardResponseHandler(CIO io, CmdDebug p);

		public delegate void AutoConfigEventHandler(short slot, AutoConfigStruct configStruct);

		public delegate void ProtocolChangedHandler(int protocol);

		public delegate void ForIOConfigEventHandler(CIO io, int grade, string title, string message);

		public delegate void ForIOExceptionHandler(CIO io, string exceptionSource, String msg);

		public delegate void AddCOMNodeHandler(int port);

		public delegate void AddTcpNodeHandler(string pacName, string ip, short tcpPort);
		#endregion

		/// <summary>
		/// Declared outside the regions but raised the same way, through OnChTypeCodeChanged.
		/// </summary>
		public static event IOSetChTypeCodeHandler IOChTypeCodeChanged;
		public delegate void IOSetChTypeCodeHandler(short chIndex, short typeCode, short ai_aoType, short direction);

		#region codeonly
		public static void OnChTypeCodeChanged(short chIndex, short typeCode, short ai_aoType, short direction)
		{
			IOChTypeCodeChanged(chIndex,typeCode,ai_aoType,direction);
		}
		#endregion

		public static void OnUpdateRestoreResult(CIO io)
		{
			updateRestoreEvent(io);
		}

		public static void OnUpdateMessage(CIO io, String msg)
		{
			doUpdateMessageEvent(io, msg);
		}

		public static void OnAddCOMNode(int port)
		{
			OnAddCOMNodeEvent(port);
		}

		public static void OnAddTcpNode(string pacName, string ip, short tcpPort)
		{
			OnAddTcpNodeEvent(pacName, ip, tcpPort);

		}

		public static void OnSearchDone()
		{
			SearchDoneEvent();
		}

		/// <summary>
		/// Skips the event when io is null. It also catches any exception from the handlers or from
		/// a missing subscriber and writes only the message to the console, so these failures do
		/// not reach the caller.
		/// </summary>
		public static void OnIORase(CIO io, String exceptionSource, String msg)
		{
			try
			{
				if (io != null)
				{
					IOExceptionEvent(io,exceptionSource,msg);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		public static void OnIOConfigEvent(CIO io, int grade, string title, string message)
		{
			doIOConfigEvent(io, grade, title, message);
		}

		public static void OnProtocolChanged(int protocol)
		{
			ProtocolChangedEvent(protocol);
		}

		public static void OnResponseEvent(CIO io, CmdDebug p)
		{
			ResponseEvent(io, p);
		}

		public static void OnAutoConfig(short slot, AutoConfigStruct configStruct)
		{
			AutoConfigEvent(slot, configStruct);
		}

		/// <summary>
		/// Raises UDPSearchEvent, passing cntIndex through unchanged.
		/// </summary>
		public static void UDPSearchProgess(int cntIndex)
		{
			UDPSearchEvent(cntIndex);
		}

		/// <summary>
		/// Raises ExceptionEvent; an exception thrown by a handler propagates to the caller and
		/// skips the handlers later in the list.
		/// </summary>
		public static void Raise(string exceptionSource, String message)
		{
			ExceptionEvent(exceptionSource, message);
		}

		public static void FindIO(CIO io)
		{
			FindIOEvent(io);
		}

		/// <summary>
		/// Forwards an id and an IntPtr handle to FormActivatedEvent handlers.
		/// </summary>
		public static void ActivatedEvent(String id, IntPtr handle)
		{
			FormActivatedEvent(id, handle);
		}

		public static void SearchProgress(SearchComportOption sOption,CIO io)
		{
			SearchingEvent(sOption,io);
		}

		public static void UpdateAddress(CIO io)
		{
			updateAddressEvent(io);
		}

		/// <summary>
		/// Raises doConfigEvent; ConfigEvent is the name of this method here, not of the event.
		/// </summary>
		public static void ConfigEvent(int grade, string title, string message)
		{
			doConfigEvent(grade, title, message);
		}

		public static void OnUpdateIOEvent(CIO io)
		{
			doUpdateIOEvent(io);
		}

		public static void OnActivateUIEvent(CIO io)
		{
			doActivateUIEvent(io);
		}

		public static void OnUpdateCalibrate()
		{
			CalibrateUpdateEvent();
		}
	}
}
