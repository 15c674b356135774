using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Net.Sockets;
using System.IO.Ports;

namespace LANNOTRA
{
    #region TAG Declare
    /// <summary>
    /// COM PORT composite interface control class
    /// It is used to store information about com port ,back plane COM, VxBoard connect I/O module
    /// and comports searching result etc.
    /// </summary>
    public partial class pacCOM
    {
        /// <summary>
        /// To indicated that this COM is attached with Backplane PAC,if it's true, Ctrls-COM-Mode 
        /// in Lib-Each function parameter will auto set to use BackPane COM mode, otherwise,
        /// set  Ctrls-COM-Mode to use traditional COM mode
        /// </summary>
        public bool isBackplaneCOM;
        /// <summary>
        /// To indicated that this COM is attached with VxBoard PAC
        /// if it's true, isBackplaneCOM will set to true, Ctrls-COM-Mode will set to use BackPane COM mode
        /// </summary>
        public bool xVBoard;
        /// <summary>
        /// If xVBoard is true,it's value is "VxBoard",otherwise it's value will set to the path of backplane PAC from ComPort program
        /// </summary>
        public string comPath;
        /// <summary>
        /// Set to mapping COM port number(COMn)
        /// </summary>
        public string portName;
        /// <summary>
        /// Set to mapping COM port number,just n
        /// </summary>
        public short portNum;
        /// <summary>
        /// Set to mapping start slot in Backplane PAC, default value is -1, this value will set by this tool when the XML is read
        /// </summary>
        public short startSlot = -1;
        /// <summary>
        /// Set to mapping end slot in Backplane PAC, default value is -1, this value will set by this tool when the XML is read
        /// </summary>
        public short endSlot = -1;
        /// <summary>
        /// startSlot and endSlot stay at -1 until the XML is read, so -1 in either means no slot
        /// range has been assigned.
        /// </summary>
        public pacCOM()
        {
        }
    }
    /// <summary>
    /// The class is for Auto Configuration State Machine, it retains the temporary data during configure state,
    /// after the configuration is complete, most of these data will record to XML and print to log
    /// 
    /// </summary>
    public class AutoConfigStruct
    {//新增結構，Auto Detect
        /// <summary>
        /// The lists are parallel: entry i of ConfigCmd, DebugCmd, DebugRec, CmdExecuteStatus,
        /// ConfigDescrName, ConfigDescr and CmdType describes the same command. Every append or
        /// removal must touch all of them together, or the indices drift apart. All lists start
        /// empty, never null.
        /// </summary>
        public AutoConfigStruct()
        {
        }
        /// <summary>
        /// The value indicates the state of the mapping I/O
        /// 0: State=1:Cold-Start,2:Config 3:Config-Success 4.Config-Error 5.Card-not-Found
        /// </summary>
        public short SlotStatus;
        /// <summary>
        /// Set Slot ID, This value will assign from the XML command
        /// </summary>
        public string ConfigID = string.Empty;
        /// <summary>
        /// Scaned Slot ID, This value will assign from the I/O return ID string when state = 'cold-start'
        /// </summary>
        public string ScanedID = string.Empty;
        /// <summary>
        /// A list for configure commands, each command will matchs "ConfigDescrname" has same Index
        /// </summary>
        public List<string> ConfigCmd = new List<string>();
        /// <summary>
        /// A list for read status register commands, each command will matchs "ConfigDescrname" has same Index
        /// </summary>
        public List<string> DebugCmd = new List<string>();
        /// <summary>
        /// A list store the register return values when running read status register commands,
        /// each return string  will matchs "ConfigDescrname" has same Index
        /// </summary>
        public List<string> DebugRec = new List<string>();
        /// <summary>
        /// Indicates command execute result, each will matchs "ConfigDescrname" has same Index
        /// 0 success, 1 dontcare, -1 fail 
        /// </summary>
        public List<short> CmdExecuteStatus = new List<short>();
        /// <summary>
        /// A list store arbitrary name, the value will assign when  "ConfigCmd" and "DebugCmd" sent out
        /// </summary>
        public List<string> ConfigDescrName = new List<string>();
        /// <summary>
        /// A list store description strings,the value will assign when  "ConfigCmd" and "DebugCmd" 
        /// sent out and return from I/O module.
        /// </summary>
        public List<string> ConfigDescr = new List<string>();
        /// <summary>
        /// A list indicates what kind of the  command sent out, both "Config" "debug"
        /// </summary>
        public List<string> CmdType = new List<string>();

    }
    #endregion

