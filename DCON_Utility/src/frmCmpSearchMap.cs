/*
 * Loads a saved search project file, rebuilds a tree of ports and modules from it, checks each
 * module on its port, and shows the module's saved configuration next to what the module reports.
 * The constructor stores the file path and password, and the Load handler starts a timer. Its
 * first tick calls LoadSearchMap. For each entry, LoadSearchMap reads the saved settings with
 * LoadSearchConfig, finds or opens a ClientPort, adds a port node with AddCOMNode, probes the
 * module and adds its node with ShowSearchIO. Selecting a module node rebuilds a CIO from the node
 * text and fills the two list boxes through UpdateSummarize. Restore sends the saved commands back
 * with RestoreIOFromFile and then rewrites that node with UpdateSearchNode. The methods share
 * currentPort, rootNode, selectedIO and the static configIndex and password, so the order of calls
 * decides which port and node they act on.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;
using LANNOTRA;


namespace DCON_Utility
{
    /// <summary>
    /// One form instance handles one project file. It loads the file once from a timer tick and
    /// afterwards reacts only to tree selection and the Restore button.
    /// </summary>
    public class frmCmpSearchMap : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
       
       
        /// <summary>
        /// Shows the raw entry line being loaded during LoadSearchMap, and later the
        /// searchedInfoStr of the IO picked in the tree.
        /// </summary>
        private StatusBar statusBar;
        /// <summary>
        /// Tracks progress for both the project load (one step per data line after "[END]") and a
        /// restore (one step per command sent). RestoreIOFromFile sets it back to 0 when it
        /// finishes.
        /// </summary>
        private ProgressBar pBar;
        /// <summary>
        /// Holds one root node per port and one child per module. The node texts are
        /// colon-separated records written by AddCOMNode and ShowSearchIO and parsed back by
        /// treeV_AfterSelect, UpdateSearchNode and ShowSearchIO, so a change to a text layout must
        /// be matched in every reader.
        /// </summary>
        private TreeView treeV;
        /// <summary>
        /// Used as a one-shot delay: the Load handler starts it, and the first tick disables it
        /// before the project is loaded.
        /// </summary>
        private Timer timer1;
        private Label label4;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;

        /// <summary>
        /// Module side of the comparison built by UpdateSummarize, under the "Configurations from
        /// module" label. Each item pairs by position with the item at the same index in rhFile.
        /// </summary>
        private ListBox rhIO;
        private Label label3;
        /// <summary>
        /// File side of the same comparison. A leading "&gt;&gt; " on an item marks a line that
        /// differs from, or has no partner on, the module side.
        /// </summary>
        private ListBox rhFile;
        private Label label2;
        /// <summary>
        /// treeV_AfterSelect enables it only for loadCheckErrorCode 0 or -1, the two codes
        /// RestoreIOFromFile derives from UpdateSummarize's result. The codes -2 to -5 set by
        /// LoadSearchMap leave it disabled.
        /// </summary>
        private Button btnRestore;
        /// <summary>
        /// Commands Log tab: one line per config event received by OnConfigEvent.
        /// </summary>
        private ListBox lstEvent;
        /// <summary>
        /// Index of the child under a port root that UpdateSearchNode rewrites: the module node
        /// last selected. Because it is static it is shared by every instance of the form.
        /// </summary>
        private static int configIndex = 0;
        /// <summary>
        /// Static, so it is shared by every instance of the form and overwritten by each
        /// constructor call. When it is non-empty, LoadSearchConfig passes each .dat and .cfg line
        /// through winPlatform.Decrypt with it; .rtu lines are always read as they are.
        /// </summary>
        private static string password = string.Empty;

        /// <summary>
        /// Built in the constructor on the port 1 ClientPort. In this form it serves as the holder
        /// of the UI name and value lists that GetUIText fills and LoadUIText reads.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Module picked in the tree. It is set only by treeV_AfterSelect through
        /// currentPort.findSearchedIO, and btnRestore_Click and RestoreIOFromFile act on it.
        /// LoadSearchMap declares its own local of the same name, so loading a project does not set
        /// this field.
        /// </summary>
        private CIO selectedIO;
        /// <summary>
        /// Set by LoadSearchConfig to the "config" folder beside the project file, ending in a
        /// backslash.
        /// </summary>
        private string configCmdPath = string.Empty;
        /// <summary>
        /// Path of the project file passed to the constructor. An empty value stops the timer from
        /// starting, so nothing is loaded.
        /// </summary>
        private string mapFile = string.Empty;

        private bool activated = false;
        /// <summary>
        /// Counts timer ticks. The load starts on the first tick, when the count reaches 1.
        /// </summary>
        private int ticks = 0;
        /// <summary>
        /// Root node most recently found or created. AddCOMNode replaces it only when it adds a new
        /// port node, ShowSearchIO re-finds it by port before adding module nodes, and
        /// UpdateSearchNode sets it to the port node it rewrites.
        /// </summary>
        private TreeNode rootNode = new TreeNode();
       

        private short backplanePort;
        /// <summary>
        /// Port that LoadSearchMap probes the current entry on, and that tree selection points at.
        /// AddIOToSearchPort, findSearchedIO and searchIOList all act on whichever port this holds
        /// at the time.
        /// </summary>
        ClientPort currentPort = null;
        ClientPort previousPort = null;

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base Form release
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the tree on the left and a two-tab control on the right. Load Result holds the
        /// two list boxes and Restore; Commands Log holds lstEvent. A progress bar and status bar
        /// run along the bottom. The handlers wired here are tree AfterSelect, timer Tick, Restore
        /// Click, form Load and Closing.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCmpSearchMap));
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.treeV = new System.Windows.Forms.TreeView();
            this.timer1 = new System.Windows.Forms.Timer();
            this.label4 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnRestore = new System.Windows.Forms.Button();
            this.rhIO = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rhFile = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();

            this.statusBar.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.statusBar.Location = new System.Drawing.Point(0, 797);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(1060, 33);

            this.pBar.Location = new System.Drawing.Point(3, 779);
            this.pBar.Maximum = 255;
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(1040, 10);
            this.pBar.Value = 50;

            this.treeV.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.treeV.Indent = 20;
            this.treeV.Location = new System.Drawing.Point(3, 31);
            this.treeV.Name = "treeV";
            this.treeV.Size = new System.Drawing.Size(216, 738);
            this.treeV.TabIndex = 6;
            this.treeV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeV_AfterSelect);

            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);

            this.label4.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(19, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(109, 20);
            this.label4.Text = "COM port I/O list";

            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(225, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(832, 761);
            this.tabControl1.TabIndex = 18;

            this.tabPage1.Controls.Add(this.btnRestore);
            this.tabPage1.Controls.Add(this.rhIO);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.rhFile);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Location = new System.Drawing.Point(4, 30);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(824, 727);
            this.tabPage1.Text = "Load Result";

            this.btnRestore.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnRestore.Location = new System.Drawing.Point(288, 1);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(112, 30);
            this.btnRestore.TabIndex = 88;
            this.btnRestore.Text = "<<  Restore ";
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);

            this.rhIO.Location = new System.Drawing.Point(3, 33);
            this.rhIO.Name = "rhIO";
            this.rhIO.Size = new System.Drawing.Size(397, 682);
            this.rhIO.TabIndex = 16;

            this.label3.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(3, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(299, 20);
            this.label3.Text = "Configurations from module";

            this.rhFile.Location = new System.Drawing.Point(406, 33);
            this.rhFile.Name = "rhFile";
            this.rhFile.Size = new System.Drawing.Size(418, 682);
            this.rhFile.TabIndex = 13;

            this.label2.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(417, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(204, 20);
            this.label2.Text = "Configurations from file";

            this.tabPage2.Controls.Add(this.lstEvent);
            this.tabPage2.Location = new System.Drawing.Point(4, 30);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(824, 727);
            this.tabPage2.Text = "Commands Log";

            this.lstEvent.Location = new System.Drawing.Point(2, 7);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(821, 722);
            this.lstEvent.TabIndex = 0;

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1060, 830);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.treeV);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmCmpSearchMap";
            this.Text = "frmCmpSearchMap";
            this.Load += new System.EventHandler(this.frmCmpSearchMap_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmCmpSearchMap_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
     

        /// <summary>
        /// currentPort is always null in a new instance because of its field initializer, so a
        /// ClientPort for port 1 is always created here and given to gIO. LoadSearchMap later
        /// replaces currentPort with pooled ports.
        /// </summary>
        public frmCmpSearchMap(string file, string pwd)
        {
            if (currentPort == null)
            {
                currentPort = new ClientPort(1);
            }
            // gIO must exist before GetUIText and LoadUIText run, because both store or read the
            // UI text lists on it.
            gIO = new CIO(currentPort);

            mapFile = file;
            password = pwd;
            // The controls must exist first: GetUIText reads their names and texts, and LoadUIText
            // then replaces matching texts, so the two calls must stay in this order.
            InitializeComponent();
            GetUIText();
            LoadUIText();
            // Subscribes to config events so that replies produced during a restore are listed in
            // the Commands Log.
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(this.OnConfigEvent);
        }

        /// <summary>Restore sends with doModel set, so each command's reply comes here; it is listed in the Commands Log.</summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            lstEvent.Items.Add(title + "==>" + message);
        }

        private void frmCmpSearchMap_Load(object sender, EventArgs e)
        {
            // Clears the designer's starting value of 50 so the bar is empty until the load
            // begins.
            pBar.Value = 0;
            // The timer runs only when a project path was given. The 1000 ms interval lets the
            // form show before the long, UI-thread-bound load starts.
            if (mapFile != string.Empty)
            {
                timer1.Interval = 1000;
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Reads the saved settings of one module from three files in a "config" folder beside the
        /// project file: .dat (commands), optional .rtu (Modbus commands) and .cfg (descriptions).
        /// In each file only the lines after a header equal to moduleName count, up to a line
        /// "END". The parsed lines fill io's temp lists, which RestoreIOFromFile and
        /// UpdateSummarize read by index. A missing .dat or .cfg file makes StreamReader throw, and
        /// the exception passes back to the caller.
        /// </summary>
        public List<string> LoadSearchConfig(ref CIO io, string file)
        {
            Document.TLog("Steps", "LoadSearchConfig");
            string strLine = string.Empty;
            // The section header this module's lines follow, for example "[x]" when
            // Utility.ToIOCommStr returns "x".
            string moduleName = string.Format("[{0}]", Utility.ToIOCommStr(io));
            List<string> logStrList = new List<string>();

            // Splits on both slash kinds. For "C:\proj\site.map" the pieces are "C:", "proj" and
            // "site.map", so configProject becomes "C:\proj\config\".
            string[] paths = file.Split('\\', '/');
            string configName = paths[paths.Length - 1];
            string configProject = string.Empty;
            int paraStart = 0;
            if (paths.Length > 0)
            {
                for (int i = 0; i < paths.Length - 1; i++)
                {
                    configProject += paths[i] + "\\";
                }
            }
            configProject += "config\\";
            configCmdPath = configProject;

            // Only the text before the first dot is kept, so "site.map" and "site.v2.map" both
            // give "site", and the .dat path becomes "C:\proj\config\site.dat".
            string[] newConfigSplit = configName.Split('.');

            file = configProject + newConfigSplit[0] + ".dat";

            // Clears the title, command and description lists so that loading the same module
            // again replaces these three lists instead of growing them.
            io.tempTitleList.Clear();
            io.tempCmdList.Clear();
            io.tempDescList.Clear();

            // The .dat file is read with the system default code page, while the .cfg file below
            // is read as UTF-8.
            StreamReader datReader = new StreamReader(file, System.Text.Encoding.Default);
            while (!datReader.EndOfStream)
            {
                strLine = string.Empty;
                // Each line is decrypted separately with the shared password, so every stored line
                // must have been encrypted on its own.
                if (password == string.Empty)
                {
                    strLine = datReader.ReadLine();
                }
                else
                {
                    strLine = winPlatform.Decrypt(password, datReader.ReadLine());
                }
                // Inside the section, blank lines are skipped and "END" stops the whole file.
                // Lines before the header are ignored because paraStart is still 0.
                if (paraStart == 1 && strLine != string.Empty)
                {
                    if (strLine == "END")
                    {
                        break;
                    }
                    // Lines naming any of these five keys are not stored, so a restore never sends
                    // them and the comparison never shows them.
                    if (strLine.IndexOf("SET_DO_SAFE_VALUE") < 0 && strLine.IndexOf("SET_DO_POWER_ON_VALUE") < 0 &&
                        strLine.IndexOf("CLEAR_WDT_FLAG") < 0 && strLine.IndexOf("SET_AO_SAFE") < 0 &&
                        strLine.IndexOf("SET_AO_POWER") < 0)
                    {
                        logStrList.Add(strLine);
                        // "A=B" stores title A and command B; "A=B=C" also stores C in
                        // tempRecList. RestoreIOFromFile reads tempCmdList[cc] alongside the cc-th
                        // title, so these lists are used as if aligned by index.
                        string[] para = strLine.Split('=');
                        if (para.Length > 0) io.tempTitleList.Add(para[0].Trim());
                        if (para.Length > 1) io.tempCmdList.Add(para[1].Trim());
                        if (para.Length == 3) io.tempRecList.Add(para[2].Trim());
                    }
                }
                // The header is checked after the body test, so the header line itself is never
                // stored and storing starts with the next line.
                if (strLine == moduleName)
                {
                    paraStart = 1;
                }
            }
            datReader.Close();

            //For Modbus
            paraStart = 0;
            // For protocols above 0, Modbus commands are also read from a .rtu file when it
            // exists. Its lines are never decrypted and are not filtered by key.
            if (io.useProtocol > 0)
            {
                file = configProject + newConfigSplit[0] + ".rtu";
                if (FileUtil.IsFileExist(file))
                {
                    datReader = new StreamReader(file, System.Text.Encoding.Default);
                    while (!datReader.EndOfStream)
                    {
                        strLine = string.Empty;
                        strLine = datReader.ReadLine();
                        if (paraStart == 1 && strLine != string.Empty)
                        {
                            if (strLine == "END")
                            {
                                break;
                            }
                            // Every .rtu line in the section is kept and split into the title and
                            // command lists that the Modbus branch of RestoreIOFromFile sends.
                            logStrList.Add(strLine);
                            string[] para = strLine.Split('=');
                            if (para.Length > 0) io.modTempSETTitleList.Add(para[0].Trim());
                            if (para.Length > 1) io.modTempSETCmdList.Add(para[1].Trim());
                        }
                        if (strLine == moduleName)
                        {
                            paraStart = 1;
                        }
                    }
                    datReader.Close();
                }
            }
            paraStart = 0;
            // The .cfg file uses the same header and "END" rules but supplies descriptions, plus
            // the single-ended or differential setting.
            file = configProject + newConfigSplit[0] + ".cfg";
            StreamReader cfgReader = new StreamReader(file, System.Text.Encoding.UTF8);
            while (!cfgReader.EndOfStream)
            {
                strLine = string.Empty;
                if (password == string.Empty)
                {
                    strLine = cfgReader.ReadLine();
                }
                else
                {
                    strLine = winPlatform.Decrypt(password, cfgReader.ReadLine());
                }
                if (paraStart == 1 && strLine != string.Empty)
                {
                    if (strLine == "END")
                    {
                        break;
                    }
                    // The key carrying the input mode depends on protocol: GET_17Z_SINGLE_ENDED
                    // for protocols above 0, SINGLEENDED_DIFFERENTIAL otherwise. The matching line
                    // must contain '=', since para[1] is read.
                    if (io.useProtocol > 0)
                    {
                        // A value containing "Single-Ended" gives aiCh 20 when the module ID
                        // contains "17Z" and 16 otherwise. Any other value gives 10 or 8 and
                        // clears isSingleEnded. For example, an ID containing "17Z" with a
                        // differential value gives 10.
                        if (strLine.IndexOf("GET_17Z_SINGLE_ENDED") >= 0)
                        {
                            string[] para = strLine.Split('=');
                            if (para[1].IndexOf("Single-Ended") >= 0)//single ended
                            {
                                if (io.module.ID.IndexOf("17Z") >= 0)
                                {
                                    io.module.aiCh = 20;
                                }
                                else
                                {
                                    io.module.aiCh = 16;
                                }
                                io.isSingleEnded = true;
                            }
                            else //differential
                            {
                                if (io.module.ID.IndexOf("17Z") >= 0)
                                {
                                    io.module.aiCh = 10;
                                }
                                else
                                {
                                    io.module.aiCh = 8;
                                }
                                io.isSingleEnded = false;
                            }
                        }
                    }
                    else
                    {
                        // Same mapping as above, keyed on the other name for protocol 0.
                        if (strLine.IndexOf("SINGLEENDED_DIFFERENTIAL") >= 0)
                        {
                            string[] para = strLine.Split('=');
                            if (para[1].IndexOf("Single-Ended") >= 0)//single ended
                            {
                                if (io.module.ID.IndexOf("17Z") >= 0)
                                {
                                    io.module.aiCh = 20;
                                }
                                else
                                {
                                    io.module.aiCh = 16;
                                }
                                io.isSingleEnded = true;
                            }
                            else //differential
                            {
                                if (io.module.ID.IndexOf("17Z") >= 0)
                                {
                                    io.module.aiCh = 10;
                                }
                                else
                                {
                                    io.module.aiCh = 8;
                                }
                                io.isSingleEnded = false;
                            }
                        }
                    }

                    // Applies the same five-key filter as the .dat pass. When both files list the
                    // same keys in the same order, tempDescList then lines up with tempTitleList
                    // by index, which UpdateSummarize depends on.
                    if (strLine.IndexOf("SET_DO_SAFE_VALUE") < 0 && strLine.IndexOf("SET_DO_POWER_ON_VALUE") < 0 &&
                        strLine.IndexOf("CLEAR_WDT_FLAG") < 0 && strLine.IndexOf("SET_AO_SAFE") < 0 &&
                        strLine.IndexOf("SET_AO_POWER") < 0)
                    {

                        logStrList.Add(strLine);
                        int newIndex = 0;
                        // The description is everything after the first '=', trimmed, so "K = a=b"
                        // stores "a=b". A line with no '=', or one starting with '=', adds no
                        // description.
                        newIndex = strLine.IndexOf("=");
                        if (newIndex > 0)
                        {
                            string[] para = strLine.Split('=');
                            if (para.Length >= 2)
                            {
                                io.tempDescList.Add(strLine.Substring(newIndex + 1).Trim());
                            }
                            else
                            {
                                Console.WriteLine();
                            }
                        }
                    }
                }
                if (strLine == moduleName)
                {
                    paraStart = 1;
                }
            }
            cfgReader.Close();
            // The module counts as configured once any title was read from the .dat or .rtu
            // section.
            if (io.tempTitleList.Count > 0 || io.modTempSETTitleList.Count >0)
            {
                io.alreadyConfig = true;
            }

            // The returned list holds every accepted line from the three files in read order.
            // LoadSearchMap does not use it.
            return logStrList;
        }
        
        /// <summary>
        /// Sends the selected module's saved commands back to it, one per saved title, and advances
        /// the progress bar per command. It then may reload the live configuration through a module
        /// plugin, compares again, and rewrites the module's tree node. It needs selectedIO set,
        /// and the port opened by btnRestore_Click.
        /// </summary>
        private void RestoreIOFromFile()
        {
            Document.TLog("Steps", "RestoreIOFromFile");
            // With doModel set, each command's reply is raised as a config event, which
            // OnConfigEvent adds to the Commands Log.
            selectedIO.doModel = true;


            // Protocol below 1 sends text commands built from tempTitleList and tempCmdList; any
            // other protocol sends Modbus frames from the modTempSET lists.
            if (selectedIO.useProtocol < 1)
            {
                pBar.Value = 0;
                pBar.Maximum = selectedIO.tempTitleList.Count;

                if (selectedIO.tempTitleList.Count > 0)
                {
                    int cc = 0;
                    foreach (string title in selectedIO.tempTitleList)
                    {
                        CmdDebug cmd = new CmdDebug(title);
                        cmd.cmdType = CmdDebug.CT_SET;
                        string cmdExpected = string.Empty;
                        short cmdExpectLen = 0;
                        short received = 0;

                        // The command at the same index as the title is used, so the two lists
                        // must have been filled in step.
                        string cmdReceived = selectedIO.tempCmdList[cc];
                        Char cmdChecksum = Convert.ToChar(Convert.ToInt16(cmdReceived.Substring(cmdReceived.Length - 3, 2), 16));

                        // Rebuilds the command for the module's current address. The first two
                        // saved characters are read as a hex byte and turned into one character,
                        // then netAddress follows as two hex digits, then the saved text from
                        // index 2 minus its last three characters. For "41XYZW12ab" and netAddress
                        // 5 the result is "A05XYZW1".
                        string newCmd4Send = Convert.ToChar(Convert.ToInt16(cmdReceived.Substring(0, 2), 16)) +
                            string.Format("{0:X2}", selectedIO.netAddress) +
                            cmdReceived.Substring(2, cmdReceived.Length - 5);

                        // The reply length, expected text and received count come back through the
                        // ref arguments; they are not checked here.
                        selectedIO.doDCONCmd(cmd, ref cmdExpectLen, newCmd4Send, ref cmdExpected, ref received);
                        cc += 1;
                        pBar.Value = cc;
                        // Repaints the form between commands so the progress bar moves. It also
                        // lets other queued UI events run before the next command.
                        Application.DoEvents();
                    }
                }
                else
                {
                    // An empty title list is treated as a project file too old to hold commands.
                    // The user is told so and nothing is sent.
                    MessageBox.Show("Project files must be saved with DCON Utility Pro version >= V4.50", "Project file version");
                }
            }
            else
            {
                pBar.Value = 0;
                pBar.Maximum = selectedIO.modSETTitleList.Count;
                if (selectedIO.modSETTitleList.Count > 0)
                {
                    int cc = 0;
                    foreach (string title in selectedIO.modTempSETTitleList)
                    {
                        // The first four characters of each Modbus title are dropped to form the
                        // command name, so every title must be at least four characters long.
                        CmdDebug cmd = new CmdDebug(title.Substring(4));
                        cmd.cmdType = CmdDebug.CT_SET;
                        byte[] cmdExpected = new byte[256];
                        short cmdExpectLen = 0;
                        short received = 0;
                        // The saved command text is converted to bytes, and its length is passed
                        // as a short. A 256-byte buffer receives the expected reply.
                        byte[] sendModbusStr = Modbus.ModbusStrToByte(selectedIO.modTempSETCmdList[cc]);
                        selectedIO.doModbusCmd(cmd, (short)sendModbusStr.Length, sendModbusStr, ref cmdExpectLen, cmdExpected, ref received);
                        cc += 1;
                        pBar.Value = cc;
                        Application.DoEvents();
                    }
                }
                else
                {
                    MessageBox.Show("Project files must be saved with DCON Utility Pro version >= V4.50", "Project file version");
                }
            }
            
            // After sending, the live configuration is read back only when CanRefreshIO allows it,
            // Utility.CheckNeedLoadConfiguration agrees, and a plugin name is set.
            if (CanRefreshIO(selectedIO) && Utility.CheckNeedLoadConfiguration(selectedIO) && selectedIO.module.moduleDLL != null)
            {
                // An empty plugin name is filled from the module INI before the DLL path is built.
                if (selectedIO.module.moduleDLL == string.Empty)
                {
                    Document.LoadModuleINI(selectedIO.module.ID, ref selectedIO);
                }

                // Plugins are loaded from system\ioLib under the application folder, for example
                // system\ioLib\x.dll for the name "x".
                string DLLModuleFile = Platform.GetAppPath() + "\\system\\ioLib\\" + selectedIO.module.moduleDLL + ".dll";

                Assembly lib = Assembly.LoadFrom(DLLModuleFile);
                // The type name is moduleNameSpace and moduleClass joined by a dot. The instance
                // is cast to IPlugin and run against selectedIO.
                IPlugin plugin = (IPlugin)lib.CreateInstance(selectedIO.module.moduleNameSpace + "." + selectedIO.module.moduleClass);
                plugin.Execute(selectedIO, false, false);
                selectedIO.alreadyConfig = true;
                // Compares the port's view of the module after the plugin run; an empty list of
                // differences sets code 0.
                List<string> logStrList = currentPort.CmpIOConfig(selectedIO);
                if (logStrList.Count == 0) selectedIO.loadCheckErrorCode = 0;
            }

             // The side-by-side comparison decides the final code: 0 when every line matched, -1
             // otherwise. UpdateSearchNode then shows it in the tree.
             if (UpdateSummarize(selectedIO)) selectedIO.loadCheckErrorCode = 0; else selectedIO.loadCheckErrorCode = -1;

             EventCenter.UpdateAddress(selectedIO);
             // UpdateSearchNode relies on configIndex, which treeV_AfterSelect set to the selected
             // node's index, to find which child of the port node to rewrite.
             UpdateSearchNode(selectedIO);
             pBar.Value = 0;
        }

        /// <summary>
        /// Finds the port node for io by its text, takes its child at configIndex, and rewrites
        /// that child as its first field plus fresh settings plus a status field. On COM, the
        /// status comes from loadCheckErrorCode; on TCP, the previous last field is kept.
        /// </summary>
        private void UpdateSearchNode(CIO io)
        {
            string[] titles;
            string info;
            int cc;
            foreach (TreeNode mNode in treeV.Nodes)
            {
                titles = mNode.Text.Split(':');
                if (io.useInterface == 0)//COM
                {
                    // The port number is read after the first three characters of the first field,
                    // so "COM3" or "COM3:Open Failed" both give 3.
                    if (Convert.ToInt16(titles[0].Substring(3)) == io.usePort)
                    {
                        info = string.Empty;
                        cc = 0;
                        rootNode = mNode;

                        foreach (TreeNode node in rootNode.Nodes)
                        {
                            if (cc == configIndex)
                            {
                                titles = node.Text.Split(':');
                                // On backplane ports, and for sub-COM modules, the loop stops here
                                // and the node text is left unchanged.
                                if (currentPort.backplaneCom)
                                {
                                    backplanePort = currentPort.portNum;
                                    if (io.module.moduleType == 0)//API module
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    if (io.module.subCOMFlag)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // Builds the settings part with a trailing colon so the
                                        // status follows it. For netAddress 31 and useBaudrate 10
                                        // it starts ":1F:A:", followed by the checksum, the parity
                                        // text and the protocol text.
                                        info = string.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}:", io.netAddress, io.useBaudrate, io.useChecksum, Var.parityFormatStr[io.parityIndex], Var.protocolFormat[io.useProtocol]);
                                    }
                                }
                                // Each load code maps to its message. A code not listed leaves the
                                // node's old last field in place.
                                switch (io.loadCheckErrorCode)
                                {
                                    case 0:
                                        titles[titles.Length - 1] = Var.msg_loadError0;
                                        break;
                                    case -1:
                                        titles[titles.Length - 1] = Var.msg_loadError1;
                                        break;
                                    case -2:
                                        titles[titles.Length - 1] = Var.msg_loadError2;
                                        break;
                                    case -3:
                                        titles[titles.Length - 1] = "[" + io.module.errID + "]" + Var.msg_loadError3;
                                        break;
                                    case -4:
                                        titles[titles.Length - 1] = "Port " + io.usePort.ToString() + " " + Var.msg_loadError4;
                                        break;
                                    case -5:
                                        titles[titles.Length - 1] = "Port " + io.usePort.ToString() + " " + Var.msg_loadError5;
                                        break;
                                }
                                // Only the first and last fields of the old text survive. For "
                                // -M1:01:A:0:<parity>:<protocol>:<old status>" the result is "
                                // -M1" + info + the new status.
                                node.Text = titles[0] + info + titles[titles.Length - 1];

                                break;
                            }
                            cc += 1;
                        }
                        break;
                    }
                }
                else
                {
                    // TCP port nodes are matched on "IP", the address field and the COM number
                    // compared directly with usePort.
                    if (titles[0] == "IP" && titles[1] == io.IP && Convert.ToInt16(titles[2].Substring(3)) == io.usePort)
                    {
                        info = string.Empty;
                        cc = 0;
                        rootNode = mNode;
                        foreach (TreeNode node in rootNode.Nodes)
                        {
                            if (cc == configIndex)
                            {
                                titles = node.Text.Split(':');
                                if (currentPort.backplaneCom)
                                {
                                    backplanePort = currentPort.portNum;
                                    if (io.module.moduleType == 0)//API module
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    if (io.module.subCOMFlag)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        info = string.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}:", io.netAddress, io.useBaudrate, io.useChecksum, Var.parityFormatStr[io.parityIndex], Var.protocolFormat[io.useProtocol]);
                                    }
                                }
                                // TCP nodes get new settings but keep their old last field, since
                                // no status switch runs here.
                                node.Text = titles[0] + info + titles[titles.Length - 1];

                                break;
                            }
                            cc += 1;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only for modules of type XN or for modules with a slot COM port number
        /// above 0; every other case returns false. LoadSearchMap uses it to decide whether to read
        /// the saved config and copy comm settings, and RestoreIOFromFile uses it to decide whether
        /// to reload through a plugin.
        /// </summary>
        public bool CanRefreshIO(CIO io)
        {
            bool ret = false;
            if (io.module.moduleType == (short)Var.ModuleType.XN)//DCON
                ret = true;
            else if (io.slotComportNumber > 0)//API with comport defined
                ret = true;
            else if (io.module.ID.Substring(0, 2) != "80" && io.module.ID.Substring(0, 2) != "90" && io.module.ID.Substring(0, 2) != "81" && io.module.ID.Substring(0, 2) != "91" && io.module.moduleType != 0)
                ret = false;

            return ret;
        }

        /// <summary>
        /// Reads the project file and, for each module entry, restores its port, probes the module,
        /// records a load code and adds it to the tree. Only lines after a line exactly "[END]" are
        /// entries. Entries must contain ';' and have more than five fields; other lines are
        /// skipped. Load codes: 0 name matched, -2 no reply or slot check failed, -3 another module
        /// answered, -4 port not open, -5 port does not exist. Everything runs on the UI thread,
        /// kept alive by DoEvents.
        /// </summary>
        private void LoadSearchMap(string file)
        {
            // Passed by reference to Platform.SearchSlotID. A true value afterwards is treated as
            // a failed slot check and gives code -2.
            bool checkPass = true;

            this.Text = "Load Search Project file = " + file;
            string strLine = string.Empty;
            // Port setup runs only when an entry's port differs from the previous entry's. Entries
            // for one port must therefore be consecutive to share a single setup, and a port seen
            // again later is set up anew, though AddCOMNode does not add a second root for it.
            short lastPort = -1;
            short nowPort = -1;
            int startPara = 0;
            pBar.Value = 0;
            string temp = string.Empty;
            StreamReader mapReader = new StreamReader(file, System.Text.Encoding.Default);
            int count = 0;
            List<string> dataList = new List<string>();
            bool dataStart = false;
            // The whole file is read first so the progress bar maximum is known before any port
            // work starts.
            while (!mapReader.EndOfStream)
            {
                strLine = mapReader.ReadLine();
                if (dataStart)
                {
                    dataList.Add(strLine);
                    // Lines longer than ten characters are counted; the progress bar steps once a line.
                    if (strLine.Length > 10)
                    {
                        count++;
                    }
                }
                // The marker line itself is not stored, because dataStart is switched on after the
                // check above.
                if (strLine == "[END]")
                    dataStart = true;
            }

            pBar.Maximum = dataList.Count;
            mapReader.Close();
            for (int i = 0; i < dataList.Count; i++)
            {
                temp = dataList[i];
                pBar.Value = i;
                Application.DoEvents();
                if (startPara == 0)
                {
                    // Only lines with at least six ';'-separated fields are module entries, for
                    // example "a;b;c;d;e;f".
                    if (temp.IndexOf(";") >= 0)
                    {
                        string[] para = temp.Split(';');
                        if (para.Length > 5)
                        {
                            statusBar.Text = temp;
                            // This local hides the field of the same name, so loading never
                            // changes the IO that Restore acts on.
                            CIO selectedIO = Utility.convertIOFromSearchInfo(temp);
                            selectedIO.isOffline = true;
                            // Copies the saved firmware into Firmware, so UpdateSummarize's
                            // version lines compare equal unless Firmware is changed later.
                            selectedIO.module.Firmware = selectedIO.module.configFirmware;
                            Document.LoadModuleINI(selectedIO.module.Aliases, ref selectedIO);
                            selectedIO.CheckProtocolSupport(ref selectedIO, Utility.Debug);
                            // Saved settings are read only for modules CanRefreshIO accepts. An
                            // exception from a missing file ends the whole load.
                            if (CanRefreshIO(selectedIO))
                            {
                                LoadSearchConfig(ref selectedIO, file);
                            }
                            // Every entry starts as code 0; the port and module checks below may
                            // lower it.
                            selectedIO.loadCheckErrorCode = 0;
                            selectedIO.operateMode = 1;
                            nowPort = selectedIO.usePort;
                            //change com port
                            if (selectedIO.usePort != lastPort)
                            {
                                // For COM, a pooled port with existState 255 is marked 1, then an
                                // open port stays 1. A closed port is opened and set to 1 on
                                // success or 0 on failure.
                                if (selectedIO.useInterface == 0)//COM
                                {
                                    currentPort = ClientPool.GetClientPort(nowPort);
                                    if (currentPort != null)
                                    {
                                        if (currentPort.existState == 255)
                                        {
                                            currentPort.existState = 1;
                                        }
                                        if (currentPort.opened)
                                        {
                                            currentPort.existState = 1;
                                        }
                                        else
                                        {
                                            if (currentPort.Open())
                                            {
                                                currentPort.existState = 1;
                                            }
                                            else
                                            {
                                                currentPort.existState = 0;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // For TCP, the pooled port is looked up by PAC name, IP and
                                    // TCP port, and the entry's backplane and XV flags are copied
                                    // onto it.
                                    currentPort = ClientPool.GetClientPort(selectedIO.pacName, selectedIO.IP, selectedIO.tcpPort);
                                    if (currentPort != null)
                                    {
                                        currentPort.backplaneCom = selectedIO.backPlaneIO;
                                        currentPort.xvCom = selectedIO.xvBoard;
                                    }
                                }

                                // When the pool has no matching port, a new one is made. For COM
                                // it goes into the pool with existState 1 if the PAC knows the COM
                                // port, otherwise -1.
                                if (currentPort == null)
                                {
                                    if (selectedIO.useInterface == 0)//COM
                                    {
                                        if (ClientPool.GetPacCOM(nowPort) != null)
                                        {

                                            currentPort = new ClientPort(selectedIO.usePort);
                                            ClientPool.AddClientPortToPool(currentPort);
                                            currentPort.existState = 1;
                                        }
                                        else
                                        {
                                            currentPort = new ClientPort(selectedIO.usePort);
                                            ClientPool.AddClientPortToPool(currentPort);
                                            currentPort.existState = -1;
                                        }
                                    }
                                    else
                                    {
                                        // For TCP the new port joins the pool only when OpenTCP
                                        // succeeds. If OpenTCP throws, the exception is shown in a
                                        // message box and loading continues with this port.
                                        currentPort = new ClientPort(selectedIO.IP, selectedIO.tcpPort);
                                        try
                                        {
                                            if (currentPort.OpenTCP())
                                            {
                                                currentPort.remotePAC = selectedIO.pacName;
                                                currentPort.backplaneCom = selectedIO.backPlaneIO;
                                                currentPort.xvCom = selectedIO.xvBoard;
                                                ClientPool.AddClientPortToPool(currentPort);
                                                currentPort.existState = 1;
                                                if (selectedIO.backPlaneIO)
                                                {
                                                    currentPort.LoadBackplaneOptions(selectedIO.pacName);
                                                    currentPort.AssignTCPBackplaneCOM(selectedIO.usePort);
                                                    // The 1.5 s sleeps after backplane and XV setup
                                                    // block the UI thread for that long.
                                                    System.Threading.Thread.Sleep(1500);
                                                }
                                                else if (selectedIO.xvBoard)
                                                {
                                                    currentPort.LoadXVOptions(selectedIO.pacName);
                                                    System.Threading.Thread.Sleep(1500);
                                                }
                                                else
                                                {
                                                    // A plain TCP port gets fresh search options, which
                                                    // the TCP probe below fills in.
                                                    currentPort.sOption = new SearchComportOption();
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show(ex.Message, "Connect to " + selectedIO.IP + " port " + selectedIO.tcpPort.ToString() + " failed");
                                        }
                                    }                                
                                }
                                // The port's list of found modules is emptied here, so
                                // AddIOToSearchPort calls for the entries that follow rebuild it.
                                currentPort.searchIOList.Clear();               
                                // A port that exists but is not open is marked 0 and closed. An
                                // open one is marked 1 and lends its serial port or network stream
                                // to the IO. existState -1 is left as it is.
                                if (currentPort.existState >= 0)
                                {
                                    bool opened = false;
                                    opened = currentPort.opened;
                                    if (!opened)
                                    {
                                        currentPort.existState = 0;
                                        currentPort.Close();
                                    }
                                    else
                                    {
                                        currentPort.existState = 1;                            
                                        if (selectedIO.useInterface == 0)
                                        {
                                            selectedIO.uartPort = currentPort.uartPort;
                                        }
                                        else
                                        {
                                            selectedIO.netStream = currentPort.netStream;
                                        }
                                    }
                                }
                                // The port node is added only if none matches. The event then
                                // reports the COM or TCP node to other listeners.
                                lastPort = selectedIO.usePort;
                                AddCOMNode(currentPort);
                                if (currentPort.CommInterface == 0)
                                {
                                    EventCenter.OnAddCOMNode(selectedIO.usePort);
                                }
                                else
                                {
                                    EventCenter.OnAddTcpNode(selectedIO.pacName, selectedIO.IP, selectedIO.tcpPort);
                                }
                            }
                            else
                            {
                                // Later entries on the same port repeat the open check so each IO
                                // receives the shared serial port or stream.
                                if (currentPort.existState >= 0)
                                {
                                    bool opened = false;
                                    opened = currentPort.opened;
                                    if (!opened)
                                    {
                                        currentPort.existState = 0;
                                        currentPort.Close();
                                    }
                                    else
                                    {
                                        currentPort.existState = 1;                            
                                        if (selectedIO.useInterface == 0)
                                        {
                                            selectedIO.uartPort = currentPort.uartPort;
                                        }
                                        else
                                        {
                                            selectedIO.netStream = currentPort.netStream;
                                        }
                                    }
                                }
                            }
                            #region
                            // Only a usable port (existState 1) is probed; other states jump to
                            // codes -4 or -5 below.
                            if (currentPort.existState == 1)
                            {
                                // Probing uses a separate CIO so the probe's fixed settings never
                                // overwrite the entry's saved ones.
                                CIO verifyIO = new CIO(currentPort);
                                int err = -1;
                                string reply = string.Empty;
                                string moduleName = string.Empty;
                                // Sub-COM modules are not probed. err 0 and their own ID as the
                                // reply make them count as matched.
                                if (selectedIO.module.subCOMFlag)
                                {
                                    err = 0;
                                    moduleName = selectedIO.module.ID;
                                }
                                else
                                {
                                    reply = string.Empty;
                                    moduleName = string.Empty;
                                    // Every probe waits up to 1000 for a reply, whatever timeout
                                    // the entry had.
                                    selectedIO.useTimeout = 1000;
                                    if (selectedIO.useInterface == 0)//COM mode
                                    {
                                        // Comm settings are copied to the probe only for modules
                                        // CanRefreshIO accepts.
                                        if (CanRefreshIO(selectedIO))
                                        {
                                            verifyIO.usePort = selectedIO.usePort;
                                            verifyIO.useProtocol = selectedIO.useProtocol;
                                            verifyIO.useTimeout = selectedIO.useTimeout;
                                            verifyIO.useBaudrate = selectedIO.useBaudrate;
                                            verifyIO.useChecksum = selectedIO.useChecksum;
                                        }
                                        // On a backplane the slot is asked for its ID first. A
                                        // true checkPass afterwards means failure, giving err -2
                                        // and an empty name.
                                        if (currentPort.backplaneCom)//For Backplane modules
                                        {
                                            verifyIO.netAddress = selectedIO.netAddress;
                                            verifyIO.slotLocate = selectedIO.slotLocate;
                                            reply = Platform.SearchSlotID((byte)selectedIO.slotLocate, ref checkPass);
                                            if (checkPass)
                                            {
                                                moduleName = "";
                                                err = -2; //otherwise communication error
                                                selectedIO.loadCheckErrorCode = err;
                                            }
                                            else
                                            {
                                                // An empty slot reply leads to a module-name query
                                                // with fixed settings: address 0, parity 0, 8 data
                                                // bits, 1 stop bit, baud code 10, type -1.
                                                if (reply == string.Empty)//Support API module which doesn't have slot comport
                                                {
                                                    verifyIO.netAddress = 0;
                                                    verifyIO.useParity = 0;
                                                    verifyIO.useDataBit = 8;
                                                    verifyIO.useStopBit = 1;
                                                    verifyIO.useBaudrate = 10;
                                                    verifyIO.module.moduleType = -1;
                                                    err = Protocol.GetModuleName(verifyIO, ref moduleName);
                                                }
                                                else
                                                {
                                                    // For modules saved with a slot COM port, the slot's
                                                    // current COM number must equal the saved one. On a
                                                    // match the slot reply is taken as the name, and the
                                                    // slot port is opened; it is closed again after the
                                                    // name check.
                                                    if (selectedIO.slotComportNumber > 0)
                                                    {
                                                        verifyIO.slotComportNumber = Platform.GetSlotComPort(selectedIO.slotLocate);//only APIVxU+ support
                                                        if (verifyIO.slotComportNumber == selectedIO.slotComportNumber)
                                                        {
                                                            verifyIO.netAddress = 1;
                                                            verifyIO.useParity = 0;
                                                            verifyIO.useDataBit = 8;
                                                            verifyIO.useStopBit = 1;
                                                            verifyIO.useBaudrate = 16;
                                                            verifyIO.module.moduleType = -1;
                                                            verifyIO.supportedProtocol = 1;
                                                            verifyIO.useProtocol = 1;
                                                            err = 0;
                                                            moduleName = reply;
                                                            verifyIO.module.Aliases = moduleName;
                                                            verifyIO.OpenSlotComport();
                                                        }
                                                        else
                                                        {
                                                            // A different COM number leaves err at -1, which
                                                            // falls through to code -2 below.
                                                            Console.WriteLine("Wrong slot Comport fileIO comport =" + selectedIO.slotComportNumber.ToString() + "VerifyIO comport =" + verifyIO.slotComportNumber.ToString());                                                      
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Without a slot COM port, the slot reply itself is
                                                        // taken as the module ID and counts as success.
                                                        verifyIO.module.ID = reply;
                                                        verifyIO.module.Firmware = "0";
                                                        verifyIO.module.moduleType = 0;//use API
                                                        verifyIO.netAddress = -1;  
                                                        err = 0;
                                                        moduleName = reply;
                                                    }
                                                }
                                            }

                                        }
                                        else
                                        {
                                            // A plain COM module is asked for its name with the
                                            // entry's own address and framing.
                                            verifyIO.netAddress = selectedIO.netAddress;
                                            verifyIO.useBaudrate = selectedIO.useBaudrate;
                                            verifyIO.useParity = selectedIO.useParity;
                                            verifyIO.useDataBit = selectedIO.useDataBit;
                                            verifyIO.useStopBit = selectedIO.useStopBit;
                                            err = Protocol.GetModuleName(verifyIO, ref moduleName);
                                        }
                                    }
                                    else//TCP mode
                                    {
                                        // For TCP, the port's search options are set to the
                                        // entry's protocol, baud code and framing before the name
                                        // query. The flags are only ever set to true here, so
                                        // several entries on one port can leave more than one flag
                                        // set.
                                        currentPort.sOption.useTimeout = selectedIO.useTimeout;
                                        verifyIO.useProtocol = selectedIO.useProtocol;
                                        switch (selectedIO.useProtocol)
                                        {
                                            case 0:
                                                currentPort.sOption.useDCON = true;
                                                break;
                                            case 1:
                                                currentPort.sOption.useRTU = true;
                                                break;
                                            case 3:
                                                currentPort.sOption.useASCII = true;
                                                break;
                                        }

                                        verifyIO.netAddress = selectedIO.netAddress;
                                        verifyIO.useBaudrate = selectedIO.useBaudrate;
                                        bool exist = false;
                                        // The baud code is added to the option list only if
                                        // absent, so each code appears once.
                                        foreach (short baud in currentPort.sOption.baudrate)
                                        {
                                            if (baud == selectedIO.useBaudrate)
                                            {
                                                exist = true;
                                                break;
                                            }
                                        }
                                        if (!exist)
                                        {
                                            currentPort.sOption.baudrate.Add((short)selectedIO.useBaudrate);
                                        }
                                        verifyIO.useParity = selectedIO.useParity;
                                        verifyIO.useDataBit = selectedIO.useDataBit;
                                        verifyIO.useStopBit = selectedIO.useStopBit;
                                        // Two stop bits select N82 whatever the parity. Otherwise
                                        // parity 0, 1 or 2 selects N81, odd or even, and any other
                                        // parity sets no flag.
                                        if (selectedIO.useStopBit == 2)
                                        {
                                            currentPort.sOption.useN82 = true;
                                        }
                                        else if (selectedIO.useParity == 0)
                                        {
                                            currentPort.sOption.useN81 = true;
                                        }
                                        else if (selectedIO.useParity == 1)
                                        {
                                            currentPort.sOption.useOdd = true;
                                        }
                                        else if (selectedIO.useParity == 2)
                                        {
                                            currentPort.sOption.useEven = true;
                                        }


                                        err = Protocol.GetModuleName(verifyIO, ref moduleName);
                                    }
                                }
                                // A reply with a name is compared with the saved ID; any other
                                // result gives code -2.
                                if (err == 0)
                                {
                                    verifyIO.module.ID = moduleName;
                                    verifyIO.isOffline = false;
                                    // Closes the slot COM port opened for the probe before the IO
                                    // reopens its own.
                                    if (verifyIO.slotComportNumber > 0)
                                    {

                                        verifyIO.CloseSlotComport();

                                    }
                                    // A different module answered. Its name is kept in errID so
                                    // the node can show it in brackets with code -3.
                                    if (moduleName != selectedIO.module.ID)
                                    {
                                        selectedIO.isOffline = true;
                                        selectedIO.module.errID = moduleName;
                                        selectedIO.loadCheckErrorCode = -3;
                                        currentPort.AddIOToSearchPort(selectedIO);
                                    }
                                    else
                                    {
                                        // The names match, so the entry is marked online with code
                                        // 0.
                                        verifyIO.isOffline = false;
                                        verifyIO.module.subCOMFlag = selectedIO.module.subCOMFlag;
                                        if (!verifyIO.module.subCOMFlag)
                                        {
                                            if (selectedIO.module.moduleType == 0)//API module
                                            {
                                                verifyIO.module.hVersion = 0;
                                            }
                                        }
                                        else
                                        {
                                            selectedIO.module.hVersion = 0;
                                        }
                                        selectedIO.loadCheckErrorCode = 0;
                                        selectedIO.isOffline = false;
                                        // Modules with a slot COM port get it reset and reopened
                                        // for later use.
                                        if (selectedIO.slotComportNumber > 0)
                                        {
                                            selectedIO.ResetSlotComport();
                                            selectedIO.OpenSlotComport();
                                        }
                                        currentPort.AddIOToSearchPort(selectedIO);
                                        
                                    }
                                }
                                else
                                {
                                    // No name came back, so the module is listed with code -2.
                                    selectedIO.loadCheckErrorCode = -2;
                                    currentPort.AddIOToSearchPort(selectedIO);
                                }
                            }
                            else
                            {
                                // An unusable port gives -5 when it does not exist (existState -1)
                                // and -4 otherwise, for example when opening failed.
                                if (currentPort.existState == -1)
                                {
                                    selectedIO.loadCheckErrorCode = -5;
                                }
                                else
                                {
                                    selectedIO.loadCheckErrorCode = -4;
                                }
                                currentPort.AddIOToSearchPort(selectedIO);
                            }   
                            #endregion
                            // Every entry, whatever its code, ends up as a node in the tree.
                            ShowSearchIO(selectedIO, 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the port node for the IO and adds one node for it, whose text encodes its settings
        /// and load status. The text layout decides how treeV_AfterSelect later parses the node.
        /// Because UpdateSummarize runs here and sleeps for 1 s, every shown module adds at least a
        /// second to the load.
        /// </summary>
        private void ShowSearchIO(CIO searchedIO, int mode)
        {
            string[] titles;
            if (searchedIO.useInterface == 0)
            {
                foreach (TreeNode mNode in treeV.Nodes)
                {
                    titles = mNode.Text.Split(':');
                    if (Convert.ToInt16(titles[0].Substring(3)) == searchedIO.usePort)
                    {
                        rootNode = mNode;
                        break;
                    }
                }
            }
            else
            {
                foreach (TreeNode mNode in treeV.Nodes)
                {
                    titles = mNode.Text.Split(':');
                    // TCP port nodes store the COM number, and the TCP port is that number plus
                    // 10000; for "IP:<ip>:COM2" the match needs tcpPort 10002.
                    if (titles[1] == searchedIO.IP && Convert.ToInt16(titles[2].Substring(3)) + 10000 == searchedIO.tcpPort)
                    {
                        // Four fields marks a backplane node and three a plain one. If nothing
                        // matches, rootNode keeps the node AddCOMNode just set.
                        if ((titles.Length == 4 && searchedIO.backPlaneIO) || (titles.Length == 3 && !searchedIO.backPlaneIO))
                        {
                            rootNode = mNode;
                            break;
                        }
                    }

                }
            }
            
            
            // Also fills the two list boxes for this IO. Its true or false result is not used
            // here.
            UpdateSummarize(searchedIO);
            TreeNode newNode = new TreeNode();
            string info = string.Empty;
            // The settings text depends on the port: backplane slot layout, sub-COM layout, or
            // address layout.
            if (currentPort.CommInterface == 0)//COM
            {
                if (currentPort.backplaneCom)
                {
                    backplanePort = currentPort.portNum;
                    if (searchedIO.module.moduleType == 0)//API module
                    {
                        // API modules on a backplane show the slot in hex and dashes, for example
                        // ":S3:-:-:-:API" for slot 3. treeV_AfterSelect reads the "S" and the "-"
                        // to rebuild them.
                        info = string.Format(":S{0:X1}:{1}:{2}:{3}:{4}", searchedIO.slotLocate, "-", "-", "-", "API");
                    }
                    else//Only for APIVxU+ which supports comport
                    {
                        if (searchedIO.slotComportNumber != -1)
                        {
                            // Modules with a slot COM port show "COM" and the number in the fourth
                            // field, which treeV_AfterSelect checks to choose the slot-port
                            // settings.
                            info = string.Format(":S{0:X1}:{1:X1}:COM{2}:{3}:{4}", searchedIO.slotLocate, searchedIO.useBaudrate, searchedIO.slotComportNumber, Var.parityFormatStr[searchedIO.parityIndex], Var.protocolFormat[searchedIO.useProtocol]);
                        }
                        else
                        {
                            info = string.Format(":S{0:X1}:{1:X1}:{2}:{3}:{4}", searchedIO.slotLocate, searchedIO.useBaudrate, searchedIO.useChecksum, Var.parityFormatStr[searchedIO.parityIndex], Var.protocolFormat[searchedIO.useProtocol]);
                        }
                    }
                }
                else
                {
                    if (searchedIO.module.subCOMFlag)
                    {
                        // Sub-COM nodes end in ":RS-232", and treeV_AfterSelect ignores selections
                        // containing that text.
                        info = searchedIO.module.Aliases + ":RS-232";
                    }
                    else
                    {
                        // Address layout: netAddress in two hex digits, baud code in hex,
                        // checksum, parity text and protocol text, for example
                        // ":1F:A:0:<parity>:<protocol>".
                        info = string.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}", searchedIO.netAddress, searchedIO.useBaudrate, searchedIO.useChecksum, Var.parityFormatStr[searchedIO.parityIndex], Var.protocolFormat[searchedIO.useProtocol]);
                    }
                }
            }
            else//TCP
            {
                info = string.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}", searchedIO.netAddress, searchedIO.useBaudrate, searchedIO.useChecksum, Var.parityFormatStr[searchedIO.parityIndex], Var.protocolFormat[searchedIO.useProtocol]);
            }
            // 87K-style modules are nested under the last node already under the port, so at least
            // one module node must precede them.
            if (searchedIO.module.ru87K || searchedIO.module.remote8K)
            {
                if (searchedIO.module.ru87K || (searchedIO.module.remote8K && searchedIO.module.moduleType != 1 && searchedIO.module.moduleType != 2))
                {
                    int nodeCount = rootNode.Nodes.Count;
                    TreeNode mNode8k = new TreeNode();
                    switch (searchedIO.loadCheckErrorCode)
                    {
                        case 0:
                            mNode8k.Text = " -" + searchedIO.module.Aliases + info + ":" + Var.msg_loadError0;
                            break;
                        case -1:
                            mNode8k.Text = " -" + searchedIO.module.Aliases + info + ":" + Var.msg_loadError1;
                            break;
                        case -2:
                            mNode8k.Text = " -" + searchedIO.module.Aliases + info + ":" + Var.msg_loadError2;
                            break;
                        case -3:
                            mNode8k.Text = " -" + searchedIO.module.Aliases + info + ":[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                            break;
                        case -4:
                            mNode8k.Text = " -" + searchedIO.module.Aliases + info + ":Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError4;
                            break;
                        case -5:
                            mNode8k.Text = " -" + searchedIO.module.Aliases + info + ":Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError5;
                            break;
                    }
                    // The new node goes under the last child of the port node, which becomes its
                    // parent.
                    rootNode.Nodes[nodeCount - 1].Nodes.Add(mNode8k);
                }
                else
                {
                    // Otherwise the module gets a plain "(87K)" node directly under the port, with
                    // no status text.
                    newNode.Text = " -" + searchedIO.module.Aliases + "(87K)";
                    rootNode.Nodes.Add(newNode);
                }
            }
            else
            {
                if (searchedIO.module.subCOMFlag)
                {
                    newNode.Text = info;
                    rootNode.Nodes.Add(newNode);
                }
                else
                {
                    // Text is " -" + alias + settings + ":" + status. For alias "M1" it reads "
                    // -M1:1F:A:0:<parity>:<protocol>:<status>", so after trimming, the first field
                    // "-M1" yields the name "M1".
                    switch (searchedIO.loadCheckErrorCode)
                    {
                        case 0:
                            newNode.Text = " -" + searchedIO.module.Aliases + info + ":" + Var.msg_loadError0;
                            break;
                        case -1:
                            newNode.Text = " -" + searchedIO.module.Aliases + info + ":" + Var.msg_loadError1;
                            break;
                        case -2:
                            newNode.Text = " -" + searchedIO.module.Aliases + info + ":" + Var.msg_loadError2;
                            break;
                        case -3:
                            newNode.Text = " -" + searchedIO.module.Aliases + info + ":[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                            break;
                        case -4:
                            newNode.Text = " -" + searchedIO.module.Aliases + info + ":Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError4;
                            break;
                        case -5:
                            newNode.Text = " -" + searchedIO.module.Aliases + info + ":Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError5;
                            break;
                    }
                    rootNode.Nodes.Add(newNode);
                }
            }
            // Every node stays expanded so new modules are visible as they are added.
            treeV.ExpandAll();
        }

        /// <summary>
        /// Adds a root node for the port unless one with the same COM number, or the same IP, TCP
        /// port and backplane form, already exists. The root's text carries the port state, and the
        /// other methods parse its COM number back.
        /// </summary>
        private void AddCOMNode(ClientPort addedClient)
        {
            bool headNew = false;
            string[] titles;
            if (addedClient.CommInterface == 0)//COM
            {
                foreach (TreeNode mNode in treeV.Nodes)
                {
                    titles = mNode.Text.Split(':');
                    // COM roots are matched on the digits after "COM" in the first field.
                    if (Convert.ToInt16(titles[0].Substring(3)) == addedClient.portNum)
                    {
                        headNew = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (TreeNode mNode in treeV.Nodes)
                {
                    titles = mNode.Text.Split(':');
                    // TCP roots are matched like in ShowSearchIO: the COM number plus 10000 must
                    // equal tcpPort, and the field count must fit the backplane flag.
                    if (titles[1] == addedClient.IP && Convert.ToInt16(titles[2].Substring(3)) + 10000 == addedClient.tcpPort)
                    {
                        if ((titles.Length == 4 && addedClient.backplaneCom) || (titles.Length == 3 && !addedClient.backplaneCom))
                        {
                            headNew = true;
                            break;
                        }
                    }

                }
            }

            // A new root replaces rootNode; an existing one leaves rootNode unchanged.
            if (!headNew)
            {
                rootNode = new TreeNode();
                if (addedClient.CommInterface == 0)//COM
                {
                    if (addedClient.backplaneCom)
                    {
                        if (addedClient.existState == 1)
                        {
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":Backplane";
                        }
                        else
                        {
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":Backplane:Open Failed";
                        }
                    }
                    else
                    {
                        // Plain COM roots read "COM3", "COM3:Not exist" (existState -1) or
                        // "COM3:Open Failed" (existState 0).
                        if (addedClient.existState == -1)
                        {
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":Not exist";
                        }
                        else if (addedClient.existState == 0)
                        {
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":Open Failed";
                        }
                        else
                        {
                            rootNode.Text = "COM" + addedClient.portNum.ToString();
                        }
                    }
                }
                else
                {
                    // TCP roots start "IP:<ip>:COM<n>" and add ":Backplane" or ":XVBoard", then
                    // ":Open Failed" unless existState is 1.
                    if (addedClient.backplaneCom)
                    {
                        if (addedClient.existState == 1)
                        {
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":Backplane";
                        }
                        else
                        {
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":Backplane:Open Failed";
                        }
                    }
                    else if (addedClient.xvCom)
                    {
                        if (addedClient.existState == 1)
                        {
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":XVBoard";
                        }
                        else
                        {
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":XVBoard:Open Failed";
                        }
                    }
                    else
                    {
                        if (addedClient.existState == -1)
                        {
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":Not exist";
                        }
                        else if (addedClient.existState == 0)
                        {
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":Open Failed";
                        }
                        else
                        {
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString();
                        }
                    }

                }
                // The new root starts empty; ShowSearchIO adds its module nodes.
                treeV.Nodes.Add(rootNode);
            }
        }

        private TreeNode GetCOMNode(short port)
        {
            foreach (TreeNode mNode in treeV.Nodes)
            {
                if (mNode.Text.IndexOf("COM" + port.ToString()) >= 0)//COM exist
                {
                    return mNode;
                }
            }
            return null;
        }
      
        private void ResetSearchNode()
        {
            string[] titles;
            foreach (TreeNode mNode in treeV.Nodes)
            {
                titles = mNode.Text.Split(':');
                if (titles.Length == 2 && titles[1] == "*" && Convert.ToInt16(titles[0].Substring(3)) == currentPort.portNum)
                {
                    mNode.Nodes.Clear();
                }
            }

        }

       
        /// <summary>
        /// Classifies the clicked node by its text: COM port root, TCP port root, or module node.
        /// Port roots only switch currentPort. A module node rebuilds a CIO from its colon fields,
        /// looks up the stored IO on that port and fills the comparison lists. Any exception, such
        /// as a text that does not parse, is written to the console and ends the handler.
        /// </summary>
        private void treeV_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                // Trimming drops the leading space of module texts, so module titles start with
                // "-".
                string str = e.Node.Text.Trim();
                String title = string.Empty;
                title = str.Split(':')[0];

                // A COM root has "COM" in its first field and no "IP".
                if ((title.IndexOf("COM") >= 0) && (title.IndexOf("IP") < 0))
                {
                    // Texts with "-COM" or "RS-232" are left alone, so sub-COM nodes change
                    // nothing.
                    if ((str.IndexOf("-COM") >= 0) || (str.IndexOf("RS-232") >= 0))
                    {
                        return;
                    }
                    else
                    {
                       if (title.IndexOf("COM") >= 0)
                        {
                            string[] location = e.Node.Text.Split(':');
                            short comPort = 1;  //To store the comNumber selected by node selected form the comNode on the treeView
                            comPort = Convert.ToInt16(location[0].Substring(3));
                            if (location[0].IndexOf("COM") >= 0)
                            {
                                // The pooled port for that number becomes the one later module
                                // selections look in.
                                currentPort = ClientPool.GetClientPort(comPort);
                                if (previousPort != currentPort)
                                {
                                    previousPort = currentPort;
                                }
                            }
                        }
                    }
                }
                else if ((title.IndexOf("IP") >= 0) && (str.IndexOf("IP65") < 0) && (str.IndexOf("IP63") < 0))
                {
                    // Passes the fourth field, the address field and the COM number plus 10000 to
                    // the pool lookup. For "IP:<ip>:COM2:Backplane" that is ("Backplane", <ip>,
                    // 10002).
                    currentPort = ClientPool.GetClientPort(str.Split(':')[3], str.Split(':')[1].Trim(), (short)(Convert.ToInt16(str.Split(':')[2].Substring(3)) + 10000));
                    if (previousPort != currentPort)
                    {
                        previousPort = currentPort;
                    }
                }
                else
                {
                    String nodeText = string.Empty;
                    // Only titles starting with "-" get a parent text. Any other title leaves
                    // nodeText empty, and parsing it then throws into the catch below.
                    if (title.Substring(0, 1) == "-")
                    {
                        // Port roots always contain "COM", so a parent without it is a module node
                        // holding 87K children, and the port is one level further up.
                        if (e.Node.Parent.Text.IndexOf("COM") < 0)
                        {
                            nodeText = e.Node.Parent.Parent.Text;
                        }
                        else
                        {
                            nodeText = e.Node.Parent.Text;
                        }
                    }

                    // The port is found from the parent's text with the same rules as the two root
                    // cases above.
                    string[] parentNodeSplit = nodeText.Split(':');

                    if (parentNodeSplit[0] == "IP")
                    {
                        currentPort = ClientPool.GetClientPort(parentNodeSplit[3], parentNodeSplit[1], (short)(Convert.ToInt16(parentNodeSplit[2].Substring(3)) + 10000));
                    }
                    else
                    {
                        currentPort = ClientPool.GetClientPort(Convert.ToInt16(parentNodeSplit[0].Substring(3)));
                    }
                    if (previousPort != currentPort)
                    {
                        previousPort = currentPort;
                    }

                    // The module name is the first field without its "-".
                    string[] titles = str.Split(':');
                    string moduleName = titles[0];
                    if (moduleName.Substring(0, 1) == "-")
                    {
                        moduleName = moduleName.Substring(1);
                    }
                    // tmpIO is only a search key built from the node text. findSearchedIO uses it
                    // to find the IO stored on the port.
                    CIO tmpIO = new CIO(currentPort);
                    tmpIO.module.ID = moduleName;
                    tmpIO.useInterface = 0;
                    
                    // An "S" in the second field marks the backplane layout written by
                    // ShowSearchIO, with the slot number after the "S".
                    if (titles[1].IndexOf("S") >= 0)//for APIVxU+ support
                    {
                        tmpIO.slotLocate = Convert.ToInt16(titles[1].Substring(1));

                        // A "-" third field marks an API-only module: type 0 and netAddress -1.
                        if (titles[2] == "-")//support API with only active command
                        {
                            tmpIO.module.moduleType = 0;
                            tmpIO.netAddress = -1;  
                        }
                        else
                        {
                            // A "COM" fourth field marks a module with a slot COM port, which gets
                            // the same fixed settings LoadSearchMap uses for it.
                            if (titles[3].IndexOf("COM") >= 0)//support APIVxU+ with comport
                            {
                                tmpIO.slotComportNumber = Convert.ToInt16(titles[3].Substring(3));
                                tmpIO.useProtocol = 1;
                                tmpIO.supportedProtocol = 1;
                                tmpIO.module.remote8K = false;
                                tmpIO.module.ru87K = false;
                                tmpIO.module.moduleType = -1;
                                tmpIO.netAddress = 1;  //set api module netAddress  = 1
                                tmpIO.useBaudrate = 16;//set api module useBaudrate  = 115200
                                tmpIO.useChecksum = 0;                          

                            }
                            else//support APIVxU_ with no slot comport
                            {
                                // Otherwise the baud code is read as hex and the checksum as
                                // decimal from the same fields as the plain layout.
                                tmpIO.useProtocol = 0;
                                tmpIO.supportedProtocol = 0;
                                tmpIO.module.remote8K = false;
                                tmpIO.module.ru87K = false;
                                tmpIO.module.moduleType = -1;
                                tmpIO.netAddress = 0;  
                                tmpIO.useBaudrate = Convert.ToInt16(titles[2], 16);
                                tmpIO.useChecksum = Convert.ToInt16(titles[3]);
                            }

                            // Framing text maps to parity, data and stop bits; an unknown text
                            // leaves the CIO's defaults.
                            switch (titles[4])
                            {
                                case "N81":
                                    tmpIO.useParity = 0;
                                    tmpIO.useDataBit = 8;
                                    tmpIO.useStopBit = 1;
                                    break;
                                case "N82":
                                    tmpIO.useParity = 0;
                                    tmpIO.useDataBit = 8;
                                    tmpIO.useStopBit = 2;
                                    break;
                                case "O81":
                                    tmpIO.useParity = 1;
                                    tmpIO.useDataBit = 8;
                                    tmpIO.useStopBit = 1;
                                    break;
                                case "E81":
                                    tmpIO.useParity = 2;
                                    tmpIO.useDataBit = 8;
                                    tmpIO.useStopBit = 1;
                                    break;
                            }
                            // Protocol text maps DCON, MRTU and ASCII to 0, 1 and 3, the same
                            // numbers LoadSearchMap switches on for TCP.
                            switch (titles[5])
                            {
                                case "DCON":
                                    tmpIO.useProtocol = 0;
                                    break;
                                case "MRTU":
                                    tmpIO.useProtocol = 1;
                                    break;
                                case "ASCII":
                                    tmpIO.useProtocol = 3;
                                    break;
                            }                        
                        }
                    }
                    else
                    {
                        // Plain layout: for example "1F" in the address field gives netAddress 31,
                        // and "A" in the baud field gives code 10.
                        tmpIO.module.moduleType = -1;
                        tmpIO.netAddress = Convert.ToInt16(titles[1], 16);
                        tmpIO.useBaudrate = Convert.ToInt16(titles[2], 16);
                        tmpIO.useChecksum = Convert.ToInt16(titles[3]);
                        switch (titles[4])
                        {
                            case "N81":
                                tmpIO.useParity = 0;
                                tmpIO.useDataBit = 8;
                                tmpIO.useStopBit = 1;
                                break;
                            case "N82":
                                tmpIO.useParity = 0;
                                tmpIO.useDataBit = 8;
                                tmpIO.useStopBit = 2;
                                break;
                            case "O81":
                                tmpIO.useParity = 1;
                                tmpIO.useDataBit = 8;
                                tmpIO.useStopBit = 1;
                                break;
                            case "E81":
                                tmpIO.useParity = 2;
                                tmpIO.useDataBit = 8;
                                tmpIO.useStopBit = 1;
                                break;
                        }
                        switch (titles[5])
                        {
                            case "DCON":
                                tmpIO.useProtocol = 0;
                                break;
                            case "MRTU":
                                tmpIO.useProtocol = 1;
                                break;
                            case "ASCII":
                                tmpIO.useProtocol = 3;
                                break;
                        }
                    }
                    // The module must be known to an INI file; a failed lookup leaves the lists
                    // and Restore button as they were.
                    if (Document.LoadModuleINI(moduleName, ref tmpIO))
                    {
                        if (tmpIO.module.moduleType != 0)
                        {
                            if (tmpIO.module.ID != string.Empty)
                            {
                                int nodeIndex = 0;
                                nodeIndex = e.Node.Index;
                                // Stores the node's index among its siblings, so a later Restore
                                // rewrites that same child.
                                configIndex = nodeIndex;
                                // The index must fall within the port's found-module list;
                                // otherwise nothing is selected and the lists keep their old
                                // contents.
                                if (nodeIndex >= 0 && nodeIndex < currentPort.searchIOList.Count)
                                {

                                    // The form's selectedIO changes only here, and that IO is what
                                    // Restore sends commands to.
                                    selectedIO = currentPort.findSearchedIO(tmpIO);
                                    statusBar.Text = selectedIO.searchedInfoStr;
                                    UpdateSummarize(selectedIO);
                                    // Restore is allowed only when the module answered with the
                                    // expected name (0) or differed only in settings (-1).
                                    if (selectedIO.loadCheckErrorCode == 0 || selectedIO.loadCheckErrorCode == -1)
                                    {
                                        btnRestore.Enabled = true;
                                    }
                                    else
                                    {
                                        btnRestore.Enabled = false;
                                    }
                                }
                            }
                        }
                        else //API only
                        {
                            // API-only modules are not compared; both lists get one explanatory
                            // line and Restore is disabled.
                            btnRestore.Enabled = false;
                            rhFile.Items.Clear();
                            rhIO.Items.Clear();
                            rhFile.Items.Add("Module configured via API");
                            rhIO.Items.Add("Module configured via API");
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Errors from malformed node texts end up here, so a bad selection does nothing
                // further.
                Console.WriteLine("TreeView " + ex.Message);
            }
        }

        /// <summary>
        /// Fills rhIO and rhFile line by line and returns true only when no line differs or is
        /// missing. A version line comes first, then the setting lines: file only when offline,
        /// otherwise file against module. The longer of the two title lists drives the loop, and
        /// each title is looked up by name in the other list. Descriptions are taken from the list
        /// matching the position where the title was found.
        /// </summary>
        private bool UpdateSummarize(CIO gIO)
        {
            rhFile.Items.Clear();
            rhIO.Items.Clear();            
            // Blocks the calling thread for one second on every call, which includes every module
            // shown while loading.
            System.Threading.Thread.Sleep(1000);           
            bool isSame = true;
            Document.TLog("Steps", "UpdateSummarize 0"); 
            int cc = 0;
            // Versions are compared as formatted text, so "VERSION = 1" and "VERSION = 1.0"
            // differ.
            string moduleVer = "VERSION = " + gIO.module.Firmware;
            string fileVer = "VERSION = " + gIO.module.configFirmware;

            bool VerIsSame = false;
            if (moduleVer == fileVer)
            {
                VerIsSame = true;
            }
            else
            {
                VerIsSame = false;
            }

            cc = 0;
            rhFile.Text = "";

            if (VerIsSame)
            {
                AppendText(rhFile, fileVer, Color.White, Color.Black);
            }
            else
            {
                AppendText(rhFile, ">> " + fileVer, Color.White, Color.Blue);
            }

            rhIO.Text = "";
            // An offline module shows no version on the module side.
            if (!gIO.isOffline)
            {
                if (VerIsSame)
                {
                    AppendText(rhIO, moduleVer, Color.White, Color.Black);
                }
                else
                {
                    AppendText(rhIO, ">> " + moduleVer, Color.White, Color.Blue);
                }
            }

            // Protocol below 1 uses offlineTitleList as the module's titles; Modbus uses
            // modGETTitleList. Both take module descriptions from cmdDescList at the same index.
            if (gIO.useProtocol < 1)//DCON protocol
            {
                if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
                {
                    // Offline modules list only the file side, and only the entries whose
                    // description is not empty.
                    if (gIO.isOffline)
                    {
                        cc = 0;
                        foreach (string title in gIO.tempTitleList)
                        {
                            string mTitle = string.Format("{0} = {1}", title, gIO.tempDescList[cc]);
                            if (gIO.tempDescList[cc] != "")
                            {
                                if (cc == 0)
                                {
                                    if (mTitle.Length > 0)
                                    {
                                        string mTitle2 = string.Empty;
                                        for (int i = 0; i < title.Length; i++)
                                        {
                                            mTitle2 += "  ";
                                        }
                                        // The first entry is split into four lines at the markers
                                        // "TT", "CC" and "FF", which must all be present and in
                                        // that order or Substring throws. For "K = v TT1 CC2 FF3",
                                        // the lines are "K = v", then "TT1", "CC2" and "FF3", each
                                        // indented by two spaces per character of the title.
                                        int idx1 = mTitle.IndexOf("TT");
                                        int idx2 = mTitle.IndexOf("CC");
                                        int idx3 = mTitle.IndexOf("FF");

                                        string mTitle1 = mTitle.Substring(0, idx1 - 1).Trim();
                                        string mTitle3 = mTitle.Substring(idx1, idx2 - idx1 - 1).Trim();
                                        string mTitle4 = mTitle.Substring(idx2, idx3 - idx2 - 1).Trim();
                                        string mTitle5 = mTitle.Substring(idx3).Trim();

                                        AppendText(rhFile, mTitle1, Color.White, Color.Black);
                                        AppendText(rhFile, mTitle2 + " " + mTitle3, Color.White, Color.Black);
                                        AppendText(rhFile, mTitle2 + " " + mTitle4, Color.White, Color.Black);
                                        AppendText(rhFile, mTitle2 + " " + mTitle5, Color.White, Color.Black);
                                    }
                                    else
                                    {
                                        AppendText(rhFile, mTitle, Color.White, Color.Black);
                                    }
                                }
                                else
                                {
                                    AppendText(rhFile, mTitle, Color.White, Color.Black);
                                }
                                cc += 1;
                            }
                        }
                    }
                    else//Compare the data
                    {

                        string fileDesc = string.Empty;
                        string ioDesc = string.Empty;

                        // When the file has at least as many titles, it drives the loop. A file
                        // title missing from the module list shows ">> NONE" on the module side.
                        if (gIO.tempTitleList.Count >= gIO.offlineTitleList.Count)
                        {
                            int i = 0;
                            int j = 0;
                            foreach (string fileTitle in gIO.tempTitleList)
                            {
                                // Descriptions pair with titles by index, and an empty one is
                                // shown as "NONE" on both sides.
                                fileDesc = gIO.tempDescList[i];

                                if (fileDesc == string.Empty)
                                {
                                    fileDesc = "NONE";
                                }
                                string ioTitle = string.Empty;
                                string paraTitle = string.Format("{0} = {1}", fileTitle, fileDesc);
                                bool found = false;
                                j = 0;
                                // Linear search by exact title; the first match wins, and j is its
                                // index into cmdDescList.
                                foreach (string offlineTitle in gIO.offlineTitleList)
                                {
                                    if (fileTitle == offlineTitle)
                                    {
                                        found = true;
                                        ioDesc = gIO.cmdDescList[j];
                                        if (ioDesc == string.Empty)
                                        {
                                            ioDesc = "NONE";
                                        }
                                        ioTitle = string.Format("{0} = {1}", offlineTitle, ioDesc);
                                        break;
                                    }
                                    j++;
                                }

                                if (found)
                                {
                                    // The first matched entry is compared part by part after the
                                    // same four-way split. Each differing part is marked ">> " on
                                    // both sides and makes the result false.
                                    if (i == 0)
                                    {
                                        if (fileDesc.Length > 0 && ioDesc.Length > 0)
                                        {
                                            string mTitle1 = string.Empty;
                                            for (int k = 0; k < fileTitle.Length; k++)
                                            {
                                                mTitle1 += "  ";
                                            }
                                            int m1 = paraTitle.IndexOf("TT");
                                            int m2 = paraTitle.IndexOf("CC");
                                            int m3 = paraTitle.IndexOf("FF");

                                            string mTitle2 = paraTitle.Substring(0, m1 - 1).Trim();
                                            string mTitle3 = paraTitle.Substring(m1, m2 - m1 - 1).Trim();
                                            string mTitle4 = paraTitle.Substring(m2, m3 - m2 - 1).Trim();
                                            string mTitle5 = paraTitle.Substring(m3).Trim();


                                            int v1 = ioTitle.IndexOf("TT");
                                            int v2 = ioTitle.IndexOf("CC");
                                            int v3 = ioTitle.IndexOf("FF");

                                            string sTitle1 = ioTitle.Substring(0, v1 - 1).Trim();
                                            string sTitle2 = ioTitle.Substring(v1, v2 - v1 - 1).Trim();
                                            string sTitle3 = ioTitle.Substring(v2, v3 - v2 - 1).Trim();
                                            string sTitle4 = ioTitle.Substring(v3).Trim();


                                            // The first part differing shows the full title on
                                            // both sides so the two values can be read side by
                                            // side.
                                            if (mTitle2 == sTitle1)
                                            {
                                                AppendText(rhIO, sTitle1, Color.White, Color.Black);
                                                AppendText(rhFile, mTitle2, Color.White, Color.Black);
                                            }
                                            else
                                            {
                                                AppendText(rhIO, ">> " + fileTitle + " = " + sTitle1, Color.Yellow, Color.Black);
                                                AppendText(rhFile, ">> " + fileTitle + " = " + mTitle2, Color.Yellow, Color.Black);
                                                isSame = false;
                                            }

                                            if (mTitle3 == sTitle2)
                                            {
                                                AppendText(rhIO, mTitle1 + " " + sTitle2, Color.White, Color.Black);
                                                AppendText(rhFile, mTitle1 + " " + mTitle3, Color.White, Color.Black);
                                            }
                                            else
                                            {
                                                AppendText(rhIO, ">> " + mTitle1 + " " + sTitle2, Color.Yellow, Color.Black);
                                                AppendText(rhFile, ">> " + mTitle1 + " " + mTitle3, Color.Yellow, Color.Black);
                                                isSame = false;
                                            }

                                            if (mTitle4 == sTitle3)
                                            {
                                                AppendText(rhIO, mTitle1 + " " + sTitle3, Color.White, Color.Black);
                                                AppendText(rhFile, mTitle1 + " " + mTitle4, Color.White, Color.Black);
                                            }
                                            else
                                            {
                                                AppendText(rhIO, ">> " + mTitle1 + " " + sTitle3, Color.Yellow, Color.Black);
                                                AppendText(rhFile, ">> " + mTitle1 + " " + mTitle4, Color.Yellow, Color.Black);
                                                isSame = false;
                                            }

                                            if (mTitle5 == sTitle4)
                                            {
                                                AppendText(rhIO, mTitle1 + " " + sTitle4, Color.White, Color.Black);
                                                AppendText(rhFile, mTitle1 + " " + mTitle5, Color.White, Color.Black);
                                            }
                                            else
                                            {
                                                AppendText(rhIO, ">> " + mTitle1 + " " + sTitle4, Color.Yellow, Color.Black);
                                                AppendText(rhFile, ">> " + mTitle1 + " " + mTitle5, Color.Yellow, Color.Black);
                                                isSame = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Later entries compare the whole "title = description"
                                        // text.
                                        if (ioTitle != paraTitle)
                                        {
                                            AppendText(rhIO, ">> " + ioTitle, Color.Yellow, Color.Black);
                                            AppendText(rhFile, ">> " + paraTitle, Color.Yellow, Color.Black);
                                            isSame = false;
                                        }
                                        else
                                        {
                                            AppendText(rhIO, ioTitle, Color.White, Color.Black);
                                            AppendText(rhFile, paraTitle, Color.White, Color.Black);
                                        }
                                    }

                                }
                                else
                                {
                                    // A setting only in the file makes the result false.
                                    AppendText(rhIO, ">> NONE", Color.Yellow, Color.Black);
                                    AppendText(rhFile, ">> " + paraTitle, Color.Yellow, Color.Black);
                                    isSame = false;
                                }
                                i += 1;
                            }
                        }
                        else
                        {
                            int i = 0;
                            int j = 0;

                            // When the module has more titles, it drives the loop instead, and a
                            // module title missing from the file shows ">> NONE" on the file side.
                            foreach (string ioTitle in gIO.offlineTitleList)
                            {
                                ioDesc = gIO.cmdDescList[j];

                                if (ioDesc == string.Empty)
                                {
                                    ioDesc = "NONE";
                                }
                                string paraTitle = string.Format("{0} = {1}", ioTitle, ioDesc);
                                string fileTitle = string.Empty;
                                bool found = false;
                                i = 0;
                                foreach (string tmpTitle in gIO.tempTitleList)
                                {
                                    if (ioTitle == tmpTitle)
                                    {
                                        found = true;
                                        fileDesc = gIO.tempDescList[i];
                                        if (fileDesc == string.Empty)
                                        {
                                            fileDesc = "NONE";
                                        }
                                        fileTitle = string.Format("{0} = {1}", tmpTitle, fileDesc);
                                        break;
                                    }
                                    i++;
                                }

                                if (found)
                                {
                                    if (j == 0)
                                    {
                                        if (fileDesc.Length > 0 && ioDesc.Length > 0)
                                        {
                                            string mTitle1 = string.Empty;
                                            for (int k = 0; k < ioTitle.Length; k++)
                                            {
                                                mTitle1 += "  ";
                                            }
                                            int m1 = fileTitle.IndexOf("TT");
                                            int m2 = fileTitle.IndexOf("CC");
                                            int m3 = fileTitle.IndexOf("FF");

                                            string mTitle2 = fileTitle.Substring(0, m1 - 1).Trim();
                                            string mTitle3 = fileTitle.Substring(m1, m2 - m1 - 1).Trim();
                                            string mTitle4 = fileTitle.Substring(m2, m3 - m2 - 1).Trim();
                                            string mTitle5 = fileTitle.Substring(m3).Trim();


                                            int v1 = paraTitle.IndexOf("TT");
                                            int v2 = paraTitle.IndexOf("CC");
                                            int v3 = paraTitle.IndexOf("FF");

                                            string sTitle1 = paraTitle.Substring(0, v1 - 1).Trim();
                                            string sTitle2 = paraTitle.Substring(v1, v2 - v1 - 1).Trim();
                                            string sTitle3 = paraTitle.Substring(v2, v3 - v2 - 1).Trim();
                                            string sTitle4 = paraTitle.Substring(v3).Trim();


                                            if (mTitle2 == sTitle1)
                                            {
                                                AppendText(rhIO, mTitle2, Color.White, Color.Black);
                                                AppendText(rhFile, sTitle1, Color.White, Color.Black);
                                            }
                                            else
                                            {
                                                AppendText(rhIO, ">> " + ioTitle + " = " + mTitle2, Color.Yellow, Color.Black);
                                                AppendText(rhFile, ">> " + ioTitle + " = " + sTitle1, Color.Yellow, Color.Black);
                                                isSame = false;
                                            }

                                            if (mTitle3 == sTitle2)
                                            {
                                                AppendText(rhIO, mTitle1 + " " + mTitle3, Color.White, Color.Black);
                                                AppendText(rhFile, mTitle1 + " " + sTitle2, Color.White, Color.Black);
                                            }
                                            else
                                            {
                                                AppendText(rhIO, ">> " + mTitle1 + " " + mTitle3, Color.Yellow, Color.Black);
                                                AppendText(rhFile, ">> " + mTitle1 + " " + sTitle2, Color.Yellow, Color.Black);
                                                isSame = false;
                                            }

                                            if (mTitle4 == sTitle3)
                                            {
                                                AppendText(rhIO, mTitle1 + " " + mTitle4, Color.White, Color.Black);
                                                AppendText(rhFile, mTitle1 + " " + sTitle3, Color.White, Color.Black);
                                            }
                                            else
                                            {
                                                AppendText(rhIO, ">> " + mTitle1 + " " + mTitle4, Color.Yellow, Color.Black);
                                                AppendText(rhFile, ">> " + mTitle1 + " " + sTitle3, Color.Yellow, Color.Black);
                                                isSame = false;
                                            }

                                            if (mTitle5 == sTitle4)
                                            {
                                                AppendText(rhIO, mTitle1 + " " + mTitle5, Color.White, Color.Black);
                                                AppendText(rhFile, mTitle1 + " " + sTitle4, Color.White, Color.Black);
                                            }
                                            else
                                            {
                                                AppendText(rhIO, ">> " + mTitle1 + " " + mTitle5, Color.Yellow, Color.Black);
                                                AppendText(rhFile, ">> " + mTitle1 + " " + sTitle4, Color.Yellow, Color.Black);
                                                isSame = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (paraTitle != fileTitle)
                                        {
                                            AppendText(rhIO, ">> " + paraTitle, Color.Yellow, Color.Black);
                                            AppendText(rhFile, ">> " + fileTitle, Color.Yellow, Color.Black);
                                            isSame = false;
                                        }
                                        else
                                        {
                                            AppendText(rhIO, paraTitle, Color.White, Color.Black);
                                            AppendText(rhFile, fileTitle, Color.White, Color.Black);
                                        }
                                    }


                                }
                                else
                                {
                                    AppendText(rhIO, ">> " + paraTitle, Color.Yellow, Color.Black);
                                    AppendText(rhFile, ">> NONE", Color.Yellow, Color.Black);
                                    isSame = false;
                                }
                                j += 1;
                            }
                        }
                    }
                }
            }
            else//Modbus protocol
            {
                // Modbus offline listing skips empty descriptions, like the other protocol's
                // offline branch.
                if (gIO.isOffline)
                {
                    if (gIO.tempTitleList.Count > 0 && gIO.tempDescList.Count > 0)
                    {
                        foreach (string title in gIO.tempTitleList)
                        {
                            string mTitle = string.Format("{0} = {1}", title, gIO.tempDescList[cc]);
                            if (gIO.tempDescList[cc] != "")
                            {
                                AppendText(rhFile, mTitle, Color.White, Color.Black);
                            }
                            cc += 1;
                        }
                    }
                }
                else
                {
                    string fileDesc = string.Empty;
                    string ioDesc = string.Empty;

                    // Online Modbus comparison pairs whole lines only; it never splits the first
                    // entry.
                    if (gIO.tempTitleList.Count >= gIO.modGETTitleList.Count)
                    {
                        int i = 0;
                        int j = 0;
                        foreach (string fileTitle in gIO.tempTitleList)
                        {
                            fileDesc = gIO.tempDescList[i];

                            if (fileDesc == string.Empty)
                            {
                                fileDesc = "NONE";
                            }
                            string ioTitle = string.Empty;
                            string paraTitle = string.Format("{0} = {1}", fileTitle, fileDesc);
                            bool found = false;
                            j = 0;
                            foreach (string offlineTitle in gIO.modGETTitleList)
                            {
                                if (fileTitle == offlineTitle)
                                {
                                    found = true;
                                    ioDesc = gIO.cmdDescList[j];
                                    if (ioDesc == string.Empty)
                                    {
                                        ioDesc = "NONE";
                                    }
                                    ioTitle = string.Format("{0} = {1}", offlineTitle, ioDesc);
                                    break;
                                }
                                j++;
                            }

                            if (found)
                            {
                                // Any difference in title or description marks both sides and
                                // makes the result false.
                                if (ioTitle != paraTitle)
                                {
                                    AppendText(rhIO, ">> " + ioTitle, Color.Yellow, Color.Black);
                                    AppendText(rhFile, ">> " + paraTitle, Color.Yellow, Color.Black);
                                    isSame = false;
                                }
                                else
                                {
                                    AppendText(rhIO, ioTitle, Color.White, Color.Black);
                                    AppendText(rhFile, paraTitle, Color.White, Color.Black);
                                }
                            }
                            else
                            {
                                AppendText(rhIO, ">> NONE", Color.Yellow, Color.Black);
                                AppendText(rhFile, ">> " + paraTitle, Color.Yellow, Color.Black);
                                isSame = false;
                            }
                            i += 1;
                        }
                    }
                    else
                    {
                        // The module list drives the loop when it is longer, and missing file
                        // entries show ">> NONE" on the file side.
                        int i = 0;
                        int j = 0;

                        foreach (string ioTitle in gIO.modGETTitleList)
                        {
                            ioDesc = gIO.cmdDescList[j];

                            if (ioDesc == string.Empty)
                            {
                                ioDesc = "NONE";
                            }
                            string paraTitle = string.Format("{0} = {1}", ioTitle, ioDesc);
                            string fileTitle = string.Empty;
                            bool found = false;
                            i = 0;
                            foreach (string tmpTitle in gIO.tempTitleList)
                            {
                                if (ioTitle == tmpTitle)
                                {
                                    found = true;
                                    fileDesc = gIO.tempDescList[i];
                                    if (fileDesc == string.Empty)
                                    {
                                        fileDesc = "NONE";
                                    }
                                    fileTitle = string.Format("{0} = {1}", tmpTitle, fileDesc);
                                    break;
                                }
                                i++;
                            }

                            if (found)
                            {

                                if (paraTitle != fileTitle)
                                {
                                    AppendText(rhIO, ">> " + paraTitle, Color.Yellow, Color.Black);
                                    AppendText(rhFile, ">> " + fileTitle, Color.Yellow, Color.Black);
                                    isSame = false;
                                }
                                else
                                {
                                    AppendText(rhIO, paraTitle, Color.White, Color.Black);
                                    AppendText(rhFile, fileTitle, Color.White, Color.Black);
                                }
                            }
                            else
                            {
                                AppendText(rhIO, ">> " + paraTitle, Color.Yellow, Color.Black);
                                AppendText(rhFile, ">> NONE", Color.Yellow, Color.Black);
                                isSame = false;
                            }
                            j += 1;
                        }
                    }
                }
            }

            Document.TLog("Steps", "UpdateSummarize 1"); 
            // True means every shown pair matched. RestoreIOFromFile maps this to code 0, and
            // false to -1.
            return isSame;
        }

        public void AppendText(ListBox box, string text, Color backColor, Color frontColor)
        {
            box.Items.Add(text);
        }

        private void treeV_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            
        }

        /// <summary>
        /// Runs the load once. The first tick disables the timer, so the long LoadSearchMap call
        /// cannot be re-entered by later ticks.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            ticks++;
            if (ticks >= 1)
            {
                timer1.Enabled = false;

                if (FileUtil.IsFileExist(mapFile))
                {
                    // A path that no longer exists is skipped silently, leaving the tree empty.
                    LoadSearchMap(mapFile);
                }
            }
        }

        private void frmCmpSearchMap_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing always reports OK to the caller, whatever happened while loading.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Swaps the font of each top-level control to Tahoma, keeping its size and style. It then
        /// replaces control and tab texts with translations from gIO. A text is replaced when it
        /// equals an entry of uiName, and the value at the same index in uiValue is used. Tab
        /// controls are searched two levels deep. List boxes, combo boxes, text boxes and numeric
        /// boxes keep their text, and nested tab controls keep their fonts.
        /// </summary>
        private void LoadUIText()
        {
            FontStyle oldStyle = FontStyle.Regular;
            float oldSize = 12.0f;
            int i = 0;
            // Fills gIO.uiName and gIO.uiValue; the two lists are read in parallel below, so they
            // must have equal length.
            Document.LoadUIText(ref gIO);
            try
            {
                // Only top-level controls get the font change; controls inside tab pages keep
                // theirs.
                foreach (Control control in this.Controls)
                {
                    oldStyle = control.Font.Style;
                    oldSize = control.Font.Size;
                    control.Font = new Font("Tahoma", oldSize, oldStyle);
                    if (!(control is ComboBox) && !(control is TextBox))
                    {
                        if (control is TabControl)
                        {
                            TabControl tabCtrl = (TabControl)control;
                            for (int pageIndex = 0; pageIndex < tabCtrl.TabPages.Count; pageIndex++)
                            {
                                i = 0;
                                // Tab page captions are matched on their trimmed text; the first
                                // match wins.
                                foreach (string uiName in gIO.uiName)
                                {
                                    if (tabCtrl.TabPages[pageIndex].Text.Trim() == uiName)
                                    {
                                        tabCtrl.TabPages[pageIndex].Text = gIO.uiValue[i];
                                        break;
                                    }
                                    i++;
                                }
                                foreach (Control childControl in tabCtrl.TabPages[pageIndex].Controls)
                                {

                                    if (!(childControl is ComboBox) && !(childControl is TextBox) && !(childControl is NumericUpDown) && !(childControl is ListBox))
                                    {
                                        if (childControl is TabControl)
                                        {
                                            TabControl childTabCtrl = (TabControl)childControl;
                                            for (int childIndex = 0; childIndex < childTabCtrl.TabPages.Count; childIndex++)
                                            {
                                                i = 0;
                                                foreach (string childUIName in gIO.uiName)
                                                {
                                                    if (childTabCtrl.TabPages[childIndex].Text.Trim() == childUIName)
                                                    {
                                                        childTabCtrl.TabPages[childIndex].Text = gIO.uiValue[i];
                                                        break;
                                                    }
                                                    i++;
                                                }
                                                foreach (Control grandChildControl in childTabCtrl.TabPages[childIndex].Controls)
                                                {
                                                    if (!(grandChildControl is ComboBox) && !(grandChildControl is TextBox) && !(grandChildControl is NumericUpDown) && !(grandChildControl is ListBox))
                                                    {
                                                        i = 0;
                                                        foreach (string uiName in gIO.uiName)
                                                        {
                                                            if (grandChildControl.Text.Trim() == uiName)
                                                            {
                                                                grandChildControl.Text = gIO.uiValue[i];
                                                                break;
                                                            }
                                                            i++;
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            i = 0;
                                            foreach (string uiName in gIO.uiName)
                                            {
                                                if (childControl.Text.Trim() == uiName)
                                                {
                                                    childControl.Text = gIO.uiValue[i];
                                                    break;
                                                }
                                                i++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // List boxes at the top level are skipped, so their items are never
                            // translated.
                            if (!(control is ListBox))
                            {
                                i = 0;
                                foreach (string uiName in gIO.uiName)
                                {
                                    if (control.Text.Trim() == uiName)
                                    {
                                        control.Text = gIO.uiValue[i];
                                        break;
                                    }
                                    i++;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the pass and is raised through EventCenter; texts already
                // replaced stay replaced.
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }
        

        /// <summary>
        /// Records the name and current text of the same controls LoadUIText walks, passing each
        /// pair to Document.AddUITextToIO with gIO. It runs in the constructor before LoadUIText,
        /// so the recorded texts are the designer's originals.
        /// </summary>
        private void GetUIText()
        {
            string name = string.Empty;
            string value = string.Empty;

            try
            {
                foreach (Control control in this.Controls)
                {
                    if (!(control is ComboBox) && !(control is TextBox))
                    {
                        if (control is TabControl)
                        {
                            TabControl tabCtrl = (TabControl)control;
                            for (int pageIndex = 0; pageIndex < tabCtrl.TabPages.Count; pageIndex++)
                            {
                                name = tabCtrl.TabPages[pageIndex].Name.Trim();
                                value = tabCtrl.TabPages[pageIndex].Text.Trim();
                                // Tab pages are recorded even with empty captions.
                                Document.AddUITextToIO(name, value, gIO);

                                foreach (Control childControl in tabCtrl.TabPages[pageIndex].Controls)
                                {
                                    if (!(childControl is ComboBox) && !(childControl is TextBox) && !(childControl is NumericUpDown) && !(childControl is ListBox))
                                    {
                                        if (childControl is TabControl)
                                        {
                                            TabControl childTabCtrl = (TabControl)childControl;
                                            for (int childIndex = 0; childIndex < childTabCtrl.TabPages.Count; childIndex++)
                                            {
                                                name = childTabCtrl.TabPages[childIndex].Name.Trim();
                                                value = childTabCtrl.TabPages[childIndex].Text.Trim();
                                                Document.AddUITextToIO(name, value, gIO);

                                                foreach (Control grandChildControl in childTabCtrl.TabPages[childIndex].Controls)
                                                {
                                                    if (!(grandChildControl is ComboBox) && !(grandChildControl is TextBox) && !(grandChildControl is NumericUpDown) && !(grandChildControl is ListBox))
                                                    {
                                                        name = grandChildControl.Name.Trim();
                                                        value = grandChildControl.Text.Trim();
                                                        // Other controls are recorded only when their text
                                                        // is not empty.
                                                        if (value != "" && value != null)
                                                        {
                                                            Document.AddUITextToIO(name, value, gIO);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            name = childControl.Name.Trim();
                                            value = childControl.Text.Trim();
                                            if (value != "" && value != null)
                                            {
                                                Document.AddUITextToIO(name, value, gIO);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Top-level list boxes are skipped here too, matching LoadUIText.
                            if (!(control is ListBox))
                            {
                                name = control.Name.Trim();
                                value = control.Text.Trim();
                                if (value != "" && value != null)
                                {
                                    Document.AddUITextToIO(name, value, gIO);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }


      
        /// <summary>
        /// Opens the connection the restore needs, sends the commands through RestoreIOFromFile,
        /// then closes what it used. It requires selectedIO to have been set by a tree selection.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            rhIO.Text = "";
            ClientPort portClient = null;
            // Modules with a slot COM port are written through that port, which is opened here if
            // closed and always closed afterwards.
            if (selectedIO.slotComportNumber > 0)//use the Active comport to set the config
            {
                if (!selectedIO.slotUart.IsOpen)
                {
                    selectedIO.OpenSlotComport();
                }
            }
            else
            {
                // Other modules use the pooled port for usePort, opened with the module's baud
                // code, data bits, parity and stop bits when the IO's serial port is closed.
                portClient = ClientPool.GetClientPort(selectedIO.usePort);
                if (!selectedIO.uartPort.IsOpen)
                {
                    portClient.Open(selectedIO.useBaudrate, (byte)selectedIO.useDataBit, (byte)selectedIO.useParity, (byte)selectedIO.useStopBit);
                }
            }
            // Sends every saved command, re-reads the module where allowed, compares again and
            // rewrites the module's tree node.
            RestoreIOFromFile();

            // The slot COM port is closed even if it was already open before the click.
            if (selectedIO.slotComportNumber > 0)//use the Active comport to stop the config
            {
                selectedIO.CloseSlotComport();
            }
            else
            {
                // The pooled port is closed only when the IO's serial port reports closed at this
                // point.
                if (portClient != null)
                {
                    if (!selectedIO.uartPort.IsOpen)
                    {
                        portClient.Close();
                    }
                }
            }
        }
    }
}
