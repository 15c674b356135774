/*
 * Provides a Windows CE form that builds a list of commands for serial or TCP I/O modules, sends
 * them over and over, checks each reply and records the results in a list view and in CSV report
 * files. Modules from a client port's search results fill lstID, with portIOList kept row for row
 * beside it; picking one loads its settings into the edit fields and sends a reference command to
 * suggest a compared reply. Add, Remove, Modify, Save and Load edit the static loggerList and
 * round-trip it through a comma-separated config file. Start opens the serial ports and calls
 * runMonitor, which loops on the UI thread and pumps messages only between passes. Stop and form
 * closing clear runFlag and set Var.quitSearch, and timer1 then waits for updateFinished before
 * closing ports and the log file. The form subscribes to static EventCenter events in its
 * constructor, removes them while closing, and swaps its control texts for stored language texts
 * on load.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Reflection;

namespace LANNOTRA
{
    /// <summary>
    /// All logger state lives on the form, and much of it is static. The constructor replaces the
    /// two static lists and Load clears them, but runFlag, backPlanePort, configFile, configPath
    /// and activated keep whatever an earlier instance left in them.
    /// </summary>
    public class frm_Logger : System.Windows.Forms.Form
    {
        #region Private Variable

        /// <summary>
        /// Client whose searchIOList feeds lstID. It is replaced when the client combo changes,
        /// when a search is started, and in Load, which picks the first activated client in the
        /// pool.
        /// </summary>
        private ClientPort currentPort;
        /// <summary>
        /// Per-form CIO used here as a carrier for UI text: GetUIText fills its uiName and uiValue
        /// lists, LoadUIText reads them, and LangSaved keeps the English set from being saved twice
        /// for the same CIO.
        /// </summary>
        public CIO gIO;
        /// <summary>
        /// Progress value and status text written by OnSearchChagneEvent and copied to the status
        /// bar by searchTimer_Tick; btnSearch_Click sets its maxVal from the port's end address.
        /// </summary>
        private pBarStruct pStruct;
        /// <summary>
        /// Raised by each search progress event and cleared once searchTimer_Tick has shown the
        /// text, so the status bar only changes when new progress has arrived.
        /// </summary>
        private bool searchingProgressFlag = false;
        private bool searchedIOFlag = false;
        /// <summary>
        /// Reference command last sent by cboCmdSelector_SelectedIndexChanged_1. SetResponseOption
        /// reads its rec and rbuf to offer a compared value or a reply length.
        /// </summary>
        private CmdDebug currentDebugP = new CmdDebug("");
        /// <summary>
        /// Handshake flag between the run loop and the stop code: runMonitor sets it once a turn of
        /// its loop has finished or the run was cut short, and timer1_Tick and frm_Logger_Closing
        /// check it before closing ports and the log file.
        /// </summary>
        private bool updateFinished = false;
        /// <summary>
        /// Static and set by the port combos. btnModify compares usePort with it to decide between
        /// slot and address.
        /// </summary>
        private static short backPlanePort = 0;
        /// <summary>
        /// Number of full passes over the command list in the current run; reset by btnStart_Click
        /// and raised once per unpaused pass in runMonitor.
        /// </summary>
        private static uint totalLoopCnt = 0;
        /// <summary>
        /// Loop condition of runMonitor. Start sets it, while Stop, form closing and an ERROR_EXIT
        /// config event clear it.
        /// </summary>
        private static bool runFlag = false;
        /// <summary>
        /// Module chosen in lstID. btnAdd_Click stores this same object in each new command, and
        /// UpdateFunction reads it to fill the edit fields.
        /// </summary>
        private CIO selectedIO;
        /// <summary>
        /// Set at the very end of frm_Logger_Closing, after the run and any search are stopped and
        /// the events removed; it is public, so code outside the form can read it.
        /// </summary>
        public bool canShutdown = false;
        /// <summary>
        /// Static gate for the config and exception handlers. It is only ever set to true, at the
        /// end of frm_Logger_Load, so once one form has loaded, later instances accept those events
        /// before their own Load finishes.
        /// </summary>
        private static bool activated = false;
        /// <summary>
        /// Static, and replaced in the constructor. A new form instance discards the previous list.
        /// </summary>
        private static List<LogPattern> loggerList;
        /// <summary>
        /// Modules listed in lstID, in the same order as its rows. LoadClientIO rebuilds it and
        /// ShowSearchIO appends to it during a search.
        /// </summary>
        private static List<CIO> portIOList;
        /// <summary>
        /// COM number parsed from the client combo text by btnSearch_Click and btnStopSearch_Click;
        /// frm_Logger_Closing passes it to StopSearch.
        /// </summary>
        private short port;
        /// <summary>
        /// Both strings are filled by LoadVer from the executing assembly's name and version.
        /// </summary>
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        /// <summary>
        /// Holds three pages built in InitializeComponent; frm_Logger_Load removes the About page
        /// before any texts are collected.
        /// </summary>
        private System.Windows.Forms.TabControl tbDataLogger;
        /// <summary>
        /// Edit page: module list, port settings, command text, compare settings and the command
        /// list.
        /// </summary>
        private System.Windows.Forms.TabPage tbEditPage;
        /// <summary>
        /// Run page: Start, Stop, Pause, logging options, the report list and the result view.
        /// </summary>
        private System.Windows.Forms.TabPage tbLgger;
        /// <summary>
        /// Read once at Start to decide whether runMonitor opens a report file, and again on every
        /// send to decide whether that row is written.
        /// </summary>
        private System.Windows.Forms.CheckBox ckLogToFile;
        /// <summary>
        /// Read on every send, so switching it during a run changes which rows are written from the
        /// next command on.
        /// </summary>
        private System.Windows.Forms.CheckBox ckErrorOnly;
        /// <summary>
        /// ChangeEnableOption enables it only while a run is active, and frm_Logger_Load disables
        /// it at startup.
        /// </summary>
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnStart;
        /// <summary>
        /// Shows one row per loggerList entry, labelled "[i]command==&gt;compared". Its
        /// SelectedIndex is used directly as the loggerList index by Remove, Modify and the
        /// selection handler.
        /// </summary>
        private System.Windows.Forms.ListBox lstCmd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.OpenFileDialog opDlg;
        private System.Windows.Forms.SaveFileDialog svDlg;
        /// <summary>
        /// Indexed by useBaudrate. Indexes 3–10 give 1200–115200, and indexes 0–2 hold 0.
        /// </summary>
        private static int[] baud = new int[] { 0, 0, 0, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        /// <summary>
        /// Same order as the cboTimeout items, so SelectedIndex maps directly to milliseconds.
        /// </summary>
        private static int[] timeoutArr = new int[] { 100, 200, 300, 500, 1000, 1500, 3000, 6000 };
        /// <summary>
        /// Same order as the cboSpan items. -1 ends each command's wait right after the send.
        /// </summary>
        private static int[] spanArr = new int[] { 100, 200, 300, 500, 1000, 1500, 3000, 10000, 30000, 60000, 300000, 600000, -1 };
        /// <summary>
        /// Static, so Save, Load and Modify share the last chosen file across form instances.
        /// </summary>
        private static string configFile = "cmd_config.txt";
        /// <summary>
        /// Folder used by Modify and SaveFileMode when writing. Save and Load replace it with the
        /// folder of the chosen file, rebuilt to end in a backslash.
        /// </summary>
        private static string configPath = FileUtil.GetAppPath() + "cmd_config\\";
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Its index is stored as the CMP_MODE value of each command, and changing it refreshes the
        /// compare box through SetResponseOption.
        /// </summary>
        private System.Windows.Forms.ComboBox cboCmpMode;
        private System.Windows.Forms.Label lbCmp;
        private System.Windows.Forms.Label lbSendCmd;
        private System.Windows.Forms.Label lbTimeout;
        private System.Windows.Forms.Label lbSpan;
        private System.Windows.Forms.Label lbFormat;
        private System.Windows.Forms.Label lbChecksum;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.Label lbProtocol;
        private System.Windows.Forms.Label lbComport;

        /// <summary>
        /// Compared text, or a decimal number in length mode; filled by SetResponseOption, by the
        /// reference command reply and by the selection handlers.
        /// </summary>
        private System.Windows.Forms.TextBox txtCmpResponse;
        /// <summary>
        /// Command text as typed. For Modbus it is parsed into bytes only when the command is sent.
        /// </summary>
        private System.Windows.Forms.TextBox txtSendCmd;

        private System.Windows.Forms.ComboBox cboChecksum;
        private System.Windows.Forms.ComboBox cboFormat;
        /// <summary>
        /// Refilled with the rates a module supports each time one is shown; the row maps to a baud
        /// index by subtracting it from the top index of the list.
        /// </summary>
        private System.Windows.Forms.ComboBox cboBaudrate;
        /// <summary>
        /// Item order DCON, Modbus RTU, Modbus ASCII; btnModify_Click stores indexes up to CMD_RTU
        /// directly as the protocol value.
        /// </summary>
        private System.Windows.Forms.ComboBox cboProtocol;
        /// <summary>
        /// Port of the command being edited. Items look like "COM2", "COM2:Backplane" or "COM3:"
        /// followed by an IP, and the port number is always read from the text after "COM".
        /// </summary>
        private System.Windows.Forms.ComboBox cboComport;
        /// <summary>
        /// Chooses the client whose modules are listed and searched. frm_Logger_Load fills it with
        /// the same items in the same order as cboComport.
        /// </summary>
        private System.Windows.Forms.ComboBox cboClientPort;
        private System.Windows.Forms.Label lbSelectCom;
        /// <summary>
        /// Rows look like "S[slot],ID" or "AA[address],ID"; row i belongs to portIOList[i].
        /// </summary>
        private System.Windows.Forms.ListBox lstID;
        private System.Windows.Forms.Label lbAA;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        /// <summary>
        /// When checked during a run, runMonitor skips sending but still pumps messages, so the
        /// form stays usable.
        /// </summary>
        private System.Windows.Forms.CheckBox ckPause;
        /// <summary>
        /// Shows port open and close messages during runs and the progress text during a search.
        /// </summary>
        private System.Windows.Forms.StatusBar sbar;
        private System.Windows.Forms.Button btnModify;
        /// <summary>
        /// Holds either a slot list or a 256-entry address list, depending on the mode chosen by
        /// UpdateCboAddress; lbAA shows which one is loaded.
        /// </summary>
        private System.Windows.Forms.ComboBox cboSlotList;
        private System.Windows.Forms.ComboBox cboTimeout;
        private System.Windows.Forms.ComboBox cboSpan;
        /// <summary>
        /// Soft keyboard, shown by ShowKeyBoard when a command text box gets focus and hidden when
        /// the edit page gets focus.
        /// </summary>
        private InputPanel inputPanel1;
        private System.Windows.Forms.Label lbFileInterval;
        /// <summary>
        /// Its index is turned into hours by SaveFileMode.
        /// </summary>
        private System.Windows.Forms.ComboBox cboFileInterval;
        private System.Windows.Forms.CheckBox ckFileName;
        /// <summary>
        /// Report base name used when the default name is off; the hour stamp and ".csv" are
        /// appended to it in runMonitor.
        /// </summary>
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label lbFileMode;
        private System.Windows.Forms.ComboBox cboFileMode;
        private System.Windows.Forms.Button btnSearch;
        private ArrayList IOList = new ArrayList();
        /// <summary>
        /// Lists the reference command titles of the selected module; choosing one sends that
        /// command to the module.
        /// </summary>
        private ComboBox cboCmdSelector;
        private Label lbCmdRef;
        private bool searchFlag = false;
        private Button btnView;
        /// <summary>
        /// Names of report files written during runs, added by runMonitor as each file is finished
        /// or the run ends; btnView_Click opens the selected one from reportPath.
        /// </summary>
        private ComboBox cboReportList;
        /// <summary>
        /// Nine columns: COM, command, response, compared data, response ticks, result, sent, error
        /// and timeout counts. runMonitor keeps one row per command, and btnView_Click replaces all
        /// rows with a saved report.
        /// </summary>
        private ListView LV;
        private ColumnHeader clmCOM;
        private ColumnHeader clmCmd;
        private ColumnHeader clmRec;
        private ColumnHeader clmCmpStr;
        private ColumnHeader clmSpan;
        private ColumnHeader clmResult;
        private ColumnHeader clmSendCnt;
        private ColumnHeader clmErrorCnt;
        private ColumnHeader clmTimeout;
        /// <summary>
        /// Report file settings and the open writer for the current run. SaveFileMode builds a new
        /// one at every Start, runMonitor opens and rotates its writer, and StopLoggFile closes it.
        /// </summary>
        FilePattern fPattern;
        private Button button1;
        private bool fileClosed = true;
        private Button btnStopSearch;
        /// <summary>
        /// Drives the deferred stop: btnStop_Click enables it and timer1_Tick disables it once the
        /// run has finished.
        /// </summary>
        private Timer timer1;
        /// <summary>
        /// Ticks every 10 ms while a search is being shown, copying progress to the status bar and
        /// listing found modules one at a time.
        /// </summary>
        private Timer searchTimer;
        /// <summary>
        /// Folder that btnView_Click reads reports from; runMonitor writes into the same log_report
        /// folder under the application path.
        /// </summary>
        private string reportPath = FileUtil.GetAppPath() + "log_report\\";

        #endregion
        #region 15. Data Logger
        /// <summary>
        /// Owns inputPanel1, which InitializeComponent creates with this container; Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Wraps the given client in a CIO named "Logger", replaces the static command and module
        /// lists and subscribes to the static EventCenter events before the controls exist. The
        /// config and exception handlers check activated, so on a first form they show nothing
        /// before Load has finished.
        /// </summary>
        public frm_Logger(ClientPort client)
        {
            currentPort = client;
            gIO = new CIO(currentPort);
            gIO.module.ID = "Logger";
            // Empty lists that GetUIText fills during Load and LoadUIText matches control texts
            // against.
            gIO.uiName = new List<string>();
            gIO.uiValue = new List<string>();
            loggerList = new List<LogPattern>();
            portIOList = new List<CIO>();
            // Each of these four subscriptions is removed again in frm_Logger_Closing with a
            // matching delegate.
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.SearchingEvent += new EventCenter.SearchingProgressHandler(OnSearchChagneEvent);
            EventCenter.FindIOEvent += new EventCenter.IOFoundEventHandler(OnSearchEvent);

            // Controls and both timers exist only after this call, so nothing above may touch
            // them.
            InitializeComponent();
        }


        /// <summary>
        /// Shows the exception source as the message text and msg as the box caption.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            // activated is set at the end of frm_Logger_Load, so events raised before then are
            // ignored.
            if (activated)
            {
                // MessageBox.Show takes text first and caption second, so the source string fills
                // the body.
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Only errors and the Modbus info grade show a box. ERROR_EXIT also clears runFlag so the
        /// run loop ends, then closes the form.
        /// </summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                // The silent grades are grouped first; only ERROR_EXIT, ERROR and INFO_MODBUS show
                // a box.
                switch (grade)
                {
                    case (int)Var.Grade.INFO:
                    case 4:
                        break;
                    case (int)Var.Grade.INFO_CONVERT_NUM:
                        break;
                    case (int)Var.Grade.ERROR_EXIT:
                        // The fixed text goes into the box body and the event's message becomes
                        // the caption.
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        runFlag = false;
                        // Close raises Closing, so frm_Logger_Closing runs its cleanup and removes
                        // the event handlers.
                        this.Close();
                        break;
                    case (int)Var.Grade.ERROR:
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case (int)Var.Grade.INFO_MODBUS:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        break;
                }
                // Processes pending messages, so a close requested above or a shown box can
                // complete before the handler returns.
                Application.DoEvents();
            }
        }

        public void SaveOffCmd()
        {

        }

        /// <summary>
        /// Lists this assembly's name and version plus the versions reported by Platform and
        /// Utility, one line each in lstAbout.
        /// </summary>
        private void LoadVer()
        {
            //輸入Assembly log
            Assembly assem = Assembly.GetExecutingAssembly();
            AssemblyName an = assem.GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add("Platform.dll Version :" + Platform.GetVersion().ToString());
            lstAbout.Items.Add("Utility.dll Version :" + Utility.GetVersion().ToString());
        }

        /// <summary>
        /// Rebuilds lstID and portIOList from currentPort.searchIOList. When the search list is
        /// empty both end up empty and nothing is selected, so the edit fields keep their previous
        /// values.
        /// </summary>
        private void LoadClientIO()
        {
            lstID.Items.Clear();
            // A new list replaces the old one, so modules of the previously selected client are
            // dropped.
            portIOList = new List<CIO>();
            // portIOList and lstID are filled in the same branches, so row i of lstID is
            // portIOList[i]. Slot entries without a module and entries flagged subCOMFlag are left
            // out of both.
            if (currentPort.searchIOList.Count > 0)
            {
                foreach (CIO io in currentPort.searchIOList)
                {
                    // A non-negative slotLocate marks a module found on a backplane slot; negative
                    // values are modules found by address.
                    if (io.slotLocate >= 0)
                    {
                        if (io.module.moduleType != (int)CONST.MODULE_NONE)
                        {
                            portIOList.Add(io);

                            // Modules on a slot without their own COM port show by slot; the rest
                            // show by address.
                            if (io.slotComportNumber < 0)
                                lstID.Items.Add("S[" + io.slotLocate.ToString() + "]," + io.module.ID);
                            else
                                lstID.Items.Add("AA[" + io.netAddress.ToString() + "]," + io.module.ID);
                        }
                    }
                    else
                    {
                        if (io.module.subCOMFlag == false)
                        {
                            portIOList.Add(io);
                            lstID.Items.Add("AA[" + io.netAddress.ToString() + "]," + io.module.ID);
                        }
                    }
                }
                // Selecting row 0 raises lstID_SelectedIndexChanged, which loads the first module
                // into the edit fields.
                if (lstID.Items.Count > 0)
                    lstID.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Mode 0 is the running state: file options and Start are locked and only Stop is enabled.
        /// Any other value restores the idle state.
        /// </summary>
        private void ChangeEnableOption(int mode)
        {
            if (mode == 0)
            {
                // The file name, mode and interval are locked because runMonitor has already
                // copied them into fPattern at Start.
                ckFileName.Enabled = false;
                cboFileMode.Enabled = false;
                cboFileInterval.Enabled = false;
                txtFileName.Enabled = false;
                btnStart.Enabled = false;
                btnStop.Enabled = true;
            }
            else
            {
                ckFileName.Enabled = true;
                cboFileMode.Enabled = true;
                cboFileInterval.Enabled = true;
                txtFileName.Enabled = true;
                btnStart.Enabled = true;
                btnStop.Enabled = false;
            }
        }

        /// <summary>
        /// Builds a new fPattern from the file options on every Start and writes them as a one-row
        /// CSV next to the command config.
        /// </summary>
        private void SaveFileMode()
        {
            // Header for the one-row settings file; its four columns match the data string built
            // below.
            string title = "UseDefaultName,FileName,SaveMode,SaveInterval(hr)";

            List<string> strArr = new List<string>();
            fPattern = new FilePattern();
            // The combo index is stored as is, so the cboFileMode order Overwrite, Append must
            // stay in step with EnumFile, whose SAVE_OVERWRITE value runMonitor tests.
            fPattern.saveMode = (short)cboFileMode.SelectedIndex;
            // Combo index to hours: 0→1, 1→6, 2→12, 3→24, 4→48, 5→72, 6→-1 ("Endless"). Other
            // indexes leave the FilePattern default.
            switch (cboFileInterval.SelectedIndex)
            {
                case 0:
                    fPattern.saveInterval = 1;
                    break;
                case 1:
                    fPattern.saveInterval = 6;
                    break;
                case 2:
                    fPattern.saveInterval = 12;
                    break;
                case 3:
                    fPattern.saveInterval = 24;
                    break;
                case 4:
                    fPattern.saveInterval = 48;
                    break;
                case 5:
                    fPattern.saveInterval = 72;
                    break;
                case 6:
                    fPattern.saveInterval = -1;
                    break;
            }
            // ifDefaultName only records the checkbox state; the name choice below is the only
            // step that depends on it here.
            fPattern.ifDefaultName = ckFileName.Checked;
            if (ckFileName.Checked)
            {
                // The default name gets the month_day_hour stamp appended in runMonitor.
                fPattern.fileName = "Logger";
            }
            else
            {
                fPattern.fileName = txtFileName.Text;
            }

            // Builds the single data row. With the default name, overwrite mode and the first
            // interval it is "True,Logger,Overwrite,1,", ending with a trailing comma.
            string data = string.Empty;
            data = data + fPattern.ifDefaultName.ToString() + ",";
            data = data + fPattern.fileName.ToString() + ",";
            if (fPattern.saveMode == (int)EnumFile.SAVE_OVERWRITE)
                data += "Overwrite,";
            else
                data += "Append,";
            data = data + fPattern.saveInterval.ToString() + ",";
            strArr.Add(data);

            // The name is derived from configFile. With the initial value it is
            // cmd_config.txt_FileConfig.csv.
            Log log = new Log(configPath, configFile + "_FileConfig.csv");
            // The file is rewritten on every Start, so it only ever holds the latest settings.
            log.OpenOverwrite(title);
            log.Overwrite(strArr);

        }

        /// <summary>
        /// Creates a command from the edit fields for the module chosen in lstID and appends it to
        /// loggerList and lstCmd. Port, protocol, baud rate and format come from selectedIO as the
        /// search found them; only timeout, span, texts and compare mode are read from the edit
        /// controls.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Nothing is added until both a COM entry and a module are selected.
            if (cboComport.SelectedIndex >= 0 && selectedIO != null)
            {
                LogPattern pattern = new LogPattern();
                // CIO is a reference type, so this command shares selectedIO with portIOList and
                // with every other command added from the same module. The timeout written here,
                // and the settings btnModify writes later, therefore apply to all of them.
                pattern.io = selectedIO;
                // The timeout is written into the shared CIO; for example combo index 4 gives 1000
                // ms.
                pattern.io.useTimeout = (short)timeoutArr[cboTimeout.SelectedIndex];
                // The delay comes straight from the span table: index 1 gives 200 ms and index 12
                // gives -1.
                pattern.nextCmdTicks = spanArr[cboSpan.SelectedIndex];
                // The count is read before the add, so the name's number equals the new item's
                // position.
                pattern.cmdPtn = new CmdDebug("Cmd" + loggerList.Count.ToString());
                // cmd and originalCmd start equal; runMonitor sends originalCmd and, for Modbus,
                // resets cmd to it after each send.
                pattern.cmdPtn.cmd = txtSendCmd.Text;
                pattern.cmdPtn.originalCmd = txtSendCmd.Text;
                pattern.comparedStr = txtCmpResponse.Text;
                // The combo index is stored directly as the CMP_MODE value.
                pattern.compareMode = (short)cboCmpMode.SelectedIndex;
                // Label format shared with Remove, Load and Modify; with the designer's default
                // texts the first command shows as "[0]$01M==>!017060".
                lstCmd.Items.Add("[" + loggerList.Count.ToString() + "]" + pattern.cmdPtn.cmd + "==>" + pattern.comparedStr);
                loggerList.Add(pattern);
            }
            
        }

        /// <summary>
        /// Rebuilds the list so that the names "Cmd&lt;i&gt;" and the "[i]" labels stay equal to
        /// the positions after the removal.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            int index = lstCmd.SelectedIndex;
            if (index != System.Windows.Forms.ListBox.NoMatches)
            {
                // Entries after the removed one move down by one position; the loop below renames
                // every entry to match.
                loggerList.RemoveAt(index);
                lstCmd.Items.Clear();
                for (int i = 0; i < loggerList.Count; i++)
                {
                    LogPattern pattern = loggerList[i];
                    CmdDebug cmdD = pattern.cmdPtn;
                    // A fresh CmdDebug gets the new name, and only cmd and originalCmd are carried
                    // over. Removing entry 1 of three turns the old Cmd2 into Cmd1 with the label
                    // "[1]".
                    pattern.cmdPtn = new CmdDebug("Cmd" + i.ToString());
                    pattern.cmdPtn.cmd = cmdD.cmd;
                    pattern.cmdPtn.originalCmd = cmdD.originalCmd;
                    lstCmd.Items.Add("[" + i.ToString() + "]" + pattern.cmdPtn.cmd + "==>" + pattern.comparedStr);
                    // Writes the renamed entry back at the same position.
                    loggerList[i] = pattern;
                }
            }
        }

        /// <summary>
        /// Loads a stored command back into the edit fields so it can be changed with Modify. The
        /// values come from the command's CIO, which may be shared with other commands added from
        /// the same module.
        /// </summary>
        private void lstCmd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int index = lstCmd.SelectedIndex;
            if (index != System.Windows.Forms.ListBox.NoMatches)
            {
                LogPattern pattern = loggerList[index];

                //set to default
                int i = -1;
                // Matches "COM" + usePort against the text before ':', so "COM2:Backplane" matches
                // port 2. If several items match, the last one wins.
                foreach (string title in cboComport.Items)
                {
                    // An item without a colon yields its whole text as substr[0], so "COM1" also
                    // matches port 1.
                    string[] substr = title.Split(':');
                    i++;
                    if (("COM" + pattern.io.usePort.ToString()) == substr[0])
                        cboComport.SelectedIndex = i;
                }
                if (i == -1)
                    MessageBox.Show("Can not find COM" + pattern.io.usePort.ToString(), "Error");

                //protocol
                if (pattern.io.useProtocol == (int)Port.DCON)
                    this.cboProtocol.SelectedIndex = (int)CONST.CMD_DCON;
                else if (pattern.io.useProtocol == (int)Port.RTU)
                    this.cboProtocol.SelectedIndex = (int)CONST.CMD_RTU;
                else if (pattern.io.useProtocol == (int)Port.ASCII)
                    this.cboProtocol.SelectedIndex = (int)CONST.CMD_ASCII;
                else
                    MessageBox.Show("Unknow Protocol " + pattern.io.useProtocol.ToString(), "Error");
                //format
                if (pattern.io.useStopBit == (int)UartOption.STOPBIT_2)
                    this.cboFormat.SelectedIndex = (int)CONST.CMD_N8_2;
                else if (pattern.io.useParity == (int)UartOption.PARITY_EVEN)
                    this.cboFormat.SelectedIndex = (int)CONST.CMD_E8_1;
                else if (pattern.io.useParity == (int)UartOption.PARITY_ODD)
                    this.cboFormat.SelectedIndex = (int)CONST.CMD_O8_1;
                else
                    this.cboFormat.SelectedIndex = (int)CONST.CMD_N8_1;

                // Index 0 or 1 of the Disable and Enable entries.
                this.cboChecksum.SelectedIndex = pattern.io.useChecksum;

                //baudrate
                if (pattern.io.slotComportNumber > 0)
                {
                    // The list runs from the highest rate down to 1200, so the row equals the top
                    // index minus useBaudrate. With the baud table above (index 10 = 115200, index
                    // 3 = 1200) it holds 8 rates, and useBaudrate 6 (9600) selects row 4.
                    cboBaudrate.Items.Clear();
                    for (int j = BaudIndex.b921k; j >= BaudIndex.b1200; j--)
                        cboBaudrate.Items.Add(Var.BaudRateSelection[j].ToString());
                    this.cboBaudrate.SelectedIndex = BaudIndex.b921k - pattern.io.useBaudrate;
                }
                else
                {
                    cboBaudrate.Items.Clear();
                    for (int j = BaudIndex.b115200; j >= BaudIndex.b1200; j--)
                        cboBaudrate.Items.Add(Var.BaudRateSelection[j].ToString());
                    this.cboBaudrate.SelectedIndex = BaudIndex.b115200 - pattern.io.useBaudrate;
                }

                //Address and slot
                if (pattern.io.slotLocate == -1)
                {
                    UpdateCboAddress(1, pattern.io.netAddress, false);
                }
                else
                {
                    //Note:Here 
                    //if io is ru87k, the cboSlotList must be reset to Address option,
                    //because, the address control line is driven by UART(pin8,9),the all ru87k controller are in backplane
                    //in order to refer all ru87k at the same time, system write address '0' to ru87k 
                    //therefore, a backplane port which connect a ru87k is disabled @al/an/ptc

                    if (pattern.io.module.ru87K)
                    {
                        UpdateCboAddress(1, pattern.io.netAddress, false);
                    }
                    else
                    {
                        // Other slot modules show the slot list with their slot selected, also
                        // locked; the list type is chosen by the first argument in
                        // UpdateCboAddress.
                        UpdateCboAddress(0, pattern.io.slotLocate, false);

                    }
                }
                //timeout
                bool find = false;
                // A timeout missing from the table, for example 250 from an edited file, shows as
                // index 0 (100 ms).
                for (int j = 0; j < timeoutArr.Length; j++)
                {
                    if (pattern.io.useTimeout == timeoutArr[j])
                    {
                        find = true;
                        this.cboTimeout.SelectedIndex = j;
                    }
                }
                if (find == false)
                    this.cboTimeout.SelectedIndex = 0;


                //check tick
                find = false;
                // Same fallback for the delay: an unknown value shows as 100 ms.
                for (int j = 0; j < spanArr.Length; j++)
                {
                    if (pattern.nextCmdTicks == spanArr[j])
                    {
                        find = true;
                        this.cboSpan.SelectedIndex = j;
                    }
                }
                if (find == false)
                    this.cboSpan.SelectedIndex = 0;

                //send cmd
                this.txtSendCmd.Text = pattern.cmdPtn.cmd;
                this.txtCmpResponse.Text = pattern.comparedStr;
                // Modify applies to the command selected here.
                btnModify.Enabled = true;
            }
        }
        /// <summary>
        /// The default name forces Overwrite (index 0) and locks both the mode and the name field.
        /// </summary>
        private void ckFileName_CheckStateChanged(object sender, System.EventArgs e)
        {
            if (ckFileName.Checked)
            {
                cboFileMode.SelectedIndex = 0;
                cboFileMode.Enabled = false;
                txtFileName.Enabled = false;
            }
            else
            {
                cboFileMode.Enabled = true;
                txtFileName.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the serial ports the command list needs, then runs the monitoring loop until the
        /// run ends. If any open throws an IOException, the serial ports of every command are
        /// closed again and the run does not start.
        /// </summary>
        private void btnStart_Click(object sender, System.EventArgs e)
        {
            ClientPort comport;
            short ret = 0;
            bool error = false;
            // Stop and form closing set this flag, and runMonitor ends as soon as it sees it. It
            // must be cleared, or a second Start would end after the first send.
            Var.quitSearch = false;
            // runMonitor reads fPattern.fileName and saveMode, so the file settings must be
            // rebuilt before the loop starts.
            SaveFileMode();
            if (loggerList.Count > 0)
            {
                foreach (LogPattern pattern in loggerList)
                {
                    try
                    {
                        // useInterface 0 is a serial connection; any other value takes the TCP
                        // branch.
                        if (pattern.io.useInterface == 0)
                        {
                            // Modules with their own slot COM port are opened through their CIO
                            // rather than through the client pool.
                            if(pattern.io.slotComportNumber > 0)
                            {
                                sbar.Text = "Open COM Port " + pattern.io.slotComportNumber.ToString() + " OK";
                                pattern.io.OpenSlotComport();
                            }
                            else
                            {
                                // The pooled port for usePort is opened with the rate from the
                                // baud table, so useBaudrate 6 gives 9600, plus the CIO's data
                                // bits, parity and stop bits.
                                comport = ClientPool.GetClientPort(pattern.io.usePort);
                                ret = comport.Open(
                                        baud[pattern.io.useBaudrate],
                                        (byte)pattern.io.useDataBit,
                                        (byte)pattern.io.useParity,
                                        (byte)pattern.io.useStopBit);
                                sbar.Text = "Open COM Port " + pattern.io.usePort.ToString() + " OK";
                            }
                        }
                        else
                        {
                            // The TCP branch only fetches the pooled client and opens nothing
                            // itself.
                            comport = ClientPool.GetClientPort(pattern.io.pacName, pattern.io.IP, pattern.io.tcpPort);
                            sbar.Text = "Connect COM Port " + pattern.io.usePort.ToString() + " " + pattern.io.IP;
                        }
                    }
                    catch (System.IO.IOException e1)
                    {
                        // ret holds the value returned by the last Open that completed, or 0 if
                        // none did.
                        MessageBox.Show("Open COM Port error code =" + ret.ToString() + " ;" + e1.Message, "Error");
                        // The loop goes on, so every command's port is tried before the cleanup
                        // below runs.
                        error = true;
                    }
                }
                //error:Close Com Port and return 
                if (error)
                {
                    // Every serial port in the list is closed, including ports that opened without
                    // an error.
                    foreach (LogPattern pattern in loggerList)
                    {
                        if (pattern.io.useInterface == 0)
                        {
                            if(pattern.io.slotComportNumber > 0)
                            {
                                pattern.io.CloseSlotComport();     
                            }
                            else
                            {
                                comport = ClientPool.GetClientPort(pattern.io.usePort);
                                comport.Close();
                                sbar.Text = "Open COM Port " + pattern.io.usePort.ToString() + " Failed and Closed";
                            }
                        }
                    }
                    // Returning here leaves runFlag, the list view and the buttons as they were.
                    return;
                }
            }
            // With an empty list the run still starts. runMonitor then only pumps messages until
            // Stop.
            totalLoopCnt = 0;

            //start
            runFlag = true;
            // runMonitor adds one row per command on its first send and then addresses rows by
            // command index, so the view must start empty.
            this.LV.Items.Clear();
            // Locks the file options and Start while the loop runs.
            ChangeEnableOption(0);
            // Blocks inside this click handler until the run ends; other input is only handled
            // through the DoEvents call between passes.
            runMonitor();
        }

        private void frm_Logger_Activated(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// DCON and ASCII replies must match the text exactly. RTU replies are parsed to bytes
        /// first, so the bytes are compared rather than the text. Unknown protocols never match.
        /// </summary>
        private bool compareData(int protocol,string a, string b)
        {
            switch (protocol)
            {
                case (int)Port.DCON:
                case (int)Port.ASCII:
                    if (a == b)
                        return true;
                    else
                        return false;
                case (int)Port.RTU:
                    byte[] ax = Modbus.ModbusStrToByte(a);
                    byte[] bx = Modbus.ModbusStrToByte(b);
                    // Replies of different byte counts fail before any byte is compared.
                    if (ax.Length != bx.Length)
                        return false;
                    for (int i = 0; i < ax.Length; i++)
                    {
                        if (ax[i] != bx[i])
                            return false;
                    }
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Runs the whole command list repeatedly on the UI thread until runFlag or Var.quitSearch
        /// stops it. Each pass sends every command, compares its reply, updates the list view and
        /// optionally writes one CSV row per send. The method returns only when the run ends.
        /// </summary>
        private void runMonitor()
        {
            // Pooled client of the command being sent; stays null until a pooled command is
            // reached.
            ClientPort tmpClient = null;
            // Tick value at which the current command's time window started.
            double currentTick = 0;
            short retValue = 0;
            // Reply length filled by the DCON or Modbus call; length mode compares it for RTU.
            short rStringLen = 0;
            short respState = 0;
            // Outcome of the last send, written to the result column as True or False.
            bool result = false;//false=Error
            #region 02 Title
            // Twelve columns; btnView_Click later reads columns 2 to 6 and 8 to 11, counting from
            // 0, of rows written under this header.
            string title = "Time,Command Index,COM,Command,Response Data,Compared Data,Response Time,Compare Mode,Result,Send Count,Compared Error Count,Timeout Count";
            #endregion
            string recStr = String.Empty;
            string fullFileName = String.Empty;
            // Counts the report names this run adds to cboReportList, and each add selects the
            // entry at this count.
            int reportCnt = -1;
            // Same folder as reportPath; used when a new hourly file is opened.
            string appPath = FileUtil.GetAppPath() + "log_report\\";

            // Cleared before anything is sent, so a stop request waits until this run's first turn
            // has ended.
            updateFinished = false;
            // Month, day and hour without padding. Month 3, day 4, hour 9 gives "3_4_9.csv", and
            // the default name then gives Logger3_4_9.csv.
            fPattern.fileStamp = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + ".csv";
            // The file is opened only if logging is on at Start; turning it on later writes
            // nothing, because rows also need fOpened.
            if (ckLogToFile.Checked)
            {
                fullFileName = FileUtil.GetAppPath() + "log_report\\" + fPattern.fileName + fPattern.fileStamp;
                // saveMode 0 truncates. Any other value appends, and because the header is written
                // on every open, appended files repeat the title row.
                if (fPattern.saveMode == (int)EnumFile.SAVE_OVERWRITE)
                {
                    // false truncates any existing file of the same name.
                    fPattern.useLog = new StreamWriter(fullFileName, false, System.Text.Encoding.Default);
                }
                else
                {
                    fPattern.useLog = new StreamWriter(fullFileName, true, System.Text.Encoding.Default);
                }
                // fOpened tells StopLoggFile and the write step below that useLog holds an open
                // writer.
                fPattern.fOpened = true;

                // Header row for the first file of the run.
                fPattern.useLog.WriteLine(title);
                fileClosed = false;

            }
            // Used only for differences: response ticks and the per-command window are both
            // measured as HT.GetTicks() deltas.
            HiPerfTimer HT = new HiPerfTimer();

            // Counters restart at each Start. Each entry is taken into a local and assigned back,
            // the same read, change and store pattern used later in the loop and in btnModify.
            for (int cmdIndex = 0; cmdIndex < loggerList.Count; cmdIndex++)
            {
                LogPattern tmp = loggerList[cmdIndex];
                tmp.errorCnt = 0;
                tmp.sendLoopCnt = 0;
                tmp.timeoutCnt = 0;
                tmp.io.doModel = true;
                loggerList[cmdIndex] = tmp;
            }

            currentTick = 0;
            // Each turn is either one pass over every command or, while paused, an idle turn that
            // only pumps messages.
            while (runFlag)
            {
                // While Pause is checked nothing is sent, but the DoEvents call below still runs,
                // so the loop keeps spinning and the form stays responsive.
                if (ckPause.Checked == false)
                {
                    for (int cmdIndex = 0; cmdIndex < loggerList.Count; cmdIndex++)
                    {
                        // Reset so the previous command's return value is not reused.
                        retValue = 0;
                        // Hour stamp taken per command; it is compared below with
                        // fPattern.fileStamp to decide on a new file.
                        string fileStamp = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + ".csv";
                        // Time column as month_day_hour:minute:second:millisecond, all unpadded,
                        // for example 3_4_9:5:7:12.
                        string timeStamp = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + ":" + DateTime.Now.Millisecond.ToString();
                        string strLine = string.Empty;
                        // line holds the six list view fields in order: COM, command, response,
                        // compared data, response ticks and result.
                        string[] line = new string[6];
                        LogPattern pattern = loggerList[cmdIndex];
                        // tmpClient is set only for pooled ports. The parse-error path uses it to
                        // close the port.
                        if (pattern.io.slotComportNumber <= 0)
                        {
                            tmpClient = ClientPool.GetClientPort(pattern.io.usePort);
                        }
                        // strLine grows field by field into one CSV row in the column order of
                        // title.
                        strLine = strLine + timeStamp + ",";
                        strLine = strLine + cmdIndex.ToString() + ",";
                        #region 09 Execute Command
                        // Start of this command's time window. The wait condition measures from
                        // here, before the send.
                        currentTick = HT.GetTicks();

                        // Taken again right before the send, so cmdTicks covers the command call
                        // alone.
                        pattern.preTicks = HT.GetTicks();
                        // finished makes the do loop body send once and then only wait.
                        pattern.finished = false;
                        // Copied from the entry and compared against tick differences in the loop
                        // condition.
                        double span = pattern.nextCmdTicks;
                        // Sends the command once, then spins without sleeping until the window
                        // since currentTick has passed. After the first pass pattern.finished is
                        // true, and 'continue' jumps straight to the while test. The window is
                        // span + respState and includes the time spent sending. For example, span
                        // 1000 with a 120 ms reply waits about 880 more. Span -1 ends the window
                        // right after the send. No messages are pumped inside this loop, so with
                        // span 600000 the window ignores input for about ten minutes.
                        do
                        {
                            if (pattern.finished)
                                continue;
                            // A stop request makes break leave only this do loop. The for loop
                            // moves on to the next command, which breaks the same way, and the
                            // check after the pass then ends the run.
                            if (Var.quitSearch == false)
                            {
                                // Modules with their own slot COM port keep their port settings
                                // and report that port number.
                                if (pattern.io.slotComportNumber > 0)
                                {
                                    line[0] = "COM" + pattern.io.slotComportNumber.ToString();
                                    strLine = strLine + line[0] + ",";
                                }
                                else
                                {
                                    // Baud rate and format are reapplied before every send because
                                    // several commands can use one pooled port with different
                                    // settings.
                                    pattern.io.ChangeBaudrate(baud[pattern.io.useBaudrate]);
                                    line[0] = "COM" + pattern.io.usePort.ToString();
                                    strLine = strLine + line[0] + ",";
                                    pattern.io.ChangeFormat(
                                        (byte)pattern.io.useDataBit,
                                        (byte)pattern.io.useParity,
                                        (byte)pattern.io.useStopBit);
                                }
                                // Command text shown in the view and the CSV row.
                                line[1] = pattern.cmdPtn.cmd;
                                strLine = strLine + line[1] + ",";
                                // Compared text for the list view and the CSV row.
                                line[3] = pattern.comparedStr;

                                // Reset before each send; the steps below set ERR_CMP or
                                // TIMEOUT_ERR.
                                pattern.errType = (int)ERROR_TYPE.NO_ERROR;
                                // The backplane slot is switched only for modules on a slot that
                                // are not reached through their own slot COM port. A
                                // slotComportNumber of 0 does not switch.
                                if (pattern.io.slotLocate >= 0)
                                {
                                    if (pattern.io.slotComportNumber < 0)
                                    {
                                        Platform.SDKChangeSlot((byte)pattern.io.slotLocate);
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                            // Any protocol other than DCON goes through the Modbus path.
                            if (pattern.io.useProtocol == (int)Port.DCON)
                            {
                                #region DCON Command
                                if (Var.quitSearch == false)
                                {
                                    pattern.preTicks = HT.GetTicks();
                                    // recStr receives the reply text, rStringLen its length and
                                    // respState the value that the wait condition adds to span.
                                    retValue = pattern.io.doDCONCmd(
                                        pattern.cmdPtn,
                                        ref rStringLen,
                                        pattern.cmdPtn.originalCmd,
                                        ref recStr,
                                        ref respState
                                    );
                                    // Elapsed ticks of the DCON call alone.
                                    pattern.cmdTicks = HT.GetTicks() - pattern.preTicks;
                                }
                                else
                                {
                                    break;
                                }
                                #endregion
                            }
                            else
                            {
                                #region Modbus Command
                                // The reply lands in this 1024-byte buffer.
                                byte[] cmd = null;
                                byte[] recBytes = new byte[1024];
                                try
                                {
                                    // RTU text is parsed with ModbusStrToByte and ASCII text with
                                    // ModbusASCIIToByte.
                                    if (pattern.io.useProtocol == (int)Port.RTU)
                                        cmd = Modbus.ModbusStrToByte(pattern.cmdPtn.originalCmd);
                                    else
                                    {
                                        cmd = Modbus.ModbusASCIIToByte(pattern.cmdPtn.originalCmd);
                                    }
                                }
                                catch (Exception ee)
                                {
                                    // A command string that fails to parse ends the whole run
                                    // here, not just this command.
                                    EventCenter.Raise("Command String Format Error", ee.Message);
                                    if (pattern.io.slotComportNumber <= 0 && tmpClient != null)
                                        tmpClient.Close();
                                    // Set before returning, so a pending timer1_Tick can go on to
                                    // close ports and the file.
                                    updateFinished = true;
                                    return;
                                }

                                if (Var.quitSearch == false)
                                {
                                    pattern.preTicks = HT.GetTicks();
                                    // rStringLen receives the reply length in bytes and recBytes
                                    // the reply itself.
                                    retValue = pattern.io.doModbusCmd(
                                        pattern.cmdPtn,
                                        (short)cmd.Length,
                                        cmd,
                                        ref rStringLen,
                                        recBytes,
                                        ref respState
                                    );
                                    pattern.cmdTicks = HT.GetTicks() - pattern.preTicks;
                                    // Restores cmd to the text as entered, which is what the log
                                    // and the list view show.
                                    pattern.cmdPtn.cmd = pattern.cmdPtn.originalCmd;
                                    // ERR_MOD_RESP still takes the received bytes as the response.
                                    // For ASCII the reply stays as doModbusCmd left it in
                                    // cmdPtn.rec.
                                    if (retValue == (int)ERROR_CODE.NO_ERROR || retValue == (int)ERROR_CODE.ERR_MOD_RESP)
                                    {
                                        if (pattern.io.useProtocol == (int)Port.RTU)
                                        {
                                            // Only the first rStringLen bytes of the buffer are
                                            // turned into text.
                                            pattern.cmdPtn.rec = Modbus.ModbusByteToStr(recBytes, rStringLen);
                                        }
                                    }
                                    else
                                        pattern.cmdPtn.rec = Var.ErrorCodeStr[retValue];
                                    // recStr now holds either the reply text or the error text,
                                    // and the comparison below uses it for every protocol.
                                    recStr = pattern.cmdPtn.rec;
                                }
                                else
                                {
                                    break;
                                }
                                #endregion
                            }
                            #endregion
                            #region 10	Set Pattern Variable

                            #region 10return   output by error
                            // Counts every completed send, timeouts included.
                            pattern.sendLoopCnt++;
                            // Further turns of the do loop now only wait out the window.
                            pattern.finished = true;
                            // Only ERR_DSP_RESP counts as a timeout. Any other error code goes
                            // through the comparison with the error text from Var.ErrorCodeStr as
                            // the response, and it is counted in errorCnt when the comparison
                            // fails.
                            if (retValue != (int)ERROR_CODE.ERR_DSP_RESP)
                            {
                                // The response column gets the reply or error text.
                                line[2] = recStr;
                                strLine = strLine + line[2] + ",";
                                strLine = strLine + line[3] + ",";
                                // Full match goes through compareData, so RTU replies are compared
                                // byte by byte and DCON or ASCII replies as exact text.
                                if (pattern.compareMode == (int)CMP_MODE.CMP_FULL)
                                {
                                    if (compareData(pattern.io.useProtocol, recStr, pattern.comparedStr))
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        pattern.errType = (int)(ERROR_TYPE.ERR_CMP);
                                        // Each mismatch adds one to errorCnt; timeouts are counted
                                        // separately.
                                        pattern.errorCnt++;
                                        result = false;
                                    }
                                }
                                else if (pattern.compareMode == (int)CMP_MODE.CMP_LENGTH)
                                {
                                    if (pattern.io.useProtocol == (int)Port.RTU)
                                    {
                                        // Length mode compares the byte count rStringLen for RTU
                                        // and the character count of recStr for DCON and ASCII.
                                        // comparedStr must hold a decimal integer. Convert.ToInt32
                                        // throws on anything else, including the hint text that
                                        // SetResponseOption can leave in the box.
                                        if ((int)rStringLen == Convert.ToInt32(pattern.comparedStr))
                                        {
                                            result = true;
                                        }
                                        else
                                        {
                                            pattern.errType = (int)ERROR_TYPE.ERR_CMP;
                                            pattern.errorCnt++;
                                            result = false;

                                        }
                                    }
                                    else
                                    {
                                        if (recStr.Length == Convert.ToInt32(pattern.comparedStr))
                                        {
                                            result = true;
                                        }
                                        else
                                        {
                                            pattern.errType = (int)ERROR_TYPE.ERR_CMP;
                                            pattern.errorCnt++;
                                            result = false;

                                        }
                                    }
                                }
                                else if (pattern.compareMode == (int)CMP_MODE.CMP_PARTIAL)
                                {
                                    // An empty comparedStr makes IndexOf return 0, so partial mode
                                    // then passes every reply.
                                    if (recStr.IndexOf(pattern.comparedStr) >= 0)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        pattern.errType = (int)ERROR_TYPE.ERR_CMP;
                                        pattern.errorCnt++;
                                        result = false;
                                    }
                                }
                                else
                                {
                                    // With comparison off, every reply that is not a timeout
                                    // counts as a pass.
                                    result = true;
                                }
                            }
                            else
                            {

                                // Timeouts skip the comparison; they raise timeoutCnt but not
                                // errorCnt.
                                pattern.errType = (int)ERROR_TYPE.TIMEOUT_ERR;
                                pattern.timeoutCnt++;
                                line[2] = "Timeout Error";
                                strLine = strLine + "Timeout Error,";
                                strLine = strLine + line[3] + ",";
                                result = false;
                            }


                            #endregion
                            #region 11return Reasone Concact
                            // Response time column: the tick difference measured around the
                            // command call.
                            line[4] = pattern.cmdTicks.ToString();
                            strLine = strLine + line[4] + ",";
                            // The compare mode text goes only into the CSV row.
                            if (pattern.compareMode == (int)CMP_MODE.CMP_FULL)
                                strLine += "Full Match,";
                            else if (pattern.compareMode == (int)CMP_MODE.CMP_LENGTH)
                                strLine += "String Length Match,";
                            else if (pattern.compareMode == (int)CMP_MODE.CMP_PARTIAL)
                                strLine += "Partial Match,";
                            else
                                strLine += "No Compared,";
                            // Written as True or False.
                            line[5] = result.ToString();
                            strLine = strLine + line[5] + ",";
                            #endregion
                            // A stop request seen here drops this result. The list view row and
                            // the CSV row for this send are not written.
                            if (Var.quitSearch)
                            {
                                break;
                            }

                            #region file
                            //Add ListView
                            if (pattern.sendLoopCnt == 1)
                            {
                                // Rows are created in cmdIndex order during the first pass after
                                // the list was cleared at Start. Because of that,
                                // LV.Items[cmdIndex] lines up with loggerList[cmdIndex] for the
                                // later updates.
                                ListViewItem item = new ListViewItem();
                                // The item text is the COM column, and the eight sub-items below
                                // follow it in column order.
                                item.Text = line[0];
                                this.LV.Items.Add(item);
                                ListViewItem.ListViewSubItem sub = new ListViewItem.ListViewSubItem();
                                sub.Text = line[1];
                                LV.Items[cmdIndex].SubItems.Add(sub);
                                sub = new ListViewItem.ListViewSubItem();
                                sub.Text = line[2];
                                LV.Items[cmdIndex].SubItems.Add(sub);
                                sub = new ListViewItem.ListViewSubItem();
                                sub.Text = line[3];
                                LV.Items[cmdIndex].SubItems.Add(sub);
                                sub = new ListViewItem.ListViewSubItem();
                                sub.Text = line[4];
                                LV.Items[cmdIndex].SubItems.Add(sub);
                                sub = new ListViewItem.ListViewSubItem();
                                sub.Text = line[5];
                                LV.Items[cmdIndex].SubItems.Add(sub);
                                sub = new ListViewItem.ListViewSubItem();
                                sub.Text = pattern.sendLoopCnt.ToString();
                                LV.Items[cmdIndex].SubItems.Add(sub);
                                // The CSV row ends with the sent, error and timeout counts, the
                                // last three columns of title.
                                strLine = strLine + pattern.sendLoopCnt.ToString() + ",";
                                sub = new ListViewItem.ListViewSubItem();
                                sub.Text = pattern.errorCnt.ToString();
                                LV.Items[cmdIndex].SubItems.Add(sub);
                                strLine = strLine + pattern.errorCnt.ToString() + ",";
                                sub = new ListViewItem.ListViewSubItem();
                                sub.Text = pattern.timeoutCnt.ToString();
                                LV.Items[cmdIndex].SubItems.Add(sub);
                                strLine = strLine + pattern.timeoutCnt.ToString() + ",";
                            }
                            else
                            {
                                // Sub-item 0 is the item text (COM), then command, response,
                                // compared data, ticks, result, sent, errors and timeouts. Indexes
                                // 2 to 8 follow the nine columns built in InitializeComponent.
                                LV.Items[cmdIndex].SubItems[2].Text = line[2];
                                // Only response, ticks, result and the counters change here; the
                                // COM, command and compared columns keep their first-pass text.
                                LV.Items[cmdIndex].SubItems[4].Text = line[4];
                                LV.Items[cmdIndex].SubItems[5].Text = line[5];
                                LV.Items[cmdIndex].SubItems[6].Text = pattern.sendLoopCnt.ToString();
                                strLine = strLine + pattern.sendLoopCnt.ToString() + ",";
                                LV.Items[cmdIndex].SubItems[7].Text = pattern.errorCnt.ToString();
                                strLine = strLine + pattern.errorCnt.ToString() + ",";
                                LV.Items[cmdIndex].SubItems[8].Text = pattern.timeoutCnt.ToString();
                                strLine = strLine + pattern.timeoutCnt.ToString() + ",";
                            }
                            // Rows are written only while logging is on and a writer is open, so
                            // unchecking Log To File during a run stops writing.
                            if (ckLogToFile.Checked && fPattern.fOpened)
                            {//if file name changed
                                // The stamp carries the hour, so a new file starts at every hour
                                // change. The finished name is added to cboReportList for View,
                                // and the new file gets its own header row.
                                if (fPattern.fileStamp != fileStamp)
                                {
                                    cboReportList.Items.Add(fPattern.fileName + fPattern.fileStamp);
                                    reportCnt++;
                                    cboReportList.SelectedIndex = reportCnt;
                                    // The stamp is updated before the new file name is built from
                                    // it.
                                    fPattern.fileStamp = fileStamp;
                                    // The old writer is flushed and closed before a writer for the
                                    // new name is created.
                                    fPattern.useLog.Flush();
                                    fPattern.useLog.Close();
                                    fPattern.fOpened = false;
                                    // Built from appPath, the same log_report folder as the first
                                    // file of the run.
                                    fullFileName = appPath + fPattern.fileName + fPattern.fileStamp;
                                    if (fPattern.saveMode == (int)EnumFile.SAVE_OVERWRITE)
                                    {
                                        fPattern.useLog = new StreamWriter(fullFileName, false, System.Text.Encoding.Default);
                                        fPattern.useLog.WriteLine(title);
                                    }
                                    else
                                    {
                                        fPattern.useLog = new StreamWriter(fullFileName, true, System.Text.Encoding.Default);
                                        fPattern.useLog.WriteLine(title);
                                    }
                                    fPattern.fOpened = true;
                                }

                                //Save Log To File
                                if (ckErrorOnly.Checked)
                                {
                                    // errType is set for both compare mismatches and timeouts, so
                                    // error-only logging keeps both.
                                    if (pattern.errType != (int)ERROR_TYPE.NO_ERROR)
                                        fPattern.useLog.WriteLine(strLine);
                                }
                                else
                                {
                                    fPattern.useLog.WriteLine(strLine);
                                }
                                // Flushed after each row so the file holds every row written so
                                // far, even if the run is cut off.
                                fPattern.useLog.Flush();
                            }
                            #endregion
                            // Stores counters and results back, so the next pass continues from
                            // them.
                            loggerList[cmdIndex] = pattern;
                        }
                        while ((int)(HT.GetTicks() - currentTick) < span + respState);
                        #endregion
                    }
                    #region 12
                    // Only reached for unpaused passes.
                    totalLoopCnt++;
                    #endregion
                    // quitSearch seen after a pass ends the outer loop at once, without another
                    // DoEvents.
                    if (Var.quitSearch == true)
                    {
                        runFlag = false;
                        updateFinished = true;
                        break;
                    }
                }
                #region 13
                // This is the only message pump in the run loop. Stop, Pause and closing the form
                // are handled here, between passes, not in the middle of a command's wait.
                System.Windows.Forms.Application.DoEvents();
                // Stays true from the end of the first pass until the next Start. timer1_Tick
                // waits for it before closing ports and the log file.
                updateFinished = true;
                // Stop and closing clear runFlag from inside the DoEvents above; this catches it
                // in the same turn.
                if (runFlag == false)
                {
                    break;
                }
                #endregion
            }
            // Adds the last file name to the report list unless it is already the shown entry.
            if (cboReportList.Text != fPattern.fileName + fPattern.fileStamp)
            {
                // Lets View open the last file of the run.
                cboReportList.Items.Add(fPattern.fileName + fPattern.fileStamp);
                reportCnt++;
                cboReportList.SelectedIndex = reportCnt;
            }
        }

        /// <summary>
        /// Closing is deferred. timer1_Tick polls every 100 ms until runMonitor reports
        /// updateFinished.
        /// </summary>
        private void btnStop_Click(object sender, System.EventArgs e)
        {
            // Clearing runFlag ends the outer loop at its next check, and quitSearch makes every
            // remaining send of the pass break out.
            runFlag = false;
            Var.quitSearch = true;
            // The stop completes in timer1_Tick, not in this handler.
            timer1.Enabled = true;
            timer1.Interval = 100;//ms

        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Until updateFinished is seen, nothing is closed and the timer keeps ticking.
            if (updateFinished == true)
            {
                // StopLoggFile closes ports and the file, and the loop below then clears each quit
                // flag.
                StopLoggFile();
                timer1.Enabled = false;
                
                ClientPort comport;
                foreach (LogPattern pattern in loggerList)
                {
                    if (pattern.io.slotComportNumber > 0)
                        pattern.io.CloseSlotComport();
                    else
                    {
                        comport = ClientPool.GetClientPort(pattern.io.usePort);
                        // Pooled ports that StopLoggFile has already closed are skipped by this
                        // IsOpen check.
                        if (comport.uartPort.IsOpen)
                            comport.Close();
                    }
                    // StopLoggFile set quit to true. Clearing it leaves the CIO ready for the next
                    // Start.
                    pattern.io.quit = false;
                }
            }
            // Runs on every tick, including ticks before the run has finished, so the idle buttons
            // come back at once.
            ChangeEnableOption(1);
        }
        /// <summary>
        /// Sets quit on every command's CIO, closes their ports, then closes the log file. The step
        /// value appears in the error box title: 2 while ports close, 3 while the file closes.
        /// </summary>
        private void StopLoggFile()
        {
            int step = 0;
            try
            {
                step = 0;
                step = 1;
                step = 2;
                ClientPort comport;
                foreach (LogPattern pattern in loggerList)
                {
                    // quit is set on each CIO before its port is closed.
                    pattern.io.quit = true;
                    if (pattern.io.slotComportNumber > 0)
                        pattern.io.CloseSlotComport();
                    else
                    {
                        comport = ClientPool.GetClientPort(pattern.io.usePort);
                        // Close is called once per command, so a pooled port shared by several
                        // commands receives several calls.
                        comport.Close();
                    }
                    // The status text names usePort for every command, including commands on a
                    // slot COM port.
                    sbar.Text = "Stop Data Logger COM Port " + pattern.io.usePort.ToString() + " Closed";
                }
                step = 3;
                // Guarded so that stopping with logging off, when no writer exists, skips the file
                // close.
                if (fPattern.fOpened)
                {
                    fPattern.useLog.Flush();
                    fPattern.useLog.Close();
                    fPattern.fOpened = false;
                }
            }
            catch (Exception e)
            {
                // Any exception stops the rest of the cleanup, and the box caption tells which
                // step was reached.
                MessageBox.Show(e.Message, "step " + step.ToString());
            }
        }
        /// <summary>
        /// Stops a running log or search and detaches the form from the static events. The close
        /// itself is never cancelled here.
        /// </summary>
        private void frm_Logger_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is normally raised from the DoEvents inside runMonitor, so the loop is
            // suspended beneath this handler. The sleeps block this same thread. The loop can only
            // exit after the handler returns, and it exits because runFlag is now false.
            if (runFlag)
            {
                runFlag = false;
                Var.quitSearch = true;
                System.Threading.Thread.Sleep(500);
                // During the first turn of a run updateFinished is still false, so closing then
                // skips StopLoggFile.
                if (updateFinished == true)
                {
                    StopLoggFile();
                }
                System.Threading.Thread.Sleep(500);
            }
            // A search is stopped with the port number last parsed by the search buttons.
            if (searchFlag)
            {
                StopSearch(port);
            }
            // The EventCenter events are static and would keep calling into this form after it
            // closes. Removing a new delegate works because delegates compare by target and
            // method.
            EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.SearchingEvent -= new EventCenter.SearchingProgressHandler(OnSearchChagneEvent);
            EventCenter.FindIOEvent -= new EventCenter.IOFoundEventHandler(OnSearchEvent);
            
            canShutdown = true;


        }

        /// <summary>
        /// Asks for a file name in the cmd_config folder and writes the command list there as CSV.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            string defaultPath = FileUtil.GetAppPath() + "cmd_config\\";
            // Creates the folder first so the dialog can open in it.
            FileUtil.MKDir(defaultPath);
            SaveFileDialog svDlg = new SaveFileDialog();
            svDlg.InitialDirectory = defaultPath;
            if (svDlg.ShowDialog() == DialogResult.OK)
            {
                // Splits the chosen path on backslashes: "\Temp\cmds" gives the name "cmds" and
                // the folder "\Temp\".
                string[] path = svDlg.FileName.Split('\\');
                string fileName = path[path.Length - 1];
                defaultPath = String.Empty;
                for (int i = 0; i < path.Length - 1; i++)
                    defaultPath = defaultPath + path[i] + "\\";
                // Kept so that btnModify rewrites the same file later. A chosen name that already
                // ends in .csv gets a second ".csv".
                configFile = fileName;
                configPath = defaultPath;

                // Writes fileName plus ".csv", so the example above becomes \Temp\cmds.csv.
                SaveCmdConfig(defaultPath, fileName + ".csv");
            }

        }

        /// <summary>
        /// Writes one row per command under a twelve-column header, replacing the file. The column
        /// order is exactly what btnLoad_Click parses back.
        /// </summary>
        private void SaveCmdConfig(string path, string fileName)
        {
            string title = "COM,Protocol,Baudrate,DataFormat,Checksum,Address,Slot,Timeout(ms),Timespan(ms),SendCmd,ComparedStr,ComparedMode";
            List<string> strArr = new List<string>();
            for (int i = 0; i < loggerList.Count; i++)
            {
                LogPattern pattern = loggerList[i];
                string data = string.Empty;
                // Fields are joined with commas and nothing is quoted. A comma inside a command or
                // compared string shifts every later column when btnLoad reads it back.
                data = data + "COM" + pattern.io.usePort.ToString() + ",";
                if (pattern.io.useProtocol == (int)Port.DCON)
                    data += "DCON,";
                else if (pattern.io.useProtocol == (int)Port.RTU)
                    data += "RTU,";
                else if (pattern.io.useProtocol == (int)Port.ASCII)
                    data += "ASCII,";
                // The rate itself is written, looked up in the baud table, so useBaudrate 6 writes
                // 9600.
                data = data + baud[pattern.io.useBaudrate].ToString() + ",";
                // The codes N82, E81, O81 and N81 are the ones btnLoad_Click recognises; stop bits
                // are tested before parity.
                if (pattern.io.useStopBit == (int)UartOption.STOPBIT_2)
                    data += "N82,";
                else if (pattern.io.useParity == (int)UartOption.PARITY_EVEN)
                    data += "E81,";
                else if (pattern.io.useParity == (int)UartOption.PARITY_ODD)
                    data += "O81,";
                else
                    data += "N81,";
                // The checksum is written as its number, 0 or 1.
                data = data + pattern.io.useChecksum.ToString() + ",";
                // The address is written in hex and read back with base 16 in btnLoad, so address
                // 10 is stored as "A".
                data = data + pattern.io.netAddress.ToString("X") + ",";
                // slotLocate is -1 for modules reached by address.
                data = data + pattern.io.slotLocate.ToString() + ",";
                data = data + pattern.io.useTimeout.ToString() + ",";
                data = data + pattern.nextCmdTicks.ToString() + ",";
                // originalCmd is saved, which is the text as entered.
                data = data + pattern.cmdPtn.originalCmd + ",";
                data = data + pattern.comparedStr + ",";
                // CMP_OFF and any other mode besides full and length are saved as "Partial Match",
                // so a command saved with "None" reloads as a partial match.
                if (pattern.compareMode == (int)CMP_MODE.CMP_FULL)
                    data = data + "Full Match,";
                else if (pattern.compareMode == (int)CMP_MODE.CMP_LENGTH)
                    data = data + "Length Match,";
                else
                    data = data + "Partial Match,";
                strArr.Add(data);
            }
            // The Log helper writes the header and then the rows, replacing any earlier content.
            Log log = new Log(path, fileName);
            log.OpenOverwrite(title);
            log.Overwrite(strArr);
        }
  
        /// <summary>
        /// Reads a command list in the format SaveCmdConfig writes and replaces loggerList with it.
        /// Each row becomes a LogPattern with its own CIO on currentPort.
        /// </summary>
        private void btnLoad_Click(object sender, System.EventArgs e)
        {
            // The list is replaced only after a file with commands has been read.
            OpenFileDialog opDlg = new OpenFileDialog();
            opDlg.InitialDirectory = FileUtil.GetAppPath() + "cmd_config\\";
            string defaultPath = FileUtil.GetAppPath() + "cmd_config\\";
            FileUtil.MKDir(defaultPath);

            if (opDlg.ShowDialog() == DialogResult.OK)
            {
                string[] path = opDlg.FileName.Split('\\');
                // configFile is replaced as soon as a file is picked, even if that file then
                // yields no commands; configPath changes only after rows were read.
                configFile = path[path.Length - 1];
                // Only the text before the first dot is kept and ".csv" is always appended.
                // Picking cmds.txt reads cmds.csv, and cmds.v2.csv also reads cmds.csv.
                string[] fd = configFile.Split('.');
                configFile = fd[0];
                defaultPath = string.Empty;
                for (int i = 0; i < path.Length - 1; i++)
                    defaultPath = defaultPath + path[i] + "\\";
                Log log = new Log(defaultPath, configFile + ".csv");
                List<string> tmpArr = log.ReadAll(-1, ',', 0, true);
                int cnt = 0;
                string[] index;
                if (tmpArr.Count > 1)
                {
                    // The old list and its labels are dropped only at this point.
                    lstCmd.Items.Clear();
                    loggerList = new List<LogPattern>();
                    foreach (string str in tmpArr)
                    {
                        // Row 0 is the header. A file holding only the header loads nothing,
                        // because it needs more than one line.
                        if (cnt > 0)
                        {
                            // A plain split on commas; a row with fewer than twelve fields makes
                            // the indexing below throw.
                            index = str.Split(',');
                            LogPattern pattern = new LogPattern();
                            // Unlike btnAdd, each loaded row gets its own CIO, so loaded commands
                            // never share port settings with each other.
                            pattern.io = new CIO(currentPort);
                            // "COM3" becomes 3. The first field must start with three characters
                            // before the number.
                            pattern.io.usePort = Convert.ToInt16(index[0].Substring(3));
                            // An unknown protocol text leaves the new CIO's default protocol.
                            if (index[1] == "DCON")
                                pattern.io.useProtocol = (short)Port.DCON;
                            else if (index[1] == "RTU")
                                pattern.io.useProtocol = (short)Port.RTU;
                            else if (index[1] == "ASCII")
                                pattern.io.useProtocol = (short)Port.ASCII;

                            // Rates not in this list fall back to 9600. The file holds the rate
                            // itself, written through the baud table in SaveCmdConfig.
                            if (index[2] == "921600")
                                pattern.io.useBaudrate = BaudIndex.b921k;//16;
                            else if (index[2] == "115200")
                                pattern.io.useBaudrate = BaudIndex.b115200;//10;
                            else if (index[2] == "57600")
                                pattern.io.useBaudrate = BaudIndex.b57600;//9;
                            else if (index[2] == "38400")
                                pattern.io.useBaudrate = BaudIndex.b38400;//8;
                            else if (index[2] == "19200")
                                pattern.io.useBaudrate = BaudIndex.b19200;//7;
                            else if (index[2] == "9600")
                                pattern.io.useBaudrate = BaudIndex.b9600;//6;
                            else if (index[2] == "4800")
                                pattern.io.useBaudrate = BaudIndex.b4800;//5;
                            else if (index[2] == "2400")
                                pattern.io.useBaudrate = BaudIndex.b2400;//4;
                            else if (index[2] == "1200")
                                pattern.io.useBaudrate = BaudIndex.b1200;//3;
                            else
                                pattern.io.useBaudrate = BaudIndex.b9600;//6;

                            // Data bits are always 8. Only parity and stop bits come from the
                            // format field.
                            pattern.io.useDataBit = 8;
                            if (index[3] == "N81")
                            {
                                pattern.io.useParity = (int)UartOption.PARITY_NONE;
                                pattern.io.useStopBit = (int)UartOption.STOPBIT_1;
                            }
                            else if (index[3] == "N82")
                            {
                                pattern.io.useParity = (int)UartOption.PARITY_NONE;
                                pattern.io.useStopBit = (int)UartOption.STOPBIT_2;
                            }
                            else if (index[3] == "E81")
                            {
                                pattern.io.useParity = (int)UartOption.PARITY_EVEN;
                                pattern.io.useStopBit = (int)UartOption.STOPBIT_1;
                            }
                            else if (index[3] == "O81")
                            {
                                pattern.io.useParity = (int)UartOption.PARITY_ODD;
                                pattern.io.useStopBit = (int)UartOption.STOPBIT_1;
                            }
                            else
                            {
                                pattern.io.useParity = (int)UartOption.PARITY_NONE;
                                pattern.io.useStopBit = (int)UartOption.STOPBIT_1;
                            }
                            // These conversions throw FormatException or OverflowException on a
                            // malformed field, and nothing here catches them.
                            pattern.io.useChecksum = Convert.ToInt16(index[4]);
                            pattern.io.netAddress = Convert.ToInt16(index[5], 16);
                            pattern.io.slotLocate = Convert.ToInt16(index[6]);
                            // Timeout and span are taken as stored, even when a value is missing
                            // from the combo tables.
                            pattern.io.useTimeout = Convert.ToInt16(index[7]);
                            pattern.nextCmdTicks = Convert.ToInt32(index[8]);
                            // cnt also counts the header, so the first data row, at cnt 1, gets
                            // the name Cmd0.
                            pattern.cmdPtn = new CmdDebug("Cmd" + (cnt - 1).ToString());
                            pattern.cmdPtn.cmd = index[9];
                            pattern.cmdPtn.originalCmd = index[9];
                            pattern.comparedStr = index[10];
                            lstCmd.Items.Add("[" + (cnt - 1).ToString() + "]" + pattern.cmdPtn.cmd + "==>" + pattern.comparedStr);
                            // Any text other than the two known ones, including "Partial Match",
                            // loads as partial.
                            if (index[11] == "Full Match")
                                pattern.compareMode = (int)CMP_MODE.CMP_FULL;
                            else if (index[11] == "Length Match")
                                pattern.compareMode = (int)CMP_MODE.CMP_LENGTH;
                            else
                                pattern.compareMode = (int)CMP_MODE.CMP_PARTIAL;
                            loggerList.Add(pattern);
                        }
                        cnt++;

                    }
                    // Selecting row 0 raises lstCmd_SelectedIndexChanged, which fills the edit
                    // fields from the first command.
                    lstCmd.SelectedIndex = 0;
                    // From now on Modify writes back into this folder, under configFile plus
                    // ".csv".
                    configPath = defaultPath;
                }
            }
        }

        /// <summary>
        /// Switches cboSlotList between slot and address mode, selects the given value and sets
        /// whether the user may change it.
        /// </summary>
        private void UpdateCboAddress(int addType, int address, bool enable)
        {
            // On platforms 1 and 5 the list starts at Slot0 and the index equals the slot.
            // Elsewhere it starts at Slot1, so slot 3 selects index 2, and slot 0 also selects
            // index 0.
            if (addType == (int)CONST.USE_BACKPLANE)
            {
                lbAA.Text = "Slot";
                // LoadSlotList enables the list, but the last line of this method sets Enabled
                // again from enable.
                LoadSlotList();
                if (Utility.OSPlatform == 1 || Utility.OSPlatform == 5)
                    cboSlotList.SelectedIndex = address;
                else
                {
                    if (address == 0)
                        cboSlotList.SelectedIndex = 0;
                    else
                        cboSlotList.SelectedIndex = address - 1;
                }


            }
            else
            {
                lbAA.Text = "Address";
                cboSlotList.Items.Clear();
                // 256 entries such as "10[0Ah]". The index equals the address, so an address
                // outside 0..255 makes the selection throw.
                for (int i = 0; i < 256; i++)
                {
                    // Each entry shows the decimal value and two-digit hex, for example "26[1Ah]".
                    cboSlotList.Items.Add(i.ToString() + "[" + i.ToString("X2") + "h]");

                }
                cboSlotList.SelectedIndex = address;
            }
            cboSlotList.Enabled = enable;
        }

        #endregion


        #region 06.20 20070620 Change Port // cboClientPort_SelectedChange
        /// <summary>
        /// Makes the chosen client port current, prepares the slot or address list to match it and
        /// reloads the module list from its search results.
        /// </summary>
        private void cboClientPort_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string portPara = String.Empty;
            string port = String.Empty;
            if (cboClientPort.SelectedIndex != -1)
            {
                // "COM2:Backplane" gives "COM2", and Substring(3) then gives 2.
                port = (string)cboClientPort.Items[cboClientPort.SelectedIndex];
                string[] strArray = port.Split(':');
                portPara = strArray[0];

                short T_PortID = Convert.ToInt16(portPara.Substring(3));
                currentPort = ClientPool.GetClientPort(T_PortID);
                if (currentPort != null)
                {
                    // CommInterface 0 means a serial port here.
                    if (currentPort.CommInterface == 0)
                    {
                        // Platforms 2 and 3 use COM1 for the backplane. Otherwise backPlanePort
                        // keeps its current static value.
                        if (Utility.OSPlatform == 2 || Utility.OSPlatform == 3)
                            backPlanePort = 1;
                        if (T_PortID == backPlanePort)
                        {
                            #region UpdateLocateIndex
                            // Backplane port: slot list with the value 0 passed in, editable.
                            UpdateCboAddress((int)CONST.USE_BACKPLANE, 0, true);
                            #endregion
                        }
                        else
                        {
                            #region UpdateLocateIndex
                            // Other serial ports: address list with address 1 selected, editable.
                            UpdateCboAddress((int)CONST.USE_IP, 1, true);
                            #endregion
                        }
                    }
                    else
                    {
                        //VirtualSlot
                        string ip = strArray[1];
                        string pname = strArray[2];
                        // TCP ports are reached at the COM number plus 10000, so COM3 maps to port
                        // 10003.
                        short tcpPort = (short)(Convert.ToInt16(strArray[0].Substring(3)) + 10000);
                        currentPort = ClientPool.GetClientPort(pname, ip, tcpPort);
                        UpdateCboAddress((int)CONST.USE_IP, 1, true);
                    }
                }
                else
                {
                    // When the pool has no entry, a new client is created and pooled so the rest
                    // of the form always has a currentPort.
                    currentPort = new ClientPort(1);
                    ClientPool.AddClientPortToPool(currentPort);
                }
                // Marks the port activated, which btnSearch_Click requires before it starts a
                // search.
                currentPort.sOption.activated = true;
                LoadClientIO();
            }
        }
        #endregion

        #region 06.21 20070621 Change Port // cboComport_SelectedChange
        /// <summary>
        /// Updates backPlanePort for the platform, then shows the slot list for the backplane port
        /// or disables it for any other. The port number is read from cboClientPort's text.
        /// </summary>
        private void cboComport_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string portPara = String.Empty;
            string port = String.Empty;
            if (cboClientPort.SelectedIndex != -1)
            {
                port = (string)cboClientPort.Items[cboClientPort.SelectedIndex];
                string[] strArray = port.Split(':');
                portPara = strArray[0];

                short T_PortID = Convert.ToInt16(portPara.Substring(3));
                // Platforms 1 and 5 use COM0 except for one PacName, which keeps the previous
                // value. Platforms 2, 3 and 4 use COM1.
                if (Utility.OSPlatform == 1 || Utility.OSPlatform == 5)
                {
                    if (Utility.PacName != "WP5231")
                        backPlanePort = 0;
                }
                else if (Utility.OSPlatform == 2 || Utility.OSPlatform == 3 || Utility.OSPlatform == 4)
                    backPlanePort = 1;

                if (T_PortID == backPlanePort)
                {
                    #region UpdateLocateIndex
                    LoadSlotList();
                    #endregion
                }
                else
                {
                    #region UpdateLocateIndex
                    cboSlotList.Enabled = false;
                    // SelectedIndex -1 clears the shown selection.
                    cboSlotList.SelectedIndex = -1;
                    #endregion
                }
            }
        }
        #endregion

        /// <summary>
        /// Makes the clicked module the selected one and loads its settings and reference commands
        /// into the edit fields.
        /// </summary>
        private void lstID_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lstID.SelectedIndex != -1)
            {
                try
                {
                    // Relies on lstID rows and portIOList staying index-aligned. A failure here is
                    // only written to the console.
                    selectedIO = portIOList[lstID.SelectedIndex];
                    // UpdateFunction also sends a reference command through cboCmdSelector, so
                    // exceptions from that send reach the catch below as well.
                    UpdateFunction();

                }
                catch (Exception e1)
                {
                    Console.WriteLine(e1.Message + "  ioCnt ={0}, index ={1}", portIOList.Count, lstID.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Fills the edit controls from selectedIO: COM entry, protocol, format, checksum, baud
        /// list, timeout, slot or address, and the reference command list. Its last steps send a
        /// command to the module and set the compared text.
        /// </summary>
        private void UpdateFunction()
        {
            int index = 0;
            // Serial modules match on their slot COM number when they have one, otherwise on
            // usePort. TCP modules must match both port and IP. With no match the selection is
            // left unchanged.
            foreach (string title in cboComport.Items)
            {
                string[] substr = title.Split(':');
                // currentPort, not selectedIO, decides how the entries are matched.
                if (currentPort.CommInterface == 0)
                {
                    if (selectedIO.slotComportNumber > 0)
                    {
                        if (Convert.ToInt16(substr[0].Substring(3)) == selectedIO.slotComportNumber)
                        {
                            cboComport.SelectedIndex = index;
                            break;
                        }
                    }
                    else
                    {
                        if (Convert.ToInt16(substr[0].Substring(3)) == selectedIO.usePort)
                        {
                            cboComport.SelectedIndex = index;
                            break;
                        }
                    }
                    // index follows the item position, so SelectedIndex lines up with the matched
                    // entry.
                    index++;
                }
                else
                {
                    if ((Convert.ToInt16(substr[0].Substring(3)) == selectedIO.usePort) &&
                         (substr[1] == selectedIO.IP))
                    {
                        cboComport.SelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }
            //protocol
            if (selectedIO.useProtocol == (int)Port.DCON)
                this.cboProtocol.SelectedIndex = (int)CONST.CMD_DCON;
            else if (selectedIO.useProtocol == (int)Port.RTU)
                this.cboProtocol.SelectedIndex = (int)CONST.CMD_RTU;
            else if (selectedIO.useProtocol == (int)Port.ASCII)
                this.cboProtocol.SelectedIndex = (int)CONST.CMD_ASCII;
            else
                MessageBox.Show("Unknow Protocol " + selectedIO.useProtocol.ToString(), "Error");
            //format
            if (selectedIO.useStopBit == (int)UartOption.STOPBIT_2)
                this.cboFormat.SelectedIndex = (int)CONST.CMD_N8_2;
            else if (selectedIO.useParity == (int)UartOption.PARITY_EVEN)
                this.cboFormat.SelectedIndex = (int)CONST.CMD_E8_1;
            else if (selectedIO.useParity == (int)UartOption.PARITY_ODD)
                this.cboFormat.SelectedIndex = (int)CONST.CMD_O8_1;
            else
                this.cboFormat.SelectedIndex = (int)CONST.CMD_N8_1;

            // Only the DCON selection uses the checksum option. For the others the box is disabled
            // and keeps its old value.
            if (selectedIO.useProtocol > (int)CONST.CMD_DCON)
            {
                cboChecksum.Enabled = false;
            }
            else
            {
                cboChecksum.Enabled = true;
                this.cboChecksum.SelectedIndex = selectedIO.useChecksum;
            }

            //baudrate
            if (selectedIO.slotComportNumber > 0)
            {
                cboBaudrate.Items.Clear();
                for (int j = BaudIndex.b921k; j >= BaudIndex.b1200; j--)
                    cboBaudrate.Items.Add(Var.BaudRateSelection[j].ToString());
                this.cboBaudrate.SelectedIndex = BaudIndex.b921k - selectedIO.useBaudrate;
            }
            else
            {
                cboBaudrate.Items.Clear();
                for (int j = BaudIndex.b115200; j >= BaudIndex.b1200; j--)
                    cboBaudrate.Items.Add(Var.BaudRateSelection[j].ToString());
                this.cboBaudrate.SelectedIndex = BaudIndex.b115200 - selectedIO.useBaudrate;
            }
            //timeout
            bool find = false;
            // Same lookup as for stored commands: an unknown timeout shows as index 0, 100 ms.
            for (int j = 0; j < timeoutArr.Length; j++)
            {
                if (selectedIO.useTimeout == timeoutArr[j])
                {
                    find = true;
                    this.cboTimeout.SelectedIndex = j;
                }
            }
            if (find == false)
                this.cboTimeout.SelectedIndex = 0;

            //Address and slot
            if (selectedIO.slotLocate == -1)
            {
                UpdateCboAddress((int)CONST.USE_IP, selectedIO.netAddress, false);
            }
            else
            {
                //Note:Here 
                //if io is ru87k, the cboSlotList must be reset to Address option,
                //because, the address control line is driven by UART(pin8,9),the all ru87k controller are in backplane
                //in order to refer all ru87k at the same time, system write address '0' to ru87k 
                //therefore, a backplane port which connect a ru87k is disabled @al/an/ptc

                if (selectedIO.module.ru87K)
                {
                    UpdateCboAddress((int)CONST.USE_IP, selectedIO.netAddress, false);
                }
                else
                {
                    UpdateCboAddress((int)CONST.USE_BACKPLANE, selectedIO.slotLocate, false);
                }
            }

            // Reference titles come from the module's own lists, DCON titles for DCON and Modbus
            // titles otherwise.
            cboCmdSelector.Items.Clear();
            if (selectedIO.useProtocol < (int)CONST.CMD_RTU)
            {
                foreach (string item in selectedIO.dconTitleList)
                    cboCmdSelector.Items.Add(item);
            }
            else
            {
                foreach (string item in selectedIO.modTitleList)
                    cboCmdSelector.Items.Add(item);
            }
            // Refilling and selecting row 0 raises cboCmdSelector_SelectedIndexChanged_1. That
            // handler opens the port and sends the first reference command to the module, so
            // clicking a module in lstID talks to the hardware.
            cboCmdSelector.SelectedIndex = 0;
            // Defaults the compared text to the ID the module returned during the search.
            txtCmpResponse.Text = selectedIO.module.searchedIDResult;
        }

        /// <summary>
        /// Fills cboSlotList with slot names for the current platform and enables it; the slot
        /// count comes from Platform.GetSlotCount.
        /// </summary>
        private void LoadSlotList()
        {
            cboSlotList.Enabled = true;
            int maxSlot = 0;

            cboSlotList.Items.Clear();

            // Platforms 1 and 5 list Slot0..Slot(n-1). Platforms 2, 3 and 4 list Slot1..Slotn.
            // With 8 slots that is Slot0–Slot7 or Slot1–Slot8. Other platforms get an empty list.
            if (Utility.OSPlatform == 1 || Utility.OSPlatform == 5)
            {
                // The count is cast to byte before it bounds the loop.
                maxSlot = (byte)(Platform.GetSlotCount());
                for (int i = 0; i < maxSlot; i++)
                {
                    cboSlotList.Items.Add("Slot" + i.ToString());
                }
            }
            else if (Utility.OSPlatform == 2 || Utility.OSPlatform == 3 ||
                     Utility.OSPlatform == 4)
            {
                maxSlot = (byte)(Platform.GetSlotCount() + 1);
                for (int i = 1; i < maxSlot; i++)
                {
                    cboSlotList.Items.Add("Slot" + i.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the edit fields back into the selected command, then rewrites the config file.
        /// Port settings go into the command's CIO, which btnAdd_Click may have shared with other
        /// commands.
        /// </summary>
        private void btnModify_Click(object sender, System.EventArgs e)
        {
            int index = lstCmd.SelectedIndex;
            if (index != System.Windows.Forms.ListBox.NoMatches)
            {
                LogPattern pattern = loggerList[index];
                // The COM number comes from the combo text, so "COM2:Backplane" gives 2.
                pattern.io.usePort = Convert.ToInt16(cboComport.Text.Split(':')[0].Substring(3));
                // Inverse of the row mapping used when the baud list was filled.
                if (pattern.io.slotComportNumber > 0)
                    pattern.io.useBaudrate = BaudIndex.b921k - cboBaudrate.SelectedIndex;
                else
                    pattern.io.useBaudrate = BaudIndex.b115200 - cboBaudrate.SelectedIndex;
                // The checksum index, 0 or 1, is stored directly.
                pattern.io.useChecksum = (short)cboChecksum.SelectedIndex;
                // On the backplane port the slot is stored as the list index on platforms 1 and 5,
                // and as the index plus one elsewhere, matching LoadSlotList.
                if (pattern.io.usePort == backPlanePort)
                {
                    if (Utility.OSPlatform == 1 || Utility.OSPlatform == 5)
                        pattern.io.slotLocate = (short)cboSlotList.SelectedIndex;
                    else
                        pattern.io.slotLocate = (short)(cboSlotList.SelectedIndex + 1);
                    
                    // Slot modules get address 0.
                    pattern.io.netAddress = 0;
                }
                else
                {
                    // Any other port marks the command as reached by address, and netAddress keeps
                    // its value.
                    pattern.io.slotLocate = -1;
                }
                // Indexes up to CMD_RTU are stored directly as the Port value, so the order of the
                // protocol combo must follow those values.
                if (cboProtocol.SelectedIndex > (int)CONST.CMD_RTU)
                    pattern.io.useProtocol = (short)Port.ASCII;
                else
                    pattern.io.useProtocol = (short)cboProtocol.SelectedIndex;

                // Each known format sets 8 data bits with its parity and stop bits; any other
                // index leaves the old values.
                switch (cboFormat.SelectedIndex)
                {
                    case (int)CONST.CMD_N8_1:
                        pattern.io.useDataBit = 8;
                        pattern.io.useParity = (int)UartOption.PARITY_NONE;
                        pattern.io.useStopBit = (int)UartOption.STOPBIT_1;
                        break;
                    case (int)CONST.CMD_N8_2:
                        pattern.io.useDataBit = 8;
                        pattern.io.useParity = (int)UartOption.PARITY_NONE;
                        pattern.io.useStopBit = (int)UartOption.STOPBIT_2;
                        break;
                    case (int)CONST.CMD_E8_1:
                        pattern.io.useDataBit = 8;
                        pattern.io.useParity = (int)UartOption.PARITY_EVEN;
                        pattern.io.useStopBit = (int)UartOption.STOPBIT_1;
                        break;
                    case (int)CONST.CMD_O8_1:
                        pattern.io.useDataBit = 8;
                        pattern.io.useParity = (int)UartOption.PARITY_ODD;
                        pattern.io.useStopBit = (int)UartOption.STOPBIT_1;
                        break;
                }
                // Timeout from the table, so index 3 gives 500 ms.
                pattern.io.useTimeout = (short)timeoutArr[cboTimeout.SelectedIndex];
                // The delay is never shorter than the timeout. When the span index is not above
                // the timeout index, both take the same index. Timeout 1000 (index 4) with span
                // 300 (index 2) gives span 1000. Timeout 6000 (index 7) gives span 10000, because
                // the two tables share only their first seven values.
                if (cboSpan.SelectedIndex <= cboTimeout.SelectedIndex)
                {
                    cboSpan.SelectedIndex = cboTimeout.SelectedIndex;
                    pattern.nextCmdTicks =  spanArr[cboTimeout.SelectedIndex];
                }
                else
                {
                    pattern.nextCmdTicks = spanArr[cboSpan.SelectedIndex];
                }
                // A fresh CmdDebug keeps the name equal to the list position.
                pattern.cmdPtn = new CmdDebug("Cmd" + index.ToString());
                pattern.cmdPtn.cmd = txtSendCmd.Text;
                pattern.cmdPtn.originalCmd = txtSendCmd.Text;
                pattern.comparedStr = txtCmpResponse.Text;
                lstCmd.Items[index] = "[" + index.ToString() + "]" + pattern.cmdPtn.cmd + "==>" + pattern.comparedStr;
                // Compare mode from the combo index.
                pattern.compareMode = (short)cboCmpMode.SelectedIndex;
                // Stores the edited entry back in place.
                loggerList[index] = pattern;
            }
            // configPath starts non-empty, so Modify always rewrites a file. Before any Save or
            // Load that file is cmd_config.txt.csv in the cmd_config folder.
            if (configPath != string.Empty)
            {
                SaveCmdConfig(configPath, configFile + ".csv");
            }
            // Modify stays off until another command is selected in lstCmd.
            btnModify.Enabled = false;
        }

        /// <summary>
        /// Shows the soft input panel when either command text box gets focus. It is hidden again
        /// when the edit page gets focus.
        /// </summary>
        private void ShowKeyBoard(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = true;
        }

        private void tbEditPage_GotFocus(object sender, System.EventArgs e)
        {
            this.inputPanel1.Enabled = false;
        }

        /// <summary>
        /// Starts a module search on the client chosen in cboClientPort and starts searchTimer to
        /// list what it finds.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            if (cboClientPort.SelectedIndex == -1)
                return;
            string selectedPort = cboClientPort.Text;
            string[] strArray = selectedPort.Split(':');
            // The port number is also kept in the port field for StopSearch on close.
            port = Convert.ToInt16(strArray[0].Substring(3));
            currentPort = ClientPool.GetClientPort(port);
            if (currentPort != null)
            {
                // A new search starts only when none is running and the port is activated. The
                // timer is started in both cases so found modules keep being listed.
                if (currentPort.searchFlag == false)
                {
                    if (currentPort.sOption.activated)
                    {
                        // The progress maximum is the search's end address.
                        pStruct.maxVal = (int)currentPort.sOption.endAddress;
                        currentPort.StartSearch();
                    }

                }
                StartSearchTimer();
            }

        }

        private void StartSearchTimer()
        {
            // searchTimer_Tick runs every 10 ms while enabled.
            searchTimer.Enabled = true;
            searchTimer.Interval = 10;//ms
        }
        /// <summary>
        /// Stops listing found modules; the search itself keeps running.
        /// </summary>
        private void StopSearchTimer()
        {
            searchTimer.Enabled = false;
        }

        private void ClearLstV()
        {
            lstID.Items.Clear();

        }

        /// <summary>
        /// Sets the global stop flags read by the search and by runMonitor, then asks Utility to
        /// stop.
        /// </summary>
        private void StopSearch(short port)
        {
            // lstID is enabled again.
            lstID.Enabled = true;
            searchFlag = false;
            Var.quitSearch = true;
            Var.SearchRun = false;
            Utility.StopSearch();

        }

        /// <summary>
        /// Only stores the progress text and value in pStruct and raises a flag. searchTimer_Tick
        /// copies it to the status bar.
        /// </summary>
        private void OnSearchChagneEvent(SearchComportOption sOption, CIO io)
        {
            // Builds a fixed-width progress line from the search options and the CIO being tried.
            string text = string.Empty;
            string baud = string.Empty;
            string parity = String.Empty;
            string checksum = String.Empty;
            string protocol = String.Empty;
            string addStr = String.Empty;
            searchingProgressFlag = true;
            // Each part is padded with spaces to a fixed width so the parts line up in the status
            // bar.
            text = ("COM:" + sOption.portNumber.ToString()).PadRight(10, ' ');
            // Var.protocolStr, parityS, BaudRateSelection and checksumStr are indexed directly by
            // the CIO's values.
            protocol = (Var.protocolStr[io.useProtocol]).PadRight(20, ' ');
            parity = (Var.parityS[io.parityIndex]).PadRight(12, ' ');
            baud = ("Baud Rate:" + Var.BaudRateSelection[io.useBaudrate].ToString()).PadRight(20, ' ');
            addStr = ("Address:" + io.netAddress.ToString() + string.Format("[{0:X2}h]", io.netAddress)).PadRight(20, ' ');

            string value = text;
            // On a backplane port the progress value is the slot being tried.
            if ((io.slotLocate >= 0) && currentPort.backplaneCom)
            {
                pStruct.val = io.slotLocate;
                value = value + " || Slot:" + io.slotLocate.ToString() + string.Format("[{0:X2}h]", io.slotLocate);
            }
            else
            {
                // The progress value is capped at 255. Address 254 gives 255, and address 255 also
                // gives 255, with the text then showing the address part alone.
                if ((io.netAddress + 1) > 255)
                {
                    pStruct.val = 255;
                    value = addStr;
                }
                else
                {
                    pStruct.val = io.netAddress + 1;
                    value = value + addStr;
                }
            }
            value = value + baud + parity;
            value = value + ("Checksum:" + Var.checksumStr[io.useChecksum]).PadRight(20) + protocol;
            // Stored only; the timer copies it to sbar on its next tick.
            pStruct.statusStr = value;

        }

        private void OnSearchEvent(CIO io)
        {
            if (searchFlag)
            {
                // Marks the module for display. searchTimer_Tick lists it and sets hasShow back to
                // true.
                io.hasShow = false;
            }
        }

        private void cboCmdSelector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lstID.SelectedIndex != -1)
            {
                ClientPort comport;
                CIO io = portIOList[lstID.SelectedIndex];
                comport = ClientPool.GetClientPort(io.usePort);
                string cmd = String.Empty;
                CmdDebug cmdP = new CmdDebug(cmd);
                if (cboCmdSelector.SelectedIndex != -1)
                {
                    cmd = cboCmdSelector.Items[cboCmdSelector.SelectedIndex].ToString();
                    cmdP.cmdName = cmd;
                    int index = 0;
                    if (io.useProtocol < (int)CONST.CMD_RTU)
                    {
                        cmdP.cmdName = cmd;
                        index = 0;
                        foreach (string name in io.dconTitleList)
                        {
                            if (name == cmd)
                                break;
                            index++;
                        }
                        cmdP.cmd = io.dconCmdList[index];
                    }
                    else
                    {
                        cmdP.cmdName = cmd;
                        index = 0;
                        foreach (string name in io.modTitleList)
                        {
                            if (name == cmd)
                                break;
                            index++;
                        }
                        if (io.useProtocol == (int)CONST.CMD_RTU)
                            cmdP.cmd = io.rtuCmdList[index];
                        else
                            cmdP.cmd = io.asciiCmdList[index];

                    }
                }
                short rets = -1;
                short rStringlen = 0;
                short checksum = 0;
                txtSendCmd.Text = cmdP.cmd;
                comport.Open();
                if (io.useProtocol == (int)SendPortType.dcon)
                    rets = io.doDCONCmd(cmdP, ref checksum, cmdP.cmd, ref cmdP.rec, ref rStringlen);
                else
                {
                    byte[] cmd_Bytes = Modbus.ModbusStrToByte(cmdP.cmd);
                    byte[] rec = new byte[256];
                    rets = io.doModbusCmd(
                        cmdP,
                        (short)cmd_Bytes.Length,
                        cmd_Bytes,
                        ref checksum,
                        rec,
                        ref rStringlen
                    );
                }
                if (rets == (int)ERROR_CODE.NO_ERROR)
                    txtCmpResponse.Text = cmdP.rec;
                else
                    txtCmpResponse.Text = "";
                comport.Close();

                if (cboCmdSelector.SelectedIndex != 0)
                    SetResponseOption();
            }
        }

        /// <summary>
        /// Shows a saved report, skipping the header row. CSV columns 2–6 and 8–11 fill the nine
        /// list view columns. Time, command index and compare mode are not shown. Each row must
        /// hold at least 12 fields.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            // Nothing happens while the report list is empty.
            if (cboReportList.Items.Count > 0)
            {
                string file = (string)cboReportList.Items[cboReportList.SelectedIndex];
                LV.Items.Clear();
                // Reads the selected file from reportPath.
                Log log = new Log(reportPath, file);
                List<string> tmpArr = log.ReadAll(-1, ',', 0, true);
                // Drops the header row written by runMonitor.
                tmpArr.RemoveAt(0);
                int cnt = 0;

                foreach (string str in tmpArr)
                {
                    string[] index = str.Split(',');
                    ListViewItem item = new ListViewItem();
                    // CSV column 2, the COM name, becomes the item text.
                    item.Text = index[2];
                    this.LV.Items.Add(item);
                    ListViewItem.ListViewSubItem sub = new ListViewItem.ListViewSubItem();
                    sub.Text = index[3];
                    LV.Items[cnt].SubItems.Add(sub);
                    sub = new ListViewItem.ListViewSubItem();
                    sub.Text = index[4];
                    LV.Items[cnt].SubItems.Add(sub);
                    sub = new ListViewItem.ListViewSubItem();
                    sub.Text = index[5];
                    LV.Items[cnt].SubItems.Add(sub);
                    sub = new ListViewItem.ListViewSubItem();
                    sub.Text = index[6];
                    LV.Items[cnt].SubItems.Add(sub);
                    sub = new ListViewItem.ListViewSubItem();
                    // Column 7, the compare mode text, is skipped.
                    sub.Text = index[8];
                    LV.Items[cnt].SubItems.Add(sub);
                    sub = new ListViewItem.ListViewSubItem();
                    sub.Text = index[9];
                    LV.Items[cnt].SubItems.Add(sub);
                    sub = new ListViewItem.ListViewSubItem();
                    sub.Text = index[10];
                    LV.Items[cnt].SubItems.Add(sub);
                    sub = new ListViewItem.ListViewSubItem();
                    sub.Text = index[11];
                    LV.Items[cnt].SubItems.Add(sub);
                    // cnt is the row just added, so the next sub-items attach to the right item.
                    cnt++;
                }
            } 
        }

        /// <summary>
        /// Looks up the chosen reference title, puts its command into the send box and sends it
        /// once on the module's port, opening and closing the port around the call. The reply, or
        /// an empty text on error, becomes the compared text.
        /// </summary>
        private void cboCmdSelector_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (lstID.SelectedIndex != -1)
            {
                ClientPort comport;
                // Row i of lstID is portIOList[i], so the module is taken from there.
                CIO io = portIOList[lstID.SelectedIndex];
                comport = ClientPool.GetClientPort(io.usePort);

                string cmd = String.Empty;
                // A new CmdDebug replaces the previous one, so SetResponseOption only sees this
                // reply.
                currentDebugP = new CmdDebug(cmd);
                if (cboCmdSelector.SelectedIndex != -1)
                {
                    cmd = cboCmdSelector.Items[cboCmdSelector.SelectedIndex].ToString();
                    currentDebugP.cmdName = cmd;
                    int index = 0;
                    if (io.useProtocol < (int)CONST.CMD_RTU)
                    {
                        currentDebugP.cmdName = cmd;
                        index = 0;
                        // A title's position in the title list is also the position of its command
                        // in the command list.
                        foreach (string name in io.dconTitleList)
                        {
                            if (name == cmd)
                                break;
                            index++;
                        }
                        currentDebugP.cmd = io.dconCmdList[index];
                    }
                    else
                    {
                        currentDebugP.cmdName = cmd;
                        index = 0;
                        foreach (string name in io.modTitleList)
                        {
                            if (name == cmd)
                                break;
                            index++;
                        }
                        // Modbus titles share one list, and the command is taken from the RTU or
                        // the ASCII list by protocol.
                        if (io.useProtocol == (int)CONST.CMD_RTU)
                            currentDebugP.cmd = io.rtuCmdList[index];
                        else
                            currentDebugP.cmd = io.asciiCmdList[index];

                    }
                }
                short rets = -1;
                short rStringlen = 0;
                short checksum = 0;
                txtSendCmd.Text = currentDebugP.cmd;
                // The pooled port is opened and closed around this single send.
                comport.Open();
                if (io.useProtocol == (int)SendPortType.dcon)
                    rets = io.doDCONCmd(currentDebugP, ref checksum, currentDebugP.cmd, ref currentDebugP.rec, ref rStringlen);
                else
                {
                    // RTU text and ASCII text are parsed with different converters before the
                    // send.
                    byte[] cmd_Bytes = (io.useProtocol == (int)Port.RTU) ? Modbus.ModbusStrToByte(currentDebugP.cmd) : Modbus.ModbusASCIIToByte(currentDebugP.cmd);
                    // The reply lands in this 256-byte buffer.
                    byte[] rec = new byte[256];
                    rets = io.doModbusCmd(
                        currentDebugP,
                        (short)cmd_Bytes.Length,
                        cmd_Bytes,
                        ref checksum,
                        rec,
                        ref rStringlen
                    );
                }
                // Only a clean reply fills the compare box; any error leaves it empty.
                if (rets == (int)ERROR_CODE.NO_ERROR)
                    txtCmpResponse.Text = currentDebugP.rec;
                else
                    txtCmpResponse.Text = "";
                comport.Close();

                // Entry 0 keeps the reply as sent back; the others also refresh the compare box
                // through SetResponseOption.
                if (cboCmdSelector.SelectedIndex != 0)
                    SetResponseOption();
            }
        }

        /// <summary>
        /// Refreshes the compare box whenever the mode changes, including when Load sets it.
        /// </summary>
        private void cboCmpMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetResponseOption();
        }

        /// <summary>
        /// Fills the compare box to suit the compare mode and protocol. It shows the last reply or
        /// its length when one exists, otherwise a hint text. Only the "None" mode clears and
        /// disables the box.
        /// </summary>
        private void SetResponseOption()
        {
            if (cboCmpMode.SelectedIndex == (int)CMP_MODE.CMP_OFF)
            {
                txtCmpResponse.Text = "";
                txtCmpResponse.Enabled = false;
            }
            else
            {
                if (cboCmpMode.SelectedIndex == (int)CMP_MODE.CMP_LENGTH)//1
                {
                    if (cboProtocol.SelectedIndex == (int)CONST.CMD_DCON)
                    {
                        txtCmpResponse.Enabled = true;
                        // For DCON the length is the character count of the last reply.
                        if (currentDebugP.rec.Length > 0)
                            txtCmpResponse.Text = currentDebugP.rec.Length.ToString();
                        else
                            txtCmpResponse.Text = "Input Data Length without [CR]";
                    }
                    else if (cboProtocol.SelectedIndex == (int)CONST.CMD_RTU)
                    {
                        // The send box text is parsed to bytes to read its function code.
                        byte[] hexCmd = Modbus.ModbusStrToByte(txtSendCmd.Text);
                        // In Modbus frames, byte 1 is the function code. The command must hold at
                        // least two bytes.
                        if (hexCmd[1] == Modbus.MOD_RS_RONLY)
                        {
                            txtCmpResponse.Enabled = true;
                            if (currentDebugP.rec.Length > 0)
                                txtCmpResponse.Text = currentDebugP.rbuf.Length.ToString();
                            else
                                txtCmpResponse.Text = "Input Data Length with [CRC]";
                        }
                        else
                        {
                            txtCmpResponse.Enabled = true;
                            // For other function codes the expected length is worked out from the
                            // request itself.
                            txtCmpResponse.Text = Modbus.GetModbusResponseLength(Modbus.MOD_RTU, hexCmd).ToString();
                        }

                    }
                    else if (cboProtocol.SelectedIndex == (int)CONST.CMD_ASCII)
                    {
                        byte[] hexCmd = Modbus.ModbusASCIIToByte(txtSendCmd.Text);
                        if (hexCmd[1] == Modbus.MOD_RS_RONLY)
                        {
                            txtCmpResponse.Enabled = true;
                            if (currentDebugP.rec.Length > 0)
                                txtCmpResponse.Text = currentDebugP.rec.Length.ToString();
                            else
                                txtCmpResponse.Text = "Input Data Length with [LRC]";
                        }
                        else
                        {
                            txtCmpResponse.Enabled = true;
                            txtCmpResponse.Text = Modbus.GetModbusResponseLength(Modbus.MOD_ASCII, hexCmd).ToString();
                        }

                    }

                }
                else if (cboCmpMode.SelectedIndex == (int)CMP_MODE.CMP_FULL)//0
                {
                    if (cboProtocol.SelectedIndex == (int)CONST.CMD_DCON)
                    {
                        txtCmpResponse.Enabled = true;
                        // Full match offers the last reply text itself.
                        if (currentDebugP.rec.Length > 0)
                            txtCmpResponse.Text = currentDebugP.rec;
                        else
                            txtCmpResponse.Text = "Input Compared Data without [CR]";
                    }
                    else if (cboProtocol.SelectedIndex == (int)CONST.CMD_RTU)
                    {
                        byte[] hexCmd = Modbus.ModbusStrToByte(txtSendCmd.Text);
                        txtCmpResponse.Enabled = true;
                        if (currentDebugP.rec.Length > 0)
                            txtCmpResponse.Text = currentDebugP.rec;
                        else
                            txtCmpResponse.Text = "Input Compared Data with [CRC]";

                    }
                    else if (cboProtocol.SelectedIndex == (int)CONST.CMD_ASCII)
                    {
                        byte[] hexCmd = Modbus.ModbusASCIIToByte(txtSendCmd.Text);
                        txtCmpResponse.Enabled = true;
                        if (currentDebugP.rec.Length > 0)
                            txtCmpResponse.Text = currentDebugP.rec;
                        else
                            txtCmpResponse.Text = "Input Compared Data with [LRC]";
                    }
                }
                else if (cboCmpMode.SelectedIndex == (int)CMP_MODE.CMP_PARTIAL)
                {
                    if (cboProtocol.SelectedIndex == (int)CONST.CMD_DCON)
                    {
                        txtCmpResponse.Enabled = true;
                        // Partial match also offers the whole last reply.
                        if (currentDebugP.rec.Length > 0)
                            txtCmpResponse.Text = currentDebugP.rec;
                        else
                            txtCmpResponse.Text = "Input Compared Data";
                    }
                    else if (cboProtocol.SelectedIndex == (int)CONST.CMD_RTU)
                    {
                        byte[] hexCmd = Modbus.ModbusStrToByte(txtSendCmd.Text);
                        txtCmpResponse.Enabled = true;
                        if (currentDebugP.rec.Length > 0)
                            txtCmpResponse.Text = currentDebugP.rec;
                        else
                            txtCmpResponse.Text = "Input Compared Data";

                    }
                    else if (cboProtocol.SelectedIndex == (int)CONST.CMD_ASCII)
                    {
                        byte[] hexCmd = Modbus.ModbusASCIIToByte(txtSendCmd.Text);
                        txtCmpResponse.Enabled = true;
                        if (currentDebugP.rec.Length > 0)
                            txtCmpResponse.Text = currentDebugP.rec;
                        else
                            txtCmpResponse.Text = "Input Compared Data";
                    }
                }
                // Every mode except "None" leaves the box editable.
                txtCmpResponse.Enabled = true;
            }
        }

        /// <summary>
        /// Stops a running search on currentPort and the timer that lists its results.
        /// </summary>
        private void btnStopSearch_Click(object sender, EventArgs e)
        {
            if (cboClientPort.SelectedIndex == -1)
                return;
            // The port field is refreshed from the combo before stopping.
            port = Convert.ToInt16(cboClientPort.Text.Split(':')[0].Substring(3));
            if (currentPort != null)
            {
                if (currentPort.searchFlag == true)
                {
                    currentPort.StopSearch();
                    this.searchTimer.Enabled = false;
                }
            }

        }

        /// <summary>
        /// Runs every 10 ms during a search: copies any new progress text to the status bar and
        /// lists at most one newly found module.
        /// </summary>
        private void searchTimer_Tick(object sender, EventArgs e)
        {
            CIO io = new CIO(currentPort);
            if (searchingProgressFlag)
            {
                this.sbar.Text = pStruct.statusStr;
                searchingProgressFlag = false;
            }
            searchedIOFlag = false;
            // At most one new module is listed per tick. At the 10 ms interval that is about 100
            // per second.
            foreach (CIO io1 in currentPort.searchIOList)
            {
                if (io1.hasShow == false)
                {
                    io1.hasShow = true;
                    io = io1;
                    searchedIOFlag = true;
                    break;
                }
            }
            if (searchedIOFlag)
            {
                ShowSearchIO(io);
            }
            searchedIOFlag = false;


        }
        /// <summary>
        /// Appends one found module to lstID and portIOList together, keeping their rows aligned.
        /// </summary>
        private void ShowSearchIO(CIO io)
        {
            // IDs containing one of these four numbers are always listed by slot. Other IDs
            // starting with 80, 81, 90 or 91 are not listed at all. IDs must be at least two
            // characters long for Substring.
            if ((io.module.ID.IndexOf("8018") >= 0)
                || (io.module.ID.IndexOf("8015") >= 0)
                || (io.module.ID.IndexOf("9018") >= 0)
                || (io.module.ID.IndexOf("9015") >= 0))
            {
                // Listed by slot even when the module was found by address.
                lstID.Items.Add("S[" + io.slotLocate.ToString() + "]," + io.module.ID);
                portIOList.Add(io);
            }
            else
            {
                if ((io.module.ID.Substring(0, 2) != "80")
                    && (io.module.ID.Substring(0, 2) != "81")
                    && (io.module.ID.Substring(0, 2) != "90")
                    && (io.module.ID.Substring(0, 2) != "91"))
                {
                    // Other modules show by address when slotLocate is -1 and by slot otherwise.
                    if (io.slotLocate == -1)
                        lstID.Items.Add("AA[" + io.netAddress.ToString() + "]," + io.module.ID);
                    else
                        lstID.Items.Add("S[" + io.slotLocate.ToString() + "]," + io.module.ID);
                    portIOList.Add(io);
                }
            }
        }

        /// <summary>
        /// Sets up the form once shown: UI texts, port combos, default edit values, the version
        /// list and the first activated client's modules. activated is set near the end, so config
        /// and exception events raised before that show nothing.
        /// </summary>
        private void frm_Logger_Load(object sender, EventArgs e)
        {
            string currentPortName = string.Empty;
            ////Remove about Tab
            this.tbDataLogger.Controls.Remove(this.tbAbout);
            // Collects the design-time texts before LoadUIText replaces them. The English set
            // saved below must hold the original texts.
            GetUIText();
            // The English set is saved only while LangSaved is false, and the flag is set first.
            if (gIO.LangSaved == false)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            // Replaces control texts with the loaded language.
            LoadUIText();
            try
            {
                // The lists are static and can still hold entries from an earlier form instance.
                if(loggerList != null)
                    loggerList.Clear();
                if(portIOList != null)
                    portIOList.Clear();
            }
            catch(Exception)
            {
                
            }

            // Without known ports a single COM1 entry keeps the combos usable.
            if (ClientPool.pacPortList.Count == 0)
            {
                cboComport.Items.Add("COM1");
                cboComport.SelectedIndex = 0;
                cboClientPort.Items.Add("COM1");
                cboClientPort.SelectedIndex = 0;
            }
            else
            {
                #region 03 Select Communication
                // The name is built in the same form as the combo items below, so the current port
                // can be found by text.
                if (currentPort != null)
                {
                    if (currentPort.CommInterface == 0)
                    {
                        if (currentPort.backplaneCom)
                            currentPortName = "COM" + currentPort.portNum.ToString() + ":Backplane";
                        else
                            currentPortName = "COM" + currentPort.portNum.ToString();
                    }
                    else
                    {
                        currentPortName = "COM" + currentPort.portNum.ToString() + ":" + currentPort.IP;
                    }
                }

                #endregion

                #region 04
                // Both combos get the same items in the same order. That lets the index found in
                // cboComport also be used for cboClientPort.
                foreach (pacCOM port in ClientPool.pacPortList)
                {
                    // Backplane ports get a ":Backplane" suffix in both combos.
                    if (port.isBackplaneCOM)
                    {
                        cboComport.Items.Add(port.portName + ":Backplane");
                        cboClientPort.Items.Add(port.portName + ":Backplane");
                    }
                    else
                    {
                        cboComport.Items.Add(port.portName);
                        cboClientPort.Items.Add(port.portName);
                    }
                }
                // TCP clients are listed after the serial ports.
                foreach (ClientPort port in ClientPool.clientList)
                {
                    if (port.CommInterface == (int)CONST.USE_IP)
                    {
                        cboComport.Items.Add("COM" + port.portNum.ToString() + ":" + port.IP);
                        cboClientPort.Items.Add("COM" + port.portNum.ToString() + ":" + port.IP);
                    }
                }

                int cnt = 0;
                foreach (String port in cboComport.Items)
                {
                    if (port == currentPortName)
                    {
                        // Setting cboClientPort here raises cboClientPort_SelectedIndexChanged,
                        // which loads that client's modules.
                        cboComport.SelectedIndex = cnt;
                        cboClientPort.SelectedIndex = cnt;
                        break;
                    }
                    cnt++;
                }

                // When the current port's label is not found, the first port is selected.
                if (cboComport.SelectedIndex == -1)
                {
                    cboComport.SelectedIndex = 0;
                    currentPortName = ClientPool.pacPortList[0].portName;
                }
                #endregion
            }

            #region Load Command from File to Position
            //Combo
            cboProtocol.SelectedIndex = 0;
            // Index 0 of each combo: N,8,1 format, the first baud entry and checksum Disable.
            cboFormat.SelectedIndex = 0;
            cboBaudrate.SelectedIndex = 0;
            cboChecksum.SelectedIndex = 0;
            // Setting the compare mode raises SetResponseOption, which fills the compare box
            // before any command has been sent.
            cboCmpMode.SelectedIndex = (int)CMP_MODE.CMP_FULL;
            // Overwrite is the default file mode.
            cboFileMode.SelectedIndex = (int)EnumFile.SAVE_OVERWRITE;
            // Index 1 is 200 ms in both the timeout and the delay tables.
            cboTimeout.SelectedIndex = 1;
            cboSpan.SelectedIndex = 1;
            cboFileInterval.SelectedIndex = (int)EnumFile.SAVE_INTERVAL_1HR;
            // ckFileName is already checked in the designer, so its change handler does not run
            // here; txtFileName is disabled directly below instead.
            ckFileName.Checked = true;

            //Text
            txtFileName.Enabled = false;
            //initialize
            activated = true;

            // Stop stays disabled until a run starts.
            btnStop.Enabled = false;
            #endregion

            #region about
            LoadVer();
            #endregion
            // Opens on the edit page.
            this.tbDataLogger.SelectedIndex = 0;

            // The first activated client port becomes currentPort and has its modules listed.
            if (ClientPool.clientList.Count > 0)
            {
                // If no client is activated, currentPort keeps the value set by the constructor or
                // by the combo handler.
                foreach (ClientPort port in ClientPool.clientList)
                {
                    if (port.sOption.activated )
                    {
                        currentPort = port;
                        LoadClientIO();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Applies font settings and language texts to the form's controls, walking top-level
        /// controls, panels, tab pages and one level of nested tab control.
        /// </summary>
        private void LoadUIText()
        {
            // System parameters and the UI text lists are loaded before the walk.
            Document.LoadSystemPara();
            FontStyle fstyle = new FontStyle();
            float fsize = 10.0f;
            int cntTemp = 0;
            Document.LoadUIText(ref gIO);
            try
            {
                // The font is set on top-level controls only. Texts are translated by matching
                // each control's current trimmed text against uiName and taking uiValue at the
                // same index, so both lists must stay parallel.
                foreach (Control item in this.Controls)
                {
                    // Font style, size and face come from Var and are set on each top-level
                    // control.
                    if (Var.fontStype == 0)
                        fstyle = FontStyle.Regular;
                    else
                        fstyle = FontStyle.Bold;
                    fsize = Var.fontSize;
                    if (Var.fontType == 0)
                    {
                        item.Font = new Font("Arial", fsize, fstyle);
                    }
                    else
                    {
                        item.Font = new Font("Tahoma", fsize, fstyle);
                    }
                    // Combo boxes, text boxes and list boxes hold user data and are never
                    // translated.
                    if (item is ComboBox) continue;
                    else if (item is Panel)
                    {
                        Panel pTMP = (Panel)item;
                        foreach (Control item1 in pTMP.Controls)
                        {
                            //TextBox
                            if (item1 is ComboBox) continue;
                            else if (item1 is TextBox) continue;
                            else if (item1 is NumericUpDown) continue;
                            else if (item1 is ListBox) continue;
                            else
                            {
                                cntTemp = 0;
                                // Heights are reset after a translated text is applied so that
                                // longer strings fit.
                                foreach (string str in gIO.uiName)
                                {
                                    // The first matching name wins, and cntTemp is its position in
                                    // uiValue.
                                    if (item1.Text.Trim() == str)
                                    {
                                        item1.Text = gIO.uiValue[cntTemp];
                                        if (item1 is Label)
                                            item1.Height = 20;
                                        else if (item1 is Button)
                                            item1.Height = 26;
                                        else if (item1 is CheckBox)
                                            item1.Height = 25;
                                        break;
                                    }
                                    cntTemp++;
                                }
                            }
                        }
                    }
                    else if (item is TabControl)
                    {
                        // Each tab page title is translated first, then the controls on that page.
                        TabControl tbCon = (TabControl)item;
                        for (int i = 0; i < tbCon.TabPages.Count; i++)
                        {
                            cntTemp = 0;
                            foreach (string str in gIO.uiName)
                            {
                                if (tbCon.TabPages[i].Text.Trim() == str)
                                {
                                    tbCon.TabPages[i].Text = gIO.uiValue[cntTemp];
                                    break;
                                }
                                cntTemp++;
                            }

                            foreach (Control item2 in tbCon.TabPages[i].Controls)
                            {
                                //TextBox
                                if (item2 is ComboBox) continue;
                                else if (item2 is TextBox) continue;
                                else if (item2 is NumericUpDown) continue;
                                else if (item2 is ListBox) continue;
                                else if (item2 is Panel)
                                {
                                    // Panels on a tab page are searched one level deeper, and
                                    // panels inside them once more.
                                    Panel pTMP = (Panel)item2;
                                    foreach (Control item1 in pTMP.Controls)
                                    {
                                        //TextBox
                                        if (item1 is ComboBox) continue;
                                        else if (item1 is TextBox) continue;
                                        else if (item1 is NumericUpDown) continue;
                                        else if (item1 is ListBox) continue;
                                        else if (item1 is Panel)
                                        {
                                            Panel pTMP1 = (Panel)item1;
                                            foreach (Control item11 in pTMP1.Controls)
                                            {
                                                //TextBox
                                                if (item11 is ComboBox) continue;
                                                else if (item11 is TextBox) continue;
                                                else if (item11 is NumericUpDown) continue;
                                                else if (item11 is ListBox) continue;
                                                else
                                                {
                                                    cntTemp = 0;
                                                    foreach (string str in gIO.uiName)
                                                    {
                                                        if (item11.Text.Trim() == str)
                                                        {
                                                            item11.Text = gIO.uiValue[cntTemp];
                                                            if (item11 is Label)
                                                                item11.Height = 20;
                                                            else if (item11 is Button)
                                                                item11.Height = 26;
                                                            else if (item11 is CheckBox)
                                                                item11.Height = 25;
                                                            break;
                                                        }
                                                        cntTemp++;
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            cntTemp = 0;
                                            foreach (string str in gIO.uiName)
                                            {
                                                if (item1.Text.Trim() == str)
                                                {
                                                    item1.Text = gIO.uiValue[cntTemp];
                                                    if (item1 is Label)
                                                        item1.Height = 20;
                                                    else if (item1 is Button)
                                                        item1.Height = 26;
                                                    else if (item1 is CheckBox)
                                                        item1.Height = 25;
                                                    break;
                                                }
                                                cntTemp++;
                                            }
                                        }

                                    }

                                }
                                else if (item2 is TabControl)
                                {
                                    // A tab control on a tab page gets the same treatment for its
                                    // own pages.
                                    TabControl tbCon1 = (TabControl)item2;
                                    for (int j = 0; j < tbCon1.TabPages.Count; j++)
                                    {
                                        cntTemp = 0;
                                        foreach (string str in gIO.uiName)
                                        {
                                            if (tbCon1.TabPages[j].Text.Trim() == str)
                                            {
                                                tbCon1.TabPages[j].Text = gIO.uiValue[cntTemp];
                                                break;
                                            }
                                            cntTemp++;
                                        }

                                        foreach (Control item12 in tbCon1.TabPages[j].Controls)
                                        {
                                            //TextBox
                                            if (item12 is ComboBox) continue;
                                            else if (item12 is TextBox) continue;
                                            else if (item12 is NumericUpDown) continue;
                                            else if (item12 is ListBox) continue;
                                            else if (item12 is Panel)
                                            {
                                                Panel pTMP2 = (Panel)item12;
                                                foreach (Control item13 in pTMP2.Controls)
                                                {
                                                    //TextBox
                                                    if (item13 is ComboBox) continue;
                                                    else if (item13 is TextBox) continue;
                                                    else if (item13 is NumericUpDown) continue;
                                                    else if (item13 is ListBox) continue;
                                                    else
                                                    {
                                                        cntTemp = 0;
                                                        foreach (string str in gIO.uiName)
                                                        {
                                                            if (item13.Text.Trim() == str)
                                                            {
                                                                item13.Text = gIO.uiValue[cntTemp];
                                                                if (item13 is Label)
                                                                    item13.Height = 20;
                                                                else if (item13 is Button)
                                                                    item13.Height = 26;
                                                                else if (item13 is CheckBox)
                                                                    item13.Height = 26;
                                                                break;
                                                            }
                                                            cntTemp++;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                cntTemp = 0;
                                                foreach (string str in gIO.uiName)
                                                {
                                                    if (item12.Text.Trim() == str)
                                                    {
                                                        item12.Text = gIO.uiValue[cntTemp];
                                                        if (item12 is Label)
                                                            item12.Height = 20;
                                                        else if (item12 is Button)
                                                            item12.Height = 26;
                                                        else if (item12 is CheckBox)
                                                            item12.Height = 25;
                                                        break;
                                                    }
                                                    cntTemp++;
                                                }
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    // Plain controls on a tab page are matched like the top-level
                                    // ones.
                                    cntTemp = 0;
                                    foreach (string str in gIO.uiName)
                                    {
                                        if (item2.Text.Trim() == str)
                                        {
                                            item2.Text = gIO.uiValue[cntTemp];
                                            if (item2 is Label)
                                                item2.Height = 20;
                                            else if (item2 is Button)
                                                item2.Height = 26;
                                            else if (item2 is CheckBox)
                                                item2.Height = 25;
                                            break;
                                        }
                                        cntTemp++;
                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        //ListBox
                        if (item is ListBox) continue;
                        else
                        {
                            cntTemp = 0;
                            foreach (string str in gIO.uiName)
                            {
                                if (item.Text.Trim() == str)
                                {
                                    item.Text = gIO.uiValue[cntTemp];
                                    if (item is Label)
                                        item.Height = 20;
                                    else if (item is Button)
                                        item.Height = 26;
                                    else if (item is CheckBox)
                                        item.Height = 25;
                                    break;
                                }
                                cntTemp++;
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Any exception stops the walk and is reported through EventCenter; controls
                // handled so far keep their new texts.
                EventCenter.Raise(ee.Message, "Exception at LoadUILanguage");
                return;

            }

        }



        /// <summary>
        /// Records the design-time texts of the form's controls into gIO, walking top-level
        /// controls, tab pages and one level of nested tab control. Panels are recorded as single
        /// controls and their children are not visited.
        /// </summary>
        private void GetUIText()
        {
            string name = string.Empty;
            string value = string.Empty;
            string ed = string.Empty;
            try
            {
                // Records control name and text pairs through Document.AddUITextToIO. List view
                // columns use their text as both key and value, and controls with empty text are
                // skipped.
                foreach (Control item in this.Controls)
                {
                    if (item is ComboBox) continue;
                    else if (item is TextBox) continue;
                    else if (item is ListView)
                    {
                        // List view columns are recorded with their text as both name and value.
                        ListView tmp = (ListView)item;
                        for (int i = 0; i < tmp.Columns.Count; i++)
                        {
                            ed = tmp.Columns[i].Text.Trim();
                            name = ed;
                            value = ed.Trim();
                            Document.AddUITextToIO(name, value, gIO);
                        }
                    }
                    else if (item is TabControl)
                    {
                        TabControl tbCon = (TabControl)item;
                        for (int i = 0; i < tbCon.TabPages.Count; i++)
                        {

                            // Tab pages are recorded by page name and title.
                            name = tbCon.TabPages[i].Name.Trim();
                            value = tbCon.TabPages[i].Text.Trim();
                            Document.AddUITextToIO(name, value, gIO);

                            foreach (Control item2 in tbCon.TabPages[i].Controls)
                            {
                                //TextBox
                                if (item2 is ComboBox) continue;
                                else if (item2 is TextBox) continue;
                                else if (item2 is NumericUpDown) continue;
                                else if (item2 is ListBox) continue;
                                else if (item2 is ListView)
                                {
                                    ListView tmp = (ListView)item2;
                                    for (int k = 0; k < tmp.Columns.Count; k++)
                                    {
                                        ed = tmp.Columns[k].Text.Trim();
                                        name = ed;
                                        value = ed.Trim();
                                        Document.AddUITextToIO(name, value, gIO);
                                    }
                                }
                                else if (item2 is TabControl)
                                {
                                    // A nested tab control's pages and their controls are recorded
                                    // the same way.
                                    TabControl tbCon1 = (TabControl)item2;
                                    for (int j = 0; j < tbCon1.TabPages.Count; j++)
                                    {
                                        name = tbCon1.TabPages[j].Name.Trim();
                                        value = tbCon1.TabPages[j].Text.Trim();
                                        Document.AddUITextToIO(name, value, gIO);
                                        foreach (Control item1 in tbCon1.TabPages[j].Controls)
                                        {
                                            //TextBox
                                            if (item1 is ComboBox) continue;
                                            else if (item1 is TextBox) continue;
                                            else if (item1 is NumericUpDown) continue;
                                            else if (item1 is ListBox) continue;
                                            else if (item1 is ListView)
                                            {
                                                ListView tmp = (ListView)item1;
                                                for (int m = 0; m < tmp.Columns.Count; m++)
                                                {
                                                    ed = tmp.Columns[m].Text.Trim();
                                                    name = ed;
                                                    value = ed.Trim();
                                                    Document.AddUITextToIO(name, value, gIO);
                                                }
                                            }
                                            else
                                            {
                                                name = item1.Name.Trim();
                                                value = item1.Text.Trim();
                                                if ((value != "") && (value != null))
                                                {
                                                    Document.AddUITextToIO(name, value, gIO);
                                                }
                                            }
                                        }
                                    }
                                }

                                else
                                {
                                    // Other controls are recorded by control name and text.
                                    name = item2.Name.Trim();
                                    value = item2.Text.Trim();
                                    if ((value != "") && (value != null))
                                    {
                                        Document.AddUITextToIO(name, value, gIO);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //ListBox
                        if (item is ListBox) continue;
                        else
                        {
                            name = item.Name.Trim();
                            value = item.Text.Trim();
                            if ((value != "") && (value != null))
                            {
                                Document.AddUITextToIO(name, value, gIO);
                            }
                        }

                    }
                }
            }
            catch (System.Exception e)
            {
                // Errors stop the collection and are reported through EventCenter.
                EventCenter.Raise(e.Message, "Exception at SaveUILanguage");
                return;

            }
        }

        /// <summary>
        /// Releases the component container, and with it inputPanel1, before the base form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The item order in cboTimeout, cboSpan, cboBaudrate, cboFormat, cboProtocol and
        /// cboCmpMode must match the arrays and constants indexed by their SelectedIndex.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_Logger));
            this.tbDataLogger = new System.Windows.Forms.TabControl();
            this.tbEditPage = new System.Windows.Forms.TabPage();
            this.btnStopSearch = new System.Windows.Forms.Button();
            this.cboCmdSelector = new System.Windows.Forms.ComboBox();
            this.lbCmdRef = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.cboSpan = new System.Windows.Forms.ComboBox();
            this.cboTimeout = new System.Windows.Forms.ComboBox();
            this.cboSlotList = new System.Windows.Forms.ComboBox();
            this.btnModify = new System.Windows.Forms.Button();
            this.lbAA = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cboCmpMode = new System.Windows.Forms.ComboBox();
            this.lbCmp = new System.Windows.Forms.Label();
            this.lbSendCmd = new System.Windows.Forms.Label();
            this.lbTimeout = new System.Windows.Forms.Label();
            this.lbSpan = new System.Windows.Forms.Label();
            this.lbFormat = new System.Windows.Forms.Label();
            this.lbChecksum = new System.Windows.Forms.Label();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.lbProtocol = new System.Windows.Forms.Label();
            this.lbComport = new System.Windows.Forms.Label();
            this.txtCmpResponse = new System.Windows.Forms.TextBox();
            this.txtSendCmd = new System.Windows.Forms.TextBox();
            this.cboChecksum = new System.Windows.Forms.ComboBox();
            this.cboFormat = new System.Windows.Forms.ComboBox();
            this.cboBaudrate = new System.Windows.Forms.ComboBox();
            this.cboProtocol = new System.Windows.Forms.ComboBox();
            this.cboComport = new System.Windows.Forms.ComboBox();
            this.cboClientPort = new System.Windows.Forms.ComboBox();
            this.lbSelectCom = new System.Windows.Forms.Label();
            this.lstID = new System.Windows.Forms.ListBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstCmd = new System.Windows.Forms.ListBox();
            this.tbLgger = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.LV = new System.Windows.Forms.ListView();
            this.clmCOM = new System.Windows.Forms.ColumnHeader();
            this.clmCmd = new System.Windows.Forms.ColumnHeader();
            this.clmRec = new System.Windows.Forms.ColumnHeader();
            this.clmCmpStr = new System.Windows.Forms.ColumnHeader();
            this.clmSpan = new System.Windows.Forms.ColumnHeader();
            this.clmResult = new System.Windows.Forms.ColumnHeader();
            this.clmSendCnt = new System.Windows.Forms.ColumnHeader();
            this.clmErrorCnt = new System.Windows.Forms.ColumnHeader();
            this.clmTimeout = new System.Windows.Forms.ColumnHeader();
            this.btnView = new System.Windows.Forms.Button();
            this.cboReportList = new System.Windows.Forms.ComboBox();
            this.lbFileInterval = new System.Windows.Forms.Label();
            this.cboFileInterval = new System.Windows.Forms.ComboBox();
            this.ckFileName = new System.Windows.Forms.CheckBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.lbFileMode = new System.Windows.Forms.Label();
            this.cboFileMode = new System.Windows.Forms.ComboBox();
            this.ckPause = new System.Windows.Forms.CheckBox();
            this.ckLogToFile = new System.Windows.Forms.CheckBox();
            this.ckErrorOnly = new System.Windows.Forms.CheckBox();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.opDlg = new System.Windows.Forms.OpenFileDialog();
            this.svDlg = new System.Windows.Forms.SaveFileDialog();
            this.sbar = new System.Windows.Forms.StatusBar();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.timer1 = new System.Windows.Forms.Timer();
            this.searchTimer = new System.Windows.Forms.Timer();
            this.tbDataLogger.SuspendLayout();
            this.tbEditPage.SuspendLayout();
            this.tbLgger.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbDataLogger
            // 
            this.tbDataLogger.Controls.Add(this.tbEditPage);
            this.tbDataLogger.Controls.Add(this.tbLgger);
            this.tbDataLogger.Controls.Add(this.tbAbout);
            this.tbDataLogger.Location = new System.Drawing.Point(3, 1);
            this.tbDataLogger.Name = "tbDataLogger";
            this.tbDataLogger.SelectedIndex = 0;
            this.tbDataLogger.Size = new System.Drawing.Size(809, 400);
            this.tbDataLogger.TabIndex = 0;
            // 
            // tbEditPage
            // 
            this.tbEditPage.Controls.Add(this.btnStopSearch);
            this.tbEditPage.Controls.Add(this.cboCmdSelector);
            this.tbEditPage.Controls.Add(this.lbCmdRef);
            this.tbEditPage.Controls.Add(this.btnSearch);
            this.tbEditPage.Controls.Add(this.cboSpan);
            this.tbEditPage.Controls.Add(this.cboTimeout);
            this.tbEditPage.Controls.Add(this.cboSlotList);
            this.tbEditPage.Controls.Add(this.btnModify);
            this.tbEditPage.Controls.Add(this.lbAA);
            this.tbEditPage.Controls.Add(this.label3);
            this.tbEditPage.Controls.Add(this.cboCmpMode);
            this.tbEditPage.Controls.Add(this.lbCmp);
            this.tbEditPage.Controls.Add(this.lbSendCmd);
            this.tbEditPage.Controls.Add(this.lbTimeout);
            this.tbEditPage.Controls.Add(this.lbSpan);
            this.tbEditPage.Controls.Add(this.lbFormat);
            this.tbEditPage.Controls.Add(this.lbChecksum);
            this.tbEditPage.Controls.Add(this.lbBaudrate);
            this.tbEditPage.Controls.Add(this.lbProtocol);
            this.tbEditPage.Controls.Add(this.lbComport);
            this.tbEditPage.Controls.Add(this.txtCmpResponse);
            this.tbEditPage.Controls.Add(this.txtSendCmd);
            this.tbEditPage.Controls.Add(this.cboChecksum);
            this.tbEditPage.Controls.Add(this.cboFormat);
            this.tbEditPage.Controls.Add(this.cboBaudrate);
            this.tbEditPage.Controls.Add(this.cboProtocol);
            this.tbEditPage.Controls.Add(this.cboComport);
            this.tbEditPage.Controls.Add(this.cboClientPort);
            this.tbEditPage.Controls.Add(this.lbSelectCom);
            this.tbEditPage.Controls.Add(this.lstID);
            this.tbEditPage.Controls.Add(this.btnSave);
            this.tbEditPage.Controls.Add(this.btnLoad);
            this.tbEditPage.Controls.Add(this.btnRemove);
            this.tbEditPage.Controls.Add(this.btnAdd);
            this.tbEditPage.Controls.Add(this.lstCmd);
            this.tbEditPage.Location = new System.Drawing.Point(4, 25);
            this.tbEditPage.Name = "tbEditPage";
            this.tbEditPage.Size = new System.Drawing.Size(801, 371);
            this.tbEditPage.Text = "Edit Command";
            this.tbEditPage.GotFocus += new System.EventHandler(this.tbEditPage_GotFocus);
            // 
            // btnStopSearch
            // 
            this.btnStopSearch.Location = new System.Drawing.Point(9, 78);
            this.btnStopSearch.Name = "btnStopSearch";
            this.btnStopSearch.Size = new System.Drawing.Size(96, 24);
            this.btnStopSearch.TabIndex = 200;
            this.btnStopSearch.Text = "Stop Search";
            this.btnStopSearch.Click += new System.EventHandler(this.btnStopSearch_Click);
            // 
            // cboCmdSelector
            // 
            this.cboCmdSelector.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular);
            this.cboCmdSelector.Items.Add("Get Module Name");
            this.cboCmdSelector.Location = new System.Drawing.Point(316, 215);
            this.cboCmdSelector.Name = "cboCmdSelector";
            this.cboCmdSelector.Size = new System.Drawing.Size(228, 24);
            this.cboCmdSelector.TabIndex = 186;
            this.cboCmdSelector.SelectedIndexChanged += new System.EventHandler(this.cboCmdSelector_SelectedIndexChanged_1);
            // 
            // lbCmdRef
            // 
            this.lbCmdRef.Location = new System.Drawing.Point(119, 212);
            this.lbCmdRef.Name = "lbCmdRef";
            this.lbCmdRef.Size = new System.Drawing.Size(131, 23);
            this.lbCmdRef.Text = "Command Reference";
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(9, 48);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(96, 24);
            this.btnSearch.TabIndex = 172;
            this.btnSearch.Text = "Start Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // cboSpan
            // 
            this.cboSpan.Items.Add("100(ms)");
            this.cboSpan.Items.Add("200(ms)");
            this.cboSpan.Items.Add("300(ms)");
            this.cboSpan.Items.Add("500(ms)");
            this.cboSpan.Items.Add("1000(ms)");
            this.cboSpan.Items.Add("1500(ms)");
            this.cboSpan.Items.Add("3000(ms)");
            this.cboSpan.Items.Add("10000(ms)");
            this.cboSpan.Items.Add("30000(ms)");
            this.cboSpan.Items.Add("60000(ms)");
            this.cboSpan.Items.Add("300000(ms)");
            this.cboSpan.Items.Add("600000(ms)");
            this.cboSpan.Items.Add("-1 (Send only one time)");
            this.cboSpan.Location = new System.Drawing.Point(317, 188);
            this.cboSpan.Name = "cboSpan";
            this.cboSpan.Size = new System.Drawing.Size(109, 23);
            this.cboSpan.TabIndex = 157;
            // 
            // cboTimeout
            // 
            this.cboTimeout.Items.Add("100(ms)");
            this.cboTimeout.Items.Add("200(ms)");
            this.cboTimeout.Items.Add("300(ms)");
            this.cboTimeout.Items.Add("500(ms)");
            this.cboTimeout.Items.Add("1000(ms)");
            this.cboTimeout.Items.Add("1500(ms)");
            this.cboTimeout.Items.Add("3000(ms)");
            this.cboTimeout.Items.Add("6000(ms)");
            this.cboTimeout.Location = new System.Drawing.Point(317, 163);
            this.cboTimeout.Name = "cboTimeout";
            this.cboTimeout.Size = new System.Drawing.Size(109, 23);
            this.cboTimeout.TabIndex = 156;
            // 
            // cboSlotList
            // 
            this.cboSlotList.Items.Add("Disable");
            this.cboSlotList.Items.Add("Enable");
            this.cboSlotList.Location = new System.Drawing.Point(317, 137);
            this.cboSlotList.Name = "cboSlotList";
            this.cboSlotList.Size = new System.Drawing.Size(109, 23);
            this.cboSlotList.TabIndex = 155;
            // 
            // btnModify
            // 
            this.btnModify.Enabled = false;
            this.btnModify.Location = new System.Drawing.Point(450, 163);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(79, 34);
            this.btnModify.TabIndex = 154;
            this.btnModify.Text = "Modify";
            this.btnModify.Visible = false;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // lbAA
            // 
            this.lbAA.Location = new System.Drawing.Point(119, 134);
            this.lbAA.Name = "lbAA";
            this.lbAA.Size = new System.Drawing.Size(90, 23);
            this.lbAA.Text = "Slot Index";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(119, 295);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 20);
            this.label3.Text = "Compare Mode";
            // 
            // cboCmpMode
            // 
            this.cboCmpMode.Items.Add("Full Match");
            this.cboCmpMode.Items.Add("Data Length ");
            this.cboCmpMode.Items.Add("Partial Match");
            this.cboCmpMode.Items.Add("None");
            this.cboCmpMode.Location = new System.Drawing.Point(317, 295);
            this.cboCmpMode.Name = "cboCmpMode";
            this.cboCmpMode.Size = new System.Drawing.Size(227, 23);
            this.cboCmpMode.TabIndex = 126;
            this.cboCmpMode.SelectedIndexChanged += new System.EventHandler(this.cboCmpMode_SelectedIndexChanged);
            // 
            // lbCmp
            // 
            this.lbCmp.Location = new System.Drawing.Point(119, 267);
            this.lbCmp.Name = "lbCmp";
            this.lbCmp.Size = new System.Drawing.Size(131, 23);
            this.lbCmp.Text = "Compared Response";
            // 
            // lbSendCmd
            // 
            this.lbSendCmd.Location = new System.Drawing.Point(119, 242);
            this.lbSendCmd.Name = "lbSendCmd";
            this.lbSendCmd.Size = new System.Drawing.Size(107, 23);
            this.lbSendCmd.Text = "Send Command";
            // 
            // lbTimeout
            // 
            this.lbTimeout.Location = new System.Drawing.Point(119, 159);
            this.lbTimeout.Name = "lbTimeout";
            this.lbTimeout.Size = new System.Drawing.Size(90, 23);
            this.lbTimeout.Text = "Timeout (ms)";
            // 
            // lbSpan
            // 
            this.lbSpan.Location = new System.Drawing.Point(119, 185);
            this.lbSpan.Name = "lbSpan";
            this.lbSpan.Size = new System.Drawing.Size(192, 23);
            this.lbSpan.Text = "Delay for Next Command(ms)";
            // 
            // lbFormat
            // 
            this.lbFormat.Location = new System.Drawing.Point(119, 82);
            this.lbFormat.Name = "lbFormat";
            this.lbFormat.Size = new System.Drawing.Size(90, 23);
            this.lbFormat.Text = "Data Format";
            // 
            // lbChecksum
            // 
            this.lbChecksum.Location = new System.Drawing.Point(119, 108);
            this.lbChecksum.Name = "lbChecksum";
            this.lbChecksum.Size = new System.Drawing.Size(90, 23);
            this.lbChecksum.Text = "Checksum";
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.Location = new System.Drawing.Point(119, 56);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(90, 23);
            this.lbBaudrate.Text = "Baud Rate";
            // 
            // lbProtocol
            // 
            this.lbProtocol.Location = new System.Drawing.Point(119, 30);
            this.lbProtocol.Name = "lbProtocol";
            this.lbProtocol.Size = new System.Drawing.Size(90, 23);
            this.lbProtocol.Text = "Protocol";
            // 
            // lbComport
            // 
            this.lbComport.Location = new System.Drawing.Point(119, 5);
            this.lbComport.Name = "lbComport";
            this.lbComport.Size = new System.Drawing.Size(90, 23);
            this.lbComport.Text = "COM Port";
            // 
            // txtCmpResponse
            // 
            this.txtCmpResponse.Location = new System.Drawing.Point(317, 269);
            this.txtCmpResponse.Name = "txtCmpResponse";
            this.txtCmpResponse.Size = new System.Drawing.Size(228, 23);
            this.txtCmpResponse.TabIndex = 120;
            this.txtCmpResponse.Text = "!017060";
            this.txtCmpResponse.GotFocus += new System.EventHandler(this.ShowKeyBoard);
            // 
            // txtSendCmd
            // 
            this.txtSendCmd.Location = new System.Drawing.Point(317, 243);
            this.txtSendCmd.Name = "txtSendCmd";
            this.txtSendCmd.Size = new System.Drawing.Size(228, 23);
            this.txtSendCmd.TabIndex = 119;
            this.txtSendCmd.Text = "$01M";
            this.txtSendCmd.GotFocus += new System.EventHandler(this.ShowKeyBoard);
            // 
            // cboChecksum
            // 
            this.cboChecksum.Items.Add("Disable");
            this.cboChecksum.Items.Add("Enable");
            this.cboChecksum.Location = new System.Drawing.Point(317, 111);
            this.cboChecksum.Name = "cboChecksum";
            this.cboChecksum.Size = new System.Drawing.Size(109, 23);
            this.cboChecksum.TabIndex = 117;
            // 
            // cboFormat
            // 
            this.cboFormat.Items.Add("N,8,1");
            this.cboFormat.Items.Add("N,8,2");
            this.cboFormat.Items.Add("E,8,1");
            this.cboFormat.Items.Add("O,8,1");
            this.cboFormat.Location = new System.Drawing.Point(317, 85);
            this.cboFormat.Name = "cboFormat";
            this.cboFormat.Size = new System.Drawing.Size(109, 23);
            this.cboFormat.TabIndex = 116;
            // 
            // cboBaudrate
            // 
            this.cboBaudrate.Items.Add("115200");
            this.cboBaudrate.Items.Add("57600");
            this.cboBaudrate.Items.Add("38400");
            this.cboBaudrate.Items.Add("19200");
            this.cboBaudrate.Items.Add("9600");
            this.cboBaudrate.Items.Add("4800");
            this.cboBaudrate.Items.Add("2400");
            this.cboBaudrate.Items.Add("1200");
            this.cboBaudrate.Location = new System.Drawing.Point(317, 59);
            this.cboBaudrate.Name = "cboBaudrate";
            this.cboBaudrate.Size = new System.Drawing.Size(109, 23);
            this.cboBaudrate.TabIndex = 115;
            // 
            // cboProtocol
            // 
            this.cboProtocol.Items.Add("DCON");
            this.cboProtocol.Items.Add("Modbus RTU");
            this.cboProtocol.Items.Add("Modbus ASCII");
            this.cboProtocol.Location = new System.Drawing.Point(317, 33);
            this.cboProtocol.Name = "cboProtocol";
            this.cboProtocol.Size = new System.Drawing.Size(109, 23);
            this.cboProtocol.TabIndex = 114;
            // 
            // cboComport
            // 
            this.cboComport.Location = new System.Drawing.Point(317, 8);
            this.cboComport.Name = "cboComport";
            this.cboComport.Size = new System.Drawing.Size(109, 23);
            this.cboComport.TabIndex = 113;
            this.cboComport.SelectedIndexChanged += new System.EventHandler(this.cboComport_SelectedIndexChanged);
            // 
            // cboClientPort
            // 
            this.cboClientPort.Location = new System.Drawing.Point(6, 20);
            this.cboClientPort.Name = "cboClientPort";
            this.cboClientPort.Size = new System.Drawing.Size(99, 23);
            this.cboClientPort.TabIndex = 99;
            this.cboClientPort.SelectedIndexChanged += new System.EventHandler(this.cboClientPort_SelectedIndexChanged);
            // 
            // lbSelectCom
            // 
            this.lbSelectCom.Location = new System.Drawing.Point(6, 2);
            this.lbSelectCom.Name = "lbSelectCom";
            this.lbSelectCom.Size = new System.Drawing.Size(99, 20);
            this.lbSelectCom.Text = "COM Port";
            // 
            // lstID
            // 
            this.lstID.Location = new System.Drawing.Point(6, 110);
            this.lstID.Name = "lstID";
            this.lstID.Size = new System.Drawing.Size(99, 258);
            this.lstID.TabIndex = 98;
            this.lstID.SelectedIndexChanged += new System.EventHandler(this.lstID_SelectedIndexChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(450, 83);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(79, 34);
            this.btnSave.TabIndex = 57;
            this.btnSave.Text = "Save ";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(450, 122);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(79, 34);
            this.btnLoad.TabIndex = 56;
            this.btnLoad.Text = "Load ";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(450, 45);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(79, 34);
            this.btnRemove.TabIndex = 23;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(450, 8);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(79, 34);
            this.btnAdd.TabIndex = 22;
            this.btnAdd.Text = "Add >>";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lstCmd
            // 
            this.lstCmd.Location = new System.Drawing.Point(569, 3);
            this.lstCmd.Name = "lstCmd";
            this.lstCmd.Size = new System.Drawing.Size(232, 370);
            this.lstCmd.TabIndex = 14;
            this.lstCmd.SelectedIndexChanged += new System.EventHandler(this.lstCmd_SelectedIndexChanged);
            // 
            // tbLgger
            // 
            this.tbLgger.Controls.Add(this.button1);
            this.tbLgger.Controls.Add(this.LV);
            this.tbLgger.Controls.Add(this.btnView);
            this.tbLgger.Controls.Add(this.cboReportList);
            this.tbLgger.Controls.Add(this.lbFileInterval);
            this.tbLgger.Controls.Add(this.cboFileInterval);
            this.tbLgger.Controls.Add(this.ckFileName);
            this.tbLgger.Controls.Add(this.txtFileName);
            this.tbLgger.Controls.Add(this.lbFileMode);
            this.tbLgger.Controls.Add(this.cboFileMode);
            this.tbLgger.Controls.Add(this.ckPause);
            this.tbLgger.Controls.Add(this.ckLogToFile);
            this.tbLgger.Controls.Add(this.ckErrorOnly);
            this.tbLgger.Controls.Add(this.btnStop);
            this.tbLgger.Controls.Add(this.btnStart);
            this.tbLgger.Location = new System.Drawing.Point(4, 25);
            this.tbLgger.Name = "tbLgger";
            this.tbLgger.Size = new System.Drawing.Size(801, 371);
            this.tbLgger.Text = "Data Logger";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(572, 334);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(79, 34);
            this.button1.TabIndex = 177;
            this.button1.Text = "Save ";
            // 
            // LV
            // 
            this.LV.Columns.Add(this.clmCOM);
            this.LV.Columns.Add(this.clmCmd);
            this.LV.Columns.Add(this.clmRec);
            this.LV.Columns.Add(this.clmCmpStr);
            this.LV.Columns.Add(this.clmSpan);
            this.LV.Columns.Add(this.clmResult);
            this.LV.Columns.Add(this.clmSendCnt);
            this.LV.Columns.Add(this.clmErrorCnt);
            this.LV.Columns.Add(this.clmTimeout);
            this.LV.Location = new System.Drawing.Point(3, 39);
            this.LV.Name = "LV";
            this.LV.Size = new System.Drawing.Size(730, 283);
            this.LV.TabIndex = 174;
            this.LV.View = System.Windows.Forms.View.Details;
            // 
            // clmCOM
            // 
            this.clmCOM.Text = "COM";
            this.clmCOM.Width = 40;
            // 
            // clmCmd
            // 
            this.clmCmd.Text = "Command";
            this.clmCmd.Width = 70;
            // 
            // clmRec
            // 
            this.clmRec.Text = "Response Data";
            this.clmRec.Width = 110;
            // 
            // clmCmpStr
            // 
            this.clmCmpStr.Text = "Compared Data";
            this.clmCmpStr.Width = 100;
            // 
            // clmSpan
            // 
            this.clmSpan.Text = "Response(ms)";
            this.clmSpan.Width = 90;
            // 
            // clmResult
            // 
            this.clmResult.Text = "Result";
            this.clmResult.Width = 50;
            // 
            // clmSendCnt
            // 
            this.clmSendCnt.Text = "Sent ";
            this.clmSendCnt.Width = 60;
            // 
            // clmErrorCnt
            // 
            this.clmErrorCnt.Text = "Error ";
            this.clmErrorCnt.Width = 60;
            // 
            // clmTimeout
            // 
            this.clmTimeout.Text = "Timeout ";
            this.clmTimeout.Width = 60;
            // 
            // btnView
            // 
            this.btnView.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular);
            this.btnView.Location = new System.Drawing.Point(595, 7);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(41, 26);
            this.btnView.TabIndex = 171;
            this.btnView.Text = "View";
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // cboReportList
            // 
            this.cboReportList.Location = new System.Drawing.Point(419, 10);
            this.cboReportList.Name = "cboReportList";
            this.cboReportList.Size = new System.Drawing.Size(170, 23);
            this.cboReportList.TabIndex = 170;
            // 
            // lbFileInterval
            // 
            this.lbFileInterval.Location = new System.Drawing.Point(257, 351);
            this.lbFileInterval.Name = "lbFileInterval";
            this.lbFileInterval.Size = new System.Drawing.Size(183, 20);
            this.lbFileInterval.Text = "Interval to Change File Name";
            // 
            // cboFileInterval
            // 
            this.cboFileInterval.Items.Add("1 Hr");
            this.cboFileInterval.Items.Add("6 Hr");
            this.cboFileInterval.Items.Add("12 Hr");
            this.cboFileInterval.Items.Add("24 Hr");
            this.cboFileInterval.Items.Add("48 Hr");
            this.cboFileInterval.Items.Add("72 Hr");
            this.cboFileInterval.Items.Add("Endless");
            this.cboFileInterval.Location = new System.Drawing.Point(442, 346);
            this.cboFileInterval.Name = "cboFileInterval";
            this.cboFileInterval.Size = new System.Drawing.Size(109, 23);
            this.cboFileInterval.TabIndex = 131;
            // 
            // ckFileName
            // 
            this.ckFileName.Checked = true;
            this.ckFileName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckFileName.Location = new System.Drawing.Point(3, 325);
            this.ckFileName.Name = "ckFileName";
            this.ckFileName.Size = new System.Drawing.Size(139, 17);
            this.ckFileName.TabIndex = 130;
            this.ckFileName.Text = "Use Default Name";
            this.ckFileName.CheckStateChanged += new System.EventHandler(this.ckFileName_CheckStateChanged);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(3, 347);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(228, 23);
            this.txtFileName.TabIndex = 129;
            this.txtFileName.Text = " Default(Logger_mm_dd_hh.csv style)";
            // 
            // lbFileMode
            // 
            this.lbFileMode.Location = new System.Drawing.Point(257, 325);
            this.lbFileMode.Name = "lbFileMode";
            this.lbFileMode.Size = new System.Drawing.Size(117, 20);
            this.lbFileMode.Text = "Saved File Mode";
            // 
            // cboFileMode
            // 
            this.cboFileMode.Items.Add("Overwrite");
            this.cboFileMode.Items.Add("Append");
            this.cboFileMode.Location = new System.Drawing.Point(442, 322);
            this.cboFileMode.Name = "cboFileMode";
            this.cboFileMode.Size = new System.Drawing.Size(109, 23);
            this.cboFileMode.TabIndex = 128;
            // 
            // ckPause
            // 
            this.ckPause.Location = new System.Drawing.Point(123, 10);
            this.ckPause.Name = "ckPause";
            this.ckPause.Size = new System.Drawing.Size(69, 23);
            this.ckPause.TabIndex = 21;
            this.ckPause.Text = "Pause";
            // 
            // ckLogToFile
            // 
            this.ckLogToFile.Checked = true;
            this.ckLogToFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckLogToFile.Location = new System.Drawing.Point(198, 10);
            this.ckLogToFile.Name = "ckLogToFile";
            this.ckLogToFile.Size = new System.Drawing.Size(100, 23);
            this.ckLogToFile.TabIndex = 20;
            this.ckLogToFile.Text = "Log To File";
            // 
            // ckErrorOnly
            // 
            this.ckErrorOnly.Location = new System.Drawing.Point(301, 10);
            this.ckErrorOnly.Name = "ckErrorOnly";
            this.ckErrorOnly.Size = new System.Drawing.Size(121, 23);
            this.ckErrorOnly.TabIndex = 19;
            this.ckErrorOnly.Text = "Log Error Only";
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(65, 7);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(52, 26);
            this.btnStop.TabIndex = 17;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(3, 7);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(56, 26);
            this.btnStart.TabIndex = 16;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(801, 371);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(3, 3);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(636, 370);
            this.lstAbout.TabIndex = 1;
            // 
            // opDlg
            // 
            this.opDlg.FileName = "Cmd_Config";
            this.opDlg.Filter = "*.txt | *.csv";
            // 
            // svDlg
            // 
            this.svDlg.FileName = "Cmd_Config";
            this.svDlg.Filter = "*.txt | *.csv";
            // 
            // sbar
            // 
            this.sbar.Location = new System.Drawing.Point(0, 417);
            this.sbar.Name = "sbar";
            this.sbar.Size = new System.Drawing.Size(815, 24);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // searchTimer
            // 
            this.searchTimer.Tick += new System.EventHandler(this.searchTimer_Tick);
            // 
            // frm_Logger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(815, 441);
            this.Controls.Add(this.sbar);
            this.Controls.Add(this.tbDataLogger);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Logger";
            this.Text = "Tool for Command Data Logger";
            this.Load += new System.EventHandler(this.frm_Logger_Load);
            this.Activated += new System.EventHandler(this.frm_Logger_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frm_Logger_Closing);
            this.tbDataLogger.ResumeLayout(false);
            this.tbEditPage.ResumeLayout(false);
            this.tbLgger.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