    #region EventCenter define
    /// <summary>
    /// Just a event center, UI can registe or remove events from this class
    /// </summary>
    [Serializable]
    public static partial class EventCenter
    {
        /// <summary>
        /// Every raiser below except OnIORase invokes its event without a null check, so raising
        /// before the UI has attached a handler throws NullReferenceException in the caller.
        /// Handlers run synchronously on the thread that calls the raiser, and an exception thrown
        /// in a handler propagates back into that caller.
        /// </summary>
        public delegate void ExceptionHandler(string exceptionSource, string msg);
        public delegate void IOFoundEventHandler(CIO ioModule);
        public delegate void SearchingProgressHandler(SearchComportOption sOption, CIO io);
        public delegate void SearchingDoneHandler();
        public delegate void ChangeAddressHandler(CIO io);
        public delegate void ConfigEventHandler(int grade, string title, string message);
        public delegate void FormActivatedHandler(string id, IntPtr handle);//IDE3.0
        public delegate void UpdatedIOHandler(CIO io);//IDE3.0
        public delegate void ActivateUIHandler(CIO io);//IDE3.0
        public delegate void UpdatedMessageHandler(CIO io, string msg);//IDE3.0
        public delegate void UpdateDataFormatHandler(CIO io, short format);
        public delegate void SearchingUDPHandler(int cntIndex);
        public delegate void ForwardResponseHandler(CIO io, CmdDebug p);
        public delegate void AutoConfigEventHandler(short slot, AutoConfigStruct configStruct);
        public delegate void ProtocolChangedHandler(int protocol);
        public delegate void ForIOConfigEventHandler(CIO io, int grade, string title, string message);
        public delegate void ForIOExceptionHandler(CIO io, string exceptionSource, string msg);
        public delegate void AddCOMNodeHandler(int port);
        public delegate void AddTcpNodeHandler(string pacName, string ip, short tcpPort);
        /// <summary>
        /// These events are static, so a subscriber and the object behind it stay referenced until
        /// removed with -=. A form that subscribes again after being reopened without detaching
        /// first gets its handlers run twice.
        /// </summary>
        public static event ExceptionHandler ExceptionEvent;
        public static event IOFoundEventHandler FindIOEvent;
        public static event SearchingProgressHandler SearchingEvent;
        public static event SearchingDoneHandler SearchDoneEvent;
        public static event ChangeAddressHandler updateAddressEvent;
        public static event ConfigEventHandler doConfigEvent;
        public static event FormActivatedHandler FormActivatedEvent;//IDE3.0
        public static event UpdatedIOHandler doUpdateIOEvent;//IDE3.0
        public static event ActivateUIHandler doActivateUIEvent;//IDE3.0
        public static event UpdatedMessageHandler doUpdateMessageEvent;//IDE3.0
        public static event UpdateDataFormatHandler UpdateDataFormat;
        public static event SearchingUDPHandler UDPSearchEvent;
        public static event ForwardResponseHandler ResponseEvent;
        public static event AutoConfigEventHandler AutoConfigEvent;
        public static event ProtocolChangedHandler ProtocolChangedEvent;
        public static event ForIOConfigEventHandler doIOConfigEvent;
        public static event ForIOExceptionHandler IOExceptionEvent;
        public static event AddCOMNodeHandler OnAddCOMNodeEvent;
        public static event AddTcpNodeHandler OnAddTcpNodeEvent;
        public static void OnUpdateMessage(CIO io, string msg)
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
        /// Unlike the other raisers, this one never lets a failure reach the caller. A null io
        /// skips the event entirely. Any exception, including the one thrown when no handler is
        /// attached or one thrown inside a handler, is only written to the console.
        /// </summary>
        public static void OnIORase(CIO io, string exceptionSource, string msg)
        {
            try
            {
                if (io != null)
                {
                    IOExceptionEvent(io, exceptionSource, msg);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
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

            // configStruct is the live object, not a snapshot, so a handler that keeps it sees
            // later changes made by the caller.
            AutoConfigEvent(slot, configStruct);

        }
        public static void UDPSearchProgess(int cntIndex)
        {
            UDPSearchEvent(cntIndex);

        }
        /// <summary>
        /// To raise a Exception event, the event will send message to UI and show in Application log in debug mode(UI side), is some condition the program will stop
        /// </summary>
        /// <param name="exceptionSource">Set the name for who throw the exception, typically this param will be set to Namespace.Classname.Functionname</param>
        /// <param name="message">The inf only, set to display in UI log</param>
        public static void Raise(string exceptionSource, string message)
        {
            // An exception thrown by an ExceptionEvent handler is not caught here, so reporting an
            // error can itself abort the caller.
            ExceptionEvent(exceptionSource, message);
        }
        /// <summary>
        /// To raise a FindIO event, the event will inform UI that when the search is complete, one I/O is found
        /// </summary>
        /// <param name="io"> The found I/O module</param>
       
        public static void FindIO(CIO io)
        {

            FindIOEvent(io);

        }
        public static void ActivatedEvent(string id, IntPtr handle)
        {
            FormActivatedEvent(id, handle);

        }
        public static void SearchProgress(SearchComportOption sOption, CIO io)
        {

                // sOption and io are passed as references, so a handler that changes them alters
                // the objects the caller is still using.
                SearchingEvent(sOption, io);
      

        }
        public static void UpdateAddress(CIO io)
        {

                updateAddressEvent(io);

        }
        /// <summary>
        /// To raise a Config event, the event will inform UI that when the configure state
        /// </summary>
        /// <param name="grade">Used as reserved filed</param>
        /// <param name="title">Used as reserved filed</param>
        /// <param name="message">Used as reserved filed</param>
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
        public static void OnUpdateFormat(CIO io, short format)
        {
            UpdateDataFormat(io, format);
        }

    }
    #endregion


}
