/*
 * Drives a DALI lighting bus through an I/O module: it finds control gears, gives them short
 * addresses and groups, sends raw commands and DTR values, reads and writes lamp levels and
 * scenes, and replays lamp settings saved in a CSV log. Slow bus jobs (search, address change,
 * allocation, command answer) are started by a button, which sets the shared static waitOption and
 * waitStatus. timerUpdate_Tick then polls the matching Update method every 20 ms until the module
 * reports an end state and waitStatus is cleared. Short jobs are wrapped in Var.waitFlag = true,
 * Var.waitReady() and waitFlag = false, and tmrRefresh_Tick runs its monitor pass only while that
 * flag is clear. Each target becomes one DALI address byte: 255 for broadcast, 128 + group*2 + 1
 * or address*2 + 1 for commands, and the same values less one for a direct level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

#region
using LANNOTRA;
#endregion

namespace LANNOTRA
{
    public partial class frmDALI : Form
    {

        public CIO gIO;
        private ConfigCtrl ioConfig;
        private ClientPort clientP;
        private FormUICtrl uiCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;
        public bool gotFocus = false;
        public bool updateFinished = true;
        private double startLoopTime = 0;
        public bool canShutdown = false;
        private bool runFlag = false;
        private bool timerActived = false;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        private bool frmActivated = false;
        private bool activated = false;
        private bool OfflineFlag = false;
        /// <summary>
        /// Holds the rows of DALI_Configurations.csv as read by LoadConfigList. Row 0 is the
        /// header, so list entry n of lstCmdList is row n + 1.
        /// </summary>
        private List<string> cmdList = new List<string>();
        bool supportParity = false;
        bool supportDelay = false;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = false;
        /// <summary>
        /// Only entries 0 to 46 are filled by InitCmdArray, and frmDALI_Load adds exactly those 47
        /// to cboDALICmdList. A list index therefore names the same command that the switch in
        /// cboDALICmdList_SelectedIndexChanged turns into a command number.
        /// </summary>
        string[] DALICommandString = new string[128];
        DALIStruct[] DALIAddMap = new DALIStruct[64];
        /// <summary>
        /// Filled in two places: UpdateScene writes the last scene it read, and btnDALIToFile_Click
        /// writes the rest from the lamp page. The whole record is then handed to frmDes.
        /// </summary>
        DALIStruct daliConfig = new DALIStruct();
        /// <summary>
        /// Holds the CSV row picked in lstCmdList. The test buttons (btnSet0, btnTestLampOp,
        /// btnTestLampLevel, btnTestScene) read their values from here and not from the text boxes,
        /// apart from the address in btnTestScene.
        /// </summary>
        DALIStruct dali = new DALIStruct();
        /// <summary>
        /// Counts calls to UI_Activated. From the fifth call on, that method resets the target
        /// combos each time.
        /// </summary>
        int updateCount = 0;

        /// <summary>
        /// Reads the assembly name and version for the About list, then binds to gIO, its UI text
        /// controller and the client port of its serial port. InitCmdArray must run before
        /// frmDALI_Load copies the command names. If ConfigID or the creation of the log or summary
        /// controls throws, the error goes to EventCenter.Raise instead of escaping, so the form is
        /// still constructed.
        /// </summary>
        public frmDALI(CIO io, bool ifOffline)
        {
            Assembly assem = Assembly.GetExecutingAssembly();
            AssemblyName assemName = assem.GetName();
            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();
            gIO = io;
            uiCtrl = new FormUICtrl(gIO, this);
            clientP = ClientPool.GetClientPort(io.usePort);
            activated = false;
            frmActivated = false;
            InitCmdArray();
            canShutdown = false;
            InitializeComponent();

            if (gIO.doModel)
            {
                // Hooked only when gIO.doModel is set. frmDALI_Closing removes these two under the
                // same condition.
                EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            if (io.needShow)
            {
                // frmDALI_Closing removes this handler whether or not it was added here. Removing
                // a delegate that was never added leaves a C# event unchanged.
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            }
            try
            {
                OfflineFlag = ifOffline;
                ConfigID();

                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Init UI failed ");
            }
        }

        /// <summary>
        /// Acts only for a remote module, where the value is stored as the protocol to set and not
        /// applied. A protocol of 2 is stored as 3; every other value is stored as given.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote)
            {
                if (protocol == 2)
                {
                    gIO.wantSetProtocol = 3;
                }
                else
                {
                    gIO.wantSetProtocol = (short)protocol;
                }
            }
        }
        /// <summary>
        /// Turns on parity and delay support, leaves the Modbus engineer and module type code
        /// options off, and places the resulting ConfigCtrl on the first tab page next to
        /// btnSetting.
        /// </summary>
        private void ConfigID()
        {
            supportDelay = true;
            supportParity = true;
            ioConfig = new ConfigCtrl(gIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
            tabDALI.TabPages[0].Controls.Add(ioConfig);
            btnSetting.Text = "Write Configurations to I/O Module";
        }

        #region Event

        /// <summary>
        /// Shows the box only while activated is true. That flag is false until the first Activated
        /// event, false for a moment while UI_Activated resets the combos, and false again once
        /// timer1_Tick or frmDALI_Closing finishes shutdown.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Ignored until the form has been activated once. Grades 0 and 4 are logged unless the
        /// title names analog under-range, analog over-range or host watchdog timeout; they always
        /// update the status bar, and grade 0 also refreshes the summary. Grade 1 shows a box and
        /// logs it, grade 2 logs, shows a box and closes the form, grade 3 logs and shows a box,
        /// and grade 5 shows a box and logs. Any other grade does nothing.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (frmActivated)
            {
                switch (grade)
                {

                    case 0:
                    case 4:
                        if ((title.IndexOf("Analog Input Under Range") < 0)
                             && (title.IndexOf("Analog Input Exceed Range") < 0)
                             && (title.IndexOf("Host WDT Timeout") < 0))
                        {
                            evLog.OnMessage(title, message);
                        }
                        if (grade == 0) summary.UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        // Lets the status bar text repaint while the event is raised from inside a
                        // long operation on the UI thread.
                        Application.DoEvents();
                        break;

                    case 1:
                        MessageBox.Show(message, title);		// Error message
                        evLog.OnMessage(title, message);
                        break;

                    case 2:              // Need SetConfigurations
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        this.Close();
                        break;

                    case 3:		// Error exit
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;

                    case 5:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;

                }
            }
        }

        #endregion
        #region User Interface

        /// <summary>
        /// Writes the configuration for channel 0. A nonzero return closes the form, and the flag
        /// is cleared before Close so that no handler running during closing sees it still set. A
        /// zero return reloads gIO through LoadConfig.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            byte ch = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short ret = ioConfig.UpdateModuleConfig(ref gIO, ch);
                if (ret != 0)
                {
                    Var.waitFlag = false;
                    this.Close();
                }
                else
                {
                    LoadConfig(gIO);
                }
            }
            Var.waitFlag = false;
        }

        private void LoadConfig(CIO io)
        {
            int selected = 0;
            gIO = io;
            if (gIO.isRemote) selected = gIO.wantSetProtocol;
            else selected = gIO.useProtocol;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion


        /// <summary>
        /// Polling step for waitOption 1, set by btnDTR_Click. Module status codes index msg: 0 to
        /// 2 keep waiting, 3 and above end the wait, and 5 and above also show the returned byte in
        /// hex. For example, status 5 with data 254 appends "reponse data FEh". A failed query
        /// leaves waitStatus as it was, so the next tick asks again.
        /// </summary>
        private bool UpdateResponseStatus()
        {
            string[] msg =
                {
					"no command",//0
					"command to be executed",//1
					"executing command",//2
					"command finished and answer not available",//3
					"command finished and no answer received",//4
					"command finished and answer got data",//5
					"command finished and invalid data in answer",//6
					"command finished and answer too early"//7
				};
            short ret = -1;
            short cstatus = -1;
            short rdata = -1;
            if (waitStatus)
            {
                CmdDebug c = new CmdDebug("Get DALI Command Response Status");
                ret = DALIProtocol.GetDaliRespAndStatus(gIO, ref c, 0, ref rdata, ref cstatus);
                if (ret == 0)
                {
                    // Advances the bar by one step on each successful poll and wraps from 99 to 0.
                    // The bar shows that polling is still going on, not how far it has got.
                    this.pBar.Value = (this.pBar.Value + 1) % 100;
                    if (cstatus >= 3)
                    {                // command finished
                        double dT = gIO.GetTicks() - startT;
                        if (cstatus >= 5)
                        {
                            lbDALIStatus.Text = "wT= " + dT.ToString() + "ms " + msg[cstatus] + " reponse data " + string.Format("{0:X2}h", rdata);
                        }
                        else
                            lbDALIStatus.Text = "wT= " + dT.ToString() + "ms " + msg[cstatus];
                        waitStatus = false;
                        this.pBar.Value = 0;
                    }
                    else
                    {
                        waitStatus = true;
                    }
                }
            }
            return waitStatus;
        }

        /// <summary>
        /// Builds the command form of the address byte from the lamp page. Group 3 gives 128 + 6 +
        /// 1 = 135, and address 10 gives 21. It then runs the three timed level reads of
        /// UpdateCurrentLevel.
        /// </summary>
        private void UpdateLampStatus()
        {
            short DALIADDR = 0;
            switch (cboLampOption.SelectedIndex)
            {
                case 0: DALIADDR = 255; break;
                case 1: DALIADDR = (short)(128 + cboLampGroup.SelectedIndex * 2 + 1); break;
                case 2: DALIADDR = (short)(Convert.ToInt16(cboLampGroup.Text) * 2 + 1); break;
            }
            this.UpdateCurrentLevel(DALIADDR);
        }

        /// <summary>
        /// An allocation argument of 0 covers all gears. On success SearchDALI sets waitOption to
        /// 3, and this handler then overwrites it with 5, so the timer polls the allocation status
        /// first. UpdateAllocated starts a fresh search once allocation ends, and that search fills
        /// the address views.
        /// </summary>
        private void btnAllocate_Click(object sender, EventArgs e)
        {
            short ret = -1;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug c = new CmdDebug("Allocated all DALI address");
                ret = DALIProtocol.AllocateDaliAddr(gIO, ref c, (byte)0);
                if (ret == 0)
                {
                    SearchDALI();
                    statusBar.Text = "";
                    waitOption = 5;
                    waitStatus = true;
                }
            }
            Var.waitFlag = false;
        }

        private void btnAllocateNoAddress_Click(object sender, EventArgs e)
        {
            short ret = -1;
            statusBar.Text = "";
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug c = new CmdDebug("Allocated DALI without address");
                // 255 limits allocation to gears that have no short address yet. Polling then goes
                // through the same chain as btnAllocate_Click.
                ret = DALIProtocol.AllocateDaliAddr(gIO, ref c, (byte)(255));
                if (ret == 0)
                {
                    SearchDALI();
                    waitOption = 5;
                    waitStatus = true;
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Polling step for waitOption 5. Status 1 reports the allocated count held in rdata,
        /// clears waitStatus, and then calls SearchDALI, which sets waitStatus again with
        /// waitOption 3, so polling moves straight on to the bus search. Status 2 keeps waiting;
        /// any other code shows its text and stops.
        /// </summary>
        private bool UpdateAllocated()
        {
            string[] msg =
                {
					"no allocation command",		//0
					"finished", //1
					"allocating", //2
					"old address not available", //3
					"invalid address data",//4
					"too many addresses to be allocated"// 5
				};
            short ret = -1;
            short cstatus = -1;
            short rdata = -1;
            if (waitStatus)
            {
                CmdDebug c = new CmdDebug("Get Changed DALI Address Status");
                ret = DALIProtocol.GetAllocateAddrStatus(gIO, ref c, ref rdata, ref cstatus);
                if (ret == 0)
                {
                    this.pBar.Value = (this.pBar.Value + 1) % 100;
                    if (cstatus == 1)
                    {
                        statusBar.Text = msg[cstatus] + " " + rdata.ToString() + "gears been allocated";
                        waitStatus = false;
                        SearchDALI();
                        this.pBar.Value = 0;
                    }
                    else
                    {
                        if (cstatus == 2)
                        {
                            waitStatus = true;
                        }
                        else
                        {
                            statusBar.Text = msg[cstatus];
                            waitStatus = false;
                        }
                    }
                }
            }
            return waitStatus;
        }

        /// <summary>
        /// The module returns one byte per short address 0 to 63, and 1 means a gear answers at
        /// that address. Each found address adds one tView node and one cboOldAddr item in the same
        /// order, so node index and item index stay equal. tView_AfterSelect and UpdateGroupView
        /// rely on that. The shared list and the target combos set to Address mode are rebuilt from
        /// the same addresses.
        /// </summary>
        private void GetDALIMap()
        {
            short ret = 0;
            byte[] daliMap = new byte[64];
            CmdDebug c = new CmdDebug("Get DALI Gear Map");
            ret = DALIProtocol.GetAllDaliMap(gIO, ref c, daliMap);
            if (ret == 0)
            {
                tView.Nodes.Clear();
                cboOldAddr.Items.Clear();
                list = new List<short>();
                if (cboDALICmdOption.SelectedIndex == 2)
                {
                    cboGroup.Items.Clear();
                }
                if (cboLampOption.SelectedIndex == 2)
                {
                    cboLampGroup.Items.Clear();
                }

                for (short i = 0; i < 64; i++)
                {
                    if (daliMap[i] == 1)
                    {
                        cboOldAddr.Items.Add(i.ToString());
                        tView.Nodes.Add("DALI " + i.ToString());
                        // Each call rebuilds group data for every address added so far. The call
                        // after the last found address therefore leaves both trees complete, at
                        // the cost of one bus query per address per call.
                        UpdateGroupView(i);
                        list.Add(i);
                        if (cboDALICmdOption.SelectedIndex == 2)
                        {
                            cboGroup.Items.Add(i.ToString());
                        }
                        if (cboLampOption.SelectedIndex == 2)
                        {
                            cboLampGroup.Items.Add(i.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs both a current address and a new one. The new address is the combo index 0 to 63,
        /// which Load fills with the same numbers. The change runs on the module, and success only
        /// starts polling with waitOption 4.
        /// </summary>
        private void btnChangeAddr_Click(object sender, EventArgs e)
        {
            Int16 ret = -1;
            lbUpdateAddr.Text = "";
            if ((cboDALIAddr.SelectedIndex == -1) || (cboOldAddr.SelectedIndex == -1))
            {
                MessageBox.Show("Please select an address and new address", "Wrong operation");
                return;
            }
            short newAddr = (short)cboDALIAddr.SelectedIndex;
            // Index 64 is sent as 255, the same new address btnRemoveAddr_Click sends to take an
            // address away.
            if (newAddr == 64) newAddr = 255;
            CmdDebug c = new CmdDebug("Change DALI Address");
            short OldADDR = Convert.ToInt16(cboOldAddr.Text);
            ret = DALIProtocol.ChangedDaliAddr(gIO, ref c, OldADDR, newAddr);
            if (ret == 0)
            {
                waitOption = 4;
                waitStatus = true;
            }
        }

        /// <summary>
        /// Sends 255 as the new address for the selected gear and polls the result like an address
        /// change. The selection is cleared right away, and UpdateChangedAddress clears it again
        /// when the change ends.
        /// </summary>
        private void btnRemoveAddr_Click(object sender, EventArgs e)
        {
            Int16 ret = -1;
            lbUpdateAddr.Text = "";
            if (cboOldAddr.SelectedIndex == -1)
            {
                MessageBox.Show("Please select an address first", "Wrong operation");
                return;
            }
            short newAddr = 255;
            CmdDebug c = new CmdDebug("Remove DALI Address");
            short OldADDR = Convert.ToInt16(cboOldAddr.Text);
            ret = DALIProtocol.ChangedDaliAddr(gIO, ref c, OldADDR, newAddr);
            if (ret == 0)
            {
                waitOption = 4;
                waitStatus = true;
                cboOldAddr.SelectedIndex = -1;
            }
        }

        private void btnAllocateNew_Click(object sender, EventArgs e)
        {
            Int16 ret = -1;
            lbUpdateAddr.Text = "";
            if (cboOldAddr.SelectedIndex == -1)
            {
                MessageBox.Show("Please select an address first", "Wrong operation");
                return;
            }
            // Turns the selected short address into its command address byte before passing it to
            // the allocation routine. For example, address 5 gives (5 << 1) + 1 = 11. Both address
            // combos are cleared whether or not the request succeeded.
            short newAddr = (short)((Convert.ToInt16(cboOldAddr.Text) << 1) + 1);
            CmdDebug c = new CmdDebug("Allocated new DALI address");
            ret = DALIProtocol.AllocateDaliAddr(gIO, ref c, (byte)newAddr);
            if (ret == 0)
            {
                waitOption = 5;
                waitStatus = true;
            }
            cboOldAddr.SelectedIndex = -1;
            cboDALIAddr.SelectedIndex = -1;
        }

        /// <summary>
        /// Polling step for waitOption 4. Status 1 shows success, clears the selection and starts a
        /// bus search so the views show the new address. Statuses 0 and 2 keep waiting, while 3 and
        /// 4 show why the change was refused and stop.
        /// </summary>
        private void UpdateChangedAddress()
        {
            string[] msg =
                {
					"no changing of DALI address",//0
					"changing DALI address OK",//1
					"in changing DALI address",//2
					"invalid old address",//3
					"invalid new address"//4
				};
            short ret = -1;
            short cstatus = -1;
            if (waitStatus)
            {
                CmdDebug c = new CmdDebug("Get Changed DALI Address Status");
                ret = DALIProtocol.GetChangedDaliStatus(gIO, ref c, ref cstatus);
                if (ret == 0)
                {
                    this.pBar.Value = (this.pBar.Value + 1) % 100;
                    if (cstatus == 1)
                    {
                        lbUpdateAddr.Text = msg[cstatus];
                        cboOldAddr.SelectedIndex = -1;
                        waitStatus = false;
                        this.pBar.Value = 0;
                        SearchDALI();
                    }
                    else
                    {
                        if ((cstatus == 0) || (cstatus == 2))
                        {
                            waitStatus = true;
                        }
                        else
                        {
                            lbUpdateAddr.Text = msg[cstatus];
                            waitStatus = false;
                            this.pBar.Value = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the module's bus scan and always hands polling to UpdateDALIBus by setting
        /// waitOption 3. The start call's return value is not checked, so a failed start is only
        /// seen through the status polls.
        /// </summary>
        private void SearchDALI()
        {
            short ret = -1;
            CmdDebug c = new CmdDebug("Search DALI Bus");
            ret = DALIProtocol.StartDaliSearching(gIO, ref c);
            waitOption = 3;
            waitStatus = true;
        }

        /// <summary>
        /// Polling step for waitOption 3. Status 0 means the scan has ended, and only then is the
        /// gear map read and the views rebuilt. Every other status keeps waiting.
        /// </summary>
        private bool UpdateDALIBus()
        {
            short ret = -1;
            short cstatus = -1;
            if (waitStatus)
            {
                CmdDebug c = new CmdDebug("Get Searching Status");
                ret = DALIProtocol.GetDaliSearchingStatus(gIO, ref c, ref cstatus);
                if (ret == 0)
                {
                    this.pBar.Value = (this.pBar.Value + 1) % 100;
                    if (cstatus == 0)
                    {
                        GetDALIMap();
                        waitStatus = false;
                        this.pBar.Value = 0;
                    }
                    else
                    {
                        waitStatus = true;
                    }
                }
            }
            return waitStatus;
        }

        /// <summary>
        /// Runs every 20 ms from frmDALI_Load on. While a wait is open it sets Var.waitFlag and
        /// Var.usingDGW on each tick, so tmrRefresh_Tick holds off between polls. Once an Update
        /// method clears waitStatus, the next tick clears both flags. Option 2 has no step, and ch
        /// records the option so an exception message shows which step failed.
        /// </summary>
        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            int ch = 0;
            try
            {
                if (waitStatus)
                {
                    Var.usingDGW = true;
                    Var.waitFlag = true;
                    switch (waitOption)
                    {
                        case 1:         //wait DALI command respond status
                            UpdateResponseStatus();
                            break;

                        case 2:         //DALI device get by pass response

                            break;

                        case 3:         //DALI searching
                            UpdateDALIBus();
                            break;

                        case 4:         //change gear address
                            UpdateChangedAddress();
                            break;

                        case 5:         //Allcoated Gear Address
                            UpdateAllocated();
                            break;
                    }
                    ch = waitOption;
                }
                else
                {
                    Var.usingDGW = false;
                    Var.waitFlag = false;
                }
            }
            catch (Exception ex)
            {
                statusBar.Text = "RunMonitor Exception at step  " + ch.ToString() + ex.Message;
            }
        }
        /// <summary>
        /// These are static, so all frmDALI instances share them. waitStatus starts true and
        /// waitOption starts at -1, so ticks before the first SearchDALI match no case but still
        /// hold Var.waitFlag.
        /// </summary>
        private static double startT = 0;
        private static short currentIndex = -1;
        private static List<short> list = new List<short>();
        private static bool waitStatus = true;

        /// <summary>
        /// Only top nodes carry "DALI", so clicks on group child nodes are ignored. The node index
        /// selects the same entry in cboOldAddr. The first child's text "Group N" loses its
        /// 6-character prefix, so "Group 12" selects group 12. A gear with no groups clears the
        /// group selection.
        /// </summary>
        private void tView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Text.IndexOf("DALI") >= 0)
            {
                currentIndex = (short)e.Node.Index;
                if (currentIndex >= 0)
                {
                    cboOldAddr.SelectedIndex = currentIndex;
                    if (tView.Nodes[currentIndex].Nodes.Count == 0) cboAddInGroup.SelectedIndex = -1;
                    else
                    {
                        string groupText = tView.Nodes[currentIndex].Nodes[0].Text;
                        cboAddInGroup.SelectedIndex = Convert.ToInt32(groupText.Substring(6));
                    }
                }
            }
        }

        /// <summary>
        /// Each pass builds the address byte from the command page, reads the command number from
        /// txtDALICmd and sends it with DALI_SendRec. c.sendTwice is false on the first pass and
        /// true on the second. A response of 254, for example, is shown as "[254,FE]". An empty or
        /// non-numeric command box sends nothing, but the loop still runs its pass.
        /// </summary>
        private void btnSendDaliCmd_Click(object sender, EventArgs e)
        {
            short cnt = 0;
            Boolean send1st = false;
            while (true)
            {
                short DALIADDR = 0;
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    switch (cboDALICmdOption.SelectedIndex)
                    {
                        case 0: DALIADDR = 255; break;
                        case 1: DALIADDR = (short)(128 + cboGroup.SelectedIndex * 2 + 1); break;
                        case 2: DALIADDR = (short)(Convert.ToInt16(cboGroup.Text) * 2 + 1); break;
                    }
                    short ret = -1;
                    lbDALIStatus.Text = "";
                    if (txtDALICmd.Text != "")
                    {
                        if (Var.IsNumeric(txtDALICmd.Text))
                        {
                            cnt = Convert.ToInt16(txtDALICmd.Text);
                            CmdDebug c = new CmdDebug("Send DALI DALI Command");

                            short dali = 0;
                            long ticks = 0;
                            short protocol = -1;
                            string opcode = string.Empty;

                            c.sendTwice = send1st;
                            ret = DALIProtocol.DALI_SendRec(gIO,
                                                            ref c,
                                                            DALIADDR,
                                                            cnt,
                                                            ref dali,
                                                            ref protocol,
                                                            ref ticks,
                                                            ref opcode);

                            if (ret == 0)
                            {
                                lbDALIStatus.Text = "wT= " + ticks.ToString() + "ms " + opcode + " reponse data [" + dali.ToString() + "," + dali.ToString("X2") + "]";
                            }
                        }
                    }
                }
                Var.waitFlag = false;
                // A second pass runs only when ckTwice is checked, which CheckDALICmd does for
                // codes 32 to 129 and lets the user do for codes 224 to 254. The loop never makes
                // more than two passes.
                if (!this.ckTwice.Checked) break;
                if (send1st) break;
                send1st = true;
            }
        }

        /// <summary>
        /// The typed value is cut to its low 8 bits, so 300 becomes 44. It is sent with command
        /// code 0xA3 for DTR, and on success polling switches to the command-response step,
        /// waitOption 1.
        /// </summary>
        private void btnDTR_Click(object sender, EventArgs e)
        {
            short ret = -1;
            lbDALIStatus.Text = "";
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug c = new CmdDebug("Send DALI DTR");
                short cnt = (short)(Convert.ToInt16(txtDTR.Text) & 0xFF);

                ret = DALIProtocol.SendDaliCmd(gIO, ref c, 0xa3, (short)(byte)cnt, 0);
                if (ret == 0)
                {
                    waitOption = 1;
                    waitStatus = true;
                }
            }
            Var.waitFlag = false;
        }

        private void cboDALICmdList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // These two commands take their group from cboGroup. Broadcast hides it, so it is
            // shown then with groups 0 to 15; shown already (group or address), it is kept.
            if (((cboDALICmdList.SelectedIndex == 41) || (cboDALICmdList.SelectedIndex == 42)) && !cboGroup.Visible)
            {
                lbGroup.Visible = true;
                lbGroup.Text = "Group";
                cboGroup.Visible = true;
                cboGroup.Items.Clear();
                for (int i = 0; i < 16; i++)
                {
                    cboGroup.Items.Add(i.ToString());
                }
                cboGroup.SelectedIndex = 0;
            }
            short cmd = 0;
            cboCmdSecene.SelectedIndex = 0;
            // Indices 0 to 40 map to fixed command numbers. Indices 41 to 46 add an offset for the
            // selected group or scene: for example, index 44 with scene 3 gives 64 + 3 = 67.
            // Because cboCmdSecene was set to 0 above, a newly chosen scene command starts at
            // scene 0.
            switch (cboDALICmdList.SelectedIndex)
            {
                case 0: cmd = 0; break;
                case 1: cmd = 1; break;
                case 2: cmd = 2; break;
                case 3: cmd = 3; break;
                case 4: cmd = 4; break;
                case 5: cmd = 5; break;
                case 6: cmd = 6; break;
                case 7: cmd = 7; break;
                case 8: cmd = 8; break;
                case 9: cmd = 32; break;
                case 10: cmd = 33; break;
                case 11: cmd = 42; break;
                case 12: cmd = 43; break;
                case 13: cmd = 44; break;
                case 14: cmd = 45; break;
                case 15: cmd = 46; break;
                case 16: cmd = 47; break;
                case 17: cmd = 128; break;
                case 18: cmd = 144; break;
                case 19: cmd = 145; break;
                case 20: cmd = 146; break;
                case 21: cmd = 147; break;
                case 22: cmd = 148; break;
                case 23: cmd = 149; break;
                case 24: cmd = 150; break;
                case 25: cmd = 151; break;
                case 26: cmd = 152; break;
                case 27: cmd = 153; break;
                case 28: cmd = 154; break;
                case 29: cmd = 155; break;
                case 30: cmd = 160; break;
                case 31: cmd = 161; break;
                case 32: cmd = 162; break;
                case 33: cmd = 163; break;
                case 34: cmd = 164; break;
                case 35: cmd = 165; break;
                case 36: cmd = 192; break;
                case 37: cmd = 193; break;
                case 38: cmd = 194; break;
                case 39: cmd = 195; break;
                case 40: cmd = 196; break;
                case 41: cmd = (short)(96 + cboGroup.SelectedIndex); break;
                case 42: cmd = (short)(112 + cboGroup.SelectedIndex); break;
                case 43: cmd = (short)(16 + cboCmdSecene.SelectedIndex); break;
                case 44: cmd = (short)(64 + cboCmdSecene.SelectedIndex); break;
                case 45: cmd = (short)(80 + cboCmdSecene.SelectedIndex); break;
                case 46: cmd = (short)(176 + cboCmdSecene.SelectedIndex); break;
            }
            txtDALICmd.Text = cmd.ToString();
            // Setting txtDALICmd fires its TextChanged handler only when the text actually
            // changes. Calling CheckDALICmd here also updates ckTwice when the same number is
            // chosen again.
            CheckDALICmd((int)cmd);
        }

        /// <summary>
        /// Sets ckTwice from the command number. 32 to 129 are forced to be sent twice. 224 to 254
        /// leave the choice to the user, unchecked at first. 0 to 31, 130 to 223 and 255 are locked
        /// to a single send. Numbers below 0 or above 255 leave the box unchanged.
        /// </summary>
        private void CheckDALICmd(int dalicmd)
        {
            if ((dalicmd >= 0) && (dalicmd < 32))
            {
                ckTwice.Checked = false;
                ckTwice.Enabled = false;
            }
            else
                if ((dalicmd >= 32) && (dalicmd < 130))
                {
                    ckTwice.Checked = true;
                    ckTwice.Enabled = false;
                }
                else
                    if ((dalicmd >= 130) && (dalicmd < 224))
                    {
                        ckTwice.Checked = false;
                        ckTwice.Enabled = false;
                    }
                    else
                        if ((dalicmd >= 224) && (dalicmd < 255))
                        {
                            ckTwice.Checked = false;
                            ckTwice.Enabled = true;
                        }
                        else
                            if (dalicmd == 255)
                            {
                                ckTwice.Checked = false;
                                ckTwice.Enabled = false;
                            }
        }

        private void cboCmdSecene_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Recomputes the command only for the four scene commands, with the same offsets as
            // the list handler. For any other selected command the box is set to 0.
            short cmd = 0;
            switch (cboDALICmdList.SelectedIndex)
            {
                case 43: cmd = (short)(16 + cboCmdSecene.SelectedIndex); break;
                case 44: cmd = (short)(64 + cboCmdSecene.SelectedIndex); break;
                case 45: cmd = (short)(80 + cboCmdSecene.SelectedIndex); break;
                case 46: cmd = (short)(176 + cboCmdSecene.SelectedIndex); break;
            }
            txtDALICmd.Text = cmd.ToString();
        }

        /// <summary>
        /// Broadcast hides the target combo. Group lists 0 to 15. Address lists the shared list of
        /// short addresses, which stays empty until a bus search has finished and GetDALIMap has
        /// run.
        /// </summary>
        private void cboDALICmdOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cboDALICmdOption.SelectedIndex)
            {
                case 0:
                    lbGroup.Visible = false;
                    cboGroup.Visible = false;
                    break;

                case 1:
                    lbGroup.Visible = true;
                    lbGroup.Text = "Group";
                    cboGroup.Visible = true;
                    cboGroup.Items.Clear();
                    for (int i = 0; i < 16; i++)
                    {
                        cboGroup.Items.Add(i.ToString());
                    }
                    break;

                case 2:
                    lbGroup.Visible = true;
                    lbGroup.Text = "Address";
                    cboGroup.Visible = true;
                    cboGroup.Items.Clear();
                    foreach (short item in list)
                    {
                        cboGroup.Items.Add(item.ToString());
                    }
                    break;
            }
        }

        /// <summary>
        /// Entry order must match the index switch in cboDALICmdList_SelectedIndexChanged. Indices
        /// 41 to 46 are the commands that take a group or scene offset there.
        /// </summary>
        private void InitCmdArray()
        {
            DALICommandString[0] = "Off";
            DALICommandString[1] = "Up";
            DALICommandString[2] = "Down";
            DALICommandString[3] = "Step Up";
            DALICommandString[4] = "Step Down";
            DALICommandString[5] = "Recall max level";
            DALICommandString[6] = "Recall min level";
            DALICommandString[7] = "Step down and off";
            DALICommandString[8] = "On and step up";
            DALICommandString[9] = "Reset";
            DALICommandString[10] = "Store actual level in DTR";
            DALICommandString[11] = "Store DTR as max level";
            DALICommandString[12] = "Store DTR as min level";
            DALICommandString[13] = "Store DTR as system failure level";
            DALICommandString[14] = "Store DTR as power on level";
            DALICommandString[15] = "Store DTR as fade time";
            DALICommandString[16] = "Store DTR as fade rate";
            DALICommandString[17] = "Store DTR as short address";
            DALICommandString[18] = "Query status";
            DALICommandString[19] = "Query control gear";
            DALICommandString[20] = "Query lamp failure";
            DALICommandString[21] = "Query lamp power on";
            DALICommandString[22] = "Query limit error";
            DALICommandString[23] = "Query reset state";
            DALICommandString[24] = "Query missing short address";
            DALICommandString[25] = "Query version number";
            DALICommandString[26] = "Query content DTR";
            DALICommandString[27] = "Query device type";
            DALICommandString[28] = "Query physical min level";
            DALICommandString[29] = "Query power failure";
            DALICommandString[30] = "Query actual level";
            DALICommandString[31] = "Query max level";
            DALICommandString[32] = "Query min level";
            DALICommandString[33] = "Query power on level";
            DALICommandString[34] = "Query system failure level";
            DALICommandString[35] = "Query fade time/fade rate";
            DALICommandString[36] = "Query groups 0 - 7";
            DALICommandString[37] = "Query groups 8 - 15";
            DALICommandString[38] = "Query random address high";
            DALICommandString[39] = "Query random address medium";
            DALICommandString[40] = "Query random address low";
            DALICommandString[41] = "Add to group";
            DALICommandString[42] = "Remove from group";
            DALICommandString[43] = "Go to scene";
            DALICommandString[44] = "Store DTR as scene";
            DALICommandString[45] = "Remove from scene";
            DALICommandString[46] = "Query scene level";
        }

        private static short waitOption = -1;			// 1: command response, 3: bus searching, 4: address changing, 5: address allocating
        /// <summary>
        /// Counted up by timer1_Tick and by the non-timer path of frmDALI_Closing.
        /// </summary>
        private static int waitTicks = 0;

        public int Firmware
        {
            // The module's firmware value as converted by Utility.ToFirmware. The window title
            // shows it as four hex digits.
            get { return Utility.ToFirmware(gIO.module.Firmware); }
        }

        public string ID
        {
            get { return gIO.module.ID; }
        }

        private void LoadVer()
        {
            lstAbout.Items.Add(this.assemName + ".dll Version :" + this.assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
        }

        /// <summary>
        /// Sends the add request with the command form of the selected address (address*2 + 1) and
        /// the chosen group 0 to 15. On success both trees are rebuilt from the bus.
        /// </summary>
        private void btnAddtoGroup_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug c = new CmdDebug("AddToGroup");

                if ((cboOldAddr.SelectedIndex == -1) || (cboAddInGroup.SelectedIndex == -1))
                {
                    MessageBox.Show("Please select an address and added group", "Wrong operation");
                    return;
                }
                short adr = Convert.ToInt16(cboOldAddr.Items[cboOldAddr.SelectedIndex]);
                short ret = DALIProtocol.DALI_AddToGroup(gIO, ref c, (short)(adr * 2 + 1), (short)cboAddInGroup.SelectedIndex);
                if (ret == 0) UpdateGroupView(cboAddInGroup.SelectedIndex);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Clears all 16 group nodes, so frmDALI_Load must add them before the first search reaches
        /// this point. For each address in cboOldAddr it reads a 16-byte membership array, where 1
        /// means member. It writes "Group x" under the matching tView node and "Address a" under
        /// group x in tvGroup. It relies on tView node n belonging to cboOldAddr item n.
        /// </summary>
        private void UpdateGroupView(int groupIndex)
        {
            for (int i = 0; i < 16; i++)
            {
                tvGroup.Nodes[i].Nodes.Clear();
            }
            for (int index = 0; index < cboOldAddr.Items.Count; index++)
            {
                byte[] group = new byte[16];
                Int16 adr = Convert.ToInt16(cboOldAddr.Items[index]);
                CmdDebug c = new CmdDebug("GetGroupsInAddress");
                short ret = DALIProtocol.DALI_ShowAddressInGroups(gIO, ref c, (short)(adr * 2 + 1), group);

                tView.Nodes[index].Nodes.Clear();
                for (int x = 0; x < 16; x++)
                {
                    if (group[x] == 1)
                    {
                        tView.Nodes[index].Nodes.Add("Group " + x.ToString());
                        tvGroup.Nodes[x].Nodes.Add("Address " + adr.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors btnAddtoGroup_Click with the remove request. On success both trees are rebuilt
        /// from the bus.
        /// </summary>
        private void btnRemoveFromGroup_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug c = new CmdDebug("RemoveFromGroup");

                if ((cboOldAddr.SelectedIndex == -1) || (cboAddInGroup.SelectedIndex == -1))
                {
                    MessageBox.Show("Please select an address and removed group", "Wrong operation");
                    return;
                }
                short adr = Convert.ToInt16(cboOldAddr.Items[cboOldAddr.SelectedIndex]);
                short ret = DALIProtocol.DALI_RemoveFromGroup(gIO, ref c, (short)(adr * 2 + 1), (short)cboAddInGroup.SelectedIndex);
                if (ret == 0) UpdateGroupView(cboAddInGroup.SelectedIndex);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Broadcast reads the settings and the 16 scene levels for address 255 at once. Group and
        /// Address only fill the target combo (0 to 15, or the found addresses), and reading waits
        /// until cboLampGroup_SelectedIndexChanged fires for a chosen target.
        /// </summary>
        private void cboLampOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            short daliaddr = 0;
            switch (cboLampOption.SelectedIndex)
            {
                case 0:
                    lbLampGroup.Visible = false;
                    cboLampGroup.Visible = false;
                    daliaddr = 255;
                    LoadDALIConfig(daliaddr);
                    UpdateScene(daliaddr);
                    break;

                case 1:
                    lbLampGroup.Visible = true;
                    lbLampGroup.Text = "Group";
                    cboLampGroup.Visible = true;
                    cboLampGroup.Items.Clear();
                    for (int i = 0; i < 16; i++)
                    {
                        cboLampGroup.Items.Add(i.ToString());
                    }
                    break;

                case 2:
                    lbLampGroup.Visible = true;
                    lbLampGroup.Text = "Address";
                    cboLampGroup.Visible = true;
                    cboLampGroup.Items.Clear();
                    foreach (short item in list)
                    {
                        cboLampGroup.Items.Add(item.ToString());
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the current, maximum, minimum, power-on and failure levels and the fade settings
        /// of the target into the lamp page. It then runs UpdateCurrentLevel, which takes about
        /// three seconds, and the 16 scene queries, all on the UI thread. The single databyte is
        /// reused for every read, and return codes are not checked.
        /// </summary>
        private void cboLampGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short daliaddr = 0;
                short ret = -1;
                switch (cboLampOption.SelectedIndex)
                {
                    case 0: daliaddr = 255; break;
                    case 1: daliaddr = (short)(128 + cboLampGroup.SelectedIndex * 2 + 1); break;
                    case 2: daliaddr = (short)(Convert.ToInt16(cboLampGroup.Text) * 2 + 1); break;
                }
                short databyte = 0;
                short fadeTime = 0;
                short fadeRate = 0;

                CmdDebug c = new CmdDebug("Get DALI Configurations");

                // 目前輸出luminance level
                ret = DALIProtocol.DALI_GetLampLevel(gIO, ref c, daliaddr, ref databyte);
                txtLampOutput.Text = databyte.ToString();
                txtCurrentLevel.Text = databyte.ToString();

                // 最大luminance level
                ret = DALIProtocol.DALI_GetMaxLevel(gIO, ref c, daliaddr, ref databyte);
                txtMaxLevel.Text = databyte.ToString();

                // 最小luminance level
                ret = DALIProtocol.DALI_GetMinLevel(gIO, ref c, daliaddr, ref databyte);
                txtMinLevel.Text = databyte.ToString();

                // 開機luminance level
                ret = DALIProtocol.DALI_GetPowerONLevel(gIO, ref c, daliaddr, ref databyte);
                txtPowerONLevel.Text = databyte.ToString();

                ret = DALIProtocol.DALI_GetSystemFailureLevel(gIO, ref c, daliaddr, ref databyte);
                txtFailureLevel.Text = databyte.ToString();

                // fade time and rate
                ret = DALIProtocol.DALI_GetFadeParameter(gIO, ref c, daliaddr, ref fadeTime, ref fadeRate);
                txtFadeTime.Text = fadeTime.ToString();
                txtFadeRate.Text = fadeRate.ToString();

                UpdateCurrentLevel(daliaddr);
                UpdateScene(daliaddr);

            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Writes maximum, minimum, power-on and failure levels, then fade time and fade rate, in
        /// that order to the target. It then reads them back through LoadDALIConfig, so the boxes
        /// show what the gear holds. An empty or non-numeric box makes Convert.ToInt16 throw, and
        /// the values after it are not written.
        /// </summary>
        private void btnUpdateLampConfig_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short daliaddr = 0;
                switch (cboLampOption.SelectedIndex)
                {
                    case 0: daliaddr = 255; break;
                    case 1: daliaddr = (short)(128 + cboLampGroup.SelectedIndex * 2 + 1); break;
                    case 2: daliaddr = (short)(Convert.ToInt16(cboLampGroup.Text) * 2 + 1); break;
                }
                short ret = -1;
                CmdDebug c = new CmdDebug("DALI_MAX_LEVEL");
                ret = DALIProtocol.DALI_SetMaxLevel(gIO, ref c, daliaddr, Convert.ToInt16(txtMaxLevel.Text));

                c = new CmdDebug("DALI_MIN_LEVEL");
                ret = DALIProtocol.DALI_SetMinLevel(gIO, ref c, daliaddr, Convert.ToInt16(txtMinLevel.Text));

                c = new CmdDebug("DALI_POWERON_LEVEL");
                ret = DALIProtocol.DALI_SetPowerONLevel(gIO, ref c, daliaddr, Convert.ToInt16(txtPowerONLevel.Text));

                c = new CmdDebug("DALI_FAILURE_LEVEL");
                ret = DALIProtocol.DALI_SetSystemFailureLevel(gIO, ref c, daliaddr, Convert.ToInt16(txtFailureLevel.Text));

                c = new CmdDebug("DALI_FADE_TIME");
                ret = DALIProtocol.DALI_SetFadeTime(gIO, ref c, daliaddr, Convert.ToInt16(txtFadeTime.Text));

                c = new CmdDebug("DALI_FADE_RATE");
                ret = DALIProtocol.DALI_SetFadeRate(gIO, ref c, daliaddr, Convert.ToInt16(txtFadeRate.Text));

                LoadDALIConfig(daliaddr);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Performs the same reads as cboLampGroup_SelectedIndexChanged without the current level,
        /// with a separate CmdDebug label for each read.
        /// </summary>
        private void LoadDALIConfig(short daliaddr)
        {
            short ret = -1;
            short output = 0;
            CmdDebug c = new CmdDebug("UpdateMaxLevel");
            ret = DALIProtocol.DALI_GetMaxLevel(gIO, ref c, daliaddr, ref output);
            txtMaxLevel.Text = output.ToString();

            c = new CmdDebug("UpdateMinLevel");
            ret = DALIProtocol.DALI_GetMinLevel(gIO, ref c, daliaddr, ref output);
            txtMinLevel.Text = output.ToString();

            c = new CmdDebug("UpdatePowerONLevel");
            ret = DALIProtocol.DALI_GetPowerONLevel(gIO, ref c, daliaddr, ref output);
            txtPowerONLevel.Text = output.ToString();

            c = new CmdDebug("UpdateFailureLevel");
            ret = DALIProtocol.DALI_GetSystemFailureLevel(gIO, ref c, daliaddr, ref output);
            txtFailureLevel.Text = output.ToString();

            short fadeTime = 0;
            short fadeRate = 0;
            c = new CmdDebug("UpdateFadeParameter");
            ret = DALIProtocol.DALI_GetFadeParameter(gIO, ref c, daliaddr, ref fadeTime, ref fadeRate);
            txtFadeTime.Text = fadeTime.ToString();
            txtFadeRate.Text = fadeRate.ToString();
        }

        /// <summary>
        /// Queries scenes 0 to 15 and lists each one that answered. A level of 255 is listed as not
        /// defined and stored as "-1" in daliConfig. daliConfig ends with the last scene that
        /// answered. The row number equals the scene number only when all 16 queries succeed, and
        /// lstScene_SelectedIndexChanged uses the row number as the scene.
        /// </summary>
        private void UpdateScene(short daliaddr)
        {
            short ret = -1;
            short output = 0;
            lstScene.Items.Clear();
            for (short i = 0; i < 16; i++)
            {
                CmdDebug c = new CmdDebug("Get Scene Level " + i.ToString());
                ret = DALIProtocol.DALI_GetSceneLevel(gIO, ref c, daliaddr, i, ref output);
                if (ret == 0)
                {
                    daliConfig.scene = i.ToString();
                    if (output == 255)
                    {
                        lstScene.Items.Add("Scene " + i.ToString() + ", " + output.ToString() + " [Not Defined]");
                        daliConfig.sceneLevel = "-1";
                    }
                    else
                    {
                        lstScene.Items.Add("Scene " + i.ToString() + ", " + output.ToString());
                        daliConfig.sceneLevel = output.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// The operation list index is sent as the command, so the order Off to On and step up
        /// stands for command numbers 0 to 8. That is the same order as the first nine
        /// DALICommandString entries. On success the level is read back three times.
        /// </summary>
        private void btnLampControl_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (cboLampOperation.SelectedIndex != -1)
                {
                    short daliaddr = 0;
                    switch (cboLampOption.SelectedIndex)
                    {
                        case 0: daliaddr = 255; break;
                        case 1: daliaddr = (short)(128 + cboLampGroup.SelectedIndex * 2 + 1); break;
                        case 2: daliaddr = (short)(Convert.ToInt16(cboLampGroup.Text) * 2 + 1); break;
                    }
                    short cmd = (short)cboLampOperation.SelectedIndex;
                    CmdDebug c = new CmdDebug("Lamp Operation");
                    short ret = DALIProtocol.DALI_PowerControl(gIO, ref c, daliaddr, cmd);
                    if (ret == 0) UpdateCurrentLevel(daliaddr);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// A direct level uses the address byte with the low bit clear: 254 for broadcast, 128 +
        /// group*2, or address*2. The level is expected in the range 0 to 254. After a successful
        /// send and a three-second pause, the level is read at DALIADDR + 1, the command form of
        /// the same target. For example, address 5 is sent a level at byte 10 and queried at byte
        /// 11.
        /// </summary>
        private void btnLampOutput_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                float val = Convert.ToInt16(txtLampOutput.Text) / 254.0f;

                Int16 level = Convert.ToInt16(txtLampOutput.Text);
                short DALIADDR = 0;
                switch (cboLampOption.SelectedIndex)
                {
                    case 0: DALIADDR = 254; break;
                    case 1: DALIADDR = (short)(128 + cboLampGroup.SelectedIndex * 2); break;
                    case 2: DALIADDR = (short)(Convert.ToInt16(cboLampGroup.Text) * 2); break;
                }

                short ret = -1;
                lbLampStatus.Text = "";
                CmdDebug c = new CmdDebug("Direct Lamp Control");

                short resp = 0;
                short protocol = -1;
                long ticks = 0;
                string opcode = string.Empty;
                ret = DALIProtocol.DALI_LampSendRec(gIO, ref c, DALIADDR, level, ref resp, ref protocol, ref ticks, ref opcode);

                if (ret == 0)
                {
                    string msg = "address {0}[{1}], cmd {2}[{3}] response {4}[{5}]";
                    opcode = string.Format(msg, DALIADDR, DALIADDR, level, level, resp, resp);
                    lbLampStatus.Text = "wT= " + ticks.ToString() + "ms " + opcode;
                    System.Threading.Thread.Sleep(3000);
                    UpdateCurrentLevel((short)(DALIADDR + 1));
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the level three times, one second apart, on the UI thread, and the boxes and
        /// status label end with the third reading. Each call therefore blocks for about three
        /// seconds.
        /// </summary>
        private void UpdateCurrentLevel(short daliaddr)
        {
            for (int x = 0; x < 3; x++)
            {
                short ret = -1;
                short output = 0;
                string opcode = string.Empty;


                CmdDebug c = new CmdDebug("UpdateCurrentLevel");
                ret = DALIProtocol.DALI_GetLampLevel(gIO, ref c, daliaddr, ref output);
                string msg = "address {0}[{1}], current level {2}[{3}] ";
                opcode = string.Format(msg, daliaddr, daliaddr, output, output);
                lbLampStatus.Text = opcode;// 目前輸出luminance level
                txtLampOutput.Text = output.ToString();
                txtCurrentLevel.Text = output.ToString();
                System.Threading.Thread.Sleep(1000);
            }
        }

        private void cboSecene_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Stores the level shown in txtCurrentLevel, not the output box, into the chosen scene at
        /// the target. It then reloads the scene list so it shows what the gear now holds.
        /// </summary>
        private void btnSaveSecene_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short daliaddr = 0;
                switch (cboLampOption.SelectedIndex)
                {
                    case 0: daliaddr = 255; break;
                    case 1: daliaddr = (short)(128 + cboLampGroup.SelectedIndex * 2 + 1); break;
                    case 2: daliaddr = (short)(Convert.ToInt16(cboLampGroup.Text) * 2 + 1); break;
                }
                short index = (short)cboScene.SelectedIndex;
                if (index != -1)
                {
                    short level = Convert.ToInt16(txtCurrentLevel.Text);
                    saveScene(daliaddr, index, level);
                    UpdateScene(daliaddr);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// The return value of the store request is not checked.
        /// </summary>
        private void saveScene(short daliaddr, short sceneIndex, short level)
        {
            CmdDebug c = new CmdDebug("Save Level To Secene " + sceneIndex);
            short ret = DALIProtocol.DALI_StoreSeceneLevel(gIO, ref c, daliaddr, sceneIndex, level);
        }

        /// <summary>
        /// The clicked row is used as the scene number. It is copied to cboScene, and the target is
        /// sent to that scene, followed by three level reads.
        /// </summary>
        private void lstScene_SelectedIndexChanged(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short index = (short)lstScene.SelectedIndex;
                if (index != -1)
                {
                    cboScene.SelectedIndex = index;
                    gotoScene(index);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Clears the chosen scene at the target. After a one-second pause it reloads the level and
        /// fade boxes.
        /// </summary>
        private void btnRemoveScene_Click(object sender, EventArgs e)
        {
            short daliaddr = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                switch (cboLampOption.SelectedIndex)
                {
                    case 0: daliaddr = 255; break;
                    case 1: daliaddr = (short)(128 + cboLampGroup.SelectedIndex * 2 + 1); break;
                    case 2: daliaddr = (short)(Convert.ToInt16(cboLampGroup.Text) * 2 + 1); break;
                }
                short index = (short)cboScene.SelectedIndex;
                if (index != -1)
                {
                    CmdDebug c = new CmdDebug("Go To Secene " + index);
                    short level = Convert.ToInt16(txtCurrentLevel.Text);
                    short ret = DALIProtocol.DALI_ClearSecene(gIO, ref c, daliaddr, index);
                    System.Threading.Thread.Sleep(1000);
                    LoadDALIConfig(daliaddr);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Selecting a scene here selects the same row in lstScene, whose handler then recalls that
        /// scene on the bus.
        /// </summary>
        private void cboScene_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboScene.SelectedIndex != -1)
            {
                lstScene.SelectedIndex = cboScene.SelectedIndex;
            }
        }
        /// <summary>
        /// Runs only on the first activation. It announces gIO to the event center, sets the flags
        /// that allow config and exception events to be shown, and performs one monitor pass.
        /// </summary>
        private void frmDALI_Activated(object sender, EventArgs e)
        {
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);

                frmActivated = true;
                activated = true;
                runFlag = true;

                RunMonitor();
            }
        }
        /// <summary>
        /// Started by frmDALI_Closing with a 10 ms interval. It waits until gIO reports its update
        /// finished, then asks gIO to quit, saves the Modbus or DCON pool in debug mode depending
        /// on the protocol, sets canShutdown and stops itself.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (!gIO.hasModbusTable) gIO.SaveModbusPool(true, false);
                        else gIO.SaveModbusPool(true, false);
                    }
                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }


                activated = false;
                updateFinished = true;
                canShutdown = true;
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Stops the run flag and the poll timer first, so no bus poll starts while closing, then
        /// removes the event handlers. On platform 0 the final check is handed to timer1. Elsewhere
        /// it sleeps 200 ms and checks once; if gIO has not finished, canShutdown stays false.
        /// </summary>
        private void frmDALI_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            timerUpdate.Enabled = false;
            gIO.hasFinishFirstUpdate = false;
            EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            if (gIO.doModel)
            {
                EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
            }
            if (Utility.OSPlatform == 0)
            {
                timer1.Interval = 10;
                timer1.Enabled = true;
            }
            else
            {
                System.Threading.Thread.Sleep(200);
                waitTicks++;

                if (gIO.updateFinished)
                {
                    gIO.quit = true;
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                }
            }
        }

        /// <summary>
        /// For a remote module the title marks the configuration as offline. The communication
        /// settings are then read again into ioConfig and the summary is refreshed.
        /// </summary>
        public void UIRefresh()
        {
            byte ch = 0, ch1 = 0;
            if (gIO.isRemote)
            {
                this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "] [Offline Configuration]";
            }

            ioConfig.GetConfig(ref gIO, ref ch, ref ch1);            // 刷新通訊參數
            summary.UpdateSummarize();
        }

        /// <summary>
        /// Starts the 20 ms poll timer and takes the About, Summary and lamp-test tabs out of the
        /// tab strips. The 16 group nodes must be added before SearchDALI, because UpdateGroupView
        /// clears them by index when the search ends. The command combo receives the 47 names from
        /// InitCmdArray. The English UI text is saved once per gIO, guarded by LangSaved.
        /// </summary>
        private void frmDALI_Load(object sender, EventArgs e)
        {
            timerUpdate.Enabled = true;
            timerUpdate.Interval = 20;


            tabDALI.Controls.Remove(tbAbout);
            tabDALI.Controls.Remove(tbSummary);
            tbDali.Controls.Remove(tbLampTest);
            for (int i = 0; i < 64; i++)
            {
                cboDALIAddr.Items.Add(i.ToString());
            }
            for (int i = 0; i < 16; i++)
            {
                tvGroup.Nodes.Add("Group " + i.ToString());
            }
            SearchDALI();
            try
            {
                activated = false;
                System.Threading.Thread.Sleep(100);

                for (int i = 0; i < 16; i++)
                {
                    cboGroup.Items.Add(i.ToString());
                }
                for (int i = 0; i < 47; i++)
                {
                    cboDALICmdList.Items.Add(DALICommandString[i]);
                }
                LoadConfig(gIO);
                LoadVer();
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at Form Load");
            }

            this.Text = ID + " Firmware[" + string.Format("{0:X4}", Firmware) + "]";
            tabDALI.SelectedIndex = 0;
            cboCmdSecene.SelectedIndex = 0;

            uiCtrl.GetUIText();
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
           
            summary.UpdateSummarize();

            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }

        }

        private void RunModel()
        {
            // Keeps pumping messages every 5 ms until runFlag is cleared by closing or by
            // timer1_Tick.
            short s = 0;
            while (runFlag)
            {
                System.Threading.Thread.Sleep(5);
                System.Windows.Forms.Application.DoEvents();
            }
        }
        /// <summary>
        /// Update msg area&diag
        /// </summary>
        public uint RunMonitor()
        {
            short ii = 0;
            // With runFlag set, one pass sleeps 5 ms and stores the elapsed ticks in
            // gIO.oneLoopTime, which tmrRefresh_Tick uses to set its next interval. Either way
            // updateFinished and hasFinishFirstUpdate end up true, and the elapsed ticks are
            // returned as uint.
            startLoopTime = gIO.GetTicks();
            gIO.updateFinished = false;

            if (runFlag)
            {
                System.Threading.Thread.Sleep(5);
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                gIO.updateFinished = true;
            }
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }
    
        private void btnSet0_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // The saved address is a hex string: "FF" gives 255 for broadcast, and "87" gives
                // 135, the command byte for group 3. The six values from the selected CSV row are
                // written in the same order as btnUpdateLampConfig_Click.
                short DALIADDR = Convert.ToInt16(dali.addressOption, 16);
                short ret = -1;
                CmdDebug c = new CmdDebug("DALI_MAX_LEVEL");
                ret = DALIProtocol.DALI_SetMaxLevel(gIO, ref c, DALIADDR, Convert.ToInt16(dali.maxLevel));

                c = new CmdDebug("DALI_MIN_LEVEL");
                ret = DALIProtocol.DALI_SetMinLevel(gIO, ref c, DALIADDR, Convert.ToInt16(dali.minLevel));

                c = new CmdDebug("DALI_POWERON_LEVEL");
                ret = DALIProtocol.DALI_SetPowerONLevel(gIO, ref c, DALIADDR, Convert.ToInt16(dali.powerOnLevel));

                c = new CmdDebug("DALI_FAILURE_LEVEL");
                ret = DALIProtocol.DALI_SetSystemFailureLevel(gIO, ref c, DALIADDR, Convert.ToInt16(dali.failureLevel));

                c = new CmdDebug("DALI_FADE_TIME");
                ret = DALIProtocol.DALI_SetFadeTime(gIO, ref c, DALIADDR, Convert.ToInt16(dali.fadeTime));

                c = new CmdDebug("DALI_FADE_RATE");
                ret = DALIProtocol.DALI_SetFadeRate(gIO, ref c, DALIADDR, Convert.ToInt16(dali.fadeRate));
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Builds the command address from the lamp page, recalls the scene there and then takes
        /// the three timed level reads.
        /// </summary>
        private void gotoScene(short sceneIndex)
        {
            short daliaddr = 0;
            switch (cboLampOption.SelectedIndex)
            {
                case 0: daliaddr = 255; break;
                case 1: daliaddr = (short)(128 + cboLampGroup.SelectedIndex * 2 + 1); break;
                case 2: daliaddr = (short)(Convert.ToInt16(cboLampGroup.Text) * 2 + 1); break;
            }
            CmdDebug c = new CmdDebug("Go To Secene " + sceneIndex);
            short ret = DALIProtocol.DALI_GoToSecene(gIO, ref c, daliaddr, sceneIndex);
            UpdateCurrentLevel(daliaddr);
        }

        private void btnTestLampOp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Uses the saved hex address and the saved operation index. For example, "5"
                // selects the sixth entry of the operation list, recall max level.
                short DALIADDR = Convert.ToInt16(dali.addressOption, 16);
                short ret = -1;
                short cmd = Convert.ToInt16(dali.lampOption);

                CmdDebug c = new CmdDebug("DALI_LAMP_OPERATION");
                c = new CmdDebug("Lamp Operation");
                ret = DALIProtocol.DALI_PowerControl(gIO, ref c, DALIADDR, cmd);
                if (ret == 0) UpdateCurrentLevel(DALIADDR);
            }
            Var.waitFlag = false;
        }

        private void btnTestLampLevel_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // The hex address from the row is used as it stands. After a successful send the
                // wait is 3000 ms minus Var.maxLooptime when that is positive: a loop time of 600
                // gives 2400 ms, and 3000 or more gives no wait.
                float val = Convert.ToInt16(dali.lampLevel) / 254.0f;
                Int16 level = Convert.ToInt16(dali.lampLevel);
                Int16 DALIADDR = Convert.ToInt16(dali.addressOption, 16);
                short ret = -1;
                lbLampStatus.Text = "";
                CmdDebug c = new CmdDebug("Direct Lamp Control");

                short resp = 0;
                short protocol = -1;
                long ticks = 0;
                string opcode = string.Empty;
                ret =
                    DALIProtocol.DALI_LampSendRec(gIO,
                                                  ref c,
                                                  DALIADDR,
                                                  level,
                                                  ref resp,
                                                  ref protocol,
                                                  ref ticks,
                                                  ref opcode);

                if (ret == 0)
                {
                    string msg = "address {0}[{1}], cmd {2}[{3}] response {4}[{5}]";
                    opcode = string.Format(msg, DALIADDR, DALIADDR, level, level, resp, resp);
                    lbTestStatus.Text = "wT= " + ticks.ToString() + "ms " + opcode;
                    if (3000 - (int)Var.maxLooptime > 0) System.Threading.Thread.Sleep(3000 - (int)Var.maxLooptime);
                }
            }
            Var.waitFlag = false;
        }

        private void btnTestScene_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // The address comes from the txtAddCode box, read as hex, so an edit there takes
                // effect. The scene and level come from the saved row, and a saved scene of "-1"
                // skips the test.
                short DALIADDR = Convert.ToInt16(txtAddCode.Text, 16);
                short ret = -1;
                short sceneIndex = Convert.ToInt16(dali.scene);
                if (sceneIndex != -1)
                {
                    short level = Convert.ToInt16(dali.sceneLevel);
                    saveScene(DALIADDR, sceneIndex, level);
                    UpdateScene(DALIADDR);
                    System.Threading.Thread.Sleep(3000);
                    // After storing, re-reading and a three-second wait, the scene is recalled
                    // at the same address it was stored at.
                    CmdDebug c = new CmdDebug("Go To Secene " + sceneIndex);
                    ret = DALIProtocol.DALI_GoToSecene(gIO, ref c, DALIADDR, sceneIndex);
                    UpdateCurrentLevel(DALIADDR);
                }
            }
            Var.waitFlag = false;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            summary.UpdateSummarize();
        }

        private void frmDALI_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse movement over the form lets the next UI_Activated call reset the target
            // combos.
            keyPressed = true;
        }
        bool keyPressed = false;

        private void tabDALI_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Marks a tab change so the next UI_Activated call resets the target combos.
            Var.ui_activated = true;
        }

        /// <summary>
        /// Restores and focuses the window. After five calls, after mouse movement or after a tab
        /// change, both target combos are set back to broadcast. activated is false during that
        /// change, so OnExceptionMessage shows no box. Selecting broadcast on the lamp page also
        /// reloads the settings and scenes for address 255.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();
            updateCount++;
            if ((updateCount >= 5) || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                this.gotFocus = true;
                activated = false;
                cboDALICmdOption.SelectedIndex = 0;
                cboLampOption.SelectedIndex = 0;
                activated = true;
            }
        }

        private void LoadConfigList()
        {
            // Reads every line of DALI_Configurations.csv from the log folder. The first line is
            // skipped as the header, and column 0 of each later line becomes its list name. An
            // empty file shows a status message instead.
            cmdList = new List<string>();
            Log log = new Log(Document.logPath, "DALI_Configurations.csv");
            cmdList = log.ReadAll(-1, ',', -1, true);
            lstCmdList.Items.Clear();

            if (cmdList.Count > 0)
            {
                int i = 0;
                foreach (string s in cmdList)
                {
                    string[] ss = s.Split(',');
                    if (i >= 1)
                    {
                        lstCmdList.Items.Add(ss[0]);
                    }
                    i++;
                }
            }
            else
            {
                lbTestStatus.Text = "No DALI Lamp Configurations saved";
            }
        }

        private void tbDali_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the saved rows whenever the page at index 3 is selected.
            if (tbDali.SelectedIndex == 3)
            {
                LoadConfigList();
            }
        }

        /// <summary>
        /// Row index is the list index plus one, to step over the header. Columns 0 to 16 fill the
        /// test page and the dali record. Columns 11 and 12 are split: the box shows column 11
        /// while dali.lampOption takes column 12. A row with fewer than 17 columns throws on the
        /// missing index.
        /// </summary>
        private void lstCmdList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstCmdList.Items.Count > 0)
            {
                dali = new DALIStruct();
                int row = lstCmdList.SelectedIndex + 1;
                string line = cmdList[row];
                lbTestStatus.Text = line;
                string[] ss = line.Split(',');
                dali.daliConfigName = ss[0];
                txtAddOptionStr.Text = ss[1];
                dali.addressOptionStr = ss[1];
                txtAddCode.Text = ss[2];
                dali.addressOption = ss[2];
                txtG.Text = ss[3];
                dali.group = ss[3];
                txtA.Text = ss[4];
                dali.address = ss[4];
                txtMaxL.Text = ss[5];
                dali.maxLevel = ss[5];
                txtMinL.Text = ss[6];
                dali.minLevel = ss[6];
                txtPwL.Text = ss[7];
                dali.powerOnLevel = ss[7];
                txtFL.Text = ss[8];
                dali.failureLevel = ss[8];
                txtFT.Text = ss[9];
                dali.fadeTime = ss[9];
                txtFR.Text = ss[10];
                dali.fadeRate = ss[10];
                txtLR.Text = ss[11];
                dali.lampOption = ss[12];
                txtLL.Text = ss[13];
                dali.lampLevel = ss[13];
                txtSS.Text = ss[14];
                dali.scene = ss[14];
                txtSLevel.Text = ss[15];
                dali.sceneLevel = ss[15];
                txtCmm.Text = ss[16];
            }
        }

        private void btnDALIToFile_Click(object sender, EventArgs e)
        {
            // Builds the record from the lamp page, with the address as a two-digit hex command
            // byte. Broadcast gives "FF", group 3 gives "87", and address 10 gives "15". An
            // unselected scene is saved as scene "-1" and level "-1"; otherwise the level comes
            // from the output box. The dialog result is not used, and the dialog is disposed
            // either way.
            short daliaddr = 0;
            switch (cboLampOption.SelectedIndex)
            {
                case 0:
                    daliConfig.addressOptionStr = "Broadcast";
                    daliConfig.addressOption = "FF";
                    daliConfig.address = "-1";
                    daliConfig.group = "-1";
                    break;
                case 1:
                    daliConfig.addressOptionStr = "Group";
                    daliConfig.addressOption = string.Format("{0:X2}", (short)(128 + cboLampGroup.SelectedIndex * 2 + 1));
                    daliConfig.address = "-1";
                    daliConfig.group = cboLampGroup.SelectedIndex.ToString();
                    break;
                case 2:
                    daliConfig.addressOptionStr = "Address";
                    daliConfig.addressOption = string.Format("{0:X2}", (short)(Convert.ToInt16(cboLampGroup.Text) * 2 + 1));
                    daliConfig.address = cboLampGroup.SelectedIndex.ToString();
                    daliConfig.group = "-1";
                    break;
            }
            daliConfig.maxLevel = txtMaxLevel.Text;
            daliConfig.minLevel = txtMinLevel.Text;
            daliConfig.powerOnLevel = txtPowerONLevel.Text;
            daliConfig.failureLevel = txtFailureLevel.Text;
            daliConfig.fadeTime = txtFadeTime.Text;
            daliConfig.fadeRate = txtFadeRate.Text;
            daliConfig.lampOptionStr = cboLampOperation.Text;
            daliConfig.lampOption = cboLampOperation.SelectedIndex.ToString();
            daliConfig.lampLevel = txtLampOutput.Text;
            daliConfig.scene = cboScene.SelectedIndex.ToString();
            if (cboScene.SelectedIndex == -1) daliConfig.sceneLevel = "-1";
            else daliConfig.sceneLevel = txtLampOutput.Text;

            frmDes fd = new frmDes(clientP, daliConfig);
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (fd.ShowDialog() == DialogResult.OK)
                {
                }
            }
            Var.waitFlag = false;
            fd.Dispose();
        }

        private void tmrRefresh_Tick_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs only while no bus wait holds Var.waitFlag and gIO is not stopped. The next interval
        /// becomes the last loop time plus 100 ms: a 35 ms pass gives a 135 ms interval, and the
        /// same value is kept in Var.maxLooptime for btnTestLampLevel_Click.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                Var.canUpdate = false;
                if(!gIO.stopUpdate)
                {
                    RunMonitor();
                    Var.maxLooptime= gIO.oneLoopTime+100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }

        /// <summary>
        /// Typed command numbers update ckTwice through the same ranges as list choices. Empty or
        /// non-numeric text leaves ckTwice as it was.
        /// </summary>
        private void txtDALICmd_TextChanged(object sender, EventArgs e)
        {
            if (txtDALICmd.Text.Length > 0)
            {
                if (Var.IsNumeric(txtDALICmd.Text))
                {
                    int dalicmd = Convert.ToInt32(txtDALICmd.Text);
                    CheckDALICmd(dalicmd);
                }
            }
        }
    }
}
