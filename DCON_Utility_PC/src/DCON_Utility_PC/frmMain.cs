/*
 * Finds USB serial I/O devices through WMI and the registry, adds their COM ports to ClientPool,
 * and shows each port as a root node of treeV and each found module as a child node and as a row
 * of lstV. A scan runs at load, after any device-change window message, and after the re-search
 * toolbar button; the last two first run a short timer2 countdown on pBar before SearchUSB7K runs.
 * Clicking a module node rebuilds a CIO from the colon-separated node text and loads that module's
 * plugin DLL, after which timer1 services the open plugins in Utility.objList one per tick.
 * EventCenter events are routed back to plugins whose CIO has matching port and serial settings.
 * The methods share currentPort, rootNode, configIndex, backplanePort and the realUsbList and
 * tempUsbList pair.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management; 
using System.Reflection;
using System.Diagnostics;
using LANNOTRA;
using DCON_Utility;
using Microsoft.Win32;


namespace DCON_Utility_PC
{
	/// <summary>
	/// Summary description for frmMain.
	/// </summary>
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Window message number checked in WndProc; every message with this number starts a
        /// rescan, whatever its wParam says about the kind of change.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;

        public List<ClientPort> ExistPortList = new List<ClientPort>();
        RegistryKey programName;
        RegistryKey start;
        /// <summary>
        /// Progress value and status text that UpdateSearchIO copies into pBar and the status bar,
        /// once per time searchingProgressFlag is found set.
        /// </summary>
        pBarStruct pStruct = new pBarStruct();
        /// <summary>
        /// Read and cleared by UpdateSearchIO; when true on a tick, the pStruct values are shown
        /// and the flag is reset so they are shown only once.
        /// </summary>
        private bool searchingProgressFlag = false;
        private bool searchedIOFlag = false;
        /// <summary>
        /// Port the form is working on. AddIOToNode, ShowSearchIO, node clicks and
        /// LoadClientCOMNode reassign it, and btnClearNode_Click sets it to null, so each use sees
        /// whichever port was touched last.
        /// </summary>
        private ClientPort currentPort;
        private ClientPort previousPort;
        /// <summary>
        /// Holds the tool INI settings and the uiName and uiValue text tables that LoadUIText and
        /// RefreshUIText translate captions with; built in LoadLastPort.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Working reference to a port root node; AddIOToNode and UpdateSearchNode point it at the
        /// node of the IO's port before adding or editing child nodes, and it keeps its old value
        /// when no node matches.
        /// </summary>
        private TreeNode rootNode = new TreeNode();
        /// <summary>
        /// hTimer reading taken at the end of the last update pass; timer1_Tick compares the
        /// elapsed ticks against five times Var.maxLooptime to release a Var.waitFlag that has been
        /// held too long.
        /// </summary>
        private double updateTicks = 0d;
        /// <summary>
        /// Captions as currently shown after translation. LoadUIText appends each text it sets, and
        /// RefreshUIText finds a control's caption in this list at position i, sets it to
        /// gIO.uiValue[i] and overwrites entry i.
        /// </summary>
        private List<string> preUIText = new List<string>();
        /// <summary>
        /// Index into Utility.objList of the plugin the next timer1 tick services; it advances by
        /// one per tick and returns to 0 after the last plugin.
        /// </summary>
        private int updateIndex = 0;
        private HiPerfTimer hTimer = new HiPerfTimer();
        /// <summary>
        /// Cursor captured when the form is constructed; restored after a module UI load fails or
        /// when a plugin form reports it has activated.
        /// </summary>
        private Cursor current = Cursor.Current;
        /// <summary>
        /// Gates OnExceptionMessage. Set by the Activated event and OnFormActivated, cleared while
        /// the terminal dialog is open, so exceptions raised then are not shown in a message box.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// When true, OnSearchEvent forwards IOs even if they were already shown, though
        /// ShowSearchIO still returns at once for any IO with hasShow set.
        /// </summary>
        private bool searchFlag = false;
        /// <summary>
        /// Filled in the constructor from the executing assembly; the name picks the window title
        /// text and is passed to icpRegistry.FixReigstry.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Number of the last port seen with backplaneCom set, recorded by AddIOToNode and
        /// UpdateSearchNode. ShowSearchIO and OnUpdateIOParameter give IOs on this port a different
        /// row layout, with a checksum column. Starts at 0.
        /// </summary>
        private short backplanePort = 0;
        /// <summary>
        /// Counts timer1 passes that serviced a plugin. When objList is empty and this count
        /// exceeds the plugin count, timer1_Tick closes currentPort and resets it; a node click
        /// also resets it when it starts timer1.
        /// </summary>
        private int tickLoop = 0;
        private static ClientPort clientp;
        /// <summary>
        /// Set by OnSearchDone and by StopSearchTimer; UpdateSearchIO ends the search and stops its
        /// timer on the first tick that sees it true.
        /// </summary>
        private bool searchFinished = true;
        private int trySearchCnt = 0;
        /// <summary>
        /// Devices already shown in the tree, keyed by COM port and ID. SearchUSB7K compares it
        /// with tempUsbList, the devices found by the latest WMI query, to remove devices that
        /// vanished and to add new ones.
        /// </summary>
        private List<USBIO> realUsbList = new List<USBIO>();
        private List<USBIO> tempUsbList = new List<USBIO>();
        private bool needSearch = false;
        private bool canSearchUSB = false;
        /// <summary>
        /// Number of timer2 ticks in the current countdown; timer2_Tick shows it in pBar and runs
        /// SearchUSB7K when it reaches pBar.Maximum.
        /// </summary>
        private int waitCom = 0;

        /// <summary>
        /// The port list is loaded and the registry fixed before InitializeComponent, and the
        /// EventCenter handlers are attached only after the controls exist, because those handlers
        /// write to lstV, treeV and the status bar.
        /// </summary>
        public frmMain()
        {
            string[] fwType = { "PC", "CE5", "CE6", "WES", "", "CE7" };

            // Refreshes ClientPool.pacPortList, which LoadLastPort later searches; WndProc calls
            // it again on every device change.
            ClientPool.LoadPacPortList();

            //get the running assembly.
            Assembly assem = Assembly.GetExecutingAssembly();
            //get the assembly name.
            AssemblyName assemName = assem.GetName();
            // The name decides which of the two title strings is used below; the version is
            // appended to that title.
            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();
            icpRegistry.FixReigstry(this.assemName);

            // Controls and timers are created here; nothing above this line touches them.
            InitializeComponent();

            // Runs before the title is chosen and before any event is attached, so Utility state
            // is ready when the first event arrives.
            Utility.Init();
            // 初始化产品规格
            if (this.assemName.IndexOf("USB2018H") >= 0)
                VerStr = "USB-2018H/USB-2018H-16 Utility  V " + this.assemVer;
            else
                VerStr = "USB-4018H/USB-4018H-16 Utility  V " + this.assemVer;

            // These are static EventCenter events, so the form stays subscribed after closing
            // unless removed; FormClosing removes only the config and exception handlers and then
            // ends the process with Environment.Exit.
            EventCenter.FindIOEvent += new EventCenter.IOFoundEventHandler(this.OnSearchEvent);
            EventCenter.updateAddressEvent += new EventCenter.ChangeAddressHandler(this.OnUpdateAddress);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(this.OnExceptionMessage);
            EventCenter.FormActivatedEvent += new EventCenter.FormActivatedHandler(this.OnFormActivated);
            EventCenter.OnAddCOMNodeEvent += new EventCenter.AddCOMNodeHandler(this.OnAddCOMNode);
            EventCenter.doIOConfigEvent += new EventCenter.ForIOConfigEventHandler(this.OnIOConfigEvent);
            EventCenter.doUpdateMessageEvent += new EventCenter.UpdatedMessageHandler(this.OnIOUpdateMessageEvent);
            EventCenter.SearchDoneEvent += new EventCenter.SearchingDoneHandler(this.OnSearchDone);
            EventCenter.doUpdateIOEvent += new EventCenter.UpdatedIOHandler(this.OnUpdateIOParameter);
            EventCenter.doActivateUIEvent += new EventCenter.ActivateUIHandler(this.OnActivateUI);
        }

        /// <summary>
        /// Sets the title, clears the progress bar and drops the checksum column, then runs the
        /// first USB scan on the UI thread; the scan runs even if the first block threw.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            try
            {
                titleStr = VerStr;
                this.Text = titleStr;
                this.pBar.Value = 0;
                // Removing this column leaves seven: ID, address, baud rate, format, status,
                // description and comments, which is the row ShowSearchIO builds for most ports;
                // backplane rows carry an extra checksum sub-item.
                lstV.Columns.Remove(this.clmChecksum);
                Thread.Sleep(100);
            }
            catch (Exception ex)
            {
                // OnExceptionMessage shows this only when activated is true, and the Activated
                // event normally comes after Load, so an error here reaches EventCenter without a
                // message box.
                EventCenter.Raise(ex.Message, "Utility load search options");
            }
            Thread.Sleep(10);
            // First scan; it fills ClientPool, the tree and the list from the devices present when
            // the form loads.
            SearchUSB7K();
            Thread.Sleep(10);
        }

        #region 搜尋、列表與端口函式

        /// <summary>
        /// Enables the 10 ms polling of UpdateSearchIO through searchTimer_Tick.
        /// </summary>
        private void StartSearchTimer()
        {
            searchTimer.Enabled = true;
            searchTimer.Interval = 10;
        }

        /// <summary>
        /// Disables searchTimer; when searchedStopped is true it also reports the stop and marks
        /// the search finished. StopSearch sets searchedStopped before calling here, so from there
        /// this branch always runs.
        /// </summary>
        private void StopSearchTimer()
        {
            searchTimer.Enabled = false;
            if (searchedStopped)
            {
                statusBar.Text = "Search Stopped";
                searchFinished = true;

                searchTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Raised through EventCenter when a search ends; the next UpdateSearchIO tick sees
        /// searchFinished and stops. currentPort must be non-null when this arrives, since its
        /// searchFlag is cleared here.
        /// </summary>
        private void OnSearchDone()
        {
            searchFinished = true;
            currentPort.searchFlag = false;
        }

        /// <summary>
        /// Each tick shows at most one newly found module; see UpdateSearchIO.
        /// </summary>
        private void searchTimer_Tick(object sender, System.EventArgs e)
        {
            UpdateSearchIO();
        }
        
        /// <summary>
        /// Per call, shows pending progress, then takes the first IO in currentPort.searchIOList
        /// whose hasShow is false and adds it to the list and tree, so N found modules need N
        /// ticks. When searchFinished is set it reports completion, stops every searching port and
        /// disables the timer. Exceptions are only written to the console.
        /// </summary>
        private void UpdateSearchIO()
        {
            try
            {
                // Placeholder that is replaced by the first unshown IO; it is only used when
                // searchedIOFlag ends up true.
                CIO searchedIO = new CIO(currentPort);
                if (searchingProgressFlag)
                {
                    pBar.Value = pStruct.val;
                    statusBar.Text = pStruct.statusStr;
                    searchingProgressFlag = false;
                }

                searchedIOFlag = false;

                if (currentPort != null)
                {
                    // Stops at the first unshown IO; ShowSearchIO sets hasShow on it, so the next
                    // tick picks the following one.
                    foreach (CIO io in currentPort.searchIOList)
                    {
                        if (!io.hasShow)
                        {
                            searchedIO = io;
                            searchedIOFlag = true;
                            break;
                        }
                    }

                    if (searchedIOFlag)
                    {
                        // ShowSearchIO runs first: it marks the IO shown and both calls reassign
                        // currentPort from the IO's port number.
                        ShowSearchIO(searchedIO, 1);
                        AddIOToNode(searchedIO);
                        searchedIOFlag = false;
                    }
                }

                // Checked after the display step, so an IO found on the same tick as the finish
                // signal is still shown before the search stops.
                if (searchFinished)
                {
                    statusBar.Text = "Search Finished";
                    StopSearch();
                    searchTimer.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Loads one module's command and description lines from two files next to the given file.
        /// For file C:\app\data\X.txt the directory C:\app\data\ gets config\ appended and the base
        /// name X is taken before the first dot, so C:\app\data\config\X.dat and then
        /// C:\app\data\config\X.cfg are read. Each file is scanned for a line equal to the key; the
        /// lines after it up to END are collected. All collected raw lines, .dat first, are
        /// returned, and parsed parts are appended to io's temp lists, which are not cleared first.
        /// </summary>
        public List<string> LoadSearchConfig(ref CIO io, string file, string pwd)
        {
            string tempStr = string.Empty;
            // Section header to look for, e.g. "[" + text + "]" where the text comes from
            // Utility.ToIOCommStr for this IO; lines are compared whole, so surrounding spaces
            // make a header miss.
            string tempKey = "[" + Utility.ToIOCommStr(io) + "]";
            List<string> sr2 = new List<string>();

            #region load dat file

            // A path without backslashes gives one element, so the config folder becomes the
            // relative path config\ below.
            string[] tempArray = file.Split('\\');
            string filename = tempArray[tempArray.Length - 1];
            string tempFile = string.Empty;
            int pos = 0;
            if (tempArray.Length > 0)
            {
                for (int i = 0; i < tempArray.Length - 1; i++)
                {
                    tempFile += tempArray[i] + "\\";
                }
            }
            // Both files are read from this subfolder of the given file's folder.
            tempFile += "config\\";
            string[] tArrary = filename.Split('.');
            // Only the text before the first dot is kept: a.b.txt reads a.dat. StreamReader throws
            // if the file does not exist, and nothing here catches it.
            file = tempFile + tArrary[0] + ".dat";
            StreamReader sr = new StreamReader(file, Encoding.Default);
            while (!sr.EndOfStream)
            {
                tempStr = string.Empty;
                // With an empty password lines are read as plain text; otherwise every line,
                // including the section header, is decrypted before it is compared, so the header
                // must match after decryption.
                if (pwd == string.Empty)
                {
                    tempStr = sr.ReadLine();
                }
                else
                {
                    tempStr = winPlatform.Decrypt(pwd, sr.ReadLine());
                }

                // The header line itself is not collected, because pos becomes 1 only after this
                // check has run for that line.
                if (pos == 1)
                {
                    // Blank lines inside a section are skipped and do not end it; only a line
                    // equal to END does.
                    if (tempStr != string.Empty)
                    {
                        if (tempStr == "END")
                            break;

                        sr2.Add(tempStr);

                        // Example: "Read = #01 = >01" gives title "Read", command "#01" and reply
                        // ">01", each trimmed.
                        string[] subStr = tempStr.Split('=');
                        if (subStr.Length > 0)
                            io.tempTitleList.Add(subStr[0].Trim());
                        if (subStr.Length > 1)
                            io.tempCmdList.Add(subStr[1].Trim());
                        // Only exactly three parts give a reply; a line with four or more parts
                        // adds a title and command but no reply, and a line without '=' adds only
                        // a title.
                        if (subStr.Length == 3)
                            io.tempRecList.Add(subStr[2].Trim());
                    }
                }

                // A second matching header later in the file only sets pos again; collection
                // carries on either way.
                if (tempStr == tempKey)
                {
                    pos = 1;
                }
            }
            sr.Close();
            #endregion

            #region load cfg file
            // pos is reset so the .cfg file is scanned for the same header from its start.
            pos = 0;
            file = tempFile + tArrary[0] + ".cfg";
            sr = new StreamReader(file, Encoding.Default);
            while (!sr.EndOfStream)
            {
                tempStr = string.Empty;
                if (pwd == string.Empty)
                {
                    tempStr = sr.ReadLine();
                }
                else
                {
                    tempStr = winPlatform.Decrypt(pwd, sr.ReadLine());
                }

                if (pos == 1)
                {
                    if (tempStr != string.Empty)
                    {
                        if (tempStr == "END")
                            break;
                        sr2.Add(tempStr);
                        int val = 0;
                        val = tempStr.IndexOf("=");
                        // The description is the trimmed text after the first '='; a line with no
                        // '=', or starting with '=', is still returned in the list but adds no
                        // description.
                        if (val > 0)
                        {
                            io.tempDescList.Add(tempStr.Substring(val + 1).Trim());
                        }
                    }
                }

                if (tempStr == tempKey)
                {
                    pos = 1;
                }
            }
            sr.Close();
            #endregion

            return sr2;
        }


        /// <summary>
        /// Handler for EventCenter.OnAddCOMNodeEvent; a port number not in ClientPool is ignored.
        /// </summary>
        private void OnAddCOMNode(int port)
        {
            ClientPort outPort = ClientPool.GetClientPort((short)port);
            if (outPort != null)
                AddCOMNode(outPort);
        }
        /// <summary>
        /// Adds a root node for the port unless one already exists. Existing nodes are matched by
        /// the number before the first colon: "COM5:Open Failed" splits to "COM5", Substring(3)
        /// gives "5", so it counts as port 5. Adding a new node first calls ClearLstV, which
        /// empties the whole tree, the list and currentPort's data, so the tree then holds only
        /// this port's node.
        /// </summary>
        private void AddCOMNode(ClientPort addedClient){
            bool existFlag = false;
            foreach (TreeNode node in this.treeV.Nodes)
            {
                string[] nodeFields = node.Text.Split(':');
                if (Convert.ToInt16(nodeFields[0].Substring(3)) == addedClient.portNum)
                {
                    existFlag = true;
                    break;
                }
            }
            if (!existFlag)
            {
                ClearLstV();
                this.rootNode = new TreeNode();
                if (addedClient.backplaneCom)
                {
                    // existState 0 marks a port that failed to open; backplane ports get only that
                    // state in their label.
                    if (addedClient.existState == 0)
                        this.rootNode.Text = "COM" + addedClient.portNum.ToString() + ":Backplane:Open Failed";
                    else
                        this.rootNode.Text = "COM" + addedClient.portNum.ToString() + ":Backplane";
                }
                else
                {
                    // For other ports existState 0 gives "Open Failed", -1 gives "Not exist", and
                    // any other value a plain "COMn" label.
                    if (addedClient.existState == 0)
                        this.rootNode.Text = "COM" + addedClient.portNum.ToString() + ":Open Failed";
                    else if (addedClient.existState == -1)
                        this.rootNode.Text = "COM" + addedClient.portNum.ToString() + ":Not exist";
                    else
                        this.rootNode.Text = "COM" + addedClient.portNum.ToString();
                }
                this.treeV.Nodes.Add(this.rootNode);
            }
            
        }
        private void SetActiveCOM(Int16 port)
        {
        }
        private void ClearCOMNode()
        {
            if (treeV.Nodes != null)
                treeV.Nodes.Clear();
        }
        /// <summary>
        /// Syncs the tree's root nodes with ClientPool.clientList. On an empty tree, one node per
        /// client is added in pool order and the first client becomes currentPort and previousPort
        /// with its search option marked active. Otherwise only clients with no node yet are added,
        /// so repeated calls create no duplicates.
        /// </summary>
        private void LoadClientCOMNode()
        {
            if (treeV.Nodes.Count == 0)
            {
                if (ClientPool.clientList.Count > 0)
                {
                    int active = 0;
                    foreach (ClientPort client in ClientPool.clientList)
                    {
                        
                        rootNode = new TreeNode();
                        if (active == 0)
                        {
                            this.currentPort = ClientPool.GetClientPort(client.portNum);
                            // Only the first client in the pool gets its search option activated
                            // here.
                            this.currentPort.sOption.activated = true;
                            this.previousPort = this.currentPort;
                            rootNode.Text = "COM" + client.portNum.ToString();
                        }
                        else
                            rootNode.Text = "COM" + client.portNum.ToString();
                        this.treeV.Nodes.Add(rootNode);
                        active++;

                    }
                }
                
            }
            else
            {
                // Node numbers are read from the text before the first colon, so a node labelled
                // "COM3:Open Failed" counts as port 3.
                foreach (ClientPort client in ClientPool.clientList)
                {
                    bool existFlag = false;
                    foreach (TreeNode node in this.treeV.Nodes)
                    {
                        string[] nodeFields = node.Text.Split(':');
                        if (Convert.ToInt16(nodeFields[0].Substring(3)) == client.portNum)
                        {
                            existFlag = true;
                            break;
                        }
                    }
                    if (!existFlag)
                    {
                        rootNode = new TreeNode();
                        rootNode.Text = "COM" + client.portNum.ToString();
                        this.treeV.Nodes.Add(rootNode);
                    }
                }

            }
        }
        /// <summary>
        /// Refuses while any plugin form is open; otherwise stops timer1 so no plugin is polled
        /// while the port option dialog runs, and rescans USB when the dialog returns OK. timer1 is
        /// not restarted here.
        /// </summary>
        private void showCOMOption()
        {
            try
            {
                if (Utility.objList.Count > 0)
                {
                    MessageBox.Show("Please close all activated form");
                    return;
                }
                timer1.Enabled = false;
                frmComportOption frmCOMOption = new frmComportOption(currentPort);
                if (frmCOMOption.ShowDialog() == DialogResult.OK)
                {
                    SearchUSB7K();
                }
                frmCOMOption.Dispose();
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Open Comport search option form exception");
            }
        }
        /// <summary>
        /// Reads the last used port from ClientPool. Port 1 is used when there are no pac ports or
        /// GetLastPort returns false; otherwise each pac port with the stored number gets a new
        /// ClientPort that is pooled, shown in the tree and closed again. gIO is then built on
        /// currentPort and filled from the tool INI.
        /// </summary>
        private void LoadLastPort()
        {
            string ip = string.Empty;
            string mac = string.Empty;
            bool remote = false;
            short portNum = 1;
            remote = ClientPool.GetLastPort(ref portNum, ref ip, ref mac);

            int active = 0;
            // When the stored port is not in the pac list, currentPort keeps whatever value it
            // already had.
            if (ClientPool.pacPortList.Count == 0 || !remote)
            {
                currentPort = new ClientPort(1);
            }
            else
            {
                int i = 0;
                foreach (pacCOM pcom in ClientPool.pacPortList)
                {
                    if (pcom.portNum == portNum)
                    {
                        currentPort = new ClientPort(portNum);
                        ClientPool.AddClientPortToPool(currentPort);
                        LoadClientCOMNode();
                        currentPort.Close();
                    }
                }
            }

            // gIO carries the UI text tables used by LoadUIText and RefreshUIText, so this must
            // run before either of them.
            gIO = new CIO(currentPort);
            Document.LoadToolINI(ref gIO);
        }

        

        /// <summary>
        /// Returns the first root node whose text contains "COM" followed by the port number
        /// anywhere in it, or null when none does.
        /// </summary>
        private TreeNode GetCOMNode(short port)
        {
            foreach (TreeNode node in treeV.Nodes)
            {
                if (node.Text.IndexOf("COM" + port.ToString()) >= 0)
                    return node;
            }
            return null;
        }


        /// <summary>
        /// Runs only when the tree has nodes: calls ClearLstV, then walks the root nodes for the
        /// one whose number equals currentPort's and clears its child nodes, stopping at the first
        /// match.
        /// </summary>
        private void ResetSearchNode()
        {
            if (treeV.Nodes.Count > 0)
            {
                ClearLstV();
                foreach (TreeNode node in treeV.Nodes)
                {
                    if (node.Text.Substring(0, 3) == "COM")
                    {
                        string[] nodeFields = node.Text.Split(':');

                        if (Convert.ToInt16(nodeFields[0].Substring(3)) == currentPort.portNum)
                        {
                            node.Nodes.Clear();
                            break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Loads the plugin UI for a clicked module node. Texts containing COM are not loaded.
        /// Otherwise the port is taken from the parent or grandparent node, currentPort switches to
        /// it, and the node text is parsed back into a CIO. After the module INI loads, updates are
        /// paused through Var.waitFlag, the stored IO found by findSearchedIO gets its offline
        /// state from loadCheckErrorCode, the port is opened and the module's DLL from system\ioLib
        /// is loaded through Utility.LoadIO.
        /// </summary>
        private void treeV_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            string namestr = e.Node.Text.Trim();
            // Texts shorter than three characters cannot hold a port or module entry.
            if (namestr.Length < 3)
                return;
            if (namestr.IndexOf("COM") >= 0)
            {
                // Child nodes marking a sub COM port or RS-232 link carry no settings to load.
                if (namestr.IndexOf("-COM") >= 0 ||
                   namestr.IndexOf("RS-232") >= 0)
                    return;
                string[] useStr = namestr.Split(':');
                Int16 usePort = Convert.ToInt16(useStr[0].Substring(3));
                if (useStr[0].IndexOf("COM") >= 0)
                {
                    return;
                }
            }
            else
            {
                // setIndex is not used below; the port is found from the node's ancestors.
                int setIndex = 0;
                string portStr = string.Empty;
                // Texts starting with '-' are the nested entries that AddIOToNode prefixes with "
                // -"; Trim leaves the '-' first.
                if (namestr.Substring(0, 1) == "-")
                {
                    if (e.Node.Parent.Text.IndexOf("COM") >= 0)
                    {
                        portStr = e.Node.Parent.Parent.Text;
                    }
                    else
                        portStr = e.Node.Parent.Text;
                }
                else
                    portStr = e.Node.Parent.Text;

                // Port text "COM4" or "COM4:Backplane" splits to "COM4", and Substring(3) gives
                // port 4.
                string[] useStr = portStr.Split(':');
                Int16 usePort = Convert.ToInt16(useStr[0].Substring(3));

                foreach (TreeNode node in this.treeV.Nodes)
                {
                    // Strips any ":*" marker from every root node label.
                    node.Text = node.Text.Replace(":*", "");
                }

                // previousPort and currentPort both become the clicked module's port; a number
                // missing from the pool makes them null.
                if (usePort != currentPort.portNum)
                {
                    previousPort = ClientPool.GetClientPort(usePort);
                    currentPort = previousPort;
                }

                // Node text layout from AddIOToNode:
                // ID:address:baud:checksum:format:protocol:firmware[:status]. Example
                // "X:01:A:0:N81:MRTU:fw" gives ID X, netAddress 1, baud code 10 (hex A), checksum
                // 0, no parity with 8 data and 1 stop bit, and protocol index 1.
                string[] loadStr = namestr.Split(':');
                string itemStr = loadStr[0];
                if (itemStr.Substring(0, 1) == "-")
                    itemStr = itemStr.Substring(1);
                CIO io = new CIO(currentPort);
                io.module.ID = itemStr;
                io.useInterface = 0;

                // A second field starting with S is a backplane slot, e.g. "S3" gives slot 3; the
                // address field is then not parsed.
                if (loadStr[1].IndexOf("S") >= 0) //Slot Type
                {
                    io.slotLocate = Convert.ToInt16(loadStr[1].Substring(1));
                    // A "-" baud field is written for slot modules of type 0, which have no serial
                    // settings; netAddress -1 marks that.
                    if (loadStr[2] == "-") //For API
                    {
                        io.module.moduleType = 0;
                        io.netAddress = -1;
                    }
                    else
                    {
                        io.module.remote8K = false;
                        io.module.ru87K = false;
                        io.module.moduleType = -1;
                        io.netAddress = 0;
                        // The baud field is a hex code, not a rate: "A" becomes code 10, which
                        // Var.BaudRateSelection turns into a rate elsewhere.
                        io.useBaudrate = Convert.ToInt16(loadStr[2], 16);
                        io.useChecksum = Convert.ToInt16(loadStr[3]);
                        // Format tokens set parity 0 none, 1 odd, 2 even; an unknown token leaves
                        // the CIO's defaults.
                        switch (loadStr[4])
                        {
                            case "N81":
                                io.useParity = 0;
                                io.useDataBit = 8;
                                io.useStopBit = 1;
                                break;
                            case "N82":
                                io.useParity = 0;
                                io.useDataBit = 8;
                                io.useStopBit = 2;
                                break;
                            case "E81":
                                io.useParity = 2;
                                io.useDataBit = 8;
                                io.useStopBit = 1;
                                break;
                            case "O81":
                                io.useParity = 1;
                                io.useDataBit = 8;
                                io.useStopBit = 1;
                                break;
                        }
                        // Protocol tokens map to indices 0, 1 and 3; an unknown token leaves the
                        // default.
                        switch (loadStr[5])
                        {
                            case "DCON":
                                io.useProtocol = 0;
                                break;
                            case "MRTU":
                                io.useProtocol = 1;
                                break;
                            case "ASCII":
                                io.useProtocol = 3;
                                break;
                        }
                    }

                }
                else
                {
                    io.module.moduleType = -1;
                    // Address and baud fields are both read as hex, matching the {0:X2} and {1:X1}
                    // formats AddIOToNode writes.
                    io.netAddress = Convert.ToInt16(loadStr[1], 16);
                    io.useBaudrate = Convert.ToInt16(loadStr[2], 16);
                    io.useChecksum = Convert.ToInt16(loadStr[3]);
                    switch (loadStr[4])
                    {
                        case "N81":
                            io.useParity = 0;
                            io.useDataBit = 8;
                            io.useStopBit = 1;
                            break;
                        case "N82":
                            io.useParity = 0;
                            io.useDataBit = 8;
                            io.useStopBit = 2;
                            break;
                        case "E81":
                            io.useParity = 2;
                            io.useDataBit = 8;
                            io.useStopBit = 1;
                            break;
                        case "O81":
                            io.useParity = 1;
                            io.useDataBit = 8;
                            io.useStopBit = 1;
                            break;

                    }
                    switch (loadStr[5])
                    {
                        case "DCON":
                            io.useProtocol = 0;
                            break;
                        case "MRTU":
                            io.useProtocol = 1;
                            break;
                        case "ASCII":
                            io.useProtocol = 3;
                            break;
                    }
                }
                // Nothing below runs unless the module INI for this ID loads and returns true.
                if (Document.LoadModuleINI(itemStr, ref io))
                {
                    // While waitFlag is set, timer1_Tick services no plugin; it is cleared at the
                    // end of this block, or by timer1_Tick once five times Var.maxLooptime has
                    // passed.
                    Var.waitFlag = true;
                    if (Var.waitReady())
                    {
                        Thread.Sleep(500);
                        if (io.module.ID != string.Empty)
                        {
                            // Tells a running search to quit before the module is opened on the
                            // same port.
                            Var.quitSearch = true;
                            this.pBar.Value = 0;
                            // The clicked node's index among its siblings doubles as the row index
                            // used by OnUpdateAddress, OnUpdateIOParameter and UpdateSearchNode,
                            // so node order, list row order and searchIOList order must agree.
                            int idx = e.Node.Index;
                            configIndex = idx;
                            if (idx >= 0 && idx < currentPort.searchIOList.Count)
                            {
                                // The stored IO that matches the parsed settings is loaded, not
                                // the parsed copy.
                                CIO searchIO = currentPort.findSearchedIO(io);
                                if (searchIO == null)
                                    return;
                                if (searchIO.module.subCOMFlag)
                                    return;
                                searchIO.quit = false;

                                // For a module whose ID contains this literal, loading is refused
                                // while its autoConfig is off.
                                if (searchIO.module.ID.IndexOf("87P") >= 0 &&
                                    !searchIO.module.autoConfig)
                                {
                                    MessageBox.Show(searchIO.module.ID + " is Auto Config. Disable !Please Enable Auto Config. first.", "Notication");
                                    return;
                                }

                                // Starts plugin polling at the current loop-time estimate; an
                                // already running timer keeps its interval.
                                if (!timer1.Enabled)
                                {
                                    timer1.Interval = (int)Var.maxLooptime;
                                    timer1.Enabled = true;
                                    tickLoop = 0;
                                }

                                statusBar.Text = "Wait for loading " + searchIO.module.ID + " ....";
                                // The wait cursor stays until OnFormActivated or the catch below
                                // restores the cursor saved in current.
                                Cursor.Current = Cursors.WaitCursor;
                                Cursor.Show();
                                // Lets the status text and cursor repaint before the blocking load
                                // below.
                                Application.DoEvents();
                                try
                                {
                                    // Only a port in existState 1 is opened here; the IO then uses
                                    // the port's configured timeout.
                                    if (currentPort.existState == 1)
                                    {
                                        if (!currentPort.opened)
                                            currentPort.Open();
                                        searchIO.useTimeout = currentPort.sOption.useTimeout;
                                    }

                                    if (searchIO.module.moduleType != 0)
                                    {
                                        // loadCheckErrorCode 0 and -1 keep the module online, -1
                                        // with a warning that the module's settings differ from
                                        // the file; -2 to -5 load it offline with a message. Any
                                        // other code leaves isOffline as it was.
                                        if (searchIO.operateMode == 1)
                                        {
                                            switch (searchIO.loadCheckErrorCode)
                                            {
                                                case 0:
                                                    searchIO.isOffline = false;
                                                    break;
                                                case -1:
                                                    MessageBox.Show(Var.msg_loadError1, "Configurations loaded from module are different from loaded from file");
                                                    searchIO.isOffline = false;
                                                    break;
                                                case -2:
                                                    searchIO.isOffline = true;
                                                    MessageBox.Show("Load " + searchIO.module.ID + " offline", "Module not found");
                                                    break;
                                                case -3:
                                                    searchIO.isOffline = true;
                                                    MessageBox.Show("Load " + searchIO.module.ID + " offline", "Found [" + searchIO.module.errID + "] Module unmatched");
                                                    break;
                                                case -4:
                                                    searchIO.isOffline = true;
                                                    MessageBox.Show("Load " + searchIO.module.ID + " offline", "Port " + searchIO.usePort.ToString() + Var.msg_loadError4);
                                                    break;
                                                case -5:
                                                    searchIO.isOffline = true;
                                                    MessageBox.Show("Load " + searchIO.module.ID + " offline", "Port " + searchIO.usePort.ToString() + Var.msg_loadError5);
                                                    break;
                                            }
                                            Utility.LoadIOBasicInfo(ref searchIO);
                                        }
                                    }
                                    else
                                    {
                                        // Type 0 modules load their DLL online here and return,
                                        // skipping the slot change below; a DLL name of "0", empty
                                        // or null means no configuration UI exists.
                                        if (searchIO.module.moduleDLL == "0" ||
                                            searchIO.module.moduleDLL == "" || searchIO.module.moduleDLL == null)
                                        {
                                            MessageBox.Show("Does not support " + searchIO.module.ID + " Configuration function", "Notication");
                                        }
                                        else
                                        {
                                            this.Text = Platform.GetAppPath() + "\\system\\ioLib\\" + searchIO.module.moduleDLL + ".dll";
                                            Utility.LoadIO(Platform.GetAppPath() + "\\system\\ioLib\\" + searchIO.module.moduleDLL + ".dll", searchIO, false);
                                        }
                                        return;
                                    }

                                    // Only a module in a local slot, not behind a remote unit,
                                    // changes the active backplane slot first.
                                    if (searchIO.slotLocate >= 0 && !searchIO.module.remote8K && !searchIO.module.ru87K)
                                        Platform.SDKChangeSlot((byte)searchIO.slotLocate);

                                    if (searchIO.module.moduleDLL == "0" ||
                                        searchIO.module.moduleDLL == "" || searchIO.module.moduleDLL == null)
                                    {
                                        MessageBox.Show("Does not support " + searchIO.module.ID + " Configuration function", "Notication");
                                        return;
                                    }
            
                                    // needShow asks the plugin to show its form; the last LoadIO
                                    // argument opens it offline when the error code above set
                                    // that.
                                    searchIO.needShow = true;
                                    searchIO.doModel = false;
                                    Utility.LoadIO(Platform.GetAppPath() + "\\system\\ioLib\\" + searchIO.module.moduleDLL + ".dll", searchIO, searchIO.isOffline);
                                }
                                catch (Exception ex)
                                {
                                    Cursor.Current = current;
                                    EventCenter.Raise(ex.Message, "Load " + searchIO.module.ID + " UI Failed ");
                                }
                            }
                        }
                    }
                    Var.waitFlag = false;

                }
            }
 
        }



        /// <summary>
        /// Works only when no search is running: empties the list and tree, removes every port from
        /// ClientPool and drops currentPort, so handlers that use currentPort need a port selected
        /// or found again.
        /// </summary>
        private void btnClearNode_Click(object sender, System.EventArgs e)
        {
            if (searchedStopped)
            {
                ClearLstV();
                ClearCOMNode();
                ClientPool.clientList.Clear();
                currentPort = null;
            }
        }
        #endregion


        /// <summary>
        /// Handler for EventCenter.FindIOEvent; only IOs in operateMode 1 are shown from here, and
        /// ShowSearchIO still skips any IO already shown.
        /// </summary>
        private void OnSearchEvent(CIO io)
        {
            if (searchFlag || !io.hasShow)
            {
                if (io.operateMode == 1)
                {
                    ShowSearchIO(io, 1);
                    AddIOToNode(io);
                }
            }
        }

        /// <summary>
        /// Rewrites the address of row configIndex as decimal with hex, e.g. 10 becomes "10[0Ah]",
        /// then updates the matching tree node.
        /// </summary>
        private void OnUpdateAddress(CIO io)
        {
            this.lstV.Items[configIndex].SubItems[1].Text = io.netAddress.ToString() + String.Format("[{0:X2}h]", io.netAddress);
            UpdateSearchNode(io);
        }

        /// <summary>
        /// Column positions differ by port: backplane rows keep a checksum cell at 3 and format at
        /// 4, while other rows show format at 3 because frmMain_Load removed the checksum column.
        /// </summary>
        private void OnUpdateIOParameter(CIO io)
        {
            this.lstV.Items[configIndex].SubItems[1].Text = io.netAddress.ToString() + String.Format("[{0:X2}h]", io.netAddress);
            this.lstV.Items[configIndex].SubItems[2].Text = Var.BaudRateSelection[io.useBaudrate].ToString();
            if (io.usePort == backplanePort)
            {
                this.lstV.Items[configIndex].SubItems[3].Text = Var.checksumStr[io.useChecksum];
                this.lstV.Items[configIndex].SubItems[4].Text = Var.parityS[io.parityIndex];
            }
            else
                this.lstV.Items[configIndex].SubItems[3].Text = Var.parityS[io.parityIndex];
            UpdateSearchNode(io);
        }

        /// <summary>
        /// Finds the root node of the IO's port, walks its children to position configIndex and
        /// rewrites that node's settings fields. The ID (first field) and the last field are kept,
        /// so with address 2, "X:01:A:0:f:p:fw" becomes "X:02:A:0:f:p:fw" with format and protocol
        /// tokens taken from Var tables. On a backplane port only backplanePort is recorded, and
        /// sub COM nodes are left as they are.
        /// </summary>
        private void UpdateSearchNode(CIO io)
        {
            foreach (TreeNode node in treeV.Nodes)
            {
                string[] nodeFields = node.Text.Split(':');
                if (Convert.ToInt16(nodeFields[0].Substring(3)) == io.usePort)
                {
                    string setStr = string.Empty;
                    int index = 0;
                    rootNode = node;
                    foreach (TreeNode node2 in rootNode.Nodes)
                    {
                        if (index == configIndex)
                        {
                            string[] moduleFields = node2.Text.Split(':');
                            // The backplane test uses currentPort, not the IO's own port.
                            if (currentPort.backplaneCom)
                            {
                                backplanePort = currentPort.portNum;
                            }
                            else if (!io.module.subCOMFlag)
                            {
                                setStr = String.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}:", io.netAddress, io.useBaudrate,
                                io.useChecksum, Var.parityFormatStr[io.parityIndex], Var.protocolFormat[io.useProtocol]);
                                node2.Text = moduleFields[0] + setStr + moduleFields[moduleFields.Length - 1];
                            }

                            break;
                        }
                        index++;
                    }
                    break;

                }
            }
        }

        /// <summary>
        /// Adds one tree node for a found module under its port node. Settings go into the text as
        /// colon-separated fields, e.g. address 1 and baud code 10 give ":01:A:..."; slot modules
        /// on a backplane use "S" plus the hex slot instead. Modules behind a remote unit are
        /// nested under the last node added to the port, other modules are added directly under it,
        /// and a status suffix follows the settings.
        /// </summary>
        private void AddIOToNode(CIO searchedIO)
        {
            string result = "COM" + searchedIO.usePort.ToString();
            // currentPort moves to the module's port, so later handlers act on the port last
            // shown.
            currentPort = ClientPool.GetClientPort(searchedIO.usePort);

            foreach (TreeNode node in treeV.Nodes)
            {
                string[] nodeFields = node.Text.Split(':');
                // Root nodes are matched by the number before the first colon; when none matches,
                // rootNode keeps its previous node.
                if (Convert.ToInt16(nodeFields[0].Substring(3)) == searchedIO.usePort)
                {
                    rootNode = node;
                    break;
                }
            }

            TreeNode NewNode = new TreeNode("");
            string setStr = string.Empty;

            if (currentPort.backplaneCom)
            {
                backplanePort = currentPort.portNum;
                // Type 0 slot modules get dashes for baud, checksum and format plus an API tag;
                // other slot modules get their serial settings with the slot number in hex.
                if (searchedIO.module.moduleType == 0)
                {
                    setStr = String.Format(":S{0:X1}:{1}:{2}:{3}:{4}:{5}", searchedIO.slotLocate,
                        "-", "-", "-", "API", searchedIO.module.Firmware);
                }
                else
                {
                    setStr = String.Format(":S{0:X1}:{1:X1}:{2}:{3}:{4}:{5}", searchedIO.slotLocate, searchedIO.useBaudrate,
                    searchedIO.useChecksum, Var.parityFormatStr[searchedIO.parityIndex], Var.protocolFormat[searchedIO.useProtocol], searchedIO.module.Firmware);
                }
            }
            else
            {
                if (searchedIO.module.subCOMFlag)
                    setStr = searchedIO.module.Aliases + ":RS-232";
                else
                    setStr = String.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}:{5}", searchedIO.netAddress, searchedIO.useBaudrate,
                        searchedIO.useChecksum, Var.parityFormatStr[searchedIO.parityIndex], Var.protocolFormat[searchedIO.useProtocol], searchedIO.module.Firmware);
            }
            // Remote unit modules: those flagged ru87K, and remote8K modules with a type other
            // than 1 or 2, are nested one level deeper with a " -" prefix.
            if (searchedIO.module.ru87K || searchedIO.module.remote8K)
            {
                if (searchedIO.module.ru87K ||
                    (searchedIO.module.remote8K && searchedIO.module.moduleType != 1 && searchedIO.module.moduleType != 2))
                {
                    // The new node goes under the port's last child, so at least one node must
                    // already be under the port; with none, index - 1 is -1 and the indexer
                    // throws.
                    int index = rootNode.Nodes.Count;


                    TreeNode NewNode2 = new TreeNode();

                    NewNode2.Text = " -" + searchedIO.module.Aliases;

                    // operateMode 0 appends nothing when supported and ":Not support" otherwise;
                    // operateMode 1 appends the message for loadCheckErrorCode, and any other code
                    // keeps " -" plus the alias only.
                    if (searchedIO.operateMode == 0)
                    {
                        if (searchedIO.supportStatus)
                        {
                            NewNode2.Text = " -" + searchedIO.module.Aliases + setStr;
                        }
                        else
                        {
                            NewNode2.Text = " -" + searchedIO.module.Aliases + setStr + ":Not support";
                        }
                    }
                    else
                    {
                        switch (searchedIO.loadCheckErrorCode)
                        {
                            case 0:
                                NewNode2.Text = " -" + searchedIO.module.Aliases + setStr + ":" + Var.msg_loadError0;
                                break;
                            case -1:
                                NewNode2.Text = " -" + searchedIO.module.Aliases + setStr + ":" + Var.msg_loadError1;
                                break;
                            case -2:
                                NewNode2.Text = " -" + searchedIO.module.Aliases + setStr + ":" + Var.msg_loadError2;
                                break;
                            case -3:
                                NewNode2.Text = " -" + searchedIO.module.Aliases + setStr + ":[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                                break;
                            case -4:
                                NewNode2.Text = " -" + searchedIO.module.Aliases + setStr + ":Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError4;
                                break;
                            case -5:
                                NewNode2.Text = " -" + searchedIO.module.Aliases + setStr + ":Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError5;
                                break;

                        }
                    }
                    rootNode.Nodes[index - 1].Nodes.Add(NewNode2);
                }
                else
                {
                    // remote8K modules of type 1 or 2 are added directly under the port with a
                    // fixed marker after the alias.
                    NewNode.Text = " -" + searchedIO.module.Aliases + "(87K)";
                    rootNode.Nodes.Add(NewNode);
                }
            }
            else
            {
                // A sub COM port entry shows only its alias and link type, with no serial
                // settings.
                if (searchedIO.module.subCOMFlag)
                {
                    if (searchedIO.supportStatus)
                    {
                        NewNode.Text = searchedIO.module.Aliases + ":RS-232";
                    }
                    else
                    {
                        NewNode.Text = searchedIO.module.Aliases + ":Not support";
                    }
                    rootNode.Nodes.Add(NewNode);
                }
                else
                {
                    if (searchedIO.operateMode == 0)
                    {
                        if (searchedIO.supportStatus)
                        {
                            NewNode.Text = searchedIO.module.Aliases + setStr;
                        }
                        else
                        {
                            NewNode.Text = searchedIO.module.Aliases + setStr + ":Not support";
                        }
                    }
                    else
                    {
                        // For codes outside 0 to -5 the node keeps the empty text it was created
                        // with.
                        switch (searchedIO.loadCheckErrorCode)
                        {
                            case 0:
                                NewNode.Text = searchedIO.module.Aliases + setStr + ":" + Var.msg_loadError0;
                                break;
                            case -1:
                                NewNode.Text = searchedIO.module.Aliases + setStr + ":" + Var.msg_loadError1;
                                break;
                            case -2:
                                NewNode.Text = searchedIO.module.Aliases + setStr + ":" + Var.msg_loadError2;
                                break;
                            case -3:
                                NewNode.Text = searchedIO.module.Aliases + setStr + ":[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                                break;
                            case -4:
                                NewNode.Text = searchedIO.module.Aliases + setStr + ":Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError4;
                                break;
                            case -5:
                                NewNode.Text = searchedIO.module.Aliases + setStr + ":Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError5;
                                break;
                        }
                    }
                    rootNode.Nodes.Add(NewNode);
                }
            }

        }

        /// <summary>
        /// Adds one list row for an IO the first time it is seen; hasShow makes later calls return
        /// at once. The same cells are joined with ';' into portStr, together with the port name,
        /// channel counts such as ":[8,8,0,0,0,0]" for DI, DO, AI, AO, counter and PWM, firmware
        /// and supported protocols, and stored in searchedInfoStr. Backplane ports get a row with a
        /// checksum cell; other ports get the seven-column layout.
        /// </summary>
        private void ShowSearchIO(CIO searchedIO, int mode)
        {
            if (searchedIO.hasShow)
                return;
            searchedIO.hasShow = true;
            string temStr = "COM" + searchedIO.usePort.ToString();
            // currentPort is switched to the IO's port before any cell is built.
            currentPort = ClientPool.GetClientPort(searchedIO.usePort);
            string portStr = string.Empty;
            if (searchedIO.usePort == backplanePort)
            {
                int total = lstV.Items.Count;

                ListViewItem item2 = new ListViewItem();
                item2.Text = searchedIO.module.ID;
                string listStr = String.Format(":[{0},{1},{2},{3},{4},{5}]", searchedIO.module.diCh,
                    searchedIO.module.doCh,
                    searchedIO.module.aiCh,
                    searchedIO.module.aoCh,
                    searchedIO.module.cfCh,
                    searchedIO.module.pwmCh);
                portStr = temStr + ";" + item2.Text + listStr;

                lstV.Items.Add(item2);

                // Create sub-item for address 建立[位址]子項目，並插入至清單控制項中
                ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();

                // Backplane address cell: a slot module shows "Slot" plus its number unless it is
                // a sub COM port; others show decimal and hex without padding, e.g. 5 gives
                // "5[5h]".
                if (searchedIO.slotLocate != -1)
                {
                    if (searchedIO.module.subCOMFlag)
                        subItem.Text = string.Format("{0}[{1:X}h]", searchedIO.netAddress, searchedIO.netAddress);
                    else
                        subItem.Text = String.Format("Slot{0}", searchedIO.slotLocate);
                }
                else
                    subItem.Text = String.Format("{0}[{1:X}h]", searchedIO.netAddress, searchedIO.netAddress);
                lstV.Items[total].SubItems.Add(subItem);
                portStr = portStr + ";" + subItem.Text;

                // Type 0 modules have no serial settings, so baud, checksum and format cells show
                // "-".
                if (searchedIO.module.moduleType == 0)
                {
                    // Create sub-item for Baudrate  建立[傳輸速率]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = "-";
                    portStr = portStr + ";" + subItem.Text;
                    lstV.Items[total].SubItems.Add(subItem);

                    // Create sub-item for Checksum 建立[checksum檢查]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = subItem.Text = "-";
                    lstV.Items[total].SubItems.Add(subItem);
                    portStr = portStr + ";" + subItem.Text;

                    // Create sub-item for Format 建立[格式]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = subItem.Text = "-";
                    lstV.Items[total].SubItems.Add(subItem);
                    portStr = portStr + ";" + subItem.Text;
                }
                else
                {
                    // Create sub-item for Baudrate  建立[傳輸速率]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = Var.BaudRateSelection[searchedIO.useBaudrate].ToString();
                    lstV.Items[total].SubItems.Add(subItem);
                    portStr = portStr + ";" + subItem.Text;

                    // Create sub-item for Checksum 建立[checksum檢查]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = Var.checksumStr[searchedIO.useChecksum];
                    lstV.Items[total].SubItems.Add(subItem);
                    portStr = portStr + ";" + subItem.Text;

                    // Create sub-item for Format 建立[格式]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    // Format cell: parity 0 gives parityS[0] with one stop bit and parityS[1]
                    // otherwise, parity 1 gives parityS[3], parity 2 gives parityS[2]; any other
                    // parity adds no cell but still appends an empty field to portStr.
                    if (searchedIO.useParity == 0)
                    {
                        if (searchedIO.useStopBit == 1)
                        {
                            subItem.Text = Var.parityS[0];
                            lstV.Items[total].SubItems.Add(subItem);
                        }
                        else
                        {
                            subItem.Text = Var.parityS[1];
                            lstV.Items[total].SubItems.Add(subItem);
                        }
                    }
                    else if (searchedIO.useParity == 1)
                    {
                        subItem.Text = Var.parityS[3];
                        lstV.Items[total].SubItems.Add(subItem);
                    }
                    else if (searchedIO.useParity == 2)
                    {
                        subItem.Text = Var.parityS[2];
                        lstV.Items[total].SubItems.Add(subItem);
                    }
                    portStr = portStr + ";" + subItem.Text;
                }

                // Create sub-item for Slot 建立[插槽]子項目，並插入至清單控制項中
                subItem = new ListViewItem.ListViewSubItem();
                if (searchedIO.slotLocate != -1)
                {
                    subItem.Text = "Slot I/O";
                }
                else
                    subItem.Text = "Remote I/O";
                portStr = portStr + ";" + subItem.Text;
                lstV.Items[total].SubItems.Add(subItem);

                // Create sub-item for Description 建立[描述]子項目，並插入至清單控制項中
                subItem = new ListViewItem.ListViewSubItem();
                // IDs starting with 80, 81, 90 or 91 are tagged API; others show the protocol name
                // from Var.protocolStr in brackets. The ID must have at least two characters or
                // Substring throws.
                if (searchedIO.module.ID.Substring(0, 2) == "80" || searchedIO.module.ID.Substring(0, 2) == "81")
                    subItem.Text = "[API]" + searchedIO.module.ioDescr;
                else if (searchedIO.module.ID.Substring(0, 2) == "90" || searchedIO.module.ID.Substring(0, 2) == "91")
                    subItem.Text = "[API]" + searchedIO.module.ioDescr;
                else
                {
                    subItem.Text = "[" + Var.protocolStr[searchedIO.useProtocol] + "]" + searchedIO.module.ioDescr;
                }
                lstV.Items[total].SubItems.Add(subItem);
                portStr = portStr + ";" + subItem.Text;
                portStr = portStr + ";" + searchedIO.module.Firmware;

                portStr = portStr + ";" + searchedIO.supportedProtocol.ToString();

                subItem = new ListViewItem.ListViewSubItem();
                // The last cell reports support in operateMode 0 and the load check result in
                // operateMode 1; codes outside 0 to -5 leave it empty.
                if (searchedIO.operateMode == 0)
                {
                    if (searchedIO.supportStatus)
                    {
                        subItem.Text = "Supported";
                    }
                    else
                    {
                        subItem.Text = "Not Support";
                    }
                }
                else
                {
                    switch (searchedIO.loadCheckErrorCode)
                    {
                        case 0:
                            subItem.Text = Var.msg_loadError0;
                            break;
                        case -1:
                            subItem.Text = Var.msg_loadError1;
                            break;
                        case -2:
                            subItem.Text = Var.msg_loadError2;
                            break;
                        case -3:
                            subItem.Text = "[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                            break;
                        case -4:
                            subItem.Text = "Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError4;
                            break;
                        case -5:
                            subItem.Text = "Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError5;
                            break;
                    }
                }
                lstV.Items[total].SubItems.Add(subItem);
            }
            else
            {
                int total = lstV.Items.Count;

                ListViewItem item2 = new ListViewItem();
                // Remote unit entries are indented with " -"; remote8K modules also get a marker
                // for type 1 or 2, and a remote8K module of any other type gets an empty first
                // cell.
                if (searchedIO.module.ru87K || searchedIO.module.remote8K)
                {
                    if (searchedIO.module.ru87K)
                    {
                        item2.Text = " -" + searchedIO.module.Aliases;
                    }
                    else if (searchedIO.module.remote8K && searchedIO.module.moduleType == 1)
                    {
                        item2.Text = " -" + searchedIO.module.Aliases + "(87K)";
                    }
                    else if (searchedIO.module.remote8K && searchedIO.module.moduleType == 2)
                    {
                        item2.Text = " -" + searchedIO.module.Aliases + "(8K)";
                    }
                }
                else
                {
                    item2.Text = searchedIO.module.Aliases;
                }

                lstV.Items.Add(item2);

                string listStr = String.Format(":[{0},{1},{2},{3},{4},{5}]", searchedIO.module.diCh,
                    searchedIO.module.doCh,
                    searchedIO.module.aiCh,
                    searchedIO.module.aoCh,
                    searchedIO.module.cfCh,
                    searchedIO.module.pwmCh);
                portStr = temStr + ";" + item2.Text + listStr;

                // Create sub-item for address 建立[位址]子項目，並插入至清單控制項中
                ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
                // Non-backplane addresses pad the hex to two digits, e.g. 5 gives "5[05h]"; slot
                // modules show "Slot" plus the number unless they are behind a remote unit.
                if (searchedIO.slotLocate != -1)
                {
                    if (searchedIO.module.ru87K)
                    {
                        subItem.Text = string.Format("{0}[{1:X2}h]", searchedIO.netAddress, searchedIO.netAddress);
                    }
                    else
                    {
                        subItem.Text = String.Format("Slot{0}", searchedIO.slotLocate);
                    }
                }
                else
                {
                    subItem.Text = string.Format("{0}[{1:X2}h]", searchedIO.netAddress, searchedIO.netAddress);
                }
                lstV.Items[total].SubItems.Add(subItem);
                portStr = portStr + ";" + subItem.Text;

                // Type 0 and sub COM entries fill three "-" cells; other modules fill only baud
                // rate and format, matching the seven columns left after frmMain_Load.
                if (searchedIO.module.moduleType == 0 || searchedIO.module.subCOMFlag)
                {
                    // Create sub-item for Baudrate  建立[傳輸速率]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = "-";
                    lstV.Items[total].SubItems.Add(subItem);
                    portStr = portStr + ";" + subItem.Text;

                    // Create sub-item for Checksum 建立[checksum檢查]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = subItem.Text = "-";
                    lstV.Items[total].SubItems.Add(subItem);
                    portStr = portStr + ";" + subItem.Text;

                    // Create sub-item for Format 建立[格式]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = subItem.Text = "-";
                    lstV.Items[total].SubItems.Add(subItem);
                    portStr = portStr + ";" + subItem.Text;
                }
                else
                {
                    // Create sub-item for Baudrate  建立[傳輸速率]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = Var.BaudRateSelection[searchedIO.useBaudrate].ToString();
                    lstV.Items[total].SubItems.Add(subItem);
                    portStr = portStr + ";" + subItem.Text;

                    // Create sub-item for Format 建立[格式]子項目，並插入至清單控制項中
                    subItem = new ListViewItem.ListViewSubItem();
                    subItem.Text = Var.parityS[searchedIO.parityIndex];
                    lstV.Items[total].SubItems.Add(subItem);
                    portStr = portStr + ";" + subItem.Text;
                }

                // Create sub-item for Slot 建立[插槽]子項目，並插入至清單控制項中
                subItem = new ListViewItem.ListViewSubItem();
                // Status cell: remote unit modules show their slot; IDs containing RU or USB show
                // a protocol text when useProtocol is 1 or more and the slot map otherwise; IDs
                // containing ET always show the slot map; the rest show Slot I/O, RS-232 or Remote
                // I/O.
                if (searchedIO.module.ru87K)
                {
                    subItem.Text = "87PN Slot " + searchedIO.slotLocate.ToString();

                }
                else if (searchedIO.module.ID.IndexOf("RU") >= 0 || searchedIO.module.ID.IndexOf("USB") >= 0)
                {
                    string statusStr = string.Empty;
                    if (searchedIO.useProtocol >= 1)
                    {
                        statusStr = "USB Modubs I/O";
                    }
                    else
                    {
                        if (searchedIO.module.autoConfig)
                            statusStr = "Auto Config. Enable[";
                        else
                            statusStr = "Auto Config. Disable[";
                        // One mark per slot: O for a status of 0 or 128, X otherwise, closed with
                        // "]" after the last, e.g. statuses {0, 5, 128} give "[O,X,O]". A
                        // slotCount of 0 leaves the bracket unclosed.
                        for (Int16 j = 0; j < searchedIO.module.slotCount; j++)
                        {
                            if (searchedIO.module.slotStatus[j] == 0 ||
                                searchedIO.module.slotStatus[j] == 128)
                            {
                                if (j == searchedIO.module.slotCount - 1)
                                    statusStr = statusStr + "O]";
                                else
                                    statusStr = statusStr + "O,";
                            }
                            else
                            {
                                if (j == searchedIO.module.slotCount - 1)
                                    statusStr = statusStr + "X]";
                                else
                                    statusStr = statusStr + "X,";
                            }
                        }
                    }
                    subItem.Text = statusStr;

                }
                else if (searchedIO.module.ID.IndexOf("ET") >= 0)
                {
                    string statusStr = string.Empty;

                    statusStr = "Auto Config. Enable[";
                    for (Int16 j = 0; j < searchedIO.module.slotCount; j++)
                    {
                        if (searchedIO.module.slotStatus[j] == 0 ||
                            searchedIO.module.slotStatus[j] == 128)
                        {
                            if (j == searchedIO.module.slotCount - 1)
                                statusStr = statusStr + "O]";
                            else
                                statusStr = statusStr + "O,";
                        }
                        else
                        {
                            if (j == searchedIO.module.slotCount - 1)
                                statusStr = statusStr + "X]";
                            else
                                statusStr = statusStr + "X,";
                        }
                    }
                    subItem.Text = statusStr;
                }
                else
                {
                    if (searchedIO.slotLocate != -1)
                    {
                        subItem.Text = "Slot I/O";
                    }
                    else
                    {
                        if (searchedIO.module.subCOMFlag)
                        {
                            subItem.Text = "RS-232";
                        }
                        else
                        {
                            subItem.Text = "Remote I/O";
                        }
                    }
                }

                lstV.Items[total].SubItems.Add(subItem);
                portStr = portStr + ";" + subItem.Text;

                // Create sub-item for Description 建立[描述]子項目，並插入至清單控制項中
                subItem = new ListViewItem.ListViewSubItem();
                string descrStr = string.Empty;
                // descrStr ends as the fixed prefix only for IDs starting with 90 or 91; for every
                // other ID the else branch sets the protocol name from Var.protocolStr in
                // brackets.
                if (searchedIO.module.ID.Substring(0, 2) == "80" || searchedIO.module.ID.Substring(0, 2) == "81")
                    descrStr = "[DCON]" + searchedIO.module.ioDescr;

                if (searchedIO.module.ID.Substring(0, 2) == "90" || searchedIO.module.ID.Substring(0, 2) == "91")
                    descrStr = "[DCON]" + searchedIO.module.ioDescr;
                else
                {
                    descrStr = "[" + Var.protocolStr[searchedIO.useProtocol] + "]" + searchedIO.module.ioDescr;

                }

                subItem.Text = descrStr;

                portStr = portStr + ";" + subItem.Text;
                lstV.Items[total].SubItems.Add(subItem);
                // Firmware and supported protocols appear in portStr but have no column of their
                // own.
                portStr = portStr + ";" + searchedIO.module.Firmware + ";" + searchedIO.supportedProtocol.ToString();



                subItem = new ListViewItem.ListViewSubItem();
                if (searchedIO.operateMode == 0)
                {
                    if (searchedIO.supportStatus)
                    {
                        subItem.Text = "Supported";
                    }
                    else
                    {
                        subItem.Text = "Not Support";
                    }
                }
                else
                {
                    switch (searchedIO.loadCheckErrorCode)
                    {
                        case 0:
                            subItem.Text = Var.msg_loadError0;
                            break;
                        case -1:
                            subItem.Text = Var.msg_loadError1;
                            break;
                        case -2:
                            subItem.Text = Var.msg_loadError2;
                            break;
                        case -3:
                            subItem.Text = "[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                            break;
                        case -4:
                            subItem.Text = "Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError4;
                            break;
                        case -5:
                            subItem.Text = "Port " + searchedIO.usePort.ToString() + " " + Var.msg_loadError5;
                            break;
                    }
                }
                lstV.Items[total].SubItems.Add(subItem);
            }
            // updateSearchInfoStr is called only after searchedInfoStr holds the full ';' list
            // built above.
            searchedIO.searchedInfoStr = portStr;
            searchedIO.updateSearchInfoStr();

            // Expands every node so a newly added module is visible without a click.
            treeV.ExpandAll();

        }

        /// <summary>
        /// Runs only while a search is active: stops each pooled port that is still searching, then
        /// marks the search stopped and disables the search timer, which also shows "Search
        /// Stopped".
        /// </summary>
        private void StopSearch()
        {
            if (!searchedStopped)
            {
                foreach (ClientPort port in ClientPool.clientList)
                {
                    if (port.searchFlag)
                    {
                        port.StopSearch();
                    }
                }
                searchedStopped = true;
                StopSearchTimer();
            }
        }


        #region toolBar function
        /// <summary>
        /// Toolbar buttons are ignored while a search runs. The comport tag starts the timer2
        /// countdown with txtMax as its length, so the default "4" at 50 ms rescans after about
        /// four ticks; a non-numeric txtMax makes Convert.ToInt32 throw. The terminal tag opens the
        /// command line tool.
        /// </summary>
        private void searchBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            string tempStr = string.Empty;
            if (!searchedStopped)
                return;
            // Restores the title, which a module load may have replaced with a DLL path.
            this.Text = titleStr;
            switch (e.Button.Tag.ToString())
            {
                case "comport":
                    this.pBar.Maximum = Convert.ToInt32(txtMax.Text);
                    statusBar.Text = "Scanning ... ";
                    timer2.Enabled = true;
                    timer2.Interval = 50;
                    break;
                case "terminal":
                    showTool();
                    break;
                case "language":
                    showLanguage();
                    break;
            }

        }

        #endregion
        /// <summary>
        /// Every device-change message reloads the pac port list and restarts the countdown that
        /// ends in SearchUSB7K. A second message during a countdown only re-enables timer2, so
        /// waitCom keeps counting from where it was. The base window procedure always runs
        /// afterwards.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DEVICECHANGE)
            {
                ClientPool.LoadPacPortList();
                int active = 0;
                this.pBar.Maximum = Convert.ToInt32(txtMax.Text);
                statusBar.Text = "Scanning ... ";
                timer2.Enabled = true;
                timer2.Interval = 50;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Advances the countdown by one per tick and shows it in pBar; e.g. with a maximum of 4
        /// the values are 1, 2, 3, 4, and on 4 the bar and counter are reset and SearchUSB7K runs.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            waitCom++;
            this.pBar.Value = waitCom;
            if (waitCom >= this.pBar.Maximum)
            {
                waitCom = 0;
                timer2.Enabled = false;
                this.pBar.Value = 0;
                SearchUSB7K();
                statusBar.Text = "Done! ";
            }
        }

        /// <summary>
        /// Finds USB serial devices through WMI and syncs the tree with them. Each
        /// Win32_USBControllerDevice entry whose device ID contains one of four interface strings
        /// is turned into a COM port and model ID from its registry friendly name and collected in
        /// tempUsbList. Devices in realUsbList that are gone have their plugins shut down, their
        /// port removed and their node deleted; new devices are opened, probed with fixed settings
        /// and shown. Only ManagementException is caught here; other errors reach the caller.
        /// </summary>
        private void SearchUSB7K()
        {
            // tempUsbList holds only this scan's findings; realUsbList keeps what is shown between
            // scans.
            tempUsbList.Clear();
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\CIMV2",
                    "SELECT * FROM Win32_USBControllerDevice");

                ManagementObjectCollection collection = searcher.Get();
                if (collection.Count > 0)
                {
                    foreach (System.Management.ManagementObject queryObj in collection)
                    {
                        string dependent = (string)queryObj["Dependent"];
                        // Dependent is a WMI object path ending in DeviceID="..."; removing the
                        // quotes and splitting on '=' leaves the device ID as the second part. A
                        // path with another '=' gives more than two parts and is skipped.
                        string[] dependentParts = dependent.Replace("\"", "").Split('=');
                        if (dependentParts.Length == 2)
                        {
                            Document.TLog("USB", dependent);
                            if (dependentParts[1].Contains("VID_1B5C&PID_0403&MI_00") ||
                                dependentParts[1].Contains("VID_1B5C&PID_0404&MI_00") ||
                                dependentParts[1].Contains("VID_1B5C&PID_0405&MI_00") ||
                                dependentParts[1].Contains("VID_1B5C&PID_0406&MI_00"))
                            {
                                // WMI object paths double each backslash; collapsing them gives
                                // the key path under the registry's Enum branch.
                                string deviceId = dependentParts[1].Replace("\\\\", "\\");
                                string friendlyName = GetUSB7KRegistryName(deviceId);

                                // Each of the four matched strings maps to one fixed model string,
                                // used as the ID when the friendly name does not carry one.
                                string md7k = string.Empty;
                                if (dependentParts[1].Contains("VID_1B5C&PID_0403&MI_00"))
                                    md7k = "USB-2018H";
                                else if (dependentParts[1].Contains("VID_1B5C&PID_0404&MI_00"))
                                    md7k = "USB-2018H-16";
                                else if (dependentParts[1].Contains("VID_1B5C&PID_0405&MI_00"))
                                    md7k = "USB-4018H";
                                else if (dependentParts[1].Contains("VID_1B5C&PID_0406&MI_00"))
                                    md7k = "USB-4018H-16";

                                Document.TLog("USB", friendlyName);

                                // First name shape: words split on spaces, word 1 is the model and
                                // word 5 is the port in parentheses; "(COM7)" becomes "COM7" and
                                // port 7. Fewer than six words makes the index throw.
                                if (friendlyName.IndexOf("USB-") >= 0)
                                {
                                    string[] nameWords = friendlyName.Split(' ');
                                    string com = nameWords[5].Substring(1, nameWords[5].Length - 2);
                                    string md = nameWords[1];
                                    USBIO usb = new USBIO();
                                    usb.ID = md;
                                    usb.COMPort = com;
                                    int size = md.Length;

                                    // Each found device's port is pooled and added to the tree
                                    // here, before the diff below decides which devices are new.
                                    ClientPort clientp = new ClientPort(Convert.ToInt16(com.Substring(3)));
                                    ClientPool.AddClientPortToPool(clientp);
                                    LoadClientCOMNode();
                                    AddToTempList(usb);
                                }
                                else if (friendlyName.IndexOf("USB") >= 0 &&
                                         friendlyName.IndexOf("COM") >= 0)
                                {
                                    int pos = friendlyName.IndexOf("COM");
 
                                    string com = friendlyName.Substring(pos).Replace(")", "");
                                    USBIO usb = new USBIO();
                                    usb.COMPort = com;
                                    usb.ID = md7k;
                                    ClientPort clientp = new ClientPort(Convert.ToInt16(com.Substring(3)));
                                    ClientPool.AddClientPortToPool(clientp);
                                    LoadClientCOMNode();
                                    AddToTempList(usb);
                                }
                            }
                        }
                    }
                }
                // Positions in realUsbList of devices whose node was removed; they are removed
                // after the loop because the list cannot change while foreach walks it.
                List<int> removeList = new List<int>();
                if (realUsbList.Count > 0)
                {
                    foreach (USBIO usb in realUsbList)
                    {
                        // A shown device missing from this scan is treated as unplugged.
                        if (!CheckTempList(usb))
                        {
                            ClientPort removePort = ClientPool.GetClientPort(Convert.ToInt16(usb.COMPort.Substring(3)));
                            if (removePort != null)
                            {
                                if (Utility.objList.Count > 0)
                                {
                                    // ToArray takes a copy because RemovePlugIn changes objList,
                                    // and changing a List while enumerating it throws.
                                    foreach (IPlugin own in Utility.objList.ToArray())
                                    {
                                        CIO io = own.GetIO();
                                        if (io.usePort == removePort.portNum)
                                        {
                                            removePort.Close();
                                            own.Shutdown();
                                            Utility.RemovePlugIn(io);
                                        }
                                    }
                                }

                                int chidx = 0;

                                ClientPool.RemoveClientPort(removePort);
                                bool removeExistPort = false;
                                foreach (TreeNode node in this.treeV.Nodes)
                                {
                                    // Compared with any ":*" marker removed; a node carrying
                                    // another suffix, such as ":Open Failed", does not match, and
                                    // then the device stays in realUsbList.
                                    if (node.Text.Replace(":*", "") == "COM" + removePort.portNum.ToString())
                                    {
                                        removeExistPort = true;
                                        break;
                                    }
                                    chidx++;
                                }

                                if (removeExistPort)
                                {
                                    treeV.Nodes.RemoveAt(chidx);
                                    removeList.Add(realUsbList.IndexOf(usb));
                                    
                                }
                            }
                        }
                    }

                    if (removeList.Count > 0)
                    {
                        // Removed from the highest position down so earlier removals do not shift
                        // the positions still to be removed.
                        for (int r = removeList.Count - 1; r >= 0; r--)
                        {
                            realUsbList.RemoveAt(removeList[r]);
                        }
                    }
                }

                // Devices found now but not yet shown are added and probed.
                foreach (USBIO usb in tempUsbList)
                {
                    if (!CheckRealList(usb))
                    {
                        string com = usb.COMPort;
                        short portNum = Convert.ToInt16(com.Substring(3));
                        ClientPort tempClientPort = ClientPool.GetClientPort(portNum);
                        if (tempClientPort == null)
                        {
                            tempClientPort = new ClientPort(portNum);
                            ClientPool.AddClientPortToPool(tempClientPort);
                        }

                        // The probe uses fixed settings: no parity, 8 data bits, 1 stop bit,
                        // protocol index 1, timeout 200, address 1, baud code 10 and checksum 0.
                        if (tempClientPort.Open())
                        {
                            CIO io = new CIO(tempClientPort);
                            io.useParity = 0;
                            io.useDataBit = 8;
                            io.useStopBit = 1;
                            io.useProtocol = 1;
                            io.useTimeout = 200;
                            io.netAddress = 1;
                            io.useBaudrate = 10;
                            io.useChecksum = 0;
                            io.module.moduleType = -1;
                            io.isOffline = false;
                            io.operateMode = 0;
                            // With no ID from the friendly name, the module name is queried over
                            // the open port; otherwise the ID doubles as the alias.
                            if (usb.ID == string.Empty)
                            {
                                string errKey = string.Empty;

                                CmdDebug cmdDbg = new CmdDebug("");
                                short ok = Protocol.GetModuleName(io, ref errKey);
                            }
                            else
                            {
                                io.module.ID = usb.ID;
                                io.module.Aliases = usb.ID;
                            }
                            io.usePort = Convert.ToInt16(com.Substring(3));
                            // Order matters: the port node must exist before AddIOToNode looks for
                            // it, and ShowSearchIO marks the IO shown so a later search tick does
                            // not add it again.
                            AddCOMNode(tempClientPort);
                            tempClientPort.AddIOToSearchPort(io);
                            ShowSearchIO(io, 1);
                            AddIOToNode(io);
                        }
                        // The port is closed and the device recorded as shown whether or not Open
                        // succeeded, so later scans treat it as known until it disappears from
                        // WMI.
                        tempClientPort.Close();
                        System.Console.WriteLine("Dependent: {0}", usb.COMPort);
                        realUsbList.Add(usb);
                    }
                }
            }
            catch(ManagementException e)
            {
                Console.WriteLine("An error occurred while querying for WMI data: " + e.Message);
            }
            // Shown when no device is known after the scan, including after a WMI error.
            if (realUsbList.Count == 0)
                statusBar.Text = "USB Device Not Found";
        }

        /// <summary>
        /// A device counts as already shown only when both its COM port name and ID equal an entry
        /// in realUsbList.
        /// </summary>
        private bool CheckRealList(USBIO usb)
        {
            bool isExist = false;
            if (realUsbList.Count == 0)
                return isExist;
            foreach (USBIO temp in realUsbList)
            {
                if (usb.COMPort == temp.COMPort && usb.ID == temp.ID)
                {
                    isExist = true;
                    break;
                }
            }

            return isExist;
        }

        /// <summary>
        /// Adds a device to this scan's list unless the same COM port and ID are already there, so
        /// a device reported by several WMI entries is listed once.
        /// </summary>
        private void AddToTempList(USBIO usb)
        {
            bool isExist = false;
            if (tempUsbList.Count == 0)
                tempUsbList.Add(usb);
            else
            {
                foreach (USBIO temp in tempUsbList)
                {
                    if (usb.COMPort == temp.COMPort && usb.ID == temp.ID)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                    tempUsbList.Add(usb);
            }
        }

        /// <summary>
        /// Same port-and-ID test as CheckRealList, applied to the devices found by this scan.
        /// </summary>
        private bool CheckTempList(USBIO usb)
        {
            bool isExist = false;
            if (tempUsbList.Count == 0)
                return isExist;
            foreach (USBIO temp in tempUsbList)
            {
                if (usb.COMPort == temp.COMPort && usb.ID == temp.ID)
                {
                    isExist = true;
                    break;
                }
            }

            return isExist;
		}

		/// <summary>
		/// Reads FriendlyName from HKLM\SYSTEM\CurrentControlSet\Enum\&lt;device ID&gt;. Returns an
		/// empty string when the key is missing and null when the key exists without that value; a
		/// null result makes the caller's IndexOf throw.
		/// </summary>
		private static string GetUSB7KRegistryName(string address)
		{
			string value = "";
			string subkey = @"SYSTEM\CurrentControlSet\Enum\" + address;
			string statekey = string.Format(@"{0}\{1}", subkey, address);
			Console.WriteLine(subkey);
			using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(subkey))
			{
				if (registryKey != null)
				{
					value = (string)registryKey.GetValue("FriendlyName");
				}
			}
			return value;
		}

        /// <summary>
        /// Marks the form as active so exception messages start being shown.
        /// </summary>
        private void frmMain_Activated(object sender, System.EventArgs e)
        {
            activated = true;
        }

        /// <summary>
        /// Stops plugin polling and any search, shuts down every open plugin, waits 100 ms,
        /// detaches two EventCenter handlers, disposes the form and ends the process, so nothing
        /// after this handler runs.
        /// </summary>
        private void frmMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            timer1.Enabled = false;
            StopSearch();

            if (Utility.objList.Count > 0)
            {
                foreach (IPlugin plugin in Utility.objList)
                {
                    plugin.Shutdown();
                }
            }
            System.Threading.Thread.Sleep(100);


            EventCenter.doIOConfigEvent -= new EventCenter.ForIOConfigEventHandler(this.OnIOConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(this.OnExceptionMessage);
            Dispose();
            Environment.Exit(Environment.ExitCode);
        }

        private void btnFAQ_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Passes a message to every open plugin whose CIO matches the event's IO on port, baud
        /// code, module ID, protocol, address, checksum, parity, data bits, stop bits and slot; two
        /// plugins with identical settings both receive it. IOs marked quit are ignored, and
        /// exceptions are only logged.
        /// </summary>
        private void OnIOUpdateMessageEvent(CIO io, string msg)
        {
            try
            {
                if (!io.quit)
                {
                    if (Utility.objList.Count > 0)
                    {
                        foreach (IPlugin own in Utility.objList)
                        {
                            CIO pluginIO = own.GetIO();
                            if (pluginIO.usePort == io.usePort && pluginIO.useBaudrate == io.useBaudrate &&
                                pluginIO.module.ID == io.module.ID && pluginIO.useProtocol == io.useProtocol &&
                                pluginIO.netAddress == io.netAddress && pluginIO.useChecksum == io.useChecksum &&
                                pluginIO.useParity == io.useParity && pluginIO.useDataBit == io.useDataBit &&
                                pluginIO.useStopBit == io.useStopBit &&
                                pluginIO.slotLocate == io.slotLocate)
                            {
                                own.OnUpdateMessage(msg);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                Document.TLog("Exception", io.module.ID + "," + msg);
            }
        }

        /// <summary>
        /// Uses the same ten-field match as OnIOUpdateMessageEvent; offline IOs are routed to
        /// plugins in Utility.off_objList, online ones to Utility.objList.
        /// </summary>
        private void OnIOConfigEvent(CIO io, int grade, string title, string message)
        {
            try
            {
                if (!io.quit)
                {
                    if (io.isOffline)
                    {
                        if (Utility.off_objList.Count > 0)
                        {
                            foreach (IPlugin own in Utility.off_objList)
                            {
                                CIO pluginIO = own.GetIO();
                                if (pluginIO.usePort == io.usePort && pluginIO.useBaudrate == io.useBaudrate &&
                                    pluginIO.module.ID == io.module.ID && pluginIO.useProtocol == io.useProtocol &&
                                    pluginIO.netAddress == io.netAddress && pluginIO.useChecksum == io.useChecksum &&
                                    pluginIO.useParity == io.useParity && pluginIO.useDataBit == io.useDataBit &&
                                    pluginIO.useStopBit == io.useStopBit &&
                                    pluginIO.slotLocate == io.slotLocate)
                                {
                                    own.OnConfigEvent(grade, title, message);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Utility.objList.Count > 0)
                        {
                            foreach (IPlugin own in Utility.objList)
                            {
                                CIO pluginIO = own.GetIO();
                                if (pluginIO.usePort == io.usePort && pluginIO.useBaudrate == io.useBaudrate &&
                                    pluginIO.module.ID == io.module.ID && pluginIO.useProtocol == io.useProtocol &&
                                    pluginIO.netAddress == io.netAddress && pluginIO.useChecksum == io.useChecksum &&
                                    pluginIO.useParity == io.useParity && pluginIO.useDataBit == io.useDataBit &&
                                    pluginIO.useStopBit == io.useStopBit &&
                                    pluginIO.slotLocate == io.slotLocate)
                                {
                                    own.OnConfigEvent(grade, title, message);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                Document.TLog("Exception", io.module.ID + "," + grade.ToString() + "," + title + "," + message);
            }

        }

        /// <summary>
        /// Reports "Done" and asks each plugin whose CIO matches on the same ten fields to activate
        /// its form; IOs marked quit are ignored.
        /// </summary>
        private void OnActivateUI(CIO io)
        {
            try
            {
                if (!io.quit)
                {
                    statusBar.Text = "Done";
                    if (Utility.objList.Count > 0)
                    {
                        foreach (IPlugin own in Utility.objList)
                        {
                            CIO pluginIO = own.GetIO();
                            if (pluginIO.usePort == io.usePort && pluginIO.useBaudrate == io.useBaudrate &&
                                pluginIO.module.ID == io.module.ID && pluginIO.useProtocol == io.useProtocol &&
                                pluginIO.netAddress == io.netAddress && pluginIO.useChecksum == io.useChecksum &&
                                pluginIO.useParity == io.useParity && pluginIO.useDataBit == io.useDataBit &&
                                pluginIO.useStopBit == io.useStopBit &&
                                pluginIO.slotLocate == io.slotLocate)
                            {
                                own.DoActivate();
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Document.TLog("Exception", io.module.ID + "," + ex.Message);
            }
        }

        /// <summary>
        /// Shows the exception only while activated is true; before the first activation and while
        /// the terminal dialog is open, nothing is shown.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                System.Windows.Forms.MessageBox.Show(exceptionSource, msg);
            }
        }




        /// <summary>
        /// Services at most one plugin per tick in round robin. With Var.usingRU set it only clears
        /// waitFlag and resets updateTicks. Otherwise, when waitFlag is clear, it updates the
        /// plugin at updateIndex, removes it if it asks to shut down, and advances the index; when
        /// waitFlag is set it only checks whether the wait has run past five times Var.maxLooptime.
        /// Var.canUpdate is false while a plugin is being serviced.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            string setStr = string.Empty;
            if (Var.usingRU)
            {
                Var.waitFlag = false;
                this.updateTicks = hTimer.GetTicks();
            }
            else
            {
                if (!Var.waitFlag)
                {
                    Var.canUpdate = false;
                    if (Utility.objList.Count > 0)
                    {
                        // Pulls the index back when plugins were removed during a round, e.g. with
                        // 2 plugins left and index 2, it becomes 1.
                        if (updateIndex >= Utility.objList.Count - 1)
                            updateIndex = Utility.objList.Count - 1;
                        IPlugin own = Utility.objList[updateIndex];
                        CIO io = own.GetIO();


                        if (!io.isOffline)
                        {
                            // The interval grows to fit the slowest plugin: with maxLooptime 100
                            // and a loop time of 250, maxLooptime becomes 350 and so does the
                            // interval. It is reset to 100 when a round ends.
                            if (io.oneLoopTime > Var.maxLooptime)
                            {
                                Var.maxLooptime = io.oneLoopTime + 100d;
                                timer1.Interval = (int)Var.maxLooptime;
                            }

                            // DoActivate is called only when the plugin's form has lost focus;
                            // DoEvents lets the UI repaint after the update.
                            if (own.CanUpdate() && !io.stopUpdate)
                            {
                                own.Update();
                                if (!own.GetFocus())
                                {
                                    own.DoActivate();
                                }
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(5);
                            System.Windows.Forms.Application.DoEvents();
                        }

                        // Shutdown runs once per IO: plugRemoved stops a second removal on later
                        // ticks, and in Debug mode the IO's pool is saved first, by the Modbus
                        // saver for protocol 1 or more and the other saver below 1.
                        if (own.CanShutDown() || io.stopUpdate)
                        {
                            io.stopUpdate = false;
                            io.hasFinishFirstUpdate = false;
                            if (!io.plugRemoved)
                            {
                                if (Utility.Debug)
                                {
                                    if (io.useProtocol >= 1)
                                    {
                                        if (!io.hasModbusTable)
                                            io.SaveModbusPool(true, false);
                                        else
                                        {
                                            io.SaveModbusPool(true, false);
                                        }
                                    }
                                    if (io.useProtocol < 1)
                                    {
                                        io.SaveDCONPool(true, false);
                                    }
                                }
                                setStr = "shutdown objList count = " + Utility.objList.Count.ToString() + "  RemovePlugIn " + io.module.ID;
                                own.Shutdown();
                                Utility.RemovePlugIn(io);

                                setStr = "shutdown objList count = " + Utility.objList.Count.ToString();
                                io.plugRemoved = true;
                            }
                        }
                        tickLoop++;
                        updateIndex++;
                        // After the last plugin the round restarts at 0, e.g. with three plugins
                        // the indexes go 0, 1, 2, 0, so each plugin is serviced every third tick.
                        if (updateIndex >= Utility.objList.Count)
                        {
                            Var.maxLooptime = 100d;
                            updateIndex = 0;
                        }

                        double ticks = hTimer.GetTicks() - updateTicks;
                        updateTicks = hTimer.GetTicks();
                    }
                    else
                    {
                        // With no plugins open, currentPort is closed once tickLoop exceeds the
                        // plugin count, i.e. after at least one serviced pass.
                        if (tickLoop > Utility.objList.Count)
                        {
                            if (currentPort != null)
                            {
                                if (currentPort.opened)
                                {

                                    currentPort.Close();
                                    tickLoop = 0;
                                }
                            }
                        }
                    }
                    Var.canUpdate = true;
                }
                else
                {
                    // Releases a wait left set longer than five times Var.maxLooptime in hTimer
                    // units, e.g. 500 when maxLooptime is 100.
                    if ((hTimer.GetTicks() - updateTicks) > 5d * Var.maxLooptime)
                    {
                        Var.waitFlag = false;
                        updateTicks = hTimer.GetTicks();
                    }
                }

                Var.canUpdate = true;
            }

            // Logs the interval when something set it below 100.
            if (timer1.Interval < 100)
            {
                Document.TLog("Debug", timer1.Interval.ToString());
            }
        }

        private void RunMonitor()
        {
            return;
        }
        /// <summary>
        /// Differs from timer1_Tick in three ways: it resets updateIndex to 0 instead of clamping
        /// it, it also calls Update on offline plugins, and it waits in a loop after each online
        /// update. The shutdown, round-reset and wait-release steps are the same.
        /// </summary>
        private void UpdateIOData()
        {
            string setStr = string.Empty;
            if (Var.usingRU)
            {
                Var.waitFlag = false;
                this.updateTicks = hTimer.GetTicks();
            }
            else
            {
                if (!Var.waitFlag)
                {
                    Var.canUpdate = false;
                    if (Utility.objList.Count > 0)
                    {
                        if (updateIndex >= Utility.objList.Count - 1)
                            updateIndex = 0;
                        IPlugin own = Utility.objList[updateIndex];
                        CIO io = own.GetIO();


                        if (!io.isOffline)
                        {
                            if (own.CanUpdate() && !io.stopUpdate)
                            {
                                updateTicks = hTimer.GetTicks();
                                own.Update();
                                // The loop pumps no messages, so it ends only when updateFinished,
                                // CanShutDown or stopUpdate changes from another thread.
                                while (!io.updateFinished && !own.CanShutDown() && !io.stopUpdate)
                                {
                                }
                                System.Threading.Thread.Sleep(10);
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                        else
                        {
                            own.Update();
                            System.Threading.Thread.Sleep(5);
                            System.Windows.Forms.Application.DoEvents();
                        }

                        if (own.CanShutDown() || io.stopUpdate)
                        {
                            io.stopUpdate = false;
                            io.hasFinishFirstUpdate = false;
                            if (!io.plugRemoved)
                            {
                                if (Utility.Debug)
                                {
                                    if (io.useProtocol >= 1)
                                    {
                                        if (!io.hasModbusTable)
                                            io.SaveModbusPool(true, false);
                                        else
                                        {
                                            io.SaveModbusPool(true, false);
                                        }
                                    }
                                    if (io.useProtocol < 1)
                                    {
                                        io.SaveDCONPool(true, false);
                                    }
                                }
                                setStr = "shutdown objList count = " + Utility.objList.Count.ToString() + "  RemovePlugIn " + io.module.ID;
                                own.Shutdown();
                                Utility.RemovePlugIn(io);

                                setStr = "shutdown objList count = " + Utility.objList.Count.ToString();
                                io.plugRemoved = true;
                            }
                        }
                        tickLoop++;
                        updateIndex++;
                        if (updateIndex >= Utility.objList.Count)
                        {
                            Var.maxLooptime = 100d;
                            updateIndex = 0;
                        }

                        double ticks = hTimer.GetTicks() - updateTicks;
                        updateTicks = hTimer.GetTicks();
                    }
                    else
                    {
                        if (tickLoop > Utility.objList.Count)
                        {
                            if (currentPort != null)
                            {
                                if (currentPort.opened)
                                {

                                    currentPort.Close();
                                    tickLoop = 0;
                                }
                            }
                        }
                    }
                    Var.canUpdate = true;
                }
                else
                {
                    if ((hTimer.GetTicks() - updateTicks) > 5d * Var.maxLooptime)
                    {
                        Var.waitFlag = false;
                        updateTicks = hTimer.GetTicks();
                    }
                }

                Var.canUpdate = true;
            }

            if (timer1.Interval < 100)
            {
                Document.TLog("Debug", timer1.Interval.ToString());
            }
        }

        /// <summary>
        /// Handler for EventCenter.FormActivatedEvent: re-enables exception messages and restores
        /// the cursor left as a wait cursor by the module load in the node click handler.
        /// </summary>
        private void OnFormActivated(string id, IntPtr handle)
        {
            activated = true;
            Cursor.Current = current;
            statusBar.Text = "Done";
        }

        /// <summary>
        /// Opens the language dialog and reapplies translated captions through RefreshUIText
        /// whatever the dialog returns.
        /// </summary>
        private void showLanguage()
        {
            try
            {
                frmLanguage frmlang = new frmLanguage();
                if (frmlang.ShowDialog() == DialogResult.OK)
                {
                }
                frmlang.Dispose();
                RefreshUIText();
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Open Comport search option form exception");
            }
        }

        /// <summary>
        /// Reapplies translated captions after a language change. gIO's UI text is reloaded, then
        /// each caption of the form's own controls, toolbar buttons, list columns and tab pages
        /// down two levels is looked up in preUIText; a match at position i takes gIO.uiValue[i],
        /// and entry i is updated so the next refresh matches the new caption. Combo boxes, text
        /// boxes, list boxes and, inside tabs, numeric boxes are skipped, and controls inside
        /// panels are not visited.
        /// </summary>
        private void RefreshUIText()
        {
            int i = 0;
			Document.LoadUIText(ref gIO);
            try
            {
                foreach (Control c in this.Controls)
                {
                    if (c is ComboBox)
                    {
                        continue;
                    }
                    else if (c is TextBox)
                    {
                        continue;
                    }
                    else if (c is ToolBar)
                    {
                        ToolBar t = (ToolBar)c;
                        // Example: with preUIText ["A", "B"], a tooltip "B" matches at i = 1,
                        // takes uiValue[1], and preUIText[1] becomes that text.
                        for (int j = 0; j < t.Buttons.Count; j++)
                        {
                            i = 0;
                            foreach (string uiText in preUIText)
                            {
                                if (t.Buttons[j].ToolTipText.Trim() == uiText)
                                {
                                    // uiValue needs at least as many entries as preUIText; a
                                    // shorter table throws here and the catch reports it.
                                    t.Buttons[j].ToolTipText = gIO.uiValue[i];
                                    preUIText[i] = gIO.uiValue[i];
                                    break;
                                }
                                i++;
                            }
                        }
                    }
                    else if (c is RichTextBox)
                    {
                        continue;
                    }
                    else if (c is ListView)
                    {
                        ListView l = (ListView)c;
                        for (int j = 0; j < l.Columns.Count; j++)
                        {
                            i = 0;
                            foreach (string uiText in preUIText)
                            {
                                if (l.Columns[j].Text.Trim() == uiText)
                                {
                                    l.Columns[j].Text = gIO.uiValue[i];
                                    preUIText[i] = gIO.uiValue[i];
                                    break;
                                }
                                i++;
                            }
                        }
                    }
                    else if (c is TabControl)
                    {
                        TabControl tc = (TabControl)c;
                        for (int j = 0; j < tc.TabPages.Count; j++)
                        {
                            i = 0;
                            foreach (string uiText in preUIText)
                            {
                                if (tc.TabPages[j].Text.Trim() == uiText)
                                {
                                    tc.TabPages[j].Text = gIO.uiValue[i];
                                    preUIText[i] = gIO.uiValue[i];
                                    break;
                                }
                                i++;
                            }
                            foreach (Control c2 in tc.TabPages[j].Controls)
                            {
                                if (c2 is ComboBox)
                                    continue;
                                else if (c2 is TextBox)
                                    continue;
                                else if (c2 is NumericUpDown)
                                    continue;
                                else if (c2 is ListBox)
                                    continue;
                                else if (c2 is ListView)
                                {
                                    ListView l = (ListView)c2;
                                    for (int k = 0; k < l.Columns.Count; k++)
                                    {
                                        i = 0;
                                        foreach (string uiText in preUIText)
                                        {
                                            if (l.Columns[k].Text.Trim() == uiText)
                                            {
                                                l.Columns[k].Text = gIO.uiValue[i];
                                                preUIText[i] = gIO.uiValue[i];
                                                break;
                                            }
                                            i++;
                                        }
                                    }
                                }
                                else if (c2 is TabControl)
                                {
                                    TabControl tc2 = (TabControl)c2;
                                    for (int k = 0; k < tc2.TabPages.Count; k++)
                                    {
                                        i = 0;
                                        foreach (string uiText in preUIText)
                                        {
                                            if (tc2.TabPages[k].Text.Trim() == uiText)
                                            {
                                                tc2.TabPages[k].Text = gIO.uiValue[i];
                                                preUIText[i] = gIO.uiValue[i];
                                                break;
                                            }
                                            i++;
                                        }
                                        foreach (Control c3 in tc2.TabPages[k].Controls)
                                        {
                                            if (c3 is ComboBox)
                                                continue;
                                            else if (c3 is TextBox)
                                                continue;
                                            else if (c3 is NumericUpDown)
                                                continue;
                                            else if (c3 is ListBox)
                                                continue;
                                            else if (c3 is ListView)
                                            {
                                                ListView l2 = (ListView)c3;
                                                for (int h = 0; h < l2.Columns.Count; h++)
                                                {
                                                    i = 0;
                                                    foreach (string uiText in preUIText)
                                                    {
                                                        if (l2.Columns[h].Text.Trim() == uiText)
                                                        {
                                                            l2.Columns[h].Text = gIO.uiValue[i];
                                                            preUIText[i] = gIO.uiValue[i];
                                                            break;
                                                        }
                                                        i++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                i = 0;
                                                foreach (string uiText in preUIText)
                                                {
                                                    if (c3.Text.Trim() == uiText)
                                                    {
                                                        c3.Text = gIO.uiValue[i];
                                                        preUIText[i] = gIO.uiValue[i];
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
                                    foreach (string uiText in preUIText)
                                    {
                                        if (c2.Text.Trim() == uiText)
                                        {
                                            c2.Text = gIO.uiValue[i];
                                            preUIText[i] = gIO.uiValue[i];
                                            break;
                                        }
                                        i++;
                                    }
                                }
                            }
                        }
                    }
                    else if (c is ListBox)
                    {
                        continue;
                    }
                    else
                    {
                        i = 0;
                        foreach (string uiText in preUIText)
                        {
                            if (c.Text.Trim() == uiText)
                            {
                                c.Text = gIO.uiValue[i];
                                preUIText[i] = gIO.uiValue[i];
                                break;
                            }
                            i++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Refuses while any plugin form is open. Otherwise it stops plugin polling and suppresses
        /// exception messages while the terminal dialog for currentPort is open, then allows them
        /// again; timer1 stays off until a module node click restarts it.
        /// </summary>
        private void showTool()
        {
            if (Utility.objList.Count > 0)
            {
                MessageBox.Show("Please close all activated form");
                return;
            }
            activated = false;
            timer1.Enabled = false;

            frmTerminal frmTool = new frmTerminal(currentPort);
            if (frmTool.ShowDialog() == DialogResult.OK)
            {
            }
            frmTool.Dispose();
            activated = true;
        }
 
        #region General Function
        /// <summary>
        /// Clears the tree as well as the list, and resets currentPort's stored data when there is
        /// one; AddCOMNode, ResetSearchNode and the Clear button all rely on this.
        /// </summary>
        public void ClearLstV()
        {
            this.treeV.Nodes.Clear();
            if (currentPort != null)
            {
                currentPort.Clear();
            }
            lstV.Items.Clear();
        }

        private void treeV_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
        }

        private void pBar_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// First-time translation. System parameters and UI text are loaded, and each top-level
        /// control gets the configured font: Arial when Var.fontType is 0, Tahoma otherwise, bold
        /// when Var.fontStype is not 0, size Var.fontSize. Captions equal to an entry in gIO.uiName
        /// are replaced by the uiValue at the same position, and each new text is appended to
        /// preUIText for RefreshUIText.
        /// </summary>
        private void LoadUIText()
        {
            Document.LoadSystemPara();
            FontStyle fontStyle = FontStyle.Regular;
            float fontsize = 10;
            int i = 0;
			Document.LoadUIText(ref gIO);
            try
            {
                foreach (Control c in this.Controls)
                {
                    // The font is set before the type checks below, so combo boxes and text boxes
                    // also get it even though their text is not translated.
                    if (Var.fontStype == 0)
                        fontStyle = FontStyle.Regular;
                    else
                        fontStyle = FontStyle.Bold;

                    fontsize = Var.fontSize;

                    if (Var.fontType == 0)
                    {
                        c.Font = new System.Drawing.Font("Arial", fontsize, fontStyle);
                    }
                    else
                    {
                        c.Font = new System.Drawing.Font("Tahoma", fontsize, fontStyle);
                    }


                    if (c is ComboBox)
                    {
                        continue;
                    }
                    else if (c is TextBox)
                    {
                        continue;
                    }
                    else if (c is ToolBar)
                    {
                        ToolBar t = (ToolBar)c;
                        for (int j = 0; j < t.Buttons.Count; j++)
                        {
                            i = 0;
                            // Example: the re-search button's tooltip "Re-Search" found at
                            // position i of uiName becomes uiValue[i], and that value is appended
                            // to preUIText.
                            foreach (string uiName in gIO.uiName)
                            {
                                if (t.Buttons[j].ToolTipText.Trim() == uiName)
                                {
                                    t.Buttons[j].ToolTipText = gIO.uiValue[i];
                                    // Appended, never replaced: each call to this method makes
                                    // preUIText longer.
                                    preUIText.Add(gIO.uiValue[i]);
                                    break;
                                }
                                i++;
                            }
                        }
                    }
                    else if (c is RichTextBox)
                    {
                        continue;
                    }
                    else if (c is ListView)
                    {
                        ListView l = (ListView)c;
                        for (int j = 0; j < l.Columns.Count; j++)
                        {
                            i = 0;
                            foreach (string uiName in gIO.uiName)
                            {
                                if (l.Columns[j].Text.Trim() == uiName)
                                {
                                    l.Columns[j].Text = gIO.uiValue[i];
                                    preUIText.Add(gIO.uiValue[i]);
                                    break;
                                }
                                i++;
                            }
                        }
                    }
                    else if (c is TabControl)
                    {
                        TabControl tc = (TabControl)c;
                        for (int j = 0; j < tc.TabPages.Count; j++)
                        {
                            i = 0;
                            foreach (string uiName in gIO.uiName)
                            {
                                if (tc.TabPages[j].Text.Trim() == uiName)
                                {
                                    tc.TabPages[j].Text = gIO.uiValue[i];
                                    preUIText.Add(gIO.uiValue[i]);
                                    break;
                                }
                                i++;
                            }
                            foreach (Control c2 in tc.TabPages[j].Controls)
                            {
                                if (c2 is ComboBox)
                                    continue;
                                else if (c2 is TextBox)
                                    continue;
                                else if (c2 is NumericUpDown)
                                    continue;
                                else if (c2 is ListBox)
                                    continue;
                                else if (c2 is ListView)
                                {
                                    ListView l = (ListView)c2;
                                    for (int k = 0; k < l.Columns.Count; k++)
                                    {
                                        i = 0;
                                        foreach (string uiName in gIO.uiName)
                                        {
                                            if (l.Columns[k].Text.Trim() == uiName)
                                            {
                                                l.Columns[k].Text = gIO.uiValue[i];
                                                preUIText.Add(gIO.uiValue[i]);
                                                break;
                                            }
                                            i++;
                                        }
                                    }
                                }
                                else if (c2 is TabControl)
                                {
                                    TabControl tc2 = (TabControl)c2;
                                    for (int k = 0; k < tc2.TabPages.Count; k++)
                                    {
                                        i = 0;
                                        foreach (string uiName in gIO.uiName)
                                        {
                                            if (tc2.TabPages[k].Text.Trim() == uiName)
                                            {
                                                tc2.TabPages[k].Text = gIO.uiValue[i];
                                                preUIText.Add(gIO.uiValue[i]);
                                                break;
                                            }
                                            i++;
                                        }
                                        foreach (Control c3 in tc2.TabPages[k].Controls)
                                        {
                                            if (c3 is ComboBox)
                                                continue;
                                            else if (c3 is TextBox)
                                                continue;
                                            else if (c3 is NumericUpDown)
                                                continue;
                                            else if (c3 is ListBox)
                                                continue;
                                            else if (c3 is ListView)
                                            {
                                                ListView l2 = (ListView)c3;
                                                for (int h = 0; h < l2.Columns.Count; h++)
                                                {
                                                    i = 0;
                                                    foreach (string uiName in gIO.uiName)
                                                    {
                                                        if (l2.Columns[h].Text.Trim() == uiName)
                                                        {
                                                            l2.Columns[h].Text = gIO.uiValue[i];
                                                            preUIText.Add(gIO.uiValue[i]);
                                                            break;
                                                        }
                                                        i++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                i = 0;
                                                foreach (string uiName in gIO.uiName)
                                                {
                                                    if (c3.Text.Trim() == uiName)
                                                    {
                                                        c3.Text = gIO.uiValue[i];
                                                        preUIText.Add(gIO.uiValue[i]);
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
                                        if (c2.Text.Trim() == uiName)
                                        {
                                            c2.Text = gIO.uiValue[i];
                                            preUIText.Add(gIO.uiValue[i]);
                                            break;
                                        }
                                        i++;
                                    }
                                }
                            }
                        }
                    }
                    else if (c is ListBox)
                    {
                        continue;
                    }
                    else
                    {
                        i = 0;
                        foreach (string uiName in gIO.uiName)
                        {
                            if (c.Text.Trim() == uiName)
                            {
                                c.Text = gIO.uiValue[i];
                                preUIText.Add(gIO.uiValue[i]);
                                break;
                            }
                            i++;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Walks the same controls as LoadUIText and registers every caption with
        /// Document.AddUITextToIO, passing the trimmed text as both the original and the changed
        /// value. Empty captions are skipped for plain controls but still registered for toolbar
        /// buttons, list columns and tab pages; errors are reported through EventCenter.
        /// </summary>
        private void GetUIText()
        {
            string oriValue = string.Empty;
            string changeValue = string.Empty;
            string valueStr = string.Empty;
            try
            {
                foreach (Control c in this.Controls)
                {
                    if (c is ComboBox)
                    {
                        continue;
                    }
                    else if (c is TextBox)
                    {
                        continue;
                    }
                    else if (c is RichTextBox)
                    {
                        continue;
                    }
                    else if (c is ToolBar)
                    {
                        ToolBar t = (ToolBar)c;
                        for (int j = 0; j < t.Buttons.Count; j++)
                        {
                            valueStr = t.Buttons[j].ToolTipText.Trim();
                            oriValue = valueStr;
                            changeValue = valueStr.Trim();
                            Document.AddUITextToIO(oriValue, changeValue, gIO);
                        }
                    }
                    else if (c is ListView)
                    {
                        ListView l = (ListView)c;
                        for (int j = 0; j < l.Columns.Count; j++)
                        {
                            valueStr = l.Columns[j].Text.Trim();
                            oriValue = valueStr;
                            changeValue = valueStr.Trim();
                            Document.AddUITextToIO(oriValue, changeValue, gIO);
                        }
                    }
                    else if (c is TabControl)
                    {
                        TabControl tc = (TabControl)c;
                        for (int j = 0; j < tc.TabPages.Count; j++)
                        {
                            oriValue = tc.TabPages[j].Text.Trim();
                            changeValue = tc.TabPages[j].Text.Trim();
                            Document.AddUITextToIO(oriValue, changeValue, gIO);
                            foreach (Control c2 in tc.TabPages[j].Controls)
                            {
                                if (c2 is ComboBox)
                                    continue;
                                else if (c2 is TextBox)
                                    continue;
                                else if (c2 is NumericUpDown)
                                    continue;
                                else if (c2 is ListBox)
                                    continue;
                                else if (c2 is ListView)
                                {
                                    ListView l = (ListView)c2;
                                    for (int k = 0; k < l.Columns.Count; k++)
                                    {
                                        valueStr = l.Columns[k].Text.Trim();
                                        oriValue = valueStr;
                                        changeValue = valueStr.Trim();
                                        Document.AddUITextToIO(oriValue, changeValue, gIO);
                                    }
                                }
                                else if (c2 is TabControl)
                                {
                                    TabControl tc2 = (TabControl)c2;
                                    for (int k = 0; k < tc2.TabPages.Count; k++)
                                    {
                                        oriValue = tc2.TabPages[k].Text.Trim();
                                        changeValue = tc2.TabPages[k].Text.Trim();
                                        Document.AddUITextToIO(oriValue, changeValue, gIO);
                                        foreach (Control c3 in tc2.TabPages[k].Controls)
                                        {
                                            if (c3 is ComboBox)
                                                continue;
                                            else if (c3 is TextBox)
                                                continue;
                                            else if (c3 is NumericUpDown)
                                                continue;
                                            else if (c3 is ListBox)
                                                continue;
                                            else if (c3 is ListView)
                                            {
                                                ListView l2 = (ListView)c3;
                                                for (int h = 0; h < l2.Columns.Count; h++)
                                                {
                                                    valueStr = l2.Columns[h].Text.Trim();
                                                    oriValue = valueStr;
                                                    changeValue = valueStr.Trim();
                                                    Document.AddUITextToIO(oriValue, changeValue, gIO);
                                                }
                                            }
                                            else
                                            {
                                                oriValue = c3.Text.Trim();
                                                changeValue = c3.Text.Trim();
                                                if (changeValue != "" && changeValue != null)
                                                {
                                                    Document.AddUITextToIO(oriValue, changeValue, gIO);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    oriValue = c2.Text.Trim();
                                    changeValue = c2.Text.Trim();
                                    if (changeValue != "" && changeValue != null)
                                    {
                                        Document.AddUITextToIO(oriValue, changeValue, gIO);
                                    }
                                }
                            }
                        }
                    }
                    else if (c is ListBox)
                    {
                        continue;
                    }
                    else
                    {
                        oriValue = c.Text.Trim();
                        changeValue = c.Text.Trim();
                        if (changeValue != "" && changeValue != null)
                        {
                            Document.AddUITextToIO(oriValue, changeValue, gIO);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }




        #endregion

    }
}
