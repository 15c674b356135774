/*
 * Main window of the utility. It keeps a tree of communication clients on the left (local COM
 * ports and remote COM ports reached over IP), and a list of the modules a search found on the
 * current client on the right. A search runs inside ClientPort; OnSearchChagneEvent and
 * OnSearchEvent receive its progress, and searchTimer polls currentPort.searchIOList to add new
 * rows and tree children. Picking a tree child or list row loads that module's plugin DLL through
 * Utility.LoadIO, and timer1 then updates the loaded plugins one per tick. Most handlers share and
 * replace currentPort, configIndex, the static searchedStopped flag and the Var wait and lock
 * flags, so the order in which they run matters. SaveSearchMap writes the found modules to a set
 * of project files.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using LANNOTRA;
using System.Reflection;
using System.Diagnostics;
using System.Text;
using System.IO;
namespace DCON_Utility
{
	/// <summary>
	/// Every EventCenter handler subscribed in the constructor writes straight into lstV, treeV or
	/// statusBar. Most methods here also replace currentPort as a side effect, so code that reads
	/// currentPort after calling one of them may see a different client than before.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// The client that searches, tree selection and plugin loading act on. treeV_AfterSelect,
        /// ShowSearchIO, AddIOToNode, LoadClientCOMNode, StartSearch and showCOMOption all reassign
        /// it.
        /// </summary>
        ClientPort currentPort;
        /// <summary>
        /// Temporary holder used while switching to another pooled client; by the end of each
        /// switch it refers to the same client as currentPort.
        /// </summary>
        ClientPort previousPort;

        /// <summary>
        /// Prefix for the window title while searching or loading a project. Within this class it
        /// keeps its initial empty value, so those titles start with a space.
        /// </summary>
        static string titleStr = string.Empty;

        IContainer components;
        /// <summary>
        /// Hand-off between OnSearchChagneEvent, which writes val and statusStr, and
        /// searchTimer_Tick, which copies them to pBar and statusBar. StartSearch fills maxVal,
        /// from which pBar.Maximum is derived.
        /// </summary>
        pBarStruct pStruct = new pBarStruct();
        /// <summary>
        /// Set by OnSearchChagneEvent and cleared by searchTimer_Tick once the progress in pStruct
        /// has been shown. Progress therefore reaches the controls only on a timer tick.
        /// </summary>
        bool searchingProgressFlag;
        /// <summary>
        /// Per-tick marker inside searchTimer_Tick that a found IO still waiting to be shown was
        /// picked this tick.
        /// </summary>
        bool searchedIOFlag;
        /// <summary>
        /// Static run state of a search. StartSearch sets it false, and StopSearch or a finished
        /// searchTimer sets it true. Toolbar, tree and list handlers call StopSearch and then
        /// refuse to act while it is still false.
        /// </summary>
        static bool searchedStopped = true;
        /// <summary>
        /// False from StartSearch until OnSearchDone or StopSearchTimer sets it. searchTimer stops
        /// itself once it is true and a tick finds nothing new to show.
        /// </summary>
        bool searchFinished = true;
        /// <summary>
        /// Scratch reference to the top tree node the last method built or located. AddIOToNode and
        /// UpdateSearchNode add or rewrite children under whatever it points to, so it must be set
        /// to the IO's port node before children are added.
        /// </summary>
        TreeNode rootNode = new TreeNode();
        /// <summary>
        /// CIO that holds only UI text and tool settings for this form: uiName, uiValue, LangSaved
        /// and uiName. It is the one passed to Document's UI language routines.
        /// </summary>
        CIO gIO;
        /// <summary>
        /// Captions this form currently shows after translation, in the order LoadUIText applied
        /// them. RefreshUIText looks a caption up here and replaces it with gIO.uiValue at the
        /// position where it matched, then stores the new caption at that position.
        /// </summary>
        List<string> preUIText = new List<string>();
        /// <summary>
        /// High-resolution tick source. timer1_Tick uses it to time how long Var.waitFlag has been
        /// held.
        /// </summary>
        HiPerfTimer hTimer = new HiPerfTimer();
        private System.Windows.Forms.ListView lstV;
        private System.Windows.Forms.ColumnHeader clmModule;
        private System.Windows.Forms.ColumnHeader clmAddress;
        private System.Windows.Forms.ColumnHeader clmBaudrate;
        private System.Windows.Forms.ColumnHeader clmChecksum;
        private System.Windows.Forms.ColumnHeader clmFormat;
        private System.Windows.Forms.ColumnHeader clmStatus;
        private System.Windows.Forms.ColumnHeader clmDescr;
        private System.Windows.Forms.ToolBar searchBar;
        private System.Windows.Forms.ToolBarButton tlStartSearch;
        private System.Windows.Forms.ToolBarButton tlStopSearch;
        private System.Windows.Forms.ProgressBar pBar;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.ToolBarButton tlComport;
        private System.Windows.Forms.ToolBarButton tlTool;
        private System.Windows.Forms.ToolBarButton tlLogger;
        private System.Windows.Forms.ToolBarButton tlAbout;
        private System.Windows.Forms.ToolBarButton tlBackplaneConfig;
        private System.Windows.Forms.ToolBarButton tlRemoteConfig;
        private System.Windows.Forms.ToolBarButton tlRUOffline;
        private System.Windows.Forms.ToolBarButton tlLanguage;
        private System.Windows.Forms.Timer searchTimer;
        private TreeView treeV;
        /// <summary>
        /// Static index of the list row or tree child last chosen for configuration.
        /// OnUpdateIOParameter, OnUpdateAddress and UpdateSearchNode rewrite the row and the tree
        /// child at this index, so it has to match the IO being configured.
        /// </summary>
        private static int configIndex = 0;
        /// <summary>
        /// Title text built from the assembly version in the constructor. SaveSearchMap also passes
        /// it to frmDesc as the path argument in new-description mode, where the file is not read.
        /// </summary>
        private static string VerStr = string.Empty;
        /// <summary>
        /// Status bar text of the active client followed by " =&gt; ", refreshed by SetActiveCOM.
        /// </summary>
        private static string SearchClientInfo = string.Empty;
        ArrayList IOList = new ArrayList();
        /// <summary>
        /// Cursor captured when the form is built. Load failures and OnFormActivated put it back
        /// after the wait cursor was shown.
        /// </summary>
        Cursor current = Cursor.Current;
        public string assemName = String.Empty;
        public string assemVer=String.Empty;
        private OpenFileDialog opDlg;
        private SaveFileDialog svDlg;
        private ImageList imgList;
        private ToolBarButton tlSaveProject;
        private ToolBarButton tlLoadProject;
        private ColumnHeader clmComment;
        /// <summary>
        /// Cleared while a modal tool form or a tool DLL runs and set back afterwards.
        /// frmMain_Activated and OnFormActivated also set it.
        /// </summary>
        private bool activated;//for COMPORTLED
        /// <summary>
        /// Set at the end of StartSearch. Once it is true, OnSearchEvent passes every online IO on,
        /// including ones already shown.
        /// </summary>
        private bool searchFlag;
        /// <summary>
        /// Port number whose modules ShowSearchIO and AddIOToNode lay out as backplane slots.
        /// frmMain_Load sets a default per OS platform, and backplane clients overwrite it with
        /// their own port number.
        /// </summary>
        private short backplanePort;
        private int trySearchCnt;//flash programme
        /// <summary>
        /// The COM1 client, the UI-text CIO, Utility, the pool's port list and the tool INI are all
        /// set up before InitializeComponent, so frmMain_Load can already read gIO.LangSaved and
        /// the pool. The form then subscribes to the static EventCenter events. frmMain_Closing
        /// unsubscribes only doIOConfigEvent and ExceptionEvent.
        /// </summary>
        public frmMain()
		{
            currentPort = new ClientPort(1);
            gIO = new CIO(currentPort);
            gIO.module.ID = "Main";
            Utility.Init();
            ClientPool.LoadPacPortList();
            Document.LoadToolINI(ref gIO);
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            AssemblyName executingName = executingAssembly.GetName();
            assemName = executingName.Name;
            assemVer = executingName.Version.ToString();
            InitializeComponent();
            VerStr = "DCON Utility Pro CE V " + assemVer;
            // EventCenter events are static, so each subscription ties this form instance to every
            // later raise of that event for as long as it stays subscribed.
            EventCenter.SearchingEvent += new EventCenter.SearchingProgressHandler(OnSearchChagneEvent);
            EventCenter.FindIOEvent += new EventCenter.IOFoundEventHandler(OnSearchEvent);
            EventCenter.updateAddressEvent += new EventCenter.ChangeAddressHandler(OnUpdateAddress);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.FormActivatedEvent += new EventCenter.FormActivatedHandler(OnFormActivated);
            EventCenter.OnAddCOMNodeEvent += new EventCenter.AddCOMNodeHandler(OnAddCOMNode);
            EventCenter.OnAddTcpNodeEvent += new EventCenter.AddTcpNodeHandler(OnAddTcpNode);
            EventCenter.doIOConfigEvent += new EventCenter.ForIOConfigEventHandler(OnIOConfigEvent);
            EventCenter.doUpdateMessageEvent += new EventCenter.UpdatedMessageHandler(OnIOUpdateMessageEvent);
            EventCenter.SearchDoneEvent += new EventCenter.SearchingDoneHandler(OnSearchDone);
            EventCenter.doUpdateIOEvent += new EventCenter.UpdatedIOHandler(OnUpdateIOParameter);
            EventCenter.doActivateUIEvent += new EventCenter.ActivateUIHandler(OnActivateUI);
        }

        /// <summary>
        /// Looks up the pooled client for a COM number and adds its tree node. A port the pool does
        /// not know returns null and is ignored.
        /// </summary>
        void OnAddCOMNode(int port)
        {
            ClientPort tempPort = ClientPool.GetClientPort((short)port);
            if (tempPort != null)
                AddCOMNode(tempPort);
        }

        /// <summary>
        /// Same as OnAddCOMNode for a remote client, identified by PAC name, IP and TCP port. A
        /// null lookup adds nothing.
        /// </summary>
        void OnAddTcpNode(string pacName, string ip, short tcpPort)
        {
            ClientPort tempPort = ClientPool.GetClientPort(pacName, ip, tcpPort);
            if (tempPort != null)
                AddCOMNode(tempPort);
        }

        /// <summary>
        /// Adds one top tree node for a client unless a node for it is already there. Either way
        /// the module list is cleared first. Node text encodes the client in colon-separated
        /// fields: local nodes look like "COM3", "COM3:Backplane" or "COM3:Open Failed", and remote
        /// nodes like "IP:&lt;ip&gt;:COM2:&lt;pac&gt;" with optional ":Backplane", ":XVBoard",
        /// ":Not exist" or ":Open Failed". Every other method here parses these texts back by
        /// splitting on ':'.
        /// </summary>
        void AddCOMNode(ClientPort addedClient)
        {
            bool exist = false;
            ClearLstV();
            if (addedClient.CommInterface == 0)
            {
                foreach (TreeNode t in treeV.Nodes)
                {
                    // For example, "COM3:Backplane" splits into "COM3" and "Backplane", and
                    // Substring(3) of the first field gives "3".
                    String[] infoCol = t.Text.Split(':');
                    // Only the number after "COM" is compared, so "COM3", "COM3:Backplane" and
                    // "COM3:*" all count as port 3.
                    if (infoCol[0].IndexOf("COM") >= 0 && Convert.ToInt16(infoCol[0].Substring(3)) == addedClient.portNum)
                    {
                        exist = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (TreeNode t in treeV.Nodes)
                {
                    String[] infoCol = t.Text.Split(':');
                    // Field 2 of an IP node holds "COMn", while the client's tcpPort is n + 10000.
                    // So "IP:<ip>:COM2:..." matches tcpPort 10002.
                    if (infoCol[0] == "IP" && infoCol[1] == addedClient.IP && Convert.ToInt16(infoCol[2].Substring(3)) + 10000 == addedClient.tcpPort)
                    {
                        // The field count decides whether a matching IP node counts as this
                        // client. Exactly four fields match a backplane client and exactly three
                        // fields match a non-backplane one. Any other count is treated as absent,
                        // and a new node is added.
                        if ((infoCol.Length == 4 && addedClient.backplaneCom == true) ||//new version included remote pac
                            (infoCol.Length == 3 && addedClient.backplaneCom == false))
                        {
                            exist = true;
                            break;
                        }
                    }
                }
            }
            if (!exist)
            {
                // A fresh node is built each time, so the earlier rootNode is left where it was.
                rootNode = new TreeNode();
                if (addedClient.CommInterface == 0)
                {
                    if (addedClient.backplaneCom)
                    {
                        // existState as used in these texts: 1 means opened, 0 means the open
                        // failed, and -1 means the port does not exist. For backplane and XV-board
                        // clients, any value other than 1 is shown as "Open Failed".
                        if (addedClient.existState == 1)
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":" + "Backplane";
                        else
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":" + "Backplane" + ":" + "Open Failed";
                    }
                    else if (addedClient.xvCom)
                    {
                        if (addedClient.existState == 1)
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":" + "XVBoard";
                        else
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":" + "XVBoard" + ":" + "Open Failed";
                    }
                    else
                    {
                        // Plain COM ports distinguish all three states. A value of 1 or any other
                        // value not listed gets the bare "COMn" text.
                        if (addedClient.existState == -1)
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":" + "Not exist";
                        else if (addedClient.existState == 0)
                            rootNode.Text = "COM" + addedClient.portNum.ToString() + ":" + "Open Failed";
                        else
                            rootNode.Text = "COM" + addedClient.portNum.ToString();
                    }
                }
                else
                {
                    // Remote nodes repeat the same state rules, with the client's IP, its COM
                    // number and its PAC name in fields 1 to 3.
                    if (addedClient.backplaneCom)
                    {
                        if (addedClient.existState == 1)
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":" +addedClient.remotePAC + ":Backplane";
                        else
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":" + addedClient.remotePAC + ":Backplane" + ":" + "Open Failed";
                    }
                    else if (addedClient.xvCom)
                    {
                        if (addedClient.existState == 1)
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":" + addedClient.remotePAC + ":XVBoard";
                        else
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":" + addedClient.remotePAC + ":XVBoard" + ":" + "Open Failed";
                    }
                    else
                    {
                        if (addedClient.existState == -1)
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":" + addedClient.remotePAC + ":" + "Not exist";
                        else if (addedClient.existState == 0)
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":" + addedClient.remotePAC + ":" + "Open Failed";
                        else
                            rootNode.Text = "IP:" + addedClient.IP + ":COM" + addedClient.portNum.ToString() + ":" + addedClient.remotePAC;
                    }
                }
                // New nodes go to the end, so top nodes appear in the order clients were added.
                treeV.Nodes.Add(rootNode);
            }
        }


        /// <summary>
        /// Runs after a plugin reports new settings for an IO. It rewrites columns 1 to 4 of the
        /// row at configIndex, then the matching tree child. The address shows as decimal plus
        /// two-digit hex: netAddress 10 gives "10[0Ah]". Baud, checksum and format come from Var
        /// lookup tables indexed by the IO's stored indexes.
        /// </summary>
        void OnUpdateIOParameter(CIO io)
        {
            lstV.Items[configIndex].SubItems[1].Text = io.netAddress.ToString() + String.Format("[{0:X2}h]", io.netAddress);
            lstV.Items[configIndex].SubItems[2].Text = Var.BaudRateSelection[io.useBaudrate].ToString();
            lstV.Items[configIndex].SubItems[3].Text = Var.checksumStr[io.useChecksum];
            lstV.Items[configIndex].SubItems[4].Text = Var.parityS[io.parityIndex];
            // The tree child at the same configIndex is rewritten so tree and list stay in step.
            UpdateSearchNode(io);
        }

        /// <summary>
        /// Finds the top node of the IO's client, then rewrites its child at configIndex. The ID
        /// field and the last field are kept, and the parameters in between are rebuilt. For
        /// example, a child "&lt;id&gt;:01:6:0:&lt;fmt&gt;:&lt;proto&gt;:&lt;state&gt;" with
        /// netAddress 0x02 becomes "&lt;id&gt;:02:6:0:&lt;fmt&gt;:&lt;proto&gt;:&lt;state&gt;".
        /// Only the first matching top node is handled.
        /// </summary>
        void UpdateSearchNode(CIO io)
        {
            String[] infoCol;
            String tempInfo = String.Empty;

            foreach (TreeNode t in treeV.Nodes)
            {
                infoCol = t.Text.Split(':');
                if (io.useInterface == 0)
                {
                    // Local IOs match a node by the number after "COM" against io.usePort.
                    if (infoCol[0].IndexOf("COM") >= 0 && Convert.ToInt16(infoCol[0].Substring(3)) == io.usePort)
                    {
                        int cnt = 0;
                        rootNode = t;
                        foreach (TreeNode tn in rootNode.Nodes)
                        {
                            if (cnt == configIndex)
                            {
                                String[] tempCol = tn.Text.Split(':');
                                // Children of a backplane client carry slot-based text, so only
                                // backplanePort is refreshed and the text is left as it was.
                                if (currentPort.backplaneCom)
                                {
                                    backplanePort = currentPort.portNum;
                                    break;
                                }
                                // Sub-COM children show an alias with ":RS-232" and have no
                                // parameters to rewrite.
                                if (io.module.subCOMFlag)
                                    break;
                                // Address as two hex digits and baud index as one hex digit,
                                // followed by checksum and the parity and protocol tokens from Var
                                // tables. This is the same layout AddIOToNode writes and
                                // treeV_AfterSelect parses.
                                tempInfo = String.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}:", io.netAddress,
                                    io.useBaudrate,
                                    io.useChecksum,
                                    Var.parityFormatStr[io.parityIndex],
                                    Var.protocolFormat[io.useProtocol]);
                                tn.Text = tempCol[0] + tempInfo + tempCol[tempCol.Length - 1];
                                break;
                            }
                            cnt++;
                        }
                        // Stops at the first top node of the matching port, whether or not a child
                        // was rewritten.
                        break;
                    }
                }
                else// IP mode
                {
                    // Remote IOs match on "IP" in field 0, the IP in field 1, and the number after
                    // "COM" in field 2 compared directly with io.usePort, without the 10000 offset
                    // that tcpPort carries.
                    if (infoCol[0] == "IP" && infoCol[1] == io.IP && Convert.ToInt16(infoCol[2].Substring(3)) == io.usePort)
                    {
                        int cnt = 0;
                        rootNode = t;
                        foreach (TreeNode tn in rootNode.Nodes)
                        {
                            if (cnt == configIndex)
                            {
                                String[] tempCol = tn.Text.Split(':');
                                if (currentPort.backplaneCom)
                                {
                                    backplanePort = currentPort.portNum;
                                    break;
                                }
                                if (io.module.subCOMFlag)
                                    break;
                                tempInfo = String.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}:", io.netAddress,
                                    io.useBaudrate,
                                    io.useChecksum,
                                    Var.parityFormatStr[io.parityIndex],
                                    Var.protocolFormat[io.useProtocol]);
                                tn.Text = tempCol[0] + tempInfo + tempCol[tempCol.Length - 1];
                                break;
                            }
                            cnt++;
                        }
                        break;
                    }
                }
            }
        }

        //Active from devices
        void OnActivateUI(CIO io)
        {

            try
            {
                // Events for an IO that is quitting are dropped. Otherwise the status bar shows
                // "Done" and matching plugins are activated.
                if (io.quit == false)
                {
                    statusBar.Text = "Done";
                    if (Utility.objList.Count > 0)
                    {
                        //show
                        foreach (IPlugin p in Utility.objList)
                        {
                            // A plugin matches when its IO equals this one in port, baud, module
                            // ID, protocol, address, checksum, parity, data bits, stop bits and
                            // slot. Every matching plugin is activated, not just the first.
                            CIO pluginIO = p.GetIO();
                            if (pluginIO.usePort == io.usePort &&
                                 pluginIO.useBaudrate == io.useBaudrate &&
                                 pluginIO.module.ID == io.module.ID &&
                                 pluginIO.useProtocol == io.useProtocol &&
                                 pluginIO.netAddress == io.netAddress &&
                                 pluginIO.useChecksum == io.useChecksum &&
                                 pluginIO.useParity == io.useParity &&
                                 pluginIO.useDataBit == io.useDataBit &&
                                 pluginIO.useStopBit == io.useStopBit &&
                                 pluginIO.slotLocate == io.slotLocate)
                                p.DoActivate();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the module ID and are not shown to the user.
                Document.TLog("Exception", io.module.ID + "," + ex.Message);
            }
        }

        #region Save project
        /// <summary>
        /// Writes a project for every pooled client's found IOs. First a description is collected
        /// through frmDesc. The chosen .txt file gets a [COMMENT] block, [END], a blank line and
        /// one searchedInfoStr line per supported module. A "config" folder next to it then
        /// receives &lt;name&gt;.dat with command sections, &lt;name&gt;.rtu with Modbus set
        /// commands, and &lt;name&gt;.cfg with descriptions. Backplane clients also get an .ini and
        /// an older-style .cfg under Document.autoConfigPath. Cancelling the dialog writes nothing,
        /// and any exception ends with a message box titled with the file name.
        /// </summary>
        void SaveSearchMap(string file)
        {
            string tempStr = file;
            string iniDir = string.Empty;
            string sSource = String.Empty;
            List<string> noConfigModuleList = new List<string>();
            string localPath = String.Empty;
            string localfile = file;
            #region split file path
            // Splitting on backslashes and cutting off the last part leaves the folder with its
            // trailing backslash: "dir\p\p.txt" gives "dir\p\".
            string[] spCol = localfile.Split('\\');
            localPath = file.Substring(0, file.Length - spCol[spCol.Length - 1].Length); 
            #endregion

            try
            {
                List<String> descriptList = new List<string>();
                string pStr = string.Empty, gen = string.Empty;
                string[] col = localfile.Split('\\');
                tempStr = col[col.Length - 1];
                // In new-description mode frmDesc's constructor returns before reading any file,
                // so VerStr serves only as the path argument and no file is opened.
                frmDesc f = new frmDesc(VerStr, false, "");
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // saveDescr drops carriage returns and splits the description at line feeds,
                    // so each line of the dialog becomes one list entry.
                    descriptList = f.saveDescr;

                    StreamWriter sw = new StreamWriter(localfile, false, System.Text.Encoding.Default); //保存最後結構面資訊
                    Document.TLog("Search", "Save Map " + localfile);

                    #region original info
                    // frmDesc in load mode reads the lines after "[COMMENT]" up to the first line
                    // that equals "[END]". A description line that is exactly "[END]" would
                    // therefore cut the description short when the project is loaded.
                    sw.WriteLine("[COMMENT]");
                    foreach (string s in descriptList)
                    {
                        sw.WriteLine(s);
                    }
                    sw.WriteLine("[END]");
                    // gen is still empty at this point, so this writes a blank separator line
                    // after the description block.
                    sw.WriteLine(gen);
                    foreach (ClientPort clientP in ClientPool.clientList)
                    {
                        if (clientP.searchIOList.Count > 0)
                        {
                            foreach (CIO io in clientP.searchIOList)
                            {
                                // Unconfigured IDs are collected before the support check below,
                                // so a module that is skipped as unsupported can still appear in
                                // the warning.
                                if (!io.alreadyConfig)
                                    noConfigModuleList.Add(io.module.ID);

                                // MCU and remote 8K modules, IDs containing "XV", and IDs starting
                                // with "Z" or "P" are left out of the .txt file, each with its own
                                // warning box. An empty ID makes Substring throw, and the outer
                                // catch then ends the whole save.
                                if (io.module.dconMCU || io.module.remote8K || io.module.ID.IndexOf("XV") >= 0 || io.module.ID.Substring(0, 1) == "Z" || io.module.ID.Substring(0, 1) == "P")
                                {
                                    MessageBox.Show("Does not support " + io.module.ID, "Warning");
                                }
                                else
                                {
                                    // searchedInfoStr is the semicolon-joined line ShowSearchIO
                                    // built: port, ID with channel counts, address, baud,
                                    // checksum, format, kind, description, firmware and protocol,
                                    // followed by the IP.
                                    sw.WriteLine(io.searchedInfoStr);
                                    Document.TLog("Search", "Save Map " + io.searchedInfoStr);
                                }

                            }
                        }
                    }
                    // The .txt file is complete at this point. The warning and the config files
                    // below do not change it.
                    sw.Close();
                    if (noConfigModuleList.Count > 0)
                    {
                        // The warning lists IDs three to a line. Positions 0 and 1 of each group
                        // end with a comma and position 2 ends with a line break. For example, A,
                        // B, C and D produce "A,B,C\n\rD,".
                        StringBuilder sbNoConfigList=new StringBuilder("");
                        int count=0;
                        foreach (string id in noConfigModuleList)
                        {
                            if (count % 3 < 2)
                            {
                                if (count == noConfigModuleList.Count)
                                    sbNoConfigList.Append(id + "\n\r");
                                else
                                    sbNoConfigList.Append(id + ",");
                            }
                            else
                            {
                                sbNoConfigList.Append(id + "\n\r");
                            }
                            count++;
                        }
                        MessageBox.Show("The following modules don't have any configurations, \n\r" + sbNoConfigList.ToString() + "\n\r" + "  1. Check \"Search and Get I/O Config.\" to get settings for all modules.\n\r" + "  2. Or, click the specified module name to load settings.", "Warning");
                    }
                    #endregion


                    #region copy to config path
                    // The config folder sits beside the chosen file. For "dir\p\p.txt" the folder
                    // is "dir\p\config\", and the separator is added even when the path has no
                    // folder part.
                    string localDir = string.Empty;
                    if (col.Length > 0)
                        for (int i = 0; i < col.Length - 1; i++)
                            localDir += col[i] + "\\";
                    localDir += "config\\";
                    FileUtil.MKDir(localDir);
                    Document.TLog("Search", "Save MKDir " + localDir);
                    // Only the text before the first dot is kept, so "p.v2.txt" gives the base
                    // name "p" for every config file.
                    string[] fileCol = tempStr.Split('.');
                    file = localDir + fileCol[0] + ".dat";
                    // The .txt writer is reused for the .dat file. The .rtu writer is opened at
                    // the same time, and both stay open across all clients until the loop ends.
                    sw = new StreamWriter(file, false, System.Text.Encoding.Default);
                    string rtuFileName = localDir + fileCol[0] + ".rtu";
                    StreamWriter swRtu = new StreamWriter(rtuFileName, false, System.Text.Encoding.Default);

                    foreach (ClientPort clientP in ClientPool.clientList)
                    {
                        // Backplane clients get an extra .ini in Document.autoConfigPath. It has a
                        // "[COMMENTS]" header, plural unlike the .txt, the same description lines,
                        // then one [SlotN] section per IO with ID, Firmware, a hex TOTAL and
                        // numbered C entries.
                        if (clientP.backplaneCom)
                        {
                            iniDir = Document.autoConfigPath;
                            FileUtil.MKDir(iniDir);
                            Document.TLog("Search", "old MKDir " + iniDir);
                            StreamWriter iniSw = new StreamWriter(iniDir + fileCol[0] + ".ini", false, System.Text.Encoding.Default);//new version ini
                            iniSw.WriteLine("[COMMENTS]");
                            foreach (string s in descriptList)
                            {
                                iniSw.WriteLine(s);
                            }
                            iniSw.WriteLine("[END]");
                            if (clientP.searchIOList.Count > 0)
                            {                                
                                foreach (CIO io in clientP.searchIOList)
                                {
                                    iniSw.WriteLine("[Slot" + io.slotLocate.ToString() + "]");
                                    iniSw.WriteLine("ID=" + io.module.ID);
                                    iniSw.WriteLine("Firmware=" + io.module.Firmware);
                                    // Protocol values ordered below MODBUSRTU store their commands
                                    // in offlineCmdList. MODBUSRTU and values above it use
                                    // modSETCmdList.
                                    if (io.useProtocol < (int)Protocols.MODBUSRTU)
                                    {
                                        // TOTAL and the keys are hex. 26 commands give "TOTAL=1A"
                                        // followed by keys C00 to C19.
                                        iniSw.WriteLine("TOTAL=" + io.offlineCmdList.Count.ToString("X"));
                                        if (io.offlineCmdList.Count > 0)
                                        {
                                            int j = 0;
                                            foreach (string cmd in io.offlineCmdList)
                                            {
                                                // The key is "C" plus the two-digit hex index, so j
                                                // = 10 gives "C0A".
                                                pStr = string.Format("{0}={1}", "C" + j.ToString("X2"), cmd);
                                                iniSw.WriteLine(pStr);
                                                j++;
                                            }                                            
                                        }
                                    }
                                    else
                                    {                                        
                                        iniSw.WriteLine("TOTAL=" + io.modSETCmdList.Count.ToString("X"));
                                        if (io.modSETCmdList.Count > 0)
                                        {                                            
                                            int j = 0;
                                            foreach (string cmd in io.modSETCmdList)
                                            {
                                                pStr = string.Format("{0}={1}", "C" + j.ToString("X2"), cmd);
                                                iniSw.WriteLine(pStr);
                                                j++;
                                            }                                            
                                        }
                                    }                                    
                                }

                            }
                            iniSw.Flush();
                            iniSw.Close();
                        }
                        if (clientP.searchIOList.Count > 0)
                        {
                            foreach (CIO io in clientP.searchIOList)
                            {
                                // MCU and remote 8K modules get no section in the .dat and .cfg
                                // files. Every other IO gets a section, which is empty when it
                                // holds no commands.
                                if (!io.module.dconMCU && !io.module.remote8K)
                                {
                                    // The section header comes from Utility.ToIOCommStr, and each
                                    // section ends with an "END" line.
                                    sw.WriteLine("[" + Utility.ToIOCommStr(io) + "]");
                                    if (io.useProtocol < (int)Protocols.MODBUSRTU)
                                    {
                                        // Commands are written only for a configured module that
                                        // holds offline commands.
                                        if (io.offlineCmdList.Count > 0 && io.alreadyConfig)
                                        {
                                            int cnt = 0;
                                            string cmdStr = string.Empty;
                                            foreach (string cmd in io.offlineCmdList)
                                            {
                                                // The first command gets this module's address
                                                // written into it. Characters 0 and 1 are kept, the
                                                // next two are replaced by netAddress in two hex
                                                // digits, and the rest follows from index 4. For
                                                // example, "abcdEF" with netAddress 0x1F becomes
                                                // "ab1FEF".
                                                if (cnt == 0)
                                                    cmdStr = cmd.Substring(0, 2) + io.netAddress.ToString("X2") + cmd.Substring(4);
                                                else
                                                    cmdStr = cmd;
                                                // Each entry is written under its title only if its
                                                // description is non-empty or its title is
                                                // RESPONSE_DELAY_TIME. The description and title
                                                // lists are indexed by the command's position, so
                                                // they must be at least as long as offlineCmdList.
                                                String descStr = io.cmdDescList[cnt];
                                                if (descStr.Length > 0 || io.offlineTitleList[cnt] == "RESPONSE_DELAY_TIME")
                                                {
                                                    pStr = string.Format("{0}={1}", io.offlineTitleList[cnt], cmdStr);
                                                    sw.WriteLine(pStr);
                                                }
                                                else
                                                {
                                                    // Commands filtered out are not written to the file.
                                                    // Only an empty console line marks them.
                                                    Console.WriteLine("");
                                                }
                                                cnt++;
                                            }
                                        }
                                    }
                                    else if (io.useProtocol >= (int)Protocols.MODBUSRTU)
                                    {
                                        // Modbus GET entries are written as "title = command =
                                        // response", one per recorded response, when the title
                                        // contains "GET" in any case. Titles and commands are
                                        // looked up at the response's position.
                                        if (io.modGETCmdList.Count > 0 && io.alreadyConfig)
                                        {
                                            int cnt = 0;
                                            foreach (string recCmd in io.modGETRecList)
                                            {
                                                if (io.modGETTitleList[cnt].ToUpper().IndexOf("GET") >= 0)
                                                {
                                                    String sCmd = String.Empty; String sRecCmd = String.Empty;
                                                    sCmd = io.modGETCmdList[cnt].Trim();
                                                    sRecCmd = recCmd.Trim();
                                                    pStr = string.Format("{0} = {1} = {2}", io.modGETTitleList[cnt], sCmd, sRecCmd);
                                                    sw.WriteLine(pStr);
                                                }
                                                cnt++;
                                            }

                                        }
                                        // Set commands go to the .rtu file in their own section,
                                        // headed like the .dat section and ended by "END". A
                                        // section is written only if the module is configured and
                                        // has set commands.
                                        if (io.modSETCmdList.Count > 0 && io.alreadyConfig)
                                        {
                                            swRtu.WriteLine("[" + Utility.ToIOCommStr(io) + "]");
                                            int cnt = 0;
                                            foreach (string setCmd in io.modSETTitleList)
                                            {
                                                // Unlike the GET check, this test is case-sensitive
                                                // and needs "SET" in upper case.
                                                if (setCmd.IndexOf("SET") >= 0)
                                                {
                                                    String sCmd = String.Empty; String sSetCmd = String.Empty;
                                                    sSetCmd = io.modSETCmdList[cnt].Trim();
                                                    // The first two characters are replaced by the
                                                    // address in two hex digits: "01060001" with
                                                    // netAddress 3 becomes "03060001".
                                                    sSetCmd = io.netAddress.ToString("X2") + sSetCmd.Substring(2);//set netAddr to cmd
                                                    sSource = sSetCmd;
                                                    sCmd = setCmd.Trim();
                                                    pStr = string.Format("{0} = {1}", sCmd, sSource);
                                                    swRtu.WriteLine(pStr);
                                                }
                                                cnt++;
                                            }
                                            swRtu.WriteLine("END");
                                        }

                                    }
                                    sw.WriteLine("END");
                                }
                            }
                        }
                    }
                    sw.Close();
                    swRtu.Close();
                    // The main .cfg is written in UTF-8, while every other file here uses the
                    // system default encoding.
                    file = localDir + fileCol[0] + ".cfg";
                    sw = new StreamWriter(file, false, System.Text.Encoding.UTF8);

                    foreach (ClientPort clientP in ClientPool.clientList)
                    {
                        if (clientP.backplaneCom)
                        {
                            // The older-style .cfg goes into a "config" folder inside the folder
                            // that received the .ini above.
                            iniDir += @"config\";
                            FileUtil.MKDir(iniDir);
                            StreamWriter oldSw = new StreamWriter(iniDir + fileCol[0] + ".cfg", false, System.Text.Encoding.Default);

                            if (clientP.searchIOList.Count > 0)
                            {
                                foreach (CIO io in clientP.searchIOList)
                                {
                                    // Only configured IOs get a [SlotN] section in this file.
                                    if (io.alreadyConfig)
                                    {
                                        oldSw.WriteLine("[Slot" + io.slotLocate.ToString() + "]");
                                        oldSw.WriteLine("ID=" + io.module.ID);
                                        oldSw.WriteLine("Firmware=" + io.module.Firmware);
                                        if (io.useProtocol < (int)Protocols.MODBUSRTU)
                                        {
                                            // Offline titles are paired with their descriptions as
                                            // "title = description", using the same filter as the
                                            // .dat file.
                                            if (io.offlineTitleList.Count > 0)
                                            {
                                                int cnt = 0;
                                                foreach (string cmd in io.offlineTitleList)
                                                {
                                                    string descStr = io.cmdDescList[cnt];
                                                    if (descStr.Length > 0 || io.offlineTitleList[cnt] == "RESPONSE_DELAY_TIME")
                                                    {
                                                        descStr = io.cmdDescList[cnt];
                                                        pStr = string.Format("{0} = {1}", cmd, descStr);
                                                        oldSw.WriteLine(pStr);
                                                    }
                                                    cnt++;
                                                }
                                            }
                                        }
                                        else if (io.useProtocol >= (int)Protocols.MODBUSRTU)
                                        {
                                            // Modbus titles are written with their descriptions
                                            // without any GET filter. cmdDescList must be at least
                                            // as long as modGETTitleList.
                                            if (io.modGETTitleList.Count > 0)
                                            {
                                                int cnt = 0;
                                                foreach (string cmd in io.modGETTitleList)
                                                {
                                                    string descStr = io.cmdDescList[cnt];
                                                    {
                                                        descStr = io.cmdDescList[cnt];
                                                        pStr = string.Format("{0} = {1}", cmd, descStr);
                                                        oldSw.WriteLine(pStr);
                                                    }
                                                    cnt++;
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            oldSw.Flush();
                            oldSw.Close();
                        }
                        // The main .cfg mirrors the .dat sections but writes "title = description"
                        // in place of raw commands.
                        if (clientP.searchIOList.Count > 0)
                        { 
                            foreach (CIO io in clientP.searchIOList)
                            {
                                if (!io.module.dconMCU && !io.module.remote8K)
                                {
                                    sw.WriteLine("[" + Utility.ToIOCommStr(io) + "]");
                                    if (io.useProtocol < (int)Protocols.MODBUSRTU)
                                    {
                                        if (io.offlineCmdList.Count > 0 && io.alreadyConfig)
                                        {
                                            int cnt = 0;
                                            foreach (string cmd in io.offlineTitleList)
                                            {
                                                string descStr = io.cmdDescList[cnt];
                                                if (descStr.Length > 0 || io.offlineTitleList[cnt] == "RESPONSE_DELAY_TIME")
                                                {
                                                    descStr = io.cmdDescList[cnt];
                                                    pStr = string.Format("{0} = {1}", cmd, descStr);
                                                    sw.WriteLine(pStr);
                                                }
                                                cnt++;
                                            }
                                        }
                                    }
                                    else if (io.useProtocol >= (int)Protocols.MODBUSRTU)
                                    {
                                        if (io.modGETCmdList.Count > 0 && io.alreadyConfig)
                                        {
                                            int cnt = 0;
                                            foreach (string cmd in io.modGETTitleList)
                                            {
                                                // Only titles containing "GET", in any case, are
                                                // written, and each value ends with a trailing
                                                // space.
                                                if (cmd.ToUpper().IndexOf("GET") >= 0)
                                                {
                                                    pStr = string.Format("{0} = {1} ", cmd, io.cmdDescList[cnt]);
                                                    sw.WriteLine(pStr);
                                                }
                                                cnt++;
                                            }
                                        }
                                    }
                                    sw.WriteLine("END");
                                }
                            }
                        }
                    }
                    sw.Close();
                    // The success message names the folder of the .txt file, not the file itself.
                    MessageBox.Show("Project " + localPath + " has been saved", "Saved successfully");
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The dialog title is the chosen file name, which helps tell which save failed.
                MessageBox.Show("Save project failed " + ex.Message, tempStr);
            }
        }
        #endregion

		#region toolBar
		/// <summary>
		/// Every toolbar click first stops a running search. If Var.lockUI is set, the click only
		/// stops the search and clears the lock, and the button's own action does not run.
		/// Otherwise the action is chosen by the button's Tag string, which InitializeComponent
		/// assigns.
		/// </summary>
		private void searchBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            String pathStr = String.Empty;
            string sTag = string.Empty;
            if (Var.lockUI == true)
            {
                StopSearch();
                Var.lockUI = false;
                return;
            }
            // After the short pause, the click is ignored if a search is still marked as running.
            StopSearch();
            Thread.Sleep(100);
            if (searchedStopped == false)
                return;
            Text = titleStr;
            sTag = e.Button.Tag.ToString();
            switch (sTag)
            {
                case "comport":
                    {
                        showCOMOption();
                    }
                    break;
                case "startsearch":
                    {
                        // The current client's child nodes and the list are cleared before
                        // searching, so results do not pile up.
                        ResetSearchNode();
                        StartSearch();

                    }
                    break;
                case "stopsearch":
                    {
                        StopSearch();
                    }
                    break;
                case "terminal":
                    {
                        showTool();
                    }
                    break;
                case "debug":
                    break;
                case "savesearch":
                    {
                        // Saving needs at least one row in the list. The dialog's folder is not
                        // used: the chosen name "x.txt" creates search\project\x\ under the
                        // application path, and the project is written to x\x.txt there.
                        if (lstV.Items.Count > 0)
                        {
                            pathStr = FileUtil.GetAppPath() + @"search\project\";
                            FileUtil.MKDir(pathStr);
                            svDlg = new SaveFileDialog();
                            svDlg.InitialDirectory = pathStr;
                            if (svDlg.ShowDialog() == DialogResult.OK)
                            {
                                string fileName = svDlg.FileName;
                                // Both separators are accepted. A name with no folder part gives a
                                // single field and saves nothing.
                                String[] fileCol = fileName.Split('\\', '/');
                                if (fileCol.Length > 1)
                                {
                                    String[] tempCol = fileCol[fileCol.Length - 1].Split('.');
                                    String dirName = tempCol[0];
                                    String dir = pathStr + dirName + @"\";
                                    FileUtil.MKDir(dir);
                                    SaveSearchMap(dir + dirName + ".txt");
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("No searched IO modules found");
                        }
                    }
                    break;
                case "opensearch":
                    {
                        try
                        {
                            // Projects cannot be opened while any plugin form is loaded. timer1 is
                            // stopped before the dialogs open.
                            if (Utility.objList.Count > 0)
                            {
                                MessageBox.Show("Please close all activated form");
                                return;
                            }
                            timer1.Enabled = false;
                            opDlg = new OpenFileDialog();
                            opDlg.InitialDirectory = FileUtil.GetAppPath() + @"search\project\";
                            pathStr = FileUtil.GetAppPath() + @"search\";
                            FileUtil.MKDir(pathStr);
                            if (opDlg.ShowDialog() == DialogResult.OK)
                            {
                                if (FileUtil.IsFileExist(opDlg.FileName))
                                {
                                    Text = titleStr + " Load project " + opDlg.FileName;
                                    string pStr = string.Empty;
                                    // Opening and closing a reader checks that the file can be
                                    // read. If it cannot, the catch below writes the message to
                                    // the console, and the list and tree stay as they were.
                                    StreamReader sr = new StreamReader(opDlg.FileName, System.Text.Encoding.Default);
                                    sr.Close();
                                    ClearLstV();
                                    ClearCOMNode();
                                    // Load mode shows the file's [COMMENT] lines. Only OK
                                    // continues to frmCmpSearchMap, but the list and tree have
                                    // already been cleared either way.
                                    frmDesc f = new frmDesc(opDlg.FileName, true, pStr);
                                    if (f.ShowDialog() == DialogResult.OK)
                                    {
                                        frmCmpSearchMap fLMap = new frmCmpSearchMap(opDlg.FileName, pStr);
                                        fLMap.ShowDialog();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }
                    break;
                case "remoteconfig":
                    ShowRemoteConfig();
                    break;
                case "backplaneconfig":
                    // On this WEC800 board the backplane tool is refused with a message. Every
                    // other platform opens it.
                    if (Platform.GetPlatForm() == LANNOTRA.PlatformID.WEC800 && Utility.PacName == "WP5231")
                    {
                        MessageBox.Show("WP-5231 does not have backplane", "Platform does not support this feature");
                    }
                    else
                    {
                        ShowAutoConfig();
                    }
                    break;
                case "ru_offline":
                    ShowOffline();
                    break;
                case "logger":
                    showLogger();
                    break;
                case "about"://Show About( FAQ )
                    showAbout();
                    break;
                case "language":
                    showLanguage();
                    break;
            }
        }
        #endregion
        #region start form activity section
        /// <summary>
        /// Sets the title, picks a default backplane port from Utility.OSPlatform, records and
        /// translates the UI captions, rebuilds the tree from the last used port, and opens the
        /// what's-new form when Utility.WhatsNew is set. Errors in the first part are reported
        /// through EventCenter, and loading continues.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            try
            {
                Text = VerStr;
                pBar.Value = 0;
                // Platforms 2, 3 and 4 start with backplane port 1. Platform 1, platform 5
                // (whatever the PAC name) and unknown platforms start with 0.
                if (Utility.OSPlatform == 1)
                {
                    backplanePort = 0;
                }
                else if (Utility.OSPlatform == 2)
                {
                    backplanePort = 1;
                }
                else if (Utility.OSPlatform == 3)
                {
                    backplanePort = 1;
                }
                else if (Utility.OSPlatform == 4)
                {
                    backplanePort = 1;
                }
                else if (Utility.OSPlatform == 5 && (Utility.PacName.IndexOf("WP9000") >= 0 || Utility.PacName.IndexOf("WP8000") >= 0))
                {
                    backplanePort = 0;
                }
                else if (Utility.OSPlatform == 5 && Utility.PacName == "WP5231")
                {
                    backplanePort = 0;
                     
                }
                else
                {
                    backplanePort = 0;
                }
                // All three platform branches set the same title.
                if (Platform.GetPlatForm() == LANNOTRA.PlatformID.Win32NT)
                {
                    Text = VerStr;
                }
                else if (Platform.GetPlatForm() == LANNOTRA.PlatformID.Win32S || Platform.GetPlatForm() == LANNOTRA.PlatformID.WCE500 || Platform.GetPlatForm() == LANNOTRA.PlatformID.WEC800)
                {
                    Text = VerStr;
                }
                else
                {
                    Text = VerStr;
                }
            }
            catch (Exception ee)
            {
                EventCenter.Raise(ee.Message, "Utility load search options");
            }
            // GetUIText must run before LoadUIText. It records the designer captions into gIO, and
            // LoadUIText then replaces those captions with their translations. Reversing the order
            // would record already translated text.
            GetUIText();
            // The first run saves the captions as the "English" set and sets LangSaved, so this
            // happens only once.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            LoadUIText(); 
            Thread.Sleep(10);
            LoadLastPort();
            Thread.Sleep(10);
            // The what's-new form is shown without blocking, so the main form keeps loading.
            if (Utility.WhatsNew)
            {
                frmWhatsNew f = new frmWhatsNew("NEW", "");
                f.Show(); 
            }

        }

        /// <summary>
        /// Restores the client used last. If the pool has no port list, or GetLastPort returns
        /// false, a default COM1 client is made and the tree is left alone. A saved port without a
        /// remote PAC is reopened only if it is in the pool's port list. Otherwise a TCP client is
        /// built from the remote PAC name and port 10000 + lastPort, opened, and given portNum =
        /// lastPort so tree texts show "COMn". In both cases the client is added to the pool, the
        /// tree is rebuilt, and the port is closed again.
        /// </summary>
        void LoadLastPort()
        {

            Boolean isUseIp = false;
            short lastPort = 1;
            string remotePac = String.Empty;
            string ip = String.Empty;
            isUseIp = ClientPool.GetLastPort(ref lastPort, ref remotePac, ref ip);
            if (ClientPool.pacPortList.Count == 0 || !isUseIp)
            {
                currentPort = new ClientPort(1);
            }
            else
            {
                if (remotePac == "")
                {
                    foreach (pacCOM p in ClientPool.pacPortList)
                    {
                        if (p.portNum == lastPort)
                        {
                            currentPort = new ClientPort(lastPort);
                            ClientPool.AddClientPortToPool(currentPort);
                            LoadClientCOMNode();
                            // The port is closed once its node exists. Search and plugin loading
                            // reopen it when needed.
                            currentPort.Close();
                        }
                    }
                }
                else
                {
                    currentPort = new ClientPort(remotePac, (short)(10000 + lastPort));
                    currentPort.OpenTCP();
                    currentPort.portNum = lastPort;
                    ClientPool.AddClientPortToPool(currentPort);
                    LoadClientCOMNode();
                    currentPort.Close();
                }
            }
        }
        /// <summary>
        /// Fits the form to the primary screen: the full width, and the height minus the status bar
        /// and 10 pixels. On an 800x480 screen with a 33-pixel status bar the form is 437 pixels
        /// high. The list and progress bar are then stretched to match.
        /// </summary>
        void Init()
        {
            Height = Screen.PrimaryScreen.Bounds.Height - statusBar.Height - 10;
            Width = Screen.PrimaryScreen.Bounds.Width - 0;
            this.Location = new System.Drawing.Point(0, 0);
            lstV.Width = this.Width - 10;
            lstV.Height = this.Height - lstV.Top - 60;
            pBar.Width = lstV.Width;
            pBar.Top = statusBar.Top - pBar.Height;
        }

        /// <summary>
        /// Refused while plugin forms are open. timer1 is stopped and AutoConfig.dll is loaded with
        /// the current client. activated stays false for the duration of the load call.
        /// </summary>
        void ShowAutoConfig()
        {
            if (Utility.objList.Count > 0)
            {
                MessageBox.Show("Please close all activated form");
                return;
            }
            timer1.Enabled = false;
            activated = false;
            try
            {
                Utility.LoadDLL_WithClientP(currentPort, Platform.GetAppPath() + "\\system\\ioLib\\AutoConfig.dll", "LANNOTRA", "Auto_Config");
            }
            catch (Exception ex)
            {
                LANNOTRA.EventCenter.Raise(ex.Message, "Can not load UI_AutoConfig.dll");
            }
            activated = true;
        }

        /// <summary>
        /// Refused while plugin forms are open. timer1 runs at one-second ticks with tickLoop reset
        /// while UI_Remote.dll is loaded, and is stopped again once the load call returns.
        /// </summary>
        void ShowRemoteConfig()
        {
            if (Utility.objList.Count > 0)
            {
                MessageBox.Show("Please close all activated form");
                return;
            }
            activated = false;
            try
            {
                timer1.Interval = 1000;
                timer1.Enabled = true;
                tickLoop = 0;
                Utility.LoadDLL_WithClientP(currentPort, Platform.GetAppPath() + "\\system\\ioLib\\UI_Remote.dll", "LANNOTRA", "RemoteConfig");
                timer1.Enabled = false;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Can not load UI_AutoConfig.dll");
            }
            activated = true;
        }
        private void frmMain_Activated(object sender, EventArgs e)
        {
            activated = true;
        }

		private void menuAbout_Click(object sender, System.EventArgs e)
		{

		}

        /// <summary>
        /// Stops plugin updates and any search, shuts down every loaded plugin, and waits 100 ms.
        /// Then it removes two EventCenter handlers. Removing with a new delegate works because
        /// delegates compare equal when their target and method are the same.
        /// </summary>
        private void frmMain_Closing(object sender, CancelEventArgs e)
        {
            timer1.Enabled = false;
            StopSearch();
            if (Utility.objList.Count > 0)
            {
                foreach (IPlugin p in Utility.objList)
                    p.Shutdown();
            }
            Thread.Sleep(100);
            EventCenter.doIOConfigEvent -= new EventCenter.ForIOConfigEventHandler(OnIOConfigEvent);
            EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
        }
        #endregion

        /// <summary>
        /// Handles three kinds of node, told apart by their text. A top COM node or a top IP node
        /// makes its client current and refills the list from that client's stored search results.
        /// A module child does the same for its parent's client, rebuilds a temporary IO from the
        /// child's text, loads the module INI, waits for Var.waitReady, and then opens the plugin
        /// of the matching found IO.
        /// </summary>
        private void treeV_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string path = string.Empty;
            String infoStr = e.Node.Text.Trim();
            if (Var.lockUI == true)
            {
                StopSearch();
                Var.lockUI = false;
                return;
            }
            StopSearch();
            Thread.Sleep(100);
            if (searchedStopped == false)
                return;
            // Nothing is selected while a search has not reported that it finished.
            if (searchedStopped == false || searchFinished == false)
            {
                StopSearch();
                return;
            }

            // A top COM node starts with "COM". Sub-COM children, whose text contains "-COM" or
            // "RS-232", are ignored.
            if (infoStr.IndexOf("COM") == 0 && infoStr.Substring(0, 2) != "IP")//Click COM mode node
            {
                if (infoStr.IndexOf("-COM") >= 0 || infoStr.IndexOf("RS-232") >=0)//Click module sub com
                    return;
                String[] infoCol = infoStr.Split(':');
                // For "COM3:Backplane:*" the first field is "COM3", which gives port 3.
                short comValue = Convert.ToInt16(infoCol[0].Substring(3));
                if (infoCol[0].IndexOf("COM") >= 0)
                {

                    foreach (TreeNode tt in treeV.Nodes)
                    {
                        // Removes the active marker ":*" from every top node. SetActiveCOM adds it
                        // back to the chosen node.
                        tt.Text=tt.Text.Replace(":*", "");
                    }
                    ClientPool.ResetClientPortActiveFlag();
                    // Switching happens only when the current client is a COM client with a
                    // different number. The list is then refilled from the pooled client's stored
                    // searchIOList.
                    if (comValue != currentPort.portNum && currentPort.CommInterface == 0)
                    {
                        previousPort = ClientPool.GetClientPort(comValue);
                        ClearLstV();
                        if (previousPort.searchIOList.Count > 0)
                        {
                            foreach (CIO io in previousPort.searchIOList)
                            {
                                // hasShow is cleared so that ShowSearchIO redraws the row instead
                                // of skipping it. Clients that opened (existState 1) pass
                                // SEARCH_OK, and all others pass SEARCH_EXCEPTION.
                                io.hasShow = false;
                                if (previousPort.existState == 1)
                                {
                                    ShowSearchIO(io, Var.SEARCH_OK);
                                }
                                else
                                {
                                    ShowSearchIO(io, Var.SEARCH_EXCEPTION);
                                }
                            }
                        }
                        currentPort = previousPort;
                    }
                    // The chosen client is marked active and gets the ":*" marker, which
                    // StartSearch checks before searching.
                    currentPort.sOption.activated = true;
                    SetActiveCOM(currentPort);
                    return;
                }
            }
            else if (infoStr.Substring(0, 2) == "IP")//Click Ip mode node
            {
                if (infoStr.IndexOf("-COM") >= 0 || infoStr.IndexOf("RS-232") >= 0)//Click module sub com
                    return;
                // IP node fields: 0 is "IP", 1 the IP, 2 "COMn", 3 the PAC name. Fields 4 and
                // later are board or state words. ipStr holds the PAC name, and tempTcpPort the
                // COM number n.
                String[] infoCol = infoStr.Split(':');
                String ipStr = infoCol[3].Trim();
                String ip = infoCol[1].Trim();
                short tempTcpPort = Convert.ToInt16(infoCol[2].Substring(3));
                if (infoCol[0].IndexOf("IP") >= 0)
                {
                    foreach (TreeNode tt in treeV.Nodes)
                    {
                        tt.Text=tt.Text.Replace(":*", "");
                    }
                    ClientPool.ResetClientPortActiveFlag();
                    // The COM number is compared with currentPort.portNum, which holds the COM
                    // number and not the TCP port. The pool lookup then adds 10000.
                    if (ip != currentPort.IP || tempTcpPort != currentPort.portNum)//Switch new client
                    {
                        previousPort = ClientPool.GetClientPort(ipStr, ip, (short)(tempTcpPort + 10000));
                        ClearLstV();
                        if (previousPort.searchIOList.Count > 0)
                        {
                            foreach (CIO io in previousPort.searchIOList)
                            {
                                io.hasShow = false;
                                if (previousPort.existState == 1)
                                {
                                    ShowSearchIO(io, Var.SEARCH_OK);
                                }
                                else
                                {
                                    ShowSearchIO(io, Var.SEARCH_EXCEPTION);
                                }
                            }
                        }
                        currentPort = previousPort;
                    }
                    currentPort.sOption.activated = true;
                    SetActiveCOM(currentPort);
                    return;
                }
            }
            else //Click module
            {
                var parent = string.Empty;
                // Trimmed sub-COM child text starts with "-". When its parent is not a port node,
                // the port node is one level higher.
                if (infoStr.Substring(0, 1) == "-")//Clink module sub com 
                {
                    if (e.Node.Parent.Text.IndexOf("COM") < 0)//Module parent not com node
                        parent = e.Node.Parent.Parent.Text;
                    else
                        parent = e.Node.Parent.Text;
                }
                else
                {
                    parent = e.Node.Parent.Text;
                }
                String[] infoCol = parent.Split(':');
                if (infoCol[0] == "IP")
                {
                    // An IP parent gives PAC name, IP, and TCP port = COM number + 10000. A COM
                    // parent gives just its number.
                    currentPort = ClientPool.GetClientPort(infoCol[3].Trim(), infoCol[1], (short)(Convert.ToInt16(infoCol[2].Substring(3)) + 10000));
                }
                else
                {
                    currentPort = ClientPool.GetClientPort(Convert.ToInt16(infoCol[0].Substring(3)));
                }
                {
                    if (currentPort.CommInterface == 0)
                    {
                        short comValue = Convert.ToInt16(infoCol[0].Substring(3));
                        foreach (TreeNode tt in treeV.Nodes)
                        {
                            tt.Text=tt.Text.Replace(":*", "");
                           
                        }
                        ClientPool.ResetClientPortActiveFlag();
                        if (comValue != currentPort.portNum)//Switch new client
                        {
                            previousPort = ClientPool.GetClientPort(comValue);
                            ClearLstV();
                            if (previousPort.searchIOList.Count > 0)
                            {
                                foreach (CIO io in previousPort.searchIOList)
                                {
                                    io.hasShow = false;
                                    if (previousPort.existState == 1)
                                    {
                                        ShowSearchIO(io, Var.SEARCH_OK);
                                    }
                                    else
                                    {
                                        ShowSearchIO(io, Var.SEARCH_EXCEPTION);
                                    }
                                }
                            }
                            currentPort = previousPort;
                        }
                    }
                    else
                    {
                        // For a remote client the list is always refilled from the pooled client,
                        // even when it is already current.
                        String ipStr = infoCol[1];
                        String tempPacName = infoCol[3];
                        short tempTcpPort = Convert.ToInt16(infoCol[2].Substring(3));
                        foreach (TreeNode tt in treeV.Nodes)
                        {
                            tt.Text=tt.Text.Replace(":*", "");
                        }
                        ClientPool.ResetClientPortActiveFlag();
                        previousPort = ClientPool.GetClientPort(tempPacName, ipStr, (short)(tempTcpPort + 10000));
                        ClearLstV();
                        if (previousPort.searchIOList.Count > 0)
                        {
                            foreach (CIO io in previousPort.searchIOList)
                            {
                                io.hasShow = false;
                                if (previousPort.existState==1)
                                {
                                    ShowSearchIO(io, Var.SEARCH_OK);
                                }
                                else
                                {
                                    ShowSearchIO(io, Var.SEARCH_EXCEPTION);
                                }
                                
                            }
                        }
                        currentPort = previousPort;
                    }
                    currentPort.sOption.activated = true;
                    SetActiveCOM(currentPort);
                    // Module child fields: 0 is the ID, 1 the hex address or "S<slot>", 2 the hex
                    // baud index or "-", 3 the checksum or "COMn", 4 a format token, 5 a protocol
                    // token. For example, "<id>:0A:6:0:N81:DCON" gives address 10, baud index 6
                    // and checksum 0.
                    String[] col = infoStr.Split(':');
                    String modID = col[0];

                    // A leading "-" marks a sub-module and is not part of the ID used for the INI
                    // lookup.
                    if (modID.Substring(0, 1) == "-")
                        modID = modID.Substring(1);
                    CIO tempIO = new CIO(currentPort);
                    tempIO.module.ID = modID;
                    if (currentPort.CommInterface == 0)
                        tempIO.useInterface = 0;
                    else
                        tempIO.useInterface = 1;
                    // "S" in field 1 marks a backplane slot, and the rest of the field is parsed
                    // as a decimal slot number: "S3" gives slot 3.
                    if (col[1].IndexOf("S") >= 0)//Backplane module
                    {
                        tempIO.slotLocate = Convert.ToInt16(col[1].Substring(1));
                        // A "-" baud field marks an API module: moduleType 0, netAddress -1, and
                        // no further fields parsed.
                        if (col[2] == "-")//ePlug
                        {
                            tempIO.module.moduleType = 0;//ePlug
                            tempIO.netAddress = -1;
                        }
                        else
                        {
                            // A slot COM port uses Modbus RTU with fixed values: address 1, baud
                            // index 16 and checksum 0.
                            if (col[3].IndexOf("COM") >= 0)
                            {
                                tempIO.slotComportNumber = Convert.ToInt16(col[3].Substring(3));
                                tempIO.useProtocol = (short)(Protocols.MODBUSRTU);
                                tempIO.supportedProtocol = (short)(Protocols.MODBUSRTU);
                                tempIO.module.remote8K = false;
                                tempIO.module.ru87K = false;
                                tempIO.module.moduleType = -1;
                                tempIO.netAddress = 1;
                                tempIO.useBaudrate = 16;
                                tempIO.useChecksum = 0;

                            }
                            else
                            {
                                // Other slot modules use DCON with address 0 and take their baud
                                // from the hex field 2 and their checksum from field 3.
                                tempIO.useProtocol = (short)(Protocols.DCON);
                                tempIO.supportedProtocol = (short)(Protocols.DCON);
                                tempIO.module.remote8K = false;
                                tempIO.module.ru87K = false;
                                tempIO.module.moduleType = -1;
                                tempIO.netAddress = (short)0;
                                tempIO.useBaudrate = Convert.ToInt16(col[2], 16);
                                tempIO.useChecksum = Convert.ToInt16(col[3]);
                            }

                            // Format tokens: N81 is parity 0, 8 data bits, 1 stop bit. N82 is
                            // parity 0 with 2 stop bits. E81 is parity 2 and O81 is parity 1. An
                            // unknown token leaves the defaults.
                            switch (col[4])
                            {
                                case "N81":
                                    tempIO.useParity = 0;
                                    tempIO.useDataBit = 8;
                                    tempIO.useStopBit = 1;
                                    break;
                                case "N82":
                                    tempIO.useParity = 0;
                                    tempIO.useDataBit = 8;
                                    tempIO.useStopBit = 2;
                                    break;
                                case "E81":
                                    tempIO.useParity = 2;
                                    tempIO.useDataBit = 8;
                                    tempIO.useStopBit = 1;
                                    break;
                                case "O81":
                                    tempIO.useParity = 1;
                                    tempIO.useDataBit = 8;
                                    tempIO.useStopBit = 1;
                                    break;
                            }
                            // The protocol token overrides the protocol set above. An unknown
                            // token keeps it.
                            switch (col[5])
                            {
                                case "DCON":
                                    tempIO.useProtocol = (short)(Protocols.DCON);
                                    break;
                                case "MRTU":
                                    tempIO.useProtocol = (short)(Protocols.MODBUSRTU);
                                    break;
                                case "ASCII":
                                    tempIO.useProtocol = (short)(Protocols.ASCII);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        tempIO.module.moduleType = -1;
                        // Non-slot modules take a hex address and a hex baud index: "0A" gives 10.
                        tempIO.netAddress = Convert.ToInt16(col[1], 16);
                        tempIO.useBaudrate = Convert.ToInt16(col[2], 16);
                        tempIO.useChecksum = Convert.ToInt16(col[3]);
                        //Fow new hardwareID
                        switch (col[4])
                        {
                            case "N81":
                                tempIO.useParity = 0;
                                tempIO.useDataBit = 8;
                                tempIO.useStopBit = 1;
                                break;
                            case "N82":
                                tempIO.useParity = 0;
                                tempIO.useDataBit = 8;
                                tempIO.useStopBit = 2;
                                break;
                            case "E81":
                                tempIO.useParity = 2;
                                tempIO.useDataBit = 8;
                                tempIO.useStopBit = 1;
                                break;
                            case "O81":
                                tempIO.useParity = 1;
                                tempIO.useDataBit = 8;
                                tempIO.useStopBit = 1;
                                break;
                        }
                        switch (col[5])
                        {
                            case "DCON":
                                tempIO.useProtocol = (short)(Protocols.DCON);
                                break;
                            case "MRTU":
                                tempIO.useProtocol = (short)(Protocols.MODBUSRTU);
                                break;
                            case "ASCII":
                                tempIO.useProtocol = (short)(Protocols.ASCII);
                                break;
                        }
                    }
                    // Nothing is loaded unless the module INI loads, and in that case waitFlag is
                    // not touched.
                    if (Document.LoadModuleINI(modID, ref tempIO) == true)//load offline file
                    {
                        // While waitFlag is set, timer1_Tick skips plugin updates and clears the
                        // flag on its own after five loop times. The early returns below leave it
                        // set, so in those cases only the timer releases it.
                        Var.waitFlag = true;
                        if (Var.waitReady())
                        {
                            Thread.Sleep(500);
                            if (tempIO.module.ID != String.Empty)
                            {
                                Var.quitSearch = true;
                                pBar.Value = 0;
                                // The tree child's index is used as the list row index in later
                                // update handlers. This holds only while the client's children and
                                // the list rows are in the same order.
                                int iSelectAt = e.Node.Index;
                                configIndex = iSelectAt;
                                if (iSelectAt >= 0 && iSelectAt < currentPort.searchIOList.Count)
                                {
                                    // The found IO matching the parsed one is used. If there is
                                    // none, nothing is loaded.
                                    CIO io = currentPort.findSearchedIO(tempIO);
                                    if (io == null)
                                        return;
                                    if (io.module.subCOMFlag == true)
                                        return;
                                    io.quit = false;
                                    // An 87P module with auto config disabled is refused with a
                                    // message.
                                    if (io.module.ID.IndexOf("87P") >= 0 && io.module.autoConfig == false)
                                    {
                                        MessageBox.Show(io.module.ID + " is Auto Config. Disable !Please Enable Auto Config. first.", "Notication");
                                        return;
                                    }
                                    // timer1 is started at the current loop time if it is off, so
                                    // the plugin loaded below gets updates.
                                    if (timer1.Enabled == false)//for auto 87P open
                                    {
                                        timer1.Interval = (int)Var.maxLooptime;
                                        timer1.Enabled = true;
                                        tickLoop = 0;
                                    }
                                    statusBar.Text = "Wait for loading " + io.module.ID + " ....";
                                    Cursor.Current = Cursors.WaitCursor;
                                    Cursor.Show();
                                    // Lets the status text and wait cursor appear before the
                                    // blocking load starts.
                                    Application.DoEvents();
                                    try
                                    {
                                        // For an opened client and an IO not on a slot COM port, a
                                        // closed local COM port is opened with the IO's baud, data
                                        // bits, parity and stop bits.
                                        if (currentPort.existState == 1 && io.slotComportNumber == -1)
                                        {
                                            if (currentPort.opened == false && currentPort.CommInterface == 0)
                                                currentPort.Open(Var.BaudRateSelection[io.useBaudrate],
                                                                (byte)io.useDataBit,
                                                                (byte)io.useParity,
                                                                (byte)io.useStopBit);
                                            io.useTimeout = currentPort.sOption.useTimeout;
                                        }
                                        if (io.module.moduleType != 0)
                                        {
                                            // For online IOs, the load-check result decides the
                                            // mode. Success and newer offline data run online,
                                            // with a notice in the second case. No module, a
                                            // different module, or a port in use locally or over
                                            // TCP runs offline after a message.
                                            if (io.operateMode == IOMode.RUN_ONLINE)
                                            {
                                                switch (io.loadCheckErrorCode)
                                                {
                                                    case Var.LOAD_SUCCESS:
                                                        io.isOffline = false;
                                                        break;
                                                    case Var.ERR_OFFLINE_NEWER:
                                                        MessageBox.Show(Var.msg_loadError1, "Configurations loaded from module are different from loaded from file");
                                                        io.isOffline = false;
                                                        break;
                                                    case Var.ERR_NO_MODULE:
                                                        io.isOffline = true;
                                                        MessageBox.Show("Load " + io.module.ID + " offline", "Module not found");
                                                        break;
                                                    case Var.ERR_UNMATCH_MODULE:
                                                        io.isOffline = true;
                                                        MessageBox.Show("Load " + io.module.ID + " offline", "Found [" + io.module.errID + "] Module unmatched");
                                                        break;
                                                    case Var.ERR_PORT_USING:
                                                        io.isOffline = true;
                                                        MessageBox.Show("Load " + io.module.ID + " offline", "Port " + io.usePort + Var.msg_loadError4);
                                                        break;
                                                    case Var.ERR_PORT_USING_BY_TCP:
                                                        io.isOffline = true;
                                                        MessageBox.Show("Load " + io.module.ID + " offline", "Port " + io.usePort + Var.msg_loadError5);
                                                        break;
                                                }
                                                io.doModel = false;
                                                //load offline ini info for search timeout wait
                                                if (io.module.moduleType != 0)
                                                    Utility.LoadIOBasicInfo(ref io);
                                            }
                                        }
                                        else
                                        {
                                            // API modules (moduleType 0) load their DLL in online
                                            // mode and return here, skipping the slot handling
                                            // below.
                                            if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                                            {
                                                MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                                return;
                                            }

                                            io.needShow = true;
                                            io.doModel = false;
                                            Text = Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll";
                                            Utility.LoadIO(Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll", io, false);
                                            return;
                                        }
                                        // Local backplane modules that are neither remote 8K nor
                                        // 87K units either get their slot COM port opened with a
                                        // 50 timeout, or have their slot selected through the SDK
                                        // before the DLL loads.
                                        if (io.slotLocate >= 0 && io.module.remote8K == false && io.module.ru87K == false)//For backplane
                                        {
                                            if (io.slotComportNumber != -1)//Slot Comport
                                            {
                                                if (!io.slotUart.IsOpen)
                                                {
                                                    io.OpenSlotComport();
                                                }
                                                io.useTimeout = 50;
                                            }
                                            else
                                            {
                                                Platform.SDKChangeSlot((byte)(io.slotLocate));
                                            }
                                            
                                        }                                        
                                        // A moduleDLL of "0", empty or null means the module has
                                        // no configuration plugin.
                                        if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                                        {
                                            MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                            return;
                                        }

                                        io.needShow = true;
                                        io.doModel = false;
                                        // The plugin DLL is looked up as
                                        // system\ioLib\<moduleDLL>.dll under the application path,
                                        // and opened offline when the load check above chose that.
                                        Utility.LoadIO(Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll", io, io.isOffline);
                                    }
                                    catch (Exception exceptEx)
                                    {
                                        Cursor.Current = current;
                                        EventCenter.Raise(exceptEx.Message, "Load " + io.module.ID + " UI Failed " );
                                    }
                                }// select lst item
                            }
                        }
                        Var.waitFlag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the ":*" active marker to the client's top node and shows the client in the status
        /// bar. The first pass strips a trailing marker from every top node. The second pass marks
        /// the match: local nodes by the number after "COM", remote nodes by IP, COM number + 10000
        /// equal to tcpPort, and PAC name.
        /// </summary>
        void SetActiveCOM(ClientPort client)
        {
            if (treeV.Nodes.Count > 0)
            {
                String[] infoCol;
                foreach (TreeNode tn in treeV.Nodes)
                {
                    infoCol = tn.Text.Split(':');
                    // Stripping takes the last two characters, so it assumes the marker sits at
                    // the end of the text.
                    if (tn.Text.IndexOf(":*") >= 0)
                        tn.Text = tn.Text.Substring(0, tn.Text.Length - 2);
                }
                foreach (TreeNode tn in treeV.Nodes)
                {
                    infoCol = tn.Text.Split(':');
                    // A local client is compared only with non-IP nodes. Every other pairing falls
                    // to the remote branch below.
                    if (client.CommInterface == 0 && tn.Text.Substring(0, 2) != "IP")
                    {
                        if (Convert.ToInt16(infoCol[0].Substring(3)) == client.portNum)
                        {
                            if (tn.Text.IndexOf(":*") < 0)
                                tn.Text = tn.Text + ":*";
                            statusBar.Text = "COM" + currentPort.portNum;
                        }
                        else
                        {
                            if (tn.Text.IndexOf(":*") >= 0)
                                tn.Text = tn.Text.Substring(0, tn.Text.Length - 2);
                        }
                        
                        SearchClientInfo = statusBar.Text + " => ";
                        
                    }
                    else
                    {
                        // Only nodes with at least four fields are compared there, so a
                        // three-field "IP:<ip>:COMn" node is never marked.
                        if (infoCol.Length >= 4)
                        {
                            if (infoCol[1] == client.IP && (short)(10000 + (Convert.ToInt16(infoCol[2].Substring(3)))) == client.tcpPort && infoCol[3] == client.remotePAC)
                            {
                                if (tn.Text.IndexOf(":*") < 0)
                                    tn.Text = tn.Text + ":*";
                                // The status bar shows the node's text without the marker.
                                statusBar.Text = tn.Text.Substring(0, tn.Text.Length - 2);
                            }
                            else
                            {
                                if (tn.Text.IndexOf(":*") >= 0)
                                    tn.Text = tn.Text.Substring(0, tn.Text.Length - 2);
                            }
                            
                            SearchClientInfo = statusBar.Text + " => ";
                        }
                    }
                }
            }
        }

        private void ClearCOMNode()
        {
            treeV.SelectedNode = null;//Mono's TreeView selects (AfterSelect loads) the next node of a removed selected one
            if (treeV.Nodes != null)
                treeV.Nodes.Clear();
        }
        /// <summary>
        /// If the tree is empty, it gets one node per pooled client: local clients first, then
        /// remote ones. Each new node carries ":*", and each client becomes currentPort in turn, so
        /// the last one listed ends up current. An empty pool gives a single default COM1 node. A
        /// non-empty tree only gains unmarked nodes for clients it lacks, and currentPort is left
        /// unchanged.
        /// </summary>
        private void LoadClientCOMNode()
        {
            if (treeV.Nodes.Count == 0)
            {
                if (ClientPool.clientList.Count > 0)
                {
                    foreach (ClientPort clientP in ClientPool.clientList)
                    {
                        if (clientP.CommInterface == 0)
                        {
                            if (clientP.backplaneCom == true)
                            {
                                rootNode = new TreeNode();
                                backplanePort = clientP.portNum;
                                currentPort = ClientPool.GetClientPort(clientP.portNum);
                                currentPort.sOption.activated = true;
                                previousPort = currentPort;
                                rootNode.Text = "COM" + clientP.portNum.ToString() + ":" + "Backplane" + ":*";
                                treeV.Nodes.Add(rootNode);
                            }
                            else
                            {
                                rootNode = new TreeNode();
                                currentPort = ClientPool.GetClientPort(clientP.portNum);
                                currentPort.sOption.activated = true;
                                previousPort = currentPort;
                                rootNode.Text = "COM" + clientP.portNum.ToString() + ":*";
                                treeV.Nodes.Add(rootNode);
                            }
                        }
                    }
                    foreach (ClientPort clientP in ClientPool.clientList)
                    {
                        if (clientP.CommInterface == 1)
                        {
                            rootNode = new TreeNode();
                            currentPort = ClientPool.GetClientPort(clientP.remotePAC, clientP.IP, clientP.tcpPort);
                            currentPort.sOption.activated = true;
                            previousPort = currentPort;
                            if (clientP.backplaneCom)
                            {
                                rootNode.Text = "IP:" + clientP.IP + ":COM" + clientP.portNum.ToString() + ":" + clientP.remotePAC + ":Backplane:*";
                            }
                            else if (clientP.xvCom)
                            {
                                rootNode.Text = "IP:" + clientP.IP + ":COM" + clientP.portNum.ToString() + ":" + clientP.remotePAC + ":XVBoard:*";
                            }
                            else
                            {
                                rootNode.Text = "IP:" + clientP.IP + ":COM" + clientP.portNum.ToString() + ":" + clientP.remotePAC + ":*";
                            }
                            treeV.Nodes.Add(rootNode);
                        }
                    }
                }
                else
                {
                    // With no pooled clients, the default client is COM1, matching the
                    // constructor.
                    currentPort = new ClientPort(1);
                    rootNode = new TreeNode();
                    currentPort.sOption.activated = true;
                    previousPort = currentPort;
                    rootNode.Text = "COM" + currentPort.portNum.ToString() + ":*";
                    treeV.Nodes.Add(rootNode);
                    return;
                }
            }
            else
            {
                String[] infoCol;
                Boolean exist;

                // Local clients are matched by COM number alone. Remote clients are skipped in
                // this loop because the CommInterface checks below add only local nodes here.
                foreach (ClientPort clientP in ClientPool.clientList)
                {
                    exist = false; //Check if device exist
                    if (clientP.CommInterface == 0)
                    {
                        foreach (TreeNode t in treeV.Nodes)
                        {
                            infoCol = t.Text.Split(':');
                            if (infoCol[0].IndexOf("COM") >= 0 && Convert.ToInt16(infoCol[0].Substring(3)) == clientP.portNum)
                            {
                                exist = true;
                                break;
                            }
                        }
                    }
                    if (!exist)
                    {
                        if (clientP.backplaneCom == true)                        
                        {
                            rootNode = new TreeNode();
                            if (clientP.CommInterface == 0)
                            {
                                rootNode.Text = "COM" + clientP.portNum.ToString() + ":" + "Backplane";
                                treeV.Nodes.Add(rootNode);
                            }
                        }
                        else
                        {
                            rootNode = new TreeNode();
                            if (clientP.CommInterface == 0)
                            {
                                rootNode.Text = "COM" + clientP.portNum.ToString();
                                treeV.Nodes.Add(rootNode);
                            }
                        }
                    }
                }
                foreach (ClientPort clientP in ClientPool.clientList)
                {
                    exist = false; //Check if device exist
                    if (clientP.CommInterface == 1)
                    {
                        foreach (TreeNode t in treeV.Nodes)
                        {
                            infoCol = t.Text.Split(':');
                            // Remote clients count as present when IP, COM number and PAC name all
                            // match.
                            if (infoCol[0] == "IP" && clientP.IP == infoCol[1] && clientP.portNum == Convert.ToInt16(infoCol[2].Substring(3)) && clientP.remotePAC == infoCol[3])
                            {
                                exist = true;
                                break;
                            }
                        }
                    }
                    if (!exist)
                    {
                        if (clientP.backplaneCom == true)
                        {
                            rootNode = new TreeNode();
                            if (clientP.CommInterface == 1)
                            {
                                rootNode.Text = "IP:" + clientP.IP + ":COM" + clientP.portNum.ToString() + ":" + clientP.remotePAC + ":" + "Backplane";
                                treeV.Nodes.Add(rootNode);
                            }
                        }
                        else if (clientP.xvCom == true)
                        {
                            rootNode = new TreeNode();
                            if (clientP.CommInterface == 1)
                            {
                                rootNode.Text = "IP:" + clientP.IP + ":COM" + clientP.portNum.ToString() + ":" + clientP.remotePAC + ":" + "XVBoard";
                                treeV.Nodes.Add(rootNode);
                            }
                        }
                        else
                        {
                            rootNode = new TreeNode();
                            if (clientP.CommInterface == 1)
                            {
                                rootNode.Text = "IP:" + clientP.IP + ":COM" + clientP.portNum.ToString() + ":" + clientP.remotePAC;
                                treeV.Nodes.Add(rootNode);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Returns the first top node whose text contains "COM" plus the number, or null if none
        /// does. Because this is a substring test, port 1 also matches a "COM12" node.
        /// </summary>
        TreeNode GetCOMNode(short port)
        {
            foreach (TreeNode t in treeV.Nodes)
            {
                if (t.Text.IndexOf("COM" + port.ToString()) >= 0)
                {
                    return t;
                }
            }
            return null;
        }
        /// <summary>
        /// Clears the list and the child nodes of the first local node numbered like currentPort.
        /// Remote nodes do not start with "COM", so their children are kept.
        /// </summary>
        void ResetSearchNode()
        {
            if (treeV.Nodes.Count > 0)//Has search node
            {
                //Remove search panel
                ClearLstV();
                String[] infoCol;
                foreach (TreeNode t in treeV.Nodes)
                {
                    if (t.Text.Substring(0, 3) == "COM")
                    {
                        infoCol = t.Text.Split(':');
                        if (Convert.ToInt16(infoCol[0].Substring(3)) == currentPort.portNum)
                        {
                            treeV.SelectedNode = null;//as in ClearCOMNode
                            t.Nodes.Clear();
                            break;
                        }
                    }
                }
            }            
        }

        // for IOs update message
        void OnIOUpdateMessageEvent(CIO io, string msg)
        {
            try
            {
                if (io.quit == false)
                {
                    if (Utility.objList.Count > 0)
                    {
                        //show
                        foreach (IPlugin p in Utility.objList)
                        {
                            // Same ten-field IO match as OnActivateUI. Each matching plugin
                            // receives the message text.
                            CIO pluginIO = p.GetIO();
                            if (pluginIO.usePort == io.usePort &&
                                 pluginIO.useBaudrate == io.useBaudrate &&
                                 pluginIO.module.ID == io.module.ID &&
                                 pluginIO.useProtocol == io.useProtocol &&
                                 pluginIO.netAddress == io.netAddress &&
                                 pluginIO.useChecksum == io.useChecksum &&
                                 pluginIO.useParity == io.useParity &&
                                 pluginIO.useDataBit == io.useDataBit &&
                                 pluginIO.useStopBit == io.useStopBit &&
                                 pluginIO.slotLocate == io.slotLocate)
                                p.OnUpdateMessage(msg);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The message is logged with the module ID instead of being shown.
                Document.TLog("Exception", io.module.ID + "," + msg);
            }
        }

        void OnIOConfigEvent(CIO io, int grade, string title, string message)
        {
            try
            {
                if (io.quit == false)
                {
                    if (Utility.objList.Count > 0)
                    {
                        //show
                        foreach (IPlugin p in Utility.objList)
                        {
                            // Same ten-field IO match. Each matching plugin receives grade, title
                            // and message.
                            CIO pluginIO = p.GetIO();
                            if (pluginIO.usePort == io.usePort &&
                                 pluginIO.useBaudrate == io.useBaudrate &&
                                 pluginIO.module.ID == io.module.ID &&
                                 pluginIO.useProtocol == io.useProtocol &&
                                 pluginIO.netAddress == io.netAddress &&
                                 pluginIO.useChecksum == io.useChecksum &&
                                 pluginIO.useParity == io.useParity &&
                                 pluginIO.useDataBit == io.useDataBit &&
                                 pluginIO.useStopBit == io.useStopBit &&
                                 pluginIO.slotLocate == io.slotLocate)
                                p.OnConfigEvent(grade, title, message);
                        }
                    }
                }
            }
            catch (Exception)
            {
                Document.TLog("Exception", io.module.ID + "," + grade + ","+title+","+message);
            }
        }
        void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (Utility.objList.Count > 0)
            {
                foreach (IPlugin p in Utility.objList)
                {
                }
            }

        }
        /// <summary>
        /// Counts timer1 ticks that updated a plugin since the last reset. Once no plugins remain
        /// and the count is above zero, the open port is closed and the count reset.
        /// </summary>
        int tickLoop = 0;

        /// <summary>
        /// hTimer reading at the last plugin update or wait release. It is the start point for the
        /// five-loop wait timeout.
        /// </summary>
        double updateTicks = 0;
        /// <summary>
        /// Round-robin position in Utility.objList. Each tick updates one plugin.
        /// </summary>
        int updateIndex = 0;
        /// <summary>
        /// When usingRU or usingDGW is set, a tick only clears waitFlag. Otherwise, with waitFlag
        /// clear, it updates the plugin at updateIndex, or shuts it down and removes it when it
        /// asks to stop, and then advances the index. With waitFlag set, it releases the flag once
        /// five loop times have passed. canUpdate is false only while one update runs.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (Var.usingRU == true || Var.usingDGW == true)//stop all update in slave site
            {
                Var.waitFlag = false;
                updateTicks = hTimer.GetTicks();
            }
            else
            {
                if (Var.waitFlag == false)
                {
                    Var.canUpdate = false;
                    if (Utility.objList.Count > 0)
                    {
                        // An index at or past the last plugin is clamped to it. With 3 plugins,
                        // index 5 becomes 2.
                        if (updateIndex >= Utility.objList.Count - 1)
                        {
                            updateIndex = Utility.objList.Count - 1;
                        }
                        IPlugin p = Utility.objList[updateIndex];
                        {
                            CIO io = p.GetIO();
                            if (io != null)
                            {
                                if (io.isOffline == false)
                                {
                                    // A plugin slower than the current loop time raises the loop
                                    // time and the timer interval to its time plus 100: 350
                                    // against 100 gives 450.
                                    if (io.oneLoopTime > Var.maxLooptime)
                                    {
                                        Var.maxLooptime = io.oneLoopTime + 100;
                                        timer1.Interval = (int)Var.maxLooptime;
                                    }
                                    // Only plugins that allow updating and are not stopped get
                                    // Update.
                                    if (p.CanUpdate() && io.stopUpdate==false)
                                    {
                                        p.Update();
                                        if (Platform.OSID == 0 || Platform.OSID == 3)//for high cpu loading
                                        {
                                            if (p.GetFocus() == false)
                                                p.DoActivate();// use cpu 20~30
                                        }
                                        Application.DoEvents();
                                    }
                                }
                                else
                                {
                                    Thread.Sleep(1);
                                    Application.DoEvents();
                                }
                                // This runs when the plugin can shut down or was told to stop. The
                                // stop and first-update flags are cleared, debug mode saves the
                                // command pool, a slot COM port is closed, and the plugin is shut
                                // down and removed. plugRemoved makes sure this happens once per
                                // IO.
                                if (p.CanShutDown() || io.stopUpdate == true)
                                {
                                    io.stopUpdate = false;
                                    io.hasFinishFirstUpdate = false;
                                    if (io.plugRemoved == false)
                                    {
                                        #region for debug message
                                        if (Utility.Debug)
                                        {
                                            if (io.useProtocol >= (short)(Protocols.MODBUSRTU))
                                            {
                                                if (io.hasModbusTable == false)
                                                    io.SaveModbusPool(true, false);
                                                else
                                                    io.SaveModbusPool(true, false);
                                            }
                                            if (io.useProtocol < (short)(Protocols.MODBUSRTU))
                                            {

                                                io.SaveDCONPool(true, false);
                                            }
                                        }
                                        #endregion
                                        #region close slot port 
                                        // Slot port numbers above zero were opened for this IO and
                                        // are closed with it.
                                        if (io.slotComportNumber > 0)
                                        {
                                            io.CloseSlotComport();
                                        }
                                        #endregion 
                                        p.Shutdown();
                                        Utility.RemovePlugIn(io);
                                        io.plugRemoved = true;
                                        io.doModel = true;
                                        io.quit = false;
                                    }
                                }
                                tickLoop++;
                                updateIndex++;
                                // After the last plugin the index wraps to 0 and the loop time
                                // drops to 100. The timer interval keeps its value until a slower
                                // plugin raises it again.
                                if (updateIndex >= Utility.objList.Count)
                                {
                                    Var.maxLooptime = 100;
                                    updateIndex = 0;
                                }
                                // Only the second reading is kept as the new start point.
                                hTimer.GetTicks();
                                updateTicks = hTimer.GetTicks();
                            }
                        }

                    }
                    else if (tickLoop > Utility.objList.Count && currentPort != null && currentPort.opened)
                    {
                        // No plugins remain here, so the port used for them is closed and the
                        // count restarts.
                        currentPort.Close();
                        tickLoop = 0;
                    }
                    Var.canUpdate = true;
                }
                else//Wait 5 time Update
                {
                    // The elapsed ticks are compared with five loop times in hTimer's units. When
                    // that limit passes, the wait flag is cleared even if its setter never did.
                    if ((hTimer.GetTicks() - updateTicks) > 5 * Var.maxLooptime)
                    {
                        Var.waitFlag = false;
                        updateTicks = hTimer.GetTicks();
                    }
                }
                Var.canUpdate = true;
            }
            // Intervals under 100 are logged for debugging.
            if (timer1.Interval < 100)
                Document.TLog("Debug", timer1.Interval.ToString());
        }

        /// <summary>
        /// Adds one child under the found IO's client node and makes that client current. Local IOs
        /// find their node by COM number, and remote IOs by IP and COM number. If no node matches,
        /// rootNode keeps whatever it pointed to before. The child text is the alias plus a
        /// parameter string plus, online, the load result, in the layout treeV_AfterSelect parses.
        /// </summary>
        void AddIOToNode(CIO searchedIO)
        {
            TreeNode tn;
            String[] infoCol;

            if (searchedIO.useInterface == 0)
            {
                currentPort = ClientPool.GetClientPort(searchedIO.usePort);
                foreach (TreeNode t in treeV.Nodes)//comport
                {
                    infoCol = t.Text.Split(':');
                    if (infoCol[0].IndexOf("COM") >= 0 && Convert.ToInt16(infoCol[0].Substring(3)) == searchedIO.usePort)
                    {
                        rootNode = t;
                        break;
                    }
                }
            }
            else
            {
                currentPort = ClientPool.GetClientPort(searchedIO.pacName, searchedIO.IP, searchedIO.tcpPort);
                foreach (TreeNode t in treeV.Nodes)
                {
                    infoCol = t.Text.Split(':');
                    if (infoCol[0].IndexOf("IP") >= 0 && infoCol[1] == searchedIO.IP && Convert.ToInt16(infoCol[2].Substring(3)) == searchedIO.usePort)
                    {
                        rootNode = t;
                        break;
                    }
                }
            }
            {
                tn = new TreeNode("");
                {                   
                    var paramStr = String.Empty;
                    // Backplane client layouts: an API module is ":S<slot>:-:-:-:API". A slot COM
                    // module is ":S<slot>:<baud>:COM<n>:<fmt>:<proto>". Other slot modules are
                    // ":S<slot>:<baud>:<checksum>:<fmt>:<proto>". Slot and baud are written as one
                    // hex digit.
                    if (currentPort.backplaneCom == true)
                    {
                        backplanePort = currentPort.portNum;
                        if (searchedIO.module.moduleType == 0)
                        {
                            paramStr = String.Format(":S{0:X1}:{1}:{2}:{3}:{4}",searchedIO.slotLocate,
                                "-","-",
                                "-","API");//api mode
                        }
                        else
                        {
                            if (searchedIO.useInterface == 0)
                            {
                                if (searchedIO.slotComportNumber != -1)
                                {
                                    paramStr = String.Format(":S{0:X1}:{1:X1}:COM{2}:{3}:{4}",searchedIO.slotLocate,
                                        searchedIO.useBaudrate,
                                        searchedIO.slotComportNumber,
                                        Var.parityFormatStr[searchedIO.parityIndex],
                                        Var.protocolFormat[searchedIO.useProtocol]);
                                }
                                else
                                {
                                    paramStr = String.Format(":S{0:X1}:{1:X1}:{2}:{3}:{4}", searchedIO.slotLocate,
                                        searchedIO.useBaudrate,
                                        searchedIO.useChecksum,
                                        Var.parityFormatStr[searchedIO.parityIndex],
                                        Var.protocolFormat[searchedIO.useProtocol]);
                                }
                            }
                            else
                            {
                                // A remote backplane client uses the address layout instead of the
                                // slot layout.
                                paramStr = String.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}", searchedIO.netAddress,
                                        searchedIO.useBaudrate,
                                        searchedIO.useChecksum,
                                        Var.parityFormatStr[searchedIO.parityIndex],
                                        Var.protocolFormat[searchedIO.useProtocol]);
                            }
                        }
                    }
                    else if (searchedIO.module.subCOMFlag)//for module sub com
                    {
                        paramStr = searchedIO.module.Aliases + ":RS-232";
                    }
                    else
                    {
                        // Plain modules use ":<addr>:<baud>:<checksum>:<fmt>:<proto>": address 10
                        // with baud index 6 and checksum 0 gives ":0A:6:0:<fmt>:<proto>".
                        paramStr = String.Format(":{0:X2}:{1:X1}:{2}:{3}:{4}",searchedIO.netAddress,
                                        searchedIO.useBaudrate,
                                        searchedIO.useChecksum,
                                        Var.parityFormatStr[searchedIO.parityIndex],
                                        Var.protocolFormat[searchedIO.useProtocol]);   
                    }
                    {
                        if (searchedIO.module.ru87K || searchedIO.module.remote8K)
                        {
                            // An 87K unit module, or a remote 8K module whose type is not 1 or 2,
                            // is added under the last child of the client node. That child has to
                            // be the remote unit added just before it.
                            if (searchedIO.module.ru87K || (searchedIO.module.remote8K && searchedIO.module.moduleType != 1 && searchedIO.module.moduleType != 2))
                            {
                                int index=rootNode.Nodes.Count;
                                TreeNode tmpnode;
                                tmpnode = new TreeNode(); 
                                tmpnode.Text = " -" + searchedIO.module.Aliases;
                                // Offline editing shows the parameters plus "Not support" for
                                // unsupported modules. Online, the load-check result is appended
                                // instead.
                                if (searchedIO.operateMode == IOMode.EDIT_OFFLINE)
                                {
                                    if (searchedIO.supportStatus)
                                        tmpnode.Text = " -" + searchedIO.module.Aliases + paramStr;
                                    else
                                        tmpnode.Text = " -" + searchedIO.module.Aliases + paramStr + ":" + "Not support";
                                }
                                else
                                {
                                    switch (searchedIO.loadCheckErrorCode)
                                    {
                                        case Var.LOAD_SUCCESS:
                                            tmpnode.Text = " -" + searchedIO.module.Aliases + paramStr+":" + Var.msg_loadError0;
                                            break;
                                        case Var.ERR_OFFLINE_NEWER:
                                            tmpnode.Text = " -" + searchedIO.module.Aliases + paramStr + ":" + Var.msg_loadError1;
                                            break;
                                        case Var.ERR_NO_MODULE:
                                            tmpnode.Text = " -" + searchedIO.module.Aliases + paramStr + ":" + Var.msg_loadError2;
                                            break;
                                        case Var.ERR_UNMATCH_MODULE:
                                            tmpnode.Text = " -" + searchedIO.module.Aliases + paramStr + ":[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                                            break;
                                        case Var.ERR_PORT_USING:
                                            tmpnode.Text = " -" + searchedIO.module.Aliases + paramStr + ":Port " + searchedIO.usePort + " " + Var.msg_loadError4;
                                            break;
                                        case Var.ERR_PORT_USING_BY_TCP:
                                            tmpnode.Text = " -" + searchedIO.module.Aliases + paramStr + ":Port " + searchedIO.usePort + " " + Var.msg_loadError5;
                                            break;
                                    } 
                                }
                                rootNode.Nodes[index - 1].Nodes.Add(tmpnode);
                            }
                            else
                            {
                                // Remote 8K units of type 1 or 2 get their own child with an
                                // "(87K)" suffix and no parameters.
                                tn.Text = " -" + searchedIO.module.Aliases + "(87K)";
                                rootNode.Nodes.Add(tn);
                            }
                        }
                        else
                        {
                            // Sub-COM children show only the alias and ":RS-232", or "Not
                            // support".
                            if (searchedIO.module.subCOMFlag)
                            {
                                if (searchedIO.supportStatus)
                                    tn.Text = searchedIO.module.Aliases + ":RS-232";
                                else
                                    tn.Text = searchedIO.module.Aliases + ":" + "Not support";
                                rootNode.Nodes.Add(tn);
                            }
                            else
                            {
                                if (searchedIO.operateMode == IOMode.EDIT_OFFLINE)
                                {
                                    if (searchedIO.supportStatus)
                                        tn.Text = searchedIO.module.Aliases + paramStr;
                                    else
                                        tn.Text = searchedIO.module.Aliases + paramStr + ":" + "Not support";
                                }
                                else
                                {
                                    switch (searchedIO.loadCheckErrorCode)
                                    {
                                        case Var.LOAD_SUCCESS:
                                            tn.Text = searchedIO.module.Aliases + paramStr + ":" + Var.msg_loadError0;
                                            break;
                                        case Var.ERR_OFFLINE_NEWER:
                                            tn.Text = searchedIO.module.Aliases + paramStr + ":" + Var.msg_loadError1;
                                            break;
                                        case Var.ERR_NO_MODULE:
                                            tn.Text = searchedIO.module.Aliases + paramStr + ":" + Var.msg_loadError2;
                                            break;
                                        case Var.ERR_UNMATCH_MODULE:
                                            tn.Text = searchedIO.module.Aliases + paramStr + ":[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                                            break;
                                        case Var.ERR_PORT_USING:
                                            tn.Text = searchedIO.module.Aliases + paramStr + ":Port " + searchedIO.usePort + " " + Var.msg_loadError4;
                                            break;
                                        case Var.ERR_PORT_USING_BY_TCP:
                                            tn.Text = searchedIO.module.Aliases + paramStr + ":Port " + searchedIO.usePort + " " + Var.msg_loadError5;
                                            break;
                                    }
                                }
                                rootNode.Nodes.Add(tn);
                            }
                        }
                    }
                }
            }
        }
		/// <summary>
		/// Copies the probe state of the IO being tried into pStruct. Controls are not touched
		/// here, and searchTimer_Tick shows the values on its next tick. The progress value is the
		/// slot for a backplane client. Otherwise it is the address plus one, capped at 255:
		/// address 9 gives 10, and addresses 254 and 255 both give 255.
		/// </summary>
		private void OnSearchChagneEvent(SearchComportOption sOption,CIO io)
        {
            string info1 = string.Empty, info2 = string.Empty, parity = string.Empty, protocol = string.Empty;
            this.searchingProgressFlag = true;

			// Each part is padded to a fixed width so the status fields line up from one probe to
			// the next.
			info1 = ("COM:" + sOption.portNumber).PadRight(10, ' ');
			protocol = Var.protocolStr[(int)io.useProtocol].PadRight(20, ' ');
			parity = Var.parityS[io.parityIndex].PadRight(12, ' ');
            info2 = ("Baud Rate:" + Var.BaudRateSelection[io.useBaudrate].ToString()).PadRight(20, ' ');            
            string searchAdrStr = ("Address:" + io.netAddress.ToString() + String.Format("[{0:X2}h]", io.netAddress)).PadRight(20, ' ');
            string infoStr = info1;

            if (io.slotLocate >= 0 && currentPort.backplaneCom)
            {
                this.pStruct.val = io.slotLocate;
                infoStr += (" || Slot:" + io.slotLocate + String.Format("[{0:X2}h]",io.slotLocate));
            }
            else
            {
                if (io.netAddress + 1 > 255)
                {
                    this.pStruct.val = 255;
                    infoStr += searchAdrStr;
                }
                else
                {
                    this.pStruct.val = io.netAddress + 1;
                    infoStr += searchAdrStr;
                }
            }

            infoStr += info2 + parity + ("Checksum:" + Var.checksumStr[io.useChecksum]).PadRight(20) + protocol;
            pStruct.statusStr =infoStr;
        }

        /// <summary>
        /// The search timer polls every 10 ms.
        /// </summary>
        void StartSearchTimer()
        {
            searchTimer.Enabled = true;
            searchTimer.Interval = 10;
        }
        /// <summary>
        /// Turns polling off. When the search is marked stopped, it also reports "Search Stopped"
        /// and marks the search finished, so handlers waiting on searchFinished can act again.
        /// </summary>
        void StopSearchTimer()
        {
            searchTimer.Enabled = false;
            if (searchedStopped)
            {
                statusBar.Text = "Search Stopped";
                this.searchFinished = true;
                searchTimer.Enabled = false;
            }
        }
       
        /// <summary>
        /// Each tick shows pending progress, then takes at most one not-yet-shown IO from
        /// currentPort.searchIOList and adds its list row and tree child. The timer stops on a tick
        /// that finds no pending IO after the search finished. That check relies on the hasShow
        /// value of the fresh CIO created at the start of the tick.
        /// </summary>
        private void searchTimer_Tick(object sender, System.EventArgs e)
        {
            CIO io=new CIO(currentPort);
            if (searchingProgressFlag == true)
            {
                pBar.Value = pStruct.val;
                    statusBar.Text = pStruct.statusStr;
                searchingProgressFlag = false;
            }
            this.searchedIOFlag = false;
            if (currentPort != null)
            {
                foreach (CIO foundIO in currentPort.searchIOList)
                {
                    if (foundIO.hasShow == false)
                    {
                        io = foundIO;
                        this.searchedIOFlag = true;
                        break;
                    }
                }
                if (this.searchedIOFlag == true)
                {
                    ShowSearchIO(io, Var.SEARCH_OK);//1
                    AddIOToNode(io);
                    this.searchedIOFlag = false;
                }
            }
            if (this.searchFinished == true && io.hasShow == false)
            {
                statusBar.Text = "Search Finished";
                searchedStopped = true;
                searchTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Adds one list row for a found IO and builds its searchedInfoStr. The string is
        /// "COMn;&lt;id&gt;:[di,do,ai,ao,cf,pwm];&lt;address&gt;;&lt;baud&gt;;&lt;checksum&gt;;&lt;format&gt;;&lt;kind&gt;;&lt;description&gt;;&lt;firmware&gt;;&lt;protocol&gt;"
        /// followed by the IP. An IO already shown is skipped. Four row layouts exist: local
        /// backplane port, other local port, remote backplane, and other remote. currentPort is
        /// replaced by the IO's pooled client.
        /// </summary>
        private void ShowSearchIO(CIO searchedIO, int mode)
        {
            string addStr = string.Empty;
            if (searchedIO.hasShow == true)
                return;
            searchedIO.hasShow = true;
            if (currentPort.CommInterface == 0)
            {
                addStr = "COM" + searchedIO.usePort.ToString();
                currentPort = ClientPool.GetClientPort(searchedIO.usePort);
                // The backplane layout applies when the IO's port equals backplanePort.
                if (searchedIO.usePort == backplanePort)
                {
                    #region backplane com
                    int cnt = lstV.Items.Count;
                    ListViewItem lstVI = new ListViewItem();
                    lstVI.Text = searchedIO.module.ID;
                    // The channel counts are appended to the ID in the info string:
                    // ":[8,8,0,0,0,0]".
                    String channelCounts = string.Format(":[{0},{1},{2},{3},{4},{5}]", searchedIO.module.diCh, searchedIO.module.doCh, searchedIO.module.aiCh, searchedIO.module.aoCh, searchedIO.module.cfCh, searchedIO.module.pwmCh);
                    addStr += ";" + lstVI.Text + channelCounts;
                    lstV.Items.Add(lstVI);

                    ListViewItem.ListViewSubItem lstVSI = new ListViewItem.ListViewSubItem();
                    // Slot modules show "Slot<n>". Sub-COM and non-slot modules show the address
                    // as decimal and hex, such as "10[0Ah]".
                    if (searchedIO.slotLocate != -1)
                    {
                        if (searchedIO.module.subCOMFlag)
                            lstVSI.Text = string.Format("{0}[{1:X2}h]", searchedIO.netAddress, searchedIO.netAddress);
                        else
                            lstVSI.Text = String.Format("Slot{0}", searchedIO.slotLocate);
                    }
                    else
                        lstVSI.Text = string.Format("{0}[{1:X2}h]", searchedIO.netAddress, searchedIO.netAddress);
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    addStr += ";" + lstVSI.Text;

                    // API modules show "-" in the baud, checksum and format columns.
                    if (searchedIO.module.moduleType == 0)
                    {
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = "-";
                        addStr += ";" + lstVSI.Text;
                        lstV.Items[cnt].SubItems.Add(lstVSI);

                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                    }
                    else
                    {
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = Var.BaudRateSelection[searchedIO.useBaudrate].ToString();
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;

                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = Var.checksumStr[searchedIO.useChecksum];
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;

                        lstVSI = new ListViewItem.ListViewSubItem();

                        // The format column comes from parity and stop bits. Parity 0 with stop
                        // bit 1 uses entry 0, parity 0 with other stop bits uses entry 1, parity 1
                        // uses entry 3, and parity 2 uses entry 2. Any other parity adds no format
                        // column, while the info string gets an empty field.
                        if (searchedIO.useParity == 0)
                            if (searchedIO.useStopBit == 1)
                            {
                                lstVSI.Text = Var.parityS[0];
                                lstV.Items[cnt].SubItems.Add(lstVSI);
                            }
                            else
                            {
                                lstVSI.Text = Var.parityS[1];
                                lstV.Items[cnt].SubItems.Add(lstVSI);
                            }
                        else if (searchedIO.useParity == 1)
                        {
                            lstVSI.Text = Var.parityS[3];
                            lstV.Items[cnt].SubItems.Add(lstVSI);
                        }
                        else if (searchedIO.useParity == 2)
                        {
                            lstVSI.Text = Var.parityS[2];
                            lstV.Items[cnt].SubItems.Add(lstVSI);
                        }
                        addStr += ";" + lstVSI.Text;
                    }
                    lstVSI = new ListViewItem.ListViewSubItem();
                    // The kind column shows "COMn" for a slot COM port, "Slot I/O" for other slot
                    // modules, and "Remote I/O" for the rest.
                    if (searchedIO.slotLocate != -1)
                    {
                        if (searchedIO.slotComportNumber != -1)
                        {
                            lstVSI.Text = "COM" + searchedIO.slotComportNumber.ToString();
                        }
                        else
                        {
                            lstVSI.Text = "Slot I/O";
                        }
                    }
                    else
                    {
                        lstVSI.Text = "Remote I/O";
                    }
                    addStr += ";" + lstVSI.Text;
                    lstV.Items[cnt].SubItems.Add(lstVSI);

                    lstVSI = new ListViewItem.ListViewSubItem();
                    if (searchedIO.slotComportNumber != -1)
                    {
                        lstVSI.Text = "[" + Var.protocolStr[(int)searchedIO.useProtocol] + "]" + searchedIO.module.ioDescr;
                    }
                    else
                    {
                        // IDs starting with 80, 81, 90, 91 or "e-" are tagged [API]. Other IDs are
                        // tagged with their protocol name. The ID needs at least two characters.
                        if (searchedIO.module.ID.Substring(0, 2) == "80" || searchedIO.module.ID.Substring(0, 2) == "81")
                        {
                            lstVSI.Text = "[API]" + searchedIO.module.ioDescr;
                        }
                        else if (searchedIO.module.ID.Substring(0, 2) == "90" || searchedIO.module.ID.Substring(0, 2) == "91")
                        {
                            lstVSI.Text = "[API]" + searchedIO.module.ioDescr;
                        }
                        else if (searchedIO.module.ID.Substring(0, 2) == "e-")
                        {
                            lstVSI.Text = "[API]" + searchedIO.module.ioDescr;
                        }
                        else
                        {
                            lstVSI.Text = "[" + Var.protocolStr[(int)searchedIO.useProtocol] + "]" + searchedIO.module.ioDescr;
                        }
                    }
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    addStr += ";" + lstVSI.Text;
                    addStr += ";" + searchedIO.module.Firmware;
                    addStr += ";" + searchedIO.supportedProtocol.ToString();
                    lstVSI = new ListViewItem.ListViewSubItem();
                    // The last column shows the support state when editing offline, or the
                    // load-check result when online.
                    if (searchedIO.operateMode == IOMode.EDIT_OFFLINE)
                    {
                        if (searchedIO.supportStatus)
                            lstVSI.Text = "Supported";
                        else
                            lstVSI.Text = "Not Support";
                    }
                    else
                    {
                        switch (searchedIO.loadCheckErrorCode)
                        {
                            case Var.LOAD_SUCCESS:
                                lstVSI.Text = Var.msg_loadError0;
                                break;
                            case Var.ERR_OFFLINE_NEWER:
                                lstVSI.Text = Var.msg_loadError1;
                                break;
                            case Var.ERR_NO_MODULE:
                                lstVSI.Text = Var.msg_loadError2;
                                break;
                            case Var.ERR_UNMATCH_MODULE:
                                lstVSI.Text = "[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                                break;
                            case Var.ERR_PORT_USING:
                                lstVSI.Text = "Port " + searchedIO.usePort + " " + Var.msg_loadError4;
                                break;
                            case Var.ERR_PORT_USING_BY_TCP:
                                lstVSI.Text = "Port " + searchedIO.usePort + " " + Var.msg_loadError5;
                                break;
                        }
                    }
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    #endregion
                }
                else
                {
                    int cnt = lstV.Items.Count;
                    ListViewItem lstVI = new ListViewItem();
                    // Remote unit modules are indented with " -". Remote 8K modules are suffixed
                    // "(87K)" for type 1 and "(8K)" for types 2 and 0.
                    if (searchedIO.module.ru87K || searchedIO.module.remote8K)
                    {
                        if (searchedIO.module.ru87K)
                        {
                            lstVI.Text = " -" + searchedIO.module.Aliases;
                        }
                        else if (searchedIO.module.remote8K && searchedIO.module.moduleType == 1)
                        {
                            lstVI.Text = " -" + searchedIO.module.Aliases + "(87K)";
                        }
                        else if (searchedIO.module.remote8K && searchedIO.module.moduleType == 2)
                        {
                            lstVI.Text = " -" + searchedIO.module.Aliases + "(8K)";
                        }
                        else if (searchedIO.module.remote8K && searchedIO.module.moduleType == 0)
                        {
                            lstVI.Text = " -" + searchedIO.module.Aliases + "(8K)";
                        }
                    }
                    else
                    {
                        lstVI.Text = searchedIO.module.Aliases;
                    }
                    lstV.Items.Add(lstVI);
                    String channelCounts = string.Format(":[{0},{1},{2},{3},{4},{5}]", searchedIO.module.diCh, searchedIO.module.doCh, searchedIO.module.aiCh, searchedIO.module.aoCh, searchedIO.module.cfCh, searchedIO.module.pwmCh);
                    addStr += ";" + lstVI.Text + channelCounts;

                    ListViewItem.ListViewSubItem lstVSI = new ListViewItem.ListViewSubItem();
                    if (searchedIO.slotLocate != -1)
                    {
                        if (searchedIO.module.ru87K)
                        {
                            lstVSI.Text = string.Format("{0}[{1:X2}h]", searchedIO.netAddress, searchedIO.netAddress);
                        }
                        else
                        {
                            lstVSI.Text = String.Format("Slot{0}", searchedIO.slotLocate);
                        }
                    }
                    else
                        lstVSI.Text = string.Format("{0}[{1:X2}h]", searchedIO.netAddress, searchedIO.netAddress);  
                    
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    addStr += ";" + lstVSI.Text;
                    
                    // API and sub-COM rows show "-" in the baud, checksum and format columns.
                    if (searchedIO.module.moduleType == 0 || searchedIO.module.subCOMFlag)
                    {
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                    }
                    else
                    {
                        {
                            lstVSI = new ListViewItem.ListViewSubItem();
                            lstVSI.Text = Var.BaudRateSelection[searchedIO.useBaudrate].ToString();
                            lstV.Items[cnt].SubItems.Add(lstVSI);
                            addStr += ";" + lstVSI.Text;
                            lstVSI = new ListViewItem.ListViewSubItem();
                            lstVSI.Text = Var.checksumStr[searchedIO.useChecksum];
                            addStr += ";" + lstVSI.Text;
                            lstV.Items[cnt].SubItems.Add(lstVSI);
                            lstVSI = new ListViewItem.ListViewSubItem();
                            lstVSI.Text = Var.parityS[searchedIO.parityIndex];
                            lstV.Items[cnt].SubItems.Add(lstVSI);
                            addStr += ";" + lstVSI.Text;
                        }
                    }

                    {
                        lstVSI = new ListViewItem.ListViewSubItem();
                        if (searchedIO.module.ru87K)
                        {
                            lstVSI.Text = "87PN Slot " + searchedIO.slotLocate.ToString();
                            addStr += ";" + lstVSI.Text;
                        }
                        else if (searchedIO.module.ID.IndexOf("RU") >= 0 || searchedIO.module.ID.IndexOf("USB") >= 0)
                        {
                            String pStr = string.Empty;
                            if (searchedIO.module.autoConfig)
                                pStr = "Auto Config. Enable[";
                            else
                                pStr = "Auto Config. Disable[";
                            // One mark per slot: "O" when the slot status is 0 or 0x80, otherwise
                            // "X". Four slots with status 0, 5, 0x80 and 1 give "Auto Config.
                            // Enable[O,X,O,X]". A slot count of zero leaves the bracket open.
                            for (short s = 0; s < searchedIO.module.slotCount; s++)
                            {
                                if (searchedIO.module.slotStatus[s] == 0 || searchedIO.module.slotStatus[s] == 0x80)
                                {
                                    if (s == searchedIO.module.slotCount - 1)
                                        pStr += "O]";
                                    else
                                        pStr += "O,";
                                }
                                else
                                {
                                    if (s == searchedIO.module.slotCount - 1)
                                        pStr += "X]";
                                    else
                                        pStr += "X,";
                                }
                            }
                            lstVSI.Text = pStr;
                            addStr += ";" + lstVSI.Text;
                        }
                        else if (searchedIO.module.ID.IndexOf("ET") >= 0)
                        {
                            String pStr = string.Empty;
                            pStr = "Auto Config. Enable[";
                            for (short s = 0; s < searchedIO.module.slotCount; s++)
                            {
                                if (searchedIO.module.slotStatus[s] == 0 || searchedIO.module.slotStatus[s] == 0x80)
                                {
                                    if (s == searchedIO.module.slotCount - 1)
                                        pStr += "O]";
                                    else
                                        pStr += "O,";
                                }
                                else
                                {
                                    if (s == searchedIO.module.slotCount - 1)
                                        pStr += "X]";
                                    else
                                        pStr += "X,";
                                }
                            }
                            lstVSI.Text = pStr;
                            addStr += ";" + lstVSI.Text;
                        }
                        else
                        {
                            if (searchedIO.slotLocate != -1)
                            {
                                lstVSI.Text = "Slot I/O";
                            }
                            else
                            {
                                if (searchedIO.module.subCOMFlag)
                                    lstVSI.Text = "RS-232";
                                else
                                    lstVSI.Text = "Remote I/O";
                            }
                            addStr += ";" + lstVSI.Text;
                        }
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        lstVSI = new ListViewItem.ListViewSubItem();
                        String pChar = string.Empty;
                        if (searchedIO.module.ID.Substring(0, 2) == "80" || searchedIO.module.ID.Substring(0, 2) == "81")
                        {
                            pChar = "[DCON]" + searchedIO.module.ioDescr;
                        }
                        // IDs starting with 90 or 91 end up tagged [DCON], and all other IDs take
                        // their protocol name.
                        if (searchedIO.module.ID.Substring(0, 2) == "90" || searchedIO.module.ID.Substring(0, 2) == "91")
                        {
                            pChar = "[DCON]" + searchedIO.module.ioDescr;
                        }
                        else
                        {
                            pChar = "[" + Var.protocolStr[(int)searchedIO.useProtocol] + "]" + searchedIO.module.ioDescr;
                        }
                        lstVSI.Text = pChar;
                        addStr += ";" + lstVSI.Text;
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + searchedIO.module.Firmware;
                        addStr += ";" + searchedIO.supportedProtocol.ToString();
                        lstVSI = new ListViewItem.ListViewSubItem();
                        if (searchedIO.operateMode == IOMode.EDIT_OFFLINE)
                        {
                            if (searchedIO.supportStatus)
                                lstVSI.Text = "Supported";
                            else
                                lstVSI.Text = "Not Support";
                        }
                        else
                        {
                            switch (searchedIO.loadCheckErrorCode)
                            {
                                case Var.LOAD_SUCCESS:
                                    lstVSI.Text = Var.msg_loadError0;
                                    break;
                                case Var.ERR_OFFLINE_NEWER:
                                    lstVSI.Text = Var.msg_loadError1;
                                    break;
                                case Var.ERR_NO_MODULE:
                                    lstVSI.Text = Var.msg_loadError2;
                                    break;
                                case Var.ERR_UNMATCH_MODULE:
                                    lstVSI.Text = "[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                                    break;
                                case Var.ERR_PORT_USING:
                                    lstVSI.Text = "Port " + searchedIO.usePort + " " + Var.msg_loadError4;
                                    break;
                                case Var.ERR_PORT_USING_BY_TCP:
                                    lstVSI.Text = "Port " + searchedIO.usePort + " " + Var.msg_loadError5;
                                    break;
                            }
                        }

                        lstV.Items[cnt].SubItems.Add(lstVSI);
                    }
                }
            }
            else
            {
                // Remote IOs use the pooled client found by PAC name, IP and TCP port, and take
                // the PAC name from that client.
                currentPort = ClientPool.GetClientPort(searchedIO.pacName, searchedIO.IP, searchedIO.tcpPort);
                searchedIO.pacName = currentPort.remotePAC;
                addStr = "COM" + searchedIO.usePort.ToString();
                // Remote backplane rows always show the address and the kind "Remote Slot I/O".
                if (currentPort.backplaneCom)
                {
                    #region remote backplane com
                    int cnt = lstV.Items.Count;
                    ListViewItem lstVI = new ListViewItem();
                    lstVI.Text = searchedIO.module.ID;
                    String channelCounts = string.Format(":[{0},{1},{2},{3},{4},{5}]", searchedIO.module.diCh, searchedIO.module.doCh, searchedIO.module.aiCh, searchedIO.module.aoCh, searchedIO.module.cfCh, searchedIO.module.pwmCh);
                    addStr += ";" + lstVI.Text + channelCounts;
                    lstV.Items.Add(lstVI);

                    ListViewItem.ListViewSubItem lstVSI = new ListViewItem.ListViewSubItem();
                    lstVSI.Text = string.Format("{0}[{1:X2}h]", searchedIO.netAddress, searchedIO.netAddress);
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    addStr += ";" + lstVSI.Text;

                    if (searchedIO.module.moduleType == 0)
                    {
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = "-";
                        addStr += ";" + lstVSI.Text;
                        lstV.Items[cnt].SubItems.Add(lstVSI);

                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                    }
                    else
                    {
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = Var.BaudRateSelection[searchedIO.useBaudrate].ToString();
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;

                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = Var.checksumStr[searchedIO.useChecksum];
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;

                        lstVSI = new ListViewItem.ListViewSubItem();

                        if (searchedIO.useParity == 0)
                            if (searchedIO.useStopBit == 1)
                            {
                                lstVSI.Text = Var.parityS[0];
                                lstV.Items[cnt].SubItems.Add(lstVSI);
                            }
                            else
                            {
                                lstVSI.Text = Var.parityS[1];
                                lstV.Items[cnt].SubItems.Add(lstVSI);
                            }
                        else if (searchedIO.useParity == 1)
                        {
                            lstVSI.Text = Var.parityS[3];
                            lstV.Items[cnt].SubItems.Add(lstVSI);
                        }
                        else if (searchedIO.useParity == 2)
                        {
                            lstVSI.Text = Var.parityS[2];
                            lstV.Items[cnt].SubItems.Add(lstVSI);
                        }
                        addStr += ";" + lstVSI.Text;
                    }
                    lstVSI = new ListViewItem.ListViewSubItem();
                    lstVSI.Text = "Remote Slot I/O";
                    addStr += ";" + lstVSI.Text;
                    lstV.Items[cnt].SubItems.Add(lstVSI);

                    lstVSI = new ListViewItem.ListViewSubItem();
                    if (searchedIO.module.ID.Substring(0, 2) == "80" || searchedIO.module.ID.Substring(0, 2) == "81")
                    {
                        lstVSI.Text = "[API]" + searchedIO.module.ioDescr;
                    }
                    else if (searchedIO.module.ID.Substring(0, 2) == "90" || searchedIO.module.ID.Substring(0, 2) == "91")
                    {
                        lstVSI.Text = "[API]" + searchedIO.module.ioDescr;
                    }
                    else
                    {
                        lstVSI.Text = "[" + Var.protocolStr[(int)searchedIO.useProtocol] + "]" + searchedIO.module.ioDescr;
                    }
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    addStr += ";" + lstVSI.Text;
                    addStr += ";" + searchedIO.module.Firmware;
                    addStr += ";" + searchedIO.supportedProtocol.ToString();
                    lstVSI = new ListViewItem.ListViewSubItem();
                    if (searchedIO.operateMode == IOMode.EDIT_OFFLINE)
                    {
                        if (searchedIO.supportStatus)
                            lstVSI.Text = "Supported";
                        else
                            lstVSI.Text = "Not Support";
                    }
                    else
                    {
                        switch (searchedIO.loadCheckErrorCode)
                        {
                            case Var.LOAD_SUCCESS:
                                lstVSI.Text = Var.msg_loadError0;
                                break;
                            case Var.ERR_OFFLINE_NEWER:
                                lstVSI.Text = Var.msg_loadError1;
                                break;
                            case Var.ERR_NO_MODULE:
                                lstVSI.Text = Var.msg_loadError2;
                                break;
                            case Var.ERR_UNMATCH_MODULE:
                                lstVSI.Text = "[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                                break;
                            case Var.ERR_PORT_USING:
                                lstVSI.Text = "Port " + searchedIO.usePort + " " + Var.msg_loadError4;
                                break;
                            case Var.ERR_PORT_USING_BY_TCP:
                                lstVSI.Text = "Port " + searchedIO.usePort + " " + Var.msg_loadError5;
                                break;
                        }
                    }
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    #endregion
                }
                else
                {
                    int cnt = lstV.Items.Count;
                    ListViewItem lstVI = new ListViewItem();
                    if (searchedIO.module.ru87K || searchedIO.module.remote8K)
                    {
                        if (searchedIO.module.ru87K)
                        {
                            lstVI.Text = " -" + searchedIO.module.Aliases;
                        }
                        else if (searchedIO.module.remote8K && searchedIO.module.moduleType == 1)
                        {
                            lstVI.Text = " -" + searchedIO.module.Aliases + "(87K)";
                        }
                        else if (searchedIO.module.remote8K && searchedIO.module.moduleType == 2)
                        {
                            lstVI.Text = " -" + searchedIO.module.Aliases + "(8K)";
                        }
                        else if (searchedIO.module.remote8K && searchedIO.module.moduleType == 0)
                        {
                            lstVI.Text = " -" + searchedIO.module.Aliases + "(8K)";
                        }
                    }
                    else
                    {
                        lstVI.Text = searchedIO.module.Aliases;
                    }
                    lstV.Items.Add(lstVI);
                    String channelCounts = string.Format(":[{0},{1},{2},{3},{4},{5}]", searchedIO.module.diCh, searchedIO.module.doCh, searchedIO.module.aiCh, searchedIO.module.aoCh, searchedIO.module.cfCh, searchedIO.module.pwmCh);
                    addStr += ";" + lstVI.Text + channelCounts;

                    ListViewItem.ListViewSubItem lstVSI = new ListViewItem.ListViewSubItem();
                    if (searchedIO.slotLocate != -1)
                    {
                        if (searchedIO.module.ru87K)
                        {
                            lstVSI.Text = string.Format("{0}[{1:X2}h]", searchedIO.netAddress, searchedIO.netAddress);
                        }
                        else
                        {
                            lstVSI.Text = String.Format("Slot{0}", searchedIO.slotLocate);
                        }
                    }
                    else
                        lstVSI.Text = string.Format("{0}[{1:X2}h]", searchedIO.netAddress, searchedIO.netAddress);

                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    addStr += ";" + lstVSI.Text;

                    if (searchedIO.module.moduleType == 0 || searchedIO.module.subCOMFlag)
                    {
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = lstVSI.Text = "-";
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                    }
                    else
                    {
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = Var.BaudRateSelection[searchedIO.useBaudrate].ToString();
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = Var.checksumStr[searchedIO.useChecksum];
                        addStr += ";" + lstVSI.Text;
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        lstVSI = new ListViewItem.ListViewSubItem();
                        lstVSI.Text = Var.parityS[searchedIO.parityIndex];
                        lstV.Items[cnt].SubItems.Add(lstVSI);
                        addStr += ";" + lstVSI.Text;
                    }

                    lstVSI = new ListViewItem.ListViewSubItem();
                    if (searchedIO.module.ru87K)
                    {
                        lstVSI.Text = "87PN Slot " + searchedIO.slotLocate.ToString();
                    }
                    else if (searchedIO.module.ID.IndexOf("RU") >= 0 || searchedIO.module.ID.IndexOf("USB") >= 0)
                    {
                        String pStr = string.Empty;
                        if (searchedIO.module.autoConfig)
                            pStr = "Auto Config. Enable[";
                        else
                            pStr = "Auto Config. Disable[";
                        for (short s = 0; s < searchedIO.module.slotCount; s++)
                        {
                            if (searchedIO.module.slotStatus[s] == 0 || searchedIO.module.slotStatus[s] == 0x80)
                            {
                                if (s == searchedIO.module.slotCount - 1)
                                    pStr += "O]";
                                else
                                    pStr += "O,";
                            }
                            else
                            {
                                if (s == searchedIO.module.slotCount - 1)
                                    pStr += "X]";
                                else
                                    pStr += "X,";
                            }
                        }
                        lstVSI.Text = pStr;
                    }
                    else if (searchedIO.module.ID.IndexOf("ET") >= 0)
                    {
                        String pStr = string.Empty;
                        pStr = "Auto Config. Enable[";
                        for (short s = 0; s < searchedIO.module.slotCount; s++)
                        {
                            if (searchedIO.module.slotStatus[s] == 0 || searchedIO.module.slotStatus[s] == 0x80)
                            {
                                if (s == searchedIO.module.slotCount - 1)
                                    pStr += "O]";
                                else
                                    pStr += "O,";
                            }
                            else
                            {
                                if (s == searchedIO.module.slotCount - 1)
                                    pStr += "X]";
                                else
                                    pStr += "X,";
                            }
                        }
                        lstVSI.Text = pStr;
                    }
                    else if (searchedIO.slotLocate != -1)
                    {
                        lstVSI.Text = "Slot I/O";
                    }
                    else if (searchedIO.module.subCOMFlag)
                    {
                        lstVSI.Text = "RS-232";
                    }
                    else
                    {
                        lstVSI.Text = "Remote I/O";
                    }
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    addStr += ";" + lstVSI.Text;
                    lstVSI = new ListViewItem.ListViewSubItem();
                    String pChar = string.Empty;
                    if (searchedIO.module.ID.Substring(0, 2) == "80" || searchedIO.module.ID.Substring(0, 2) == "81")
                    {
                        pChar = "[DCON]" + searchedIO.module.ioDescr;
                    }
                    if (searchedIO.module.ID.Substring(0, 2) == "90" || searchedIO.module.ID.Substring(0, 2) == "91")
                    {
                        pChar = "[DCON]" + searchedIO.module.ioDescr;
                    }
                    else
                    {
                        pChar = "[" + Var.protocolStr[(int)searchedIO.useProtocol] + "]" + searchedIO.module.ioDescr;
                    }
                    lstVSI.Text = pChar;
                    addStr += ";" + lstVSI.Text;
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                    addStr += ";" + searchedIO.module.Firmware;
                    addStr += ";" + searchedIO.supportedProtocol.ToString();
                    lstVSI = new ListViewItem.ListViewSubItem();
                    if (searchedIO.operateMode == IOMode.EDIT_OFFLINE)
                    {
                        if (searchedIO.supportStatus)
                            lstVSI.Text = "Supported";
                        else
                            lstVSI.Text = "Not Support";
                    }
                    else
                    {
                        switch (searchedIO.loadCheckErrorCode)
                        {
                            case Var.LOAD_SUCCESS:
                                lstVSI.Text = Var.msg_loadError0;
                                break;
                            case Var.ERR_OFFLINE_NEWER:
                                lstVSI.Text = Var.msg_loadError1;
                                break;
                            case Var.ERR_NO_MODULE:
                                lstVSI.Text = Var.msg_loadError2;
                                break;
                            case Var.ERR_UNMATCH_MODULE:
                                lstVSI.Text = "[" + searchedIO.module.errID + "]" + Var.msg_loadError3;
                                break;
                            case Var.ERR_PORT_USING:
                                lstVSI.Text = "Port " + searchedIO.usePort + " " + Var.msg_loadError4;
                                break;
                            case Var.ERR_PORT_USING_BY_TCP:
                                lstVSI.Text = "Port " + searchedIO.usePort + " " + Var.msg_loadError5;
                                break;
                        }
                    }
                    lstV.Items[cnt].SubItems.Add(lstVSI);
                }
            }
            // The IP is appended directly after the protocol field, with no separator.
            addStr += searchedIO.IP;
            searchedIO.searchedInfoStr = addStr;
            searchedIO.updateSearchInfoStr();
            // Expanding every node keeps newly added children visible.
            treeV.ExpandAll();
        }
        /// <summary>
        /// Shows online IOs as soon as the search reports them, instead of waiting for searchTimer.
        /// Once searchFlag is set, IOs already shown also reach AddIOToNode, although ShowSearchIO
        /// still skips them.
        /// </summary>
        void OnSearchEvent(CIO searchedIO)
        {
            if (searchFlag || searchedIO.hasShow == false)
            {
                if (searchedIO.operateMode == IOMode.RUN_ONLINE)
                {
                    ShowSearchIO(searchedIO, 1);
                    AddIOToNode(searchedIO);
                }
            }
        }
        void OnSearchDone()
        {
            // Clearing the current client's searchFlag lets StartSearch start it again.
            this.searchFinished = true;
            currentPort.searchFlag = false;
        }
        #region stopsearch
        /// <summary>
        /// Stops every pooled client still flagged as searching, then marks the search stopped and
        /// turns off searchTimer. It does nothing when no search is marked running.
        /// </summary>
        void StopSearch()
        {
            if (searchedStopped == false)//search Thread still runnning
            {
                foreach (ClientPort clientP in ClientPool.clientList)
                {
                    if (clientP.searchFlag == true)
                    {
                        clientP.StopSearch();
                    }
                }
                searchedStopped = true;
                StopSearchTimer();
            }
        }
        #endregion
        #region startsearch
        /// <summary>
        /// Marks a search as running, shuts down any plugin using the same port number, takes the
        /// pooled copy of the current client, activates it if it opened, sizes the progress bar,
        /// starts the client's search, and starts searchTimer. Plugin updates stay off afterwards.
        /// searchFlag is set at the end, so OnSearchEvent then passes IOs through.
        /// </summary>
        void StartSearch()
        {
            if (currentPort == null)
            {
                this.showCOMOption();
                return;
            }
            this.searchFinished = false;
            searchedStopped = false;
            Var.quitSearch = false;
            // The plugin list is walked from the end so that removing a plugin does not shift the
            // ones not yet visited.
            if (Utility.objList.Count > 0)
            {
                //show
                for (int i = Utility.objList.Count - 1; i >= 0; i--)
                {
                    IPlugin p = Utility.objList[i];
                    CIO pluginIO = p.GetIO();
                    if (pluginIO.usePort == currentPort.portNum)
                    {
                        p.Shutdown();
                        Utility.RemovePlugIn(pluginIO);
                    }
                }
            }
            if (currentPort.CommInterface == 0)
                currentPort = ClientPool.GetClientPort(currentPort.portNum);
            else
                currentPort = ClientPool.GetClientPort(currentPort.remotePAC, currentPort.IP, currentPort.tcpPort);
            if (currentPort != null)
            {
                bool opened;
                bool busyFlag;
                if (currentPort != null)
                {
                    // A client that opened but is not active is marked active here, so a search
                    // can start without selecting its node first.
                    if (currentPort.sOption.activated == false && currentPort.existState==1)
                    {
                        currentPort.sOption.activated = true;               
                        SetActiveCOM(currentPort);
                    }
                    if (currentPort.searchFlag == false && currentPort.sOption.activated)
                    {
                        if (currentPort.sOption.needRUAddrMode)
                        {
                            // RU address mode adds 128 to the range: endAddress 255 gives maxVal
                            // 384 and a bar maximum of 385. Without it, 255 gives 256 and 257.
                            pStruct.maxVal = 128 + currentPort.sOption.endAddress + 1;
                        }
                        else
                            pStruct.maxVal = currentPort.sOption.endAddress + 1;
                        pBar.Maximum = pStruct.maxVal + 1;
                        // A client that refuses to start reports its errStr in a message box.
                        // searchTimer still starts below.
                        busyFlag = currentPort.StartSearch(); //Go searching
                        if (busyFlag == false)
                            MessageBox.Show("COM" + currentPort.portNum.ToString() + " can not search", currentPort.errStr);
                    }
                    StartSearchTimer();
                    if (currentPort.CommInterface == 0)
                        Text = titleStr + " Searching " + currentPort.uartPort.PortName;
                    else
                        Text = titleStr + " Searching " + currentPort.IP + "( COM" + (currentPort.tcpPort - 10000).ToString() + " )";
                }
                else
                {
                    try
                    {
                        if (currentPort.opened)
                            MessageBox.Show("COM" + currentPort.portNum.ToString() + " is not valid port", currentPort.errStr);
                        else
                        {
                            opened = currentPort.Open();
                            if (opened)
                            {
                                if (currentPort.sOption.activated == false && currentPort.existState==1)
                                {
                                    currentPort.sOption.activated = true;
                                    SetActiveCOM(currentPort);
                                }
                                if (currentPort.searchFlag == false && currentPort.sOption.activated)
                                {
                                    if (currentPort.sOption.needRUAddrMode)
                                    {
                                        pStruct.maxVal = 128 + currentPort.sOption.endAddress + 1;
                                    }
                                    else
                                        pStruct.maxVal = currentPort.sOption.endAddress + 1;
                                    pBar.Maximum = pStruct.maxVal + 1;
                                    currentPort.StartSearch();
                                }
                                StartSearchTimer();
                                Text = titleStr + " Searching " + currentPort.uartPort.PortName;
                            }
                            else
                            {
                                MessageBox.Show("Open COM" + currentPort.portNum.ToString() + " Error Code = " + currentPort.lastError.ToString(), currentPort.errStr);
                            }
                        }
                    }
                    catch (System.IO.IOException e)
                    {
                        MessageBox.Show("Open COM" + currentPort.portNum.ToString() + " Error Code = " + winPlatform.GetLastError().ToString(), e.Message);
                    }
                   
                }
            }
            else
            {
                showCOMOption();
                return;
            }
            updateIndex = 0;
            // Plugin updates are off while searching. Opening a module restarts timer1.
            timer1.Enabled = false;
            Thread.Sleep(100);
            Var.quitSearch = false;
            searchFlag = true;
        }
        #endregion
        void OnFormActivated(String id, IntPtr handle)
        {
            activated = true;
            Cursor.Current = current;
            statusBar.Text = "";
        }
        /// <summary>
        /// Opens the plugin for the selected list row, which is taken as the same position in
        /// currentPort.searchIOList. The flow matches the tree handler, except that for an opened
        /// client a slot COM port is always opened, and a closed local port opens with its default
        /// settings. configIndex is set to the row so later update events rewrite it.
        /// </summary>
        private void lstV_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (searchedStopped == false || searchFinished == false)
            {
                StopSearch();
                return;
            }
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                Thread.Sleep(500);
                StopSearch();
                ListView l = (ListView)sender;
                ListView.SelectedIndexCollection sIndexes = l.SelectedIndices;
                if (sIndexes.Count != 0)
                {
                    Var.quitSearch = true;
                    pBar.Value = 0;
                    // Only the first selected row is used.
                    int iSelectAt = sIndexes[0];
                    configIndex = iSelectAt;
                    if (iSelectAt >= 0 && iSelectAt < currentPort.searchIOList.Count)
                    {
                        // Rows were added in the order ShowSearchIO showed the client's IOs, which
                        // lets the row index address searchIOList directly.
                        CIO io = currentPort.searchIOList[iSelectAt];
                        if (io.module.subCOMFlag == true)
                            return;
                        io.quit = false;
                        if (io.module.ID.IndexOf("87P") >= 0 && io.module.autoConfig == false)
                        {
                            MessageBox.Show(io.module.ID + " is Auto Config. Disable !Please Enable Auto Config. first.", "Notication");
                            return;
                        }
                        if (timer1.Enabled == false)//for auto 87P open
                        {
                            timer1.Interval = (int)Var.maxLooptime;
                            timer1.Enabled = true;
                            tickLoop = 0;
                        }
                        statusBar.Text = "Wait for loading " + io.module.ID + " ....";
                        Cursor.Current = Cursors.WaitCursor;
                        Cursor.Show();
                        Application.DoEvents();
                        try
                        {
                            if (currentPort.existState == 1)
                            {
                                if (io.slotComportNumber != -1)
                                {
                                    io.OpenSlotComport();
                                }
                                else
                                {
                                    if (currentPort.opened == false && currentPort.CommInterface == 0)
                                        currentPort.Open();
                                    io.useTimeout = currentPort.sOption.useTimeout;
                                }
                            }
                            if (io.operateMode == IOMode.RUN_ONLINE)
                            {
                                Document.TLog("xxx", "Load Project = " + io.module.ID);
                                switch (io.loadCheckErrorCode)
                                {
                                    case Var.LOAD_SUCCESS:
                                        io.isOffline = false;
                                        break;
                                    case Var.ERR_OFFLINE_NEWER:
                                        io.isOffline = false;
                                        MessageBox.Show(Var.msg_loadError1, "Configurations loaded from module are different from loaded from file");
                                        break;
                                    case Var.ERR_NO_MODULE:
                                        io.isOffline = true;
                                        MessageBox.Show("Load " + io.module.ID + " offline", "Module not found");
                                        break;
                                    case Var.ERR_UNMATCH_MODULE:
                                        io.isOffline = true;
                                        MessageBox.Show("Load " + io.module.ID + " offline", "Found [" + io.module.errID + "] Module unmatched");
                                        break;
                                    case Var.ERR_PORT_USING:
                                        io.isOffline = true;
                                        MessageBox.Show("Load " + io.module.ID + " offline", "Port " + io.usePort + " " + Var.msg_loadError4);
                                        break;
                                    case Var.ERR_PORT_USING_BY_TCP:
                                        io.isOffline = true;
                                        MessageBox.Show("Load " + io.module.ID + " offline", "Port " + io.usePort + " " + Var.msg_loadError5);
                                        break;
                                }
                                io.doModel = false;
                                //load offline ini info for search timeout wait
                                if (io.module.moduleType != 0)
                                    Utility.LoadIOBasicInfo(ref io);
                            }
                            // API modules load their DLL online and return without the slot
                            // handling below.
                            if (io.module.moduleType == 0)
                            {
                                {
                                    if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                                    {
                                        MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                        return;
                                    }
                                    else
                                    {
                                        io.needShow = true;
                                        io.doModel = false;
                                        Utility.LoadIO(Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll", io, false);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (io.slotLocate >= 0 && io.module.remote8K == false && io.module.ru87K == false)//For backplane
                                {
                                    if (io.slotComportNumber != -1)//Slot Comport
                                    {
                                        if (!io.slotUart.IsOpen)
                                        {
                                            Document.TLog("xxx", "Open Slot Port = " + io.slotComportNumber.ToString());
                                            io.OpenSlotComport();
                                        }
                                        io.useTimeout = 50;
                                    }
                                    else
                                    {
                                        Platform.SDKChangeSlot((byte)(io.slotLocate));
                                    }
                                }
                                if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                                {
                                    MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                    return;
                                }

                                io.needShow = true;
                                io.doModel = false;
                                Document.TLog("xxx", "Utility.LoadIO " + io.needShow.ToString());
                                Utility.LoadIO(Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll", io, io.isOffline);
                            }
                        }
                        catch (Exception exceptEx)
                        {
                            Cursor.Current = current;
                            EventCenter.Raise(exceptEx.Message, "Load " + io.module.ID + " UI Failed ");
                        }
                    }// select lst item
                }
            }
            // waitFlag is cleared only on paths that reach the end. The early returns above leave
            // it to timer1's timeout.
            Var.waitFlag = false;
        }
        /// <summary>
        /// Activating a row does the same as selecting one, but only for a client that opened
        /// (existState 1). It does not update configIndex, and it opens a closed port with the IO's
        /// own serial settings.
        /// </summary>
        private void lstV_ItemActivate(object sender, System.EventArgs e)
        {
            if (searchedStopped == false || searchFinished == false)
            {
                StopSearch();
                return;
            }
            if (currentPort.existState == 1)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    Thread.Sleep(500);
                    StopSearch();
                    Var.quitSearch = true;
                    ListView l = (ListView)sender;
                    ListView.SelectedIndexCollection sIndexes = l.SelectedIndices;
                    if (sIndexes.Count != 0)
                    {
                        pBar.Value = 0;
                        int iSelectAt = sIndexes[0];
                        if (iSelectAt >= 0 && iSelectAt < currentPort.searchIOList.Count)
                        {
                            CIO io = currentPort.searchIOList[iSelectAt];
                            if (io.module.subCOMFlag == true)
                                return;
                            io.quit = false;
                            if (io.module.ID.IndexOf("87P") >= 0 && io.module.autoConfig == false)
                            {
                                MessageBox.Show(io.module.ID + " is Auto Config. Disable !Please Enable Auto Config. first.", "Notication");
                                return;
                            }
                            if (timer1.Enabled == false)//for auto 87P open
                            {
                                timer1.Interval = (int)Var.maxLooptime;
                                timer1.Enabled = true;
                                tickLoop = 0;
                            }
                            statusBar.Text = "Wait for loading " + io.module.ID + " ....";
                            Cursor.Current = Cursors.WaitCursor;
                            Cursor.Show();
                            Application.DoEvents();
                            try
                            {
                                if (currentPort.existState == 1)
                                {
                                    if (io.slotComportNumber != -1)
                                    {
                                        io.OpenSlotComport();
                                    }
                                    else
                                    {
                                        if (currentPort.opened == false)
                                            currentPort.Open(Var.BaudRateSelection[io.useBaudrate],
                                                            (byte)io.useDataBit,
                                                            (byte)io.useParity,
                                                            (byte)io.useStopBit);
                                        io.useTimeout = currentPort.sOption.useTimeout;
                                    }
                                }
                                if (io.operateMode == IOMode.RUN_ONLINE)
                                {
                                    switch (io.loadCheckErrorCode)
                                    {
                                        case Var.LOAD_SUCCESS:
                                            io.isOffline = false;
                                            break;
                                        case Var.ERR_OFFLINE_NEWER:
                                            io.isOffline = false;
                                            MessageBox.Show(Var.msg_loadError1, "Configurations loaded from module are different from loaded from file");
                                            break;
                                        case Var.ERR_NO_MODULE:
                                            io.isOffline = true;
                                            MessageBox.Show("Load " + io.module.ID + " offline", "Module not found");
                                            break;
                                        case Var.ERR_UNMATCH_MODULE:
                                            io.isOffline = true;
                                            MessageBox.Show("Load " + io.module.ID + " offline", "Found [" + io.module.errID + "] Module unmatched");
                                            break;
                                        case Var.ERR_PORT_USING:
                                            io.isOffline = true;
                                            MessageBox.Show("Load " + io.module.ID + " offline", "Port " + io.usePort + " " + Var.msg_loadError4);
                                            break;
                                        case Var.ERR_PORT_USING_BY_TCP:
                                            io.isOffline = true;
                                            MessageBox.Show("Load " + io.module.ID + " offline", "Port " + io.usePort + " " + Var.msg_loadError5);
                                            break;
                                    }
                                    io.doModel = false;
                                    //load offline ini info for search timeout wait
                                    if (io.module.moduleType != 0)
                                        Utility.LoadIOBasicInfo(ref io);
                                }
                                if (io.module.moduleType == 0)
                                {
                                    {
                                        if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                                        {
                                            MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                            return;
                                        }
                                        else
                                        {
                                            io.needShow = true;
                                            io.doModel = false;
                                            Utility.LoadIO(Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll", io, false);
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    if (io.slotLocate >= 0 && io.module.remote8K == false && io.module.ru87K == false)//For backplane
                                    {
                                        {
                                            if (io.slotComportNumber != -1)//Slot Comport
                                            {
                                                if (!io.slotUart.IsOpen)
                                                {
                                                    io.OpenSlotComport();
                                                }
                                                io.useTimeout = 50;
                                            }
                                            else
                                            {
                                                Platform.SDKChangeSlot((byte)(io.slotLocate));
                                            }
                                        }
                                    }
                                    if (io.module.moduleDLL == "0" || io.module.moduleDLL == "" || io.module.moduleDLL == null)
                                    {
                                        MessageBox.Show("Does not support " + io.module.ID + " Configuration function", "Notication");
                                        return;
                                    }
                                    else
                                    {
                                        io.needShow = true;
                                        io.doModel = false;
                                        Document.TLog("xxx", " Utility.objList.Count = " + Utility.objList.Count.ToString());
                                        Utility.LoadIO(Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll", io, io.isOffline);
                                    }
                                    
                                }
                            }
                            catch (Exception exceptEx)
                            {
                                Cursor.Current = current;
                                EventCenter.Raise(exceptEx.Message, "Load " + io.module.ID + " UI Failed ");
                            }
                        }// select lst item
                    }
                }
                Var.waitFlag = false;
            }
        }
        /// <summary>
        /// Only the address column of row configIndex is rewritten, in the same decimal-plus-hex
        /// form.
        /// </summary>
        void OnUpdateAddress(CIO io)
        {
            lstV.Items[configIndex].SubItems[1].Text = io.netAddress.ToString() + String.Format("[{0:X2}h]",io.netAddress);
        }
        /// <summary>
        /// Refused while plugin forms are open. Otherwise the offline 87PN editor runs modally and
        /// is disposed afterwards.
        /// </summary>
        void ShowOffline()
        {
            if (Utility.objList.Count > 0)
            {
                MessageBox.Show("Please close all activated form");
                return;
            }
            this.activated = false;
            frm87Pn f = new frm87Pn();
            f.ShowDialog();
            f.Dispose();
            this.activated = true;
        }
        /// <summary>
        /// Only the list rows are cleared. Each client's searchIOList is kept, so tree selection
        /// can redraw it later.
        /// </summary>
        private void ClearLstV()
        {
            lstV.Items.Clear();
        }
        /// <summary>
        /// After the language dialog closes, the captions are re-translated in place.
        /// </summary>
        void showLanguage()
        {
            try
            {
                frmLanguage f = new frmLanguage();
                f.ShowDialog();
                f.Dispose();
                RefreshUIText();
            }
            catch (Exception exceptEx)
            {
                EventCenter.Raise(exceptEx.Message, "Open Comport search option form exception");
            }
        }
        /// <summary>
        /// Reloads gIO's UI text, then walks the same control tree as LoadUIText: top-level
        /// controls, tab pages, controls on tab pages, and one level of nested tab pages. Any
        /// caption found in preUIText is replaced with gIO.uiValue at the matched position, and
        /// that position is updated with the new caption so the next refresh finds it. Combo boxes,
        /// text boxes, numeric boxes and list boxes are skipped.
        /// </summary>
        private void RefreshUIText()
        {
            int n = 0;
            Document.LoadUIText(ref gIO);
            try
            {
                foreach (Control c in Controls)
                {
                    if (c is ComboBox || c is TextBox)
                    {
                    }
                    else if (c is ToolBar)
                    {
                        ToolBar nextToolbar = (ToolBar)c;
                        for (int j = 0; j < nextToolbar.Buttons.Count; j++)
                        {
                            n = 0;
                            foreach (string s in preUIText)
                            {
                                if (nextToolbar.Buttons[j].ToolTipText.Trim() == s)
                                {
                                    nextToolbar.Buttons[j].ToolTipText = gIO.uiValue[n];
                                    preUIText[n] = gIO.uiValue[n];
                                    break;
                                }
                                n++;
                            }
                        }
                    }
                    else if (c is ListView)
                    {
                        ListView nextListView = (ListView)c;
                        for (int j = 0; j < nextListView.Columns.Count; j++)
                        {
                            n = 0;
                            foreach (string s in preUIText)
                            {
                                if (nextListView.Columns[j].Text.Trim() == s)
                                {
                                    nextListView.Columns[j].Text = gIO.uiValue[n];
                                    preUIText[n] = gIO.uiValue[n];
                                    break;
                                }
                                n++;
                            }
                        }
                    }
                    else if (c is TabControl)
                    {
                        TabControl nextTabControl = (TabControl)c;
                        for (int j = 0; j < nextTabControl.TabPages.Count; j++)
                        {
                            n = 0;
                            foreach (string s in preUIText)
                            {
                                if (nextTabControl.TabPages[j].Text.Trim() == s)
                                {
                                    nextTabControl.TabPages[j].Text = gIO.uiValue[n];
                                    preUIText[n] = gIO.uiValue[n];
                                    break;
                                }
                                n++;
                            }
                            foreach (Control s in nextTabControl.TabPages[j].Controls)
                            {
                                if (s is ComboBox || s is TextBox || s is NumericUpDown || s is ListBox)
                                {
                                }
                                else if (s is ListView)
                                {
                                    ListView nextListView2 = (ListView)s;
                                    for (int k = 0; k < nextListView2.Columns.Count; k++)
                                    {
                                        n = 0;
                                        foreach (string s2 in preUIText)
                                        {
                                            if (nextListView2.Columns[k].Text.Trim() == s2)
                                            {
                                                nextListView2.Columns[k].Text = gIO.uiValue[n];
                                                preUIText[n] = gIO.uiValue[n];
                                                break;
                                            }
                                            n++;
                                        }
                                    }
                                }
                                else if (s is TabControl)
                                {
                                    TabControl nextTabControl2 = (TabControl)s;
                                    for (int k = 0; k < nextTabControl2.TabPages.Count; k++)
                                    {
                                        n = 0;
                                        foreach (string s2 in preUIText)
                                        {
                                            if (nextTabControl2.TabPages[k].Text.Trim() == s2)
                                            {
                                                nextTabControl2.TabPages[k].Text = gIO.uiValue[n];
                                                preUIText[n] = gIO.uiValue[n];
                                                break;
                                            }
                                            n++;
                                        }
                                        foreach (Control s2 in nextTabControl2.TabPages[k].Controls)
                                        {
                                            if (s2 is ComboBox || s2 is TextBox || s2 is NumericUpDown || s2 is ListBox)
                                            {

                                            }
                                            else if (s2 is ListView)
                                            {
                                                ListView nextListView3 = (ListView)s2;
                                                for (int l = 0; l < nextListView3.Columns.Count; l++)
                                                {
                                                    n = 0;
                                                    foreach (string s3 in preUIText)
                                                    {
                                                        if (nextListView3.Columns[l].Text.Trim() == s3)
                                                        {
                                                            nextListView3.Columns[l].Text = gIO.uiValue[n];
                                                            preUIText[n] = gIO.uiValue[n];
                                                            break;
                                                        }
                                                        n++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                n = 0;
                                                foreach (string s4 in preUIText)
                                                {
                                                    if (s2.Text.Trim() == s4)
                                                    {
                                                        s2.Text = gIO.uiValue[n];
                                                        preUIText[n] = gIO.uiValue[n];
                                                        break;
                                                    }
                                                    n++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    n = 0;
                                    foreach (string s3 in preUIText)
                                    {
                                        if (s.Text.Trim() == s3)
                                        {
                                            s.Text = gIO.uiValue[n];
                                            preUIText[n] = gIO.uiValue[n];
                                            break;
                                        }
                                        n++;
                                    }
                                }
                            }
                        }
                    }
                    else if (!(c is ListBox))
                    {
                        n = 0;
                        foreach (string s in preUIText)
                        {
                            if (c.Text.Trim() == s)
                            {
                                c.Text = gIO.uiValue[n];
                                preUIText[n] = gIO.uiValue[n];
                                break;
                            }
                            n++;
                        }
                    }
                }
            }
            catch (Exception E)
            {
                EventCenter.Raise(E.Message, "Exception at LoadUILanguage");
            }
        }
        /// <summary>
        /// Refused while plugin forms are open. Otherwise UI_Logger.dll is loaded with the current
        /// client, and load errors are raised through EventCenter.
        /// </summary>
        private void showLogger()
        {
            if (Utility.objList.Count > 0)
            {
                MessageBox.Show("Please close all activated form");
                return;
            }
            this.activated = false;
            try
            {
                Utility.LoadDLL_WithClientP(currentPort, Platform.GetAppPath() + "\\system\\ioLib\\UI_Logger.dll", "LANNOTRA", "Logger");
            }
            catch (Exception ex)
            {
                LANNOTRA.EventCenter.Raise(ex.Message, "Can not load Logger.dll");
            }
            this.activated = true;
        }

        /// <summary>
        /// Refused while plugin forms are open. Otherwise timer1 stops and the port options dialog
        /// runs. On OK the tree gains any new clients, the dialog's client becomes current, the
        /// list and that client's children are cleared, and a search starts. On cancel the tree is
        /// rebuilt from scratch and the client taken without searching. LoadClientCOMNode runs
        /// before currentPort is assigned because it can change currentPort itself.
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
                frmComportOption f = new frmComportOption(currentPort);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    LoadClientCOMNode();
                    currentPort = f.clientP;
                    // The progress bar maximum follows the client's end address until StartSearch
                    // resizes it.
                    pBar.Maximum = (int)currentPort.sOption.endAddress;
                    ClearLstV();
                    ResetSearchNode();
                    StartSearch();
                }
                else
                {
                    ClearCOMNode();
                    LoadClientCOMNode();
                    currentPort = f.clientP;
                    pBar.Maximum = (int)currentPort.sOption.endAddress;
                    ClearLstV();
                    ResetSearchNode();
                    statusBar.Text = "";
                }
                f.Dispose();
            }
            catch (Exception exceptEx)
            {
                EventCenter.Raise(exceptEx.Message, "Open Comport search option form exception");
            }
        }

        /// <summary>
        /// Refused while plugin forms are open. Otherwise plugin updates stop and the terminal runs
        /// modally on the current client.
        /// </summary>
        private void showTool()
        {
            if (Utility.objList.Count > 0)
            {
                MessageBox.Show("Please close all activated form");
                return;
            }
            this.activated = false;
            timer1.Enabled = false;
            frmTerminal f = new frmTerminal(currentPort);
            f.ShowDialog();
            f.Dispose();
            this.activated = true;
        }

        /// <summary>
        /// The FAQ form is shown without blocking, reading from the FAQ folder under the
        /// application path.
        /// </summary>
        private void showAbout()
        {
            frmWhatsNew f = new frmWhatsNew("FAQ",Platform.GetAppPath() + "\\FAQ\\");
            f.Show();
        }

        private void statusBar_ParentChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Loads gIO's UI text and replaces every caption found in gIO.uiName with gIO.uiValue at
        /// the same index. Each replacement is appended to preUIText, which RefreshUIText later
        /// searches. Only the first matching name is used for a caption. Toolbar tooltips, list
        /// columns, tab pages and up to two levels of tab-page controls are covered. Calling it
        /// again appends the captions to preUIText a second time.
        /// </summary>
        private void LoadUIText()
        {
            int n = 0;
            Document.LoadUIText(ref gIO);
            try
            {
                foreach (Control c in Controls)
                {
                    if (c is ComboBox || c is TextBox)
                    {
                    }
                    else if (c is ToolBar)
                    {
                        ToolBar nextToolbar = (ToolBar)c;
                        for (int j = 0; j < nextToolbar.Buttons.Count; j++)
                        {
                            n = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (nextToolbar.Buttons[j].ToolTipText.Trim() == s)
                                {
                                    nextToolbar.Buttons[j].ToolTipText = gIO.uiValue[n];
                                    preUIText.Add(gIO.uiValue[n]);
                                    break;
                                }
                                n++;
                            }
                        }
                    }
                    else if (c is ListView)
                    {
                        ListView nextListView = (ListView)c;
                        for (int j = 0; j < nextListView.Columns.Count; j++)
                        {
                            n = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (nextListView.Columns[j].Text.Trim() == s)
                                {
                                    nextListView.Columns[j].Text = gIO.uiValue[n];
                                    preUIText.Add(gIO.uiValue[n]);
                                    break;
                                }
                                n++;
                            }
                        }
                    }
                    else if (c is TabControl)
                    {
                        TabControl nextTabControl = (TabControl)c;
                        for (int j = 0; j < nextTabControl.TabPages.Count; j++)
                        {
                            n = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (nextTabControl.TabPages[j].Text.Trim() == s)
                                {
                                    nextTabControl.TabPages[j].Text = gIO.uiValue[n];
                                    preUIText.Add(gIO.uiValue[n]);
                                    break;
                                }
                                n++;
                            }
                            foreach (Control s in nextTabControl.TabPages[j].Controls)
                            {
                                if (s is ComboBox || s is TextBox || s is NumericUpDown || s is ListBox)
                                {
                                }
                                else if (s is ListView)
                                {
                                    ListView nextListView2 = (ListView)s;
                                    for (int k = 0; k < nextListView2.Columns.Count; k++)
                                    {
                                        n = 0;
                                        foreach (string s2 in gIO.uiName)
                                        {
                                            if (nextListView2.Columns[k].Text.Trim() == s2)
                                            {
                                                nextListView2.Columns[k].Text = gIO.uiValue[n];
                                                preUIText.Add(gIO.uiValue[n]);
                                                break;
                                            }
                                            n++;
                                        }
                                    }
                                }
                                else if (s is TabControl)
                                {
                                    TabControl nextTabControl2 = (TabControl)s;
                                    for (int k = 0; k < nextTabControl2.TabPages.Count; k++)
                                    {
                                        n = 0;
                                        foreach (string s2 in gIO.uiName)
                                        {
                                            if (nextTabControl2.TabPages[k].Text.Trim() == s2)
                                            {
                                                nextTabControl2.TabPages[k].Text = gIO.uiValue[n];
                                                preUIText.Add(gIO.uiValue[n]);
                                                break;
                                            }
                                            n++;
                                        }
                                        foreach (Control s2 in nextTabControl2.TabPages[k].Controls)
                                        {
                                            if (s2 is ComboBox || s2 is TextBox || s2 is NumericUpDown || s2 is ListBox)
                                            {

                                            }
                                            else if (s2 is ListView)
                                            {
                                                ListView nextListView3 = (ListView)s2;
                                                for (int l = 0; l < nextListView3.Columns.Count; l++)
                                                {
                                                    n = 0;
                                                    foreach (string s3 in gIO.uiName)
                                                    {
                                                        if (nextListView3.Columns[l].Text.Trim() == s3)
                                                        {
                                                            nextListView3.Columns[l].Text = gIO.uiValue[n];
                                                            preUIText.Add(gIO.uiValue[n]);
                                                            break;
                                                        }
                                                        n++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                n = 0;
                                                foreach (string s4 in gIO.uiName)
                                                {
                                                    if (s2.Text.Trim() == s4)
                                                    {
                                                        s2.Text = gIO.uiValue[n];
                                                        preUIText.Add(gIO.uiValue[n]);
                                                        break;
                                                    }
                                                    n++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    n = 0;
                                    foreach (string s3 in gIO.uiName)
                                    {
                                        if (s.Text.Trim() == s3)
                                        {
                                            s.Text = gIO.uiValue[n];
                                            preUIText.Add(gIO.uiValue[n]);
                                            break;
                                        }
                                        n++;
                                    }
                                }
                            }
                        }
                    }
                    else if (!(c is ListBox))
                    {
                        n = 0;
                        foreach (string s in gIO.uiName)
                        {
                            if (c.Text.Trim() == s)
                            {
                                c.Text = gIO.uiValue[n];
                                preUIText.Add(gIO.uiValue[n]);
                                break;
                            }
                            n++;
                        }
                    }
                }
            }
            catch (Exception E)
            {
                EventCenter.Raise(E.Message, "Exception at LoadUILanguage");
            }
        }
        /// <summary>
        /// Records each caption with a name into gIO through Document.AddUITextToIO, using the same
        /// control walk as LoadUIText. List columns use their text as both name and caption. Tab
        /// pages and other controls use their Name, and controls with empty text are skipped. Combo
        /// boxes, text boxes, numeric boxes and list boxes are left out.
        /// </summary>
        private void GetUIText()
        {
            string funcName = string.Empty, languageName = string.Empty;
            try
            {
                foreach (Control c in base.Controls)
                {
                    if (!(c is ComboBox) && !(c is TextBox))
                    {
                        if (c is ListView)
                        {
                            ListView nextListView = (ListView)c;
                            for (int j = 0; j < nextListView.Columns.Count; j++)
                            {
                                string Text = nextListView.Columns[j].Text.Trim();
                                funcName = Text;
                                languageName = Text.Trim();
                                Document.AddUITextToIO(funcName, languageName, gIO);
                            }
                        }
                        else if (c is TabControl)
                        {
                            TabControl nextTabControl = (TabControl)c;
                            for (int j = 0; j < nextTabControl.TabPages.Count; j++)
                            {
                                funcName = nextTabControl.TabPages[j].Name.Trim();
                                languageName = nextTabControl.TabPages[j].Text.Trim();
                                Document.AddUITextToIO(funcName, languageName, gIO);
                                foreach (Control c2 in nextTabControl.TabPages[j].Controls)
                                {
                                    if (!(c2 is ComboBox) && !(c2 is TextBox) && !(c2 is NumericUpDown) && !(c2 is ListBox))
                                    {
                                        if (c2 is ListView)
                                        {
                                            ListView nextListView2 = (ListView)c2;
                                            for (int k = 0; k < nextListView2.Columns.Count; k++)
                                            {
                                                string Text2 = nextListView2.Columns[k].Text.Trim();
                                                funcName = Text2;
                                                languageName = Text2.Trim();
                                                Document.AddUITextToIO(funcName, languageName, gIO);
                                            }
                                        }
                                        else if (c2 is TabControl)
                                        {
                                            TabControl nextTabControl2 = (TabControl)c2;
                                            for (int k = 0; k < nextTabControl2.TabPages.Count; k++)
                                            {
                                                funcName = nextTabControl2.TabPages[k].Name.Trim();
                                                languageName = nextTabControl2.TabPages[k].Text.Trim();
                                                Document.AddUITextToIO(funcName, languageName, gIO);
                                                foreach (Control c3 in nextTabControl2.TabPages[k].Controls)
                                                {
                                                    if (c3 is ComboBox || c3 is TextBox || c3 is NumericUpDown || c3 is ListBox)
                                                    {
                                                    }
                                                    else if (c3 is ListView)
                                                    {
                                                        ListView nextListView3 = (ListView)c3;
                                                        for (int l = 0; l < nextListView3.Columns.Count; l++)
                                                        {
                                                            string Text3 = nextListView3.Columns[l].Text.Trim();
                                                            funcName = Text3;
                                                            languageName = Text3.Trim();
                                                            Document.AddUITextToIO(funcName, languageName, gIO);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        funcName = c3.Name.Trim();
                                                        languageName = c3.Text.Trim();
                                                        if (languageName != "" && languageName != null)
                                                        {
                                                            Document.AddUITextToIO(funcName, languageName, gIO);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            funcName = c2.Name.Trim();
                                            languageName = c2.Text.Trim();
                                            if (languageName != "" && languageName != null)
                                            {
                                                Document.AddUITextToIO(funcName, languageName, gIO);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (!(c is ListBox))
                        {
                            funcName = c.Name.Trim();
                            languageName = c.Text.Trim();
                            if (languageName != "" && languageName != null)
                            {
                                Document.AddUITextToIO(funcName, languageName, gIO);
                            }
                        }
                    }
                }
            }
            catch (Exception E)
            {
                EventCenter.Raise(E.Message, "Exception at SaveUILanguage");
            }
        }
		/// <summary>
		/// Disposes the designer's component container when disposing, then the form itself.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.lstV = new System.Windows.Forms.ListView();
            this.clmModule = new System.Windows.Forms.ColumnHeader();
            this.clmAddress = new System.Windows.Forms.ColumnHeader();
            this.clmBaudrate = new System.Windows.Forms.ColumnHeader();
            this.clmChecksum = new System.Windows.Forms.ColumnHeader();
            this.clmFormat = new System.Windows.Forms.ColumnHeader();
            this.clmStatus = new System.Windows.Forms.ColumnHeader();
            this.clmDescr = new System.Windows.Forms.ColumnHeader();
            this.clmComment = new System.Windows.Forms.ColumnHeader();
            this.searchBar = new System.Windows.Forms.ToolBar();
            this.tlComport = new System.Windows.Forms.ToolBarButton();
            this.tlStartSearch = new System.Windows.Forms.ToolBarButton();
            this.tlStopSearch = new System.Windows.Forms.ToolBarButton();
            this.tlSaveProject = new System.Windows.Forms.ToolBarButton();
            this.tlLoadProject = new System.Windows.Forms.ToolBarButton();
            this.tlTool = new System.Windows.Forms.ToolBarButton();
            this.tlRemoteConfig = new System.Windows.Forms.ToolBarButton();
            this.tlBackplaneConfig = new System.Windows.Forms.ToolBarButton();
            this.tlRUOffline = new System.Windows.Forms.ToolBarButton();
            this.tlLogger = new System.Windows.Forms.ToolBarButton();
            this.tlLanguage = new System.Windows.Forms.ToolBarButton();
            this.tlAbout = new System.Windows.Forms.ToolBarButton();
            this.imgList = new System.Windows.Forms.ImageList();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.searchTimer = new System.Windows.Forms.Timer();
            this.treeV = new System.Windows.Forms.TreeView();
            this.opDlg = new System.Windows.Forms.OpenFileDialog();
            this.svDlg = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // lstV
            // 
            this.lstV.Columns.Add(this.clmModule);
            this.lstV.Columns.Add(this.clmAddress);
            this.lstV.Columns.Add(this.clmBaudrate);
            this.lstV.Columns.Add(this.clmChecksum);
            this.lstV.Columns.Add(this.clmFormat);
            this.lstV.Columns.Add(this.clmStatus);
            this.lstV.Columns.Add(this.clmDescr);
            this.lstV.Columns.Add(this.clmComment);
            this.lstV.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lstV.Location = new System.Drawing.Point(162, 58);
            this.lstV.Name = "lstV";
            this.lstV.Size = new System.Drawing.Size(754, 312);
            this.lstV.TabIndex = 23;
            this.lstV.View = System.Windows.Forms.View.Details;
            this.lstV.ItemActivate += new System.EventHandler(this.lstV_ItemActivate);
            this.lstV.SelectedIndexChanged += new System.EventHandler(this.lstV_SelectedIndexChanged);
            // 
            // clmModule
            // 
            this.clmModule.Text = "ID";
            this.clmModule.Width = 62;
            // 
            // clmAddress
            // 
            this.clmAddress.Text = "Address";
            this.clmAddress.Width = 65;
            // 
            // clmBaudrate
            // 
            this.clmBaudrate.Text = "Baud Rate";
            this.clmBaudrate.Width = 85;
            // 
            // clmChecksum
            // 
            this.clmChecksum.Text = "Checksum";
            this.clmChecksum.Width = 83;
            // 
            // clmFormat
            // 
            this.clmFormat.Text = "Format";
            this.clmFormat.Width = 62;
            // 
            // clmStatus
            // 
            this.clmStatus.Text = "Status";
            this.clmStatus.Width = 60;
            // 
            // clmDescr
            // 
            this.clmDescr.Text = "Description";
            this.clmDescr.Width = 230;
            // 
            // clmComment
            // 
            this.clmComment.Text = "Comment";
            this.clmComment.Width = 100;
            // 
            // searchBar
            // 
            this.searchBar.Buttons.Add(this.tlComport);
            this.searchBar.Buttons.Add(this.tlStartSearch);
            this.searchBar.Buttons.Add(this.tlStopSearch);
            this.searchBar.Buttons.Add(this.tlSaveProject);
            this.searchBar.Buttons.Add(this.tlLoadProject);
            this.searchBar.Buttons.Add(this.tlTool);
            this.searchBar.Buttons.Add(this.tlRemoteConfig);
            this.searchBar.Buttons.Add(this.tlBackplaneConfig);
            this.searchBar.Buttons.Add(this.tlRUOffline);
            this.searchBar.Buttons.Add(this.tlLogger);
            this.searchBar.Buttons.Add(this.tlLanguage);
            this.searchBar.Buttons.Add(this.tlAbout);
            this.searchBar.ImageList = this.imgList;
            this.searchBar.Name = "searchBar";
            this.searchBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.searchBar_ButtonClick);
            // 
            // tlComport
            // 
            this.tlComport.ImageIndex = 0;
            this.tlComport.Tag = "comport";
            this.tlComport.ToolTipText = "COM Port";
            // 
            // tlStartSearch
            // 
            this.tlStartSearch.ImageIndex = 1;
            this.tlStartSearch.Tag = "startsearch";
            this.tlStartSearch.ToolTipText = "Start Search";
            // 
            // tlStopSearch
            // 
            this.tlStopSearch.ImageIndex = 2;
            this.tlStopSearch.Tag = "stopsearch";
            this.tlStopSearch.ToolTipText = "Stop Search";
            // 
            // tlSaveProject
            // 
            this.tlSaveProject.ImageIndex = 3;
            this.tlSaveProject.Tag = "savesearch";
            // 
            // tlLoadProject
            // 
            this.tlLoadProject.ImageIndex = 4;
            this.tlLoadProject.Tag = "opensearch";
            // 
            // tlTool
            // 
            this.tlTool.ImageIndex = 5;
            this.tlTool.Tag = "terminal";
            this.tlTool.ToolTipText = "Command Line";
            // 
            // tlRemoteConfig
            // 
            this.tlRemoteConfig.ImageIndex = 6;
            this.tlRemoteConfig.Tag = "remoteconfig";
            this.tlRemoteConfig.ToolTipText = "Remote I/O quick contiguration";
            // 
            // tlBackplaneConfig
            // 
            this.tlBackplaneConfig.ImageIndex = 7;
            this.tlBackplaneConfig.Tag = "backplaneconfig";
            this.tlBackplaneConfig.ToolTipText = "CE/WES Backup/Restore backplane 87K I/O configurations";
            // 
            // tlRUOffline
            // 
            this.tlRUOffline.ImageIndex = 8;
            this.tlRUOffline.Tag = "ru_offline";
            this.tlRUOffline.ToolTipText = "Offline Configuration for 87PN";
            // 
            // tlLogger
            // 
            this.tlLogger.ImageIndex = 9;
            this.tlLogger.Tag = "logger";
            this.tlLogger.ToolTipText = "Data Logger";
            // 
            // tlLanguage
            // 
            this.tlLanguage.ImageIndex = 10;
            this.tlLanguage.Tag = "language";
            this.tlLanguage.ToolTipText = "Language";
            // 
            // tlAbout
            // 
            this.tlAbout.ImageIndex = 11;
            this.tlAbout.Tag = "about";
            this.tlAbout.ToolTipText = "About";
            // 
            // imgList
            // 
            this.imgList.ImageSize = new System.Drawing.Size(48, 48);
            this.imgList.Images.Clear();
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource3"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource4"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource5"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource6"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource7"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource8"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource9"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource10"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource11"))));
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(1, 376);
            this.pBar.Maximum = 255;
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(916, 10);
            this.pBar.Value = 50;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // statusBar
            // 
            this.statusBar.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.statusBar.Location = new System.Drawing.Point(0, 386);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(918, 33);
            this.statusBar.ParentChanged += new System.EventHandler(this.statusBar_ParentChanged);
            // 
            // searchTimer
            // 
            this.searchTimer.Tick += new System.EventHandler(this.searchTimer_Tick);
            // 
            // treeV
            // 
            this.treeV.Indent = 23;
            this.treeV.Location = new System.Drawing.Point(3, 58);
            this.treeV.Name = "treeV";
            this.treeV.PathSeparator = "-";
            this.treeV.Size = new System.Drawing.Size(153, 312);
            this.treeV.TabIndex = 86;
            this.treeV.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeV_AfterSelect);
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
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(918, 419);
            this.Controls.Add(this.treeV);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.searchBar);
            this.Controls.Add(this.lstV);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
