/*
 * Sends one typed or list-picked command at a time to an I/O module in DCON, Modbus RTU or Modbus
 * ASCII form, shows the reply, and keeps a list of configuration events. Load fills the option
 * lists and matches the port entry to the given client. ChangePortOption then sets the controls
 * for that port, and LoadClientIO copies a searched module's settings into them through
 * ChangeIOParameter. SendCmd, run by Send or Enter, opens the port, copies control values into
 * selectedIO unless ioFromClientPort is set, runs the command and closes the port again. The
 * activated flag keeps several handlers idle until the form is first activated.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DCON_Utility
{
	/// <summary>
	/// Summary description for frmTerminal.
	/// </summary>
	public class frmTerminal : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared command record. The Modbus branch of SendCmd sets its cmd and reads the reply
		/// from its rec. The Modbus branch of lstCmd_SelectedIndexChanged stores the chosen name
		/// and the built command in it. The DCON branch of that handler uses a local of the same
		/// name instead.
		/// </summary>
		private LANNOTRA.CmdDebug p = new LANNOTRA.CmdDebug("");
        private LANNOTRA.CIO preIO;  
        /// <summary>
        /// Holds this tool's settings. The constructor gives it the ID "Terminal" and loads the
        /// tool INI into it. Load saves its English UI names and values once, while LangSaved is
        /// still false.
        /// </summary>
        private LANNOTRA.CIO tIO;
        /// <summary>
        /// The module every command goes to. SendCmd reads its port, slot and protocol settings
        /// and, when ioFromClientPort is false, first overwrites them from the controls. The port,
        /// IO list and searched-module handlers replace it with a searched module or a fresh CIO.
        /// </summary>
        private LANNOTRA.CIO selectedIO;
        /// <summary>
        /// Collects control names and texts in GetUIText. It also supplies the parallel uiName and
        /// uiValue lists that LoadUIText uses to replace control texts.
        /// </summary>
        private LANNOTRA.CIO gIO;
        /// <summary>
        /// Added to a cboSlot index to get the backplane slot number, and subtracted when a slot
        /// number is shown. It is 0 on CE300 or Ubuntu platforms and 1 elsewhere. With an offset of
        /// 1, index 0 is slot 1 and is labelled "Slot 1".
        /// </summary>
        private byte slotOffset;
        /// <summary>
        /// Reply text of the last DCON command, filled by reference through doDCONCmd and then
        /// copied into txtRec.
        /// </summary>
        private string recStr = string.Empty;
        /// <summary>
        /// Passed by reference, together with wT, to doDCONCmd and doModbusCmd; the form itself
        /// only hands them on.
        /// </summary>
        private short readCnt;
        /// <summary>
        /// Set to 300 in Load. SendCmd takes the module timeout from cboTimeout's text rather than
        /// from this field.
        /// </summary>
        private short useTimeout = 200;
        private short wT;
        /// <summary>
        /// The connection that commands travel over. cboComport_SelectedIndexChanged replaces it
        /// with the pooled port matching the chosen entry, or with a new ClientPort when none
        /// matches.
        /// </summary>
        private LANNOTRA.ClientPort currentClient;
        private LANNOTRA.ClientPort tempClient;
        private System.Collections.Generic.List<string> rtuList = new System.Collections.Generic.List<string>();    
        private System.Collections.Generic.List<string> asciiCmdList = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.List<string> titleList = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.List<string> rtuRecList = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Searched modules listed in cboIOList, kept in the same order so that
        /// cboIOList_SelectedIndexChanged can index it by the selected position.
        /// </summary>
        private System.Collections.Generic.List<LANNOTRA.CIO> terminalIOList = new System.Collections.Generic.List<LANNOTRA.CIO>();
        /// <summary>
        /// Set on Activated and cleared on Closing. Load runs before the first activation, so the
        /// SelectedIndex changes Load makes do not run the protocol or port handler bodies. Once
        /// closing has begun, the EventCenter handlers stop showing anything.
        /// </summary>
        private	bool activated;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// When true, SendCmd sends with selectedIO's own settings, taken from a search. When
        /// false, it first copies baud rate, format, protocol, checksum, timeout and address from
        /// the controls.
        /// </summary>
        private bool ioFromClientPort = false;
        private bool hasAvailableClient = false;
        private bool isSearchedIO = false;
        private System.Windows.Forms.Label lbRec;
        private System.Windows.Forms.Label lbCmd;
        private System.Windows.Forms.TextBox txtRec;
        private System.Windows.Forms.Label lbSlot;
        private System.Windows.Forms.Button btnSendCmd;
        private System.Windows.Forms.ListBox lstCmd;
        private System.Windows.Forms.TextBox txtCmd;
        private System.Windows.Forms.Label lbTimeout;
        private System.Windows.Forms.Label lbParity;
        private System.Windows.Forms.Label lbChecksum;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.Label lbProtocol;
        private System.Windows.Forms.ComboBox cboChecksum;
        private System.Windows.Forms.ComboBox cboParity;
        private System.Windows.Forms.ComboBox cboProtocol;
        private System.Windows.Forms.ComboBox cboBaudrate;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnClrRec;
        private System.Windows.Forms.Label lbTimeUnit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboComport;
        private System.Windows.Forms.ComboBox cboTimeout;
        private System.Windows.Forms.ComboBox cboSlot;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.ComboBox cboModel;
        private System.Windows.Forms.Label lbSelIO;
        private System.Windows.Forms.ComboBox cboIOList;
        private System.Windows.Forms.Button btnExport;

        /// <summary>
        /// Takes the client port the window starts on, and binds each CIO to that client.
        /// selectedIO becomes the first searched module whose type is not None. The tool INI is
        /// loaded before the controls exist. The two EventCenter handlers are subscribed last,
        /// after InitializeComponent has created the list box they write to.
        /// </summary>
        public frmTerminal(LANNOTRA.ClientPort p)
        {
            currentClient = p;
            tIO = new LANNOTRA.CIO(currentClient);
            gIO = new LANNOTRA.CIO(currentClient);            
            preIO = new LANNOTRA.CIO(currentClient);
            if (currentClient.searchIOList.Count > 0)
            {
                int i = 0;
                // Counts leading modules of type None. For a search list of a None entry followed
                // by an 87K module, i stops at 1 and that module is chosen. When every entry is
                // None, i equals Count and a fresh CIO is used instead.
                foreach (LANNOTRA.CIO o in currentClient.searchIOList)
                {
                    if (o.module.moduleType != (byte)LANNOTRA.Module.Type.None)
                        break;
                    i++;
                }
                selectedIO = i < currentClient.searchIOList.Count ? currentClient.searchIOList[i] : new LANNOTRA.CIO(currentClient);
            }
            else
                selectedIO = new LANNOTRA.CIO(currentClient);
            tIO.module.ID = "Terminal";
            // tIO is passed by reference, so the call may replace the instance as well as fill it.
            LANNOTRA.Document.LoadToolINI(ref this.tIO);            
            // CE300 and Ubuntu platforms number backplane slots from 0 in the slot list; every
            // other platform numbers them from 1.
            if (LANNOTRA.Utility.OSPlatform == (uint)LANNOTRA.Platform.OSType.CE300 || LANNOTRA.Utility.OSPlatform == (uint)LANNOTRA.Platform.OSType.Ubuntu)
                slotOffset = 0;
            else
                slotOffset = 1;
            InitializeComponent();
            // Both handlers check activated, so events raised before the window is active, or
            // while it is closing, are ignored.
            LANNOTRA.EventCenter.doConfigEvent += new LANNOTRA.EventCenter.ConfigEventHandler(this.OnConfigEvent);            
            LANNOTRA.EventCenter.ExceptionEvent += new LANNOTRA.EventCenter.ExceptionHandler(this.OnExceptionMessage);
        }


        /// <summary>
        /// Titles the form with the primary screen's height and width joined by a dot, and sizes it
        /// to the whole screen less 32 pixels of height. A 640 by 480 screen gives the title
        /// "480.640" and a height of 448.
        /// </summary>
        private void Init()
        {
            this.Text = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height.ToString() + "." + System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width.ToString();
            this.Height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 32;
            this.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            this.Location = new System.Drawing.Point(0, 0);
        }

		/// <summary>
		/// Shows the exception in a message box only while the form is active. exceptionSource is
		/// passed as the message text and msg as the caption.
		/// </summary>
		private void OnExceptionMessage(string exceptionSource, string msg)
		{
			if(activated == true)
			{
				MessageBox.Show(exceptionSource,msg);
			}
		}

		/// <summary>
		/// Appends each configuration event to the event list as "title==&gt;message" while the
		/// form is active. DoEvents lets the list repaint between events raised during a long
		/// command, instead of only after it returns.
		/// </summary>
		private void OnConfigEvent(int grade, string title, string message)
		{
            if (activated == true)
            {
                lstEvent.Items.Add(title + "==>" + message);
                Application.DoEvents();
            }
		}

        /// <summary>
        /// Checks the command shape for the chosen protocol and silently sends nothing when it does
        /// not fit. Index 0 (DCON) needs a single token with no spaces. Index 1 (RTU) needs at
        /// least three space-separated tokens, such as "01 46 00". Index 2 (ASCII) needs a single
        /// token starting with a colon, such as ":014600". Send stays disabled while the command
        /// runs.
        /// </summary>
        private void btnSendCmd_Click(object sender, System.EventArgs e)
        {
            btnSendCmd.Enabled = false;
            // Hides the on-screen input panel so it does not cover the reply; txtCmd_GotFocus
            // shows it again.
            inputPanel1.Enabled = false;
            bool isSupport = false;
            string cmd = txtCmd.Text;
            // An empty command skips both the check and the send, and the button is enabled again
            // below.
            if (cmd.Length > 0)
            {
                // Splitting on single spaces counts empty tokens, so "01  46" with a double space
                // gives three tokens and passes the RTU check.
                string[] cmdTokens = cmd.Split(' ');
                if (cboProtocol.SelectedIndex == 0)
                {
                    if (cmdTokens.Length == 1)
                        isSupport = true;
                }
                else if (cboProtocol.SelectedIndex == 1)
                {
                    if (cmdTokens.Length >= 3)
                        isSupport = true;
                }
                else
                {
                    // cmd has at least one character here, so Substring(0, 1) reads its first
                    // character.
                    if (cmdTokens.Length == 1 && cmd.Substring(0, 1) == ":")
                        isSupport = true;
                }
                if (isSupport)
                    SendCmd();
            }
            btnSendCmd.Enabled = true;            
        }

        /// <summary>
        /// Sends the text in txtCmd once. It derives serial settings from the controls and, when
        /// the interface is COM, opens the slot COM port or the client port. It fills in selectedIO
        /// when its settings are not from a search, runs doDCONCmd or doModbusCmd, writes the reply
        /// or error text to txtRec, and closes the port. Enter in txtCmd calls it directly, without
        /// the shape checks that btnSendCmd_Click applies. Any exception shows a message box and
        /// closes whatever port is still open.
        /// </summary>
        private void SendCmd()
        {            
            // These defaults of 8 data bits, no parity and 1 stop bit stay in effect when
            // cboParity has no selection.
            short b = 8;
            short parity = 0;
            short st = 1;

            short status;
            int n;
            byte[] rtuCmd;
            byte[] rtuRec = new byte[1024];
            string atmp;
            // Logged before the empty check, so an empty command still leaves a log line.
            LANNOTRA.Document.TLog("Search", "ID=" + selectedIO.module.ID + " port =" + selectedIO.slotComportNumber.ToString() + " isOpen =" + selectedIO.slotUart.IsOpen);
            if (txtCmd.Text == string.Empty)
            {
                return;
            }
            // The status starts nonzero, so the send below runs only after an open that returns 0,
            // on a client port that is already open, or on an interface other than COM.
            status = -1;
            // Index i of cboBaudrate maps to BaudRateSelection[10 - i], or to [16 - i] for a
            // module with a slot COM port. Index 0 gives entry 10, and index 7 gives entry 3.
            n = LANNOTRA.Var.BaudRateSelection[(selectedIO.slotComportNumber > 0 ? 16 : 10) - cboBaudrate.SelectedIndex];
            // Format indexes map, in order, to 8 data bits with 1 stop bit, 8 with 2 stop bits,
            // parity code 2 with 1 stop bit, and parity code 1 with 1 stop bit. This follows the
            // order in which Load added the four Var.parityS entries.
            if (cboParity.SelectedIndex == 0)
            {
                b = 8;
                parity = 0;
                st = 1;
            }
            else if (cboParity.SelectedIndex == 1)
            {
                b = 8;
                parity = 0;
                st = 2;
            }
            else if (cboParity.SelectedIndex == 2)
            {
                b = 8;
                parity = 2;
                st = 1;
            }
            else if (cboParity.SelectedIndex == 3)
            {
                b = 8;
                parity = 1;
                st = 1;
            }
            try
            {
                // Only the COM interface is opened here. Any other interface counts as already
                // connected and goes straight to sending.
                if (currentClient.CommInterface == (short)LANNOTRA.ClientPort.Interface.COM)
                {
                    // A module reached through its own slot COM port uses that port rather than
                    // the client port. The close at the end of the try block follows the same
                    // choice.
                    if (selectedIO.slotComportNumber > 0)
                    {
                        status = selectedIO.OpenSlotComport();
                        LANNOTRA.Document.TLog("Search", "port =" + selectedIO.slotComportNumber.ToString() + " isOpen =" + selectedIO.slotUart.IsOpen);                        
                    }
                    else
                    {
                        // An already open client port is reused as it is, without reapplying the
                        // selected baud rate and format.
                        if (currentClient.opened == false)
                        {
                            string msg = "port={0},baud={1},data={2},parity={3},stop={4},";
                            msg = string.Format(msg, currentClient.portNum, n, (byte)b, (byte)parity, (byte)st);                            
                            status = currentClient.Open(n, (byte)b, (byte)parity, (byte)st);
                        }
                        else
                            status = (short)LANNOTRA.Var.ErrorCode.NoError;
                    }
                }
                else
                {
                    status = (short)LANNOTRA.Var.ErrorCode.NoError; 
                }
                if (status == (short)LANNOTRA.Var.ErrorCode.NoError)
                {
                    // A searched module whose window was closed still has quit set.
                    selectedIO.quit = false;
                    // Values from the controls are applied only to a module not taken from a
                    // search; a searched module keeps what the search found.
                    if (ioFromClientPort == false)
                    {
                        selectedIO.useInterface = (short)currentClient.CommInterface;
                        selectedIO.doModel = true;
                        selectedIO.quit = false;
                        // Timeout text that is not a number throws a FormatException, which the
                        // catch block reports before closing the port.
                        selectedIO.useTimeout = Convert.ToInt16(cboTimeout.Text);
                        // DCON is set first as the default; the branch below then sets the
                        // protocol from the combo index.
                        selectedIO.useProtocol = (short)LANNOTRA.Var.Protocol.DCON;
                        if (cboProtocol.SelectedIndex == 0)
                        {
                            selectedIO.useProtocol = (short)LANNOTRA.Var.Protocol.DCON;
                        }
                        else if (cboProtocol.SelectedIndex == 1)
                        {
                            selectedIO.useProtocol = (short)LANNOTRA.Var.Protocol.RTU;
                        }
                        else
                        {
                            selectedIO.useProtocol = (short)LANNOTRA.Var.Protocol.ASCII;
                        }
                        // Index 0 is the Disabled entry and index 1 the Enable entry, in the order
                        // Load added them.
                        selectedIO.useChecksum = (short)cboChecksum.SelectedIndex;
                        // This uses the same index mapping as the open above, so the module
                        // and the port agree on the rate.
                        selectedIO.useBaudrate = (selectedIO.slotComportNumber > 0 ? 16 : 10) - cboBaudrate.SelectedIndex;
                        // Mirrors the format mapping used to open the port, so the module settings
                        // match the line settings.
                        if (cboParity.SelectedIndex == 0)
                        {
                            selectedIO.useDataBit = 8;
                            selectedIO.useParity = 0;
                            selectedIO.useStopBit = 1;
                        }
                        else if (cboParity.SelectedIndex == 1)
                        {
                            selectedIO.useDataBit = 8;
                            selectedIO.useParity = 0;
                            selectedIO.useStopBit = 2;
                        }
                        else if (cboParity.SelectedIndex == 2)
                        {
                            selectedIO.useDataBit = 8;
                            selectedIO.useParity = 2;
                            selectedIO.useStopBit = 1;
                        }
                        else if (cboParity.SelectedIndex == 3)
                        {
                            selectedIO.useDataBit = 8;
                            selectedIO.useParity = 1;
                            selectedIO.useStopBit = 1;
                        }
                        // The module records the client's port number, which the catch block shows
                        // in its failure message.
                        selectedIO.usePort = currentClient.portNum;                        
                        // On a backplane port with CommInterface 0, the module is reached by slot:
                        // address 0, and slot equal to the cboSlot index plus slotOffset, so index
                        // 2 with offset 1 is slot 3. Otherwise the slot is -1 and the address is
                        // read from the command text.
                        if (currentClient.backplaneCom == true)
                        {
                            if (currentClient.CommInterface == 0)
                            {
                                selectedIO.netAddress = 0;
                                selectedIO.slotLocate = (byte)(cboSlot.SelectedIndex + slotOffset);
                            }                                
                            else
                            {
                                selectedIO.slotLocate = -1;
                                // This reads the two address hex characters, after the lead character
                                // except for RTU. For "$01M" it reads "01", which is address 1.
                                selectedIO.netAddress = Convert.ToByte(txtCmd.Text.Substring(cboProtocol.SelectedIndex == 1 ? 0 : 1, 2), 16);
                            }   
                        }
                        else
                        {
                            selectedIO.slotLocate = -1;
                            // Parses the address as in the backplane case, so RTU "0A 46 00" reads
                            // "0A", which is address 10. A command shorter than the lead character
                            // plus two digits, or with non-hex characters there, throws and ends
                            // in the catch block.
                            selectedIO.netAddress = Convert.ToByte(txtCmd.Text.Substring(cboProtocol.SelectedIndex == 1 ? 0 : 1, 2), 16);
                        }
                    }                    
                    // Index 0 sends DCON; indexes 1 and 2 go through the Modbus path.
                    if (cboProtocol.SelectedIndex == 0)
                    {
                        // A slot of -1 means addressing by network address, so no slot switch
                        // happens. Modules with remote8K or ru87K set are also reached without a
                        // slot switch.
                        if (selectedIO.slotLocate >= 0)                            
                        {  
                            if ( !selectedIO.module.remote8K && !selectedIO.module.ru87K )
                                LANNOTRA.Platform.SDKChangeSlot((byte)selectedIO.slotLocate);
                        }
                        // readCnt, recStr and wT are passed by reference and updated by the call;
                        // recStr is then shown on success.
                        status = selectedIO.doDCONCmd(p, ref readCnt, txtCmd.Text, ref recStr, ref wT);
                        // NoError and StringError both show the reply. Any other status shows its
                        // entry in ErrorCodeStr.
                        if (status == (short)LANNOTRA.Var.ErrorCode.NoError || status == (short)LANNOTRA.Var.ErrorCode.StringError)
                        {
                            txtRec.Text = recStr;
                        }
                        else
                        {
                            // The status is used directly as an index into ErrorCodeStr, so every
                            // status this call can return needs an entry there.
                            txtRec.Text = LANNOTRA.Var.ErrorCodeStr[(int)status];
                        }
                    }
                    else
                    {
                        // RTU text is used as typed. For ASCII, the colon is dropped and the rest
                        // is cut into two-character pairs joined by spaces, so ":014600" becomes
                        // "01 46 00 ". An odd trailing character is dropped, so ":0146000" gives
                        // the same three pairs.
                        atmp = string.Empty;
                        if (selectedIO.useProtocol == (short)LANNOTRA.Var.Protocol.RTU)
                        {
                            atmp = txtCmd.Text;
                        }
                        else
                        {
                            string strtmp = txtCmd.Text.Substring(1);
                            for (int j = 0; j < strtmp.Length / 2; j++)
                            {
                                atmp = atmp + strtmp.Substring(j * 2, 2) + " ";
                            }
                        }
                        rtuCmd = LANNOTRA.Modbus.ModbusStrToByte(atmp);
                        p.cmd = txtCmd.Text;
                        // A fresh 1024-byte buffer for each send keeps bytes of an earlier reply
                        // out of this one.
                        rtuRec = new byte[1024];
                        // The first parsed byte becomes the address and replaces any address set
                        // above. "0A 46 00" therefore goes to address 10, whatever cboSlot shows.
                        selectedIO.netAddress = rtuCmd[0];
                        // The reply text is read afterwards from p.rec.
                        status = selectedIO.doModbusCmd(p, (short)rtuCmd.Length, rtuCmd, ref readCnt, rtuRec, ref wT);
                        // NoError and CommandError show the reply alone. Other statuses add the
                        // error text after whatever reply was received.
                        if (status == (short)LANNOTRA.Var.ErrorCode.NoError || status == (short)LANNOTRA.Var.ErrorCode.CommandError)
                        {
                            txtRec.Text = p.rec;
                        }
                        else
                        {
                            txtRec.Text = p.rec + " " + LANNOTRA.Var.ErrorCodeStr[(int)status];
                        }
                    }
                }  
                // On COM the port is closed after every command, so each send opens it again with
                // the current settings. This close also runs when the open failed.
                if (currentClient.CommInterface == (short)LANNOTRA.ClientPort.Interface.COM)
                {                    
                    if (selectedIO.slotComportNumber <= 0)
                        currentClient.Close();
                    else
                        selectedIO.CloseSlotComport();
                }
            }
            catch (Exception ex)
            {
                // GetLastError is reported whatever step threw, including failures to parse the
                // timeout or address text.
                MessageBox.Show("Open COM" + selectedIO.usePort.ToString() + " failed, error code " + LANNOTRA.winPlatform.GetLastError().ToString(), ex.Message);
                // Each port is closed only if it is actually open, since the exception may have
                // come before or during the open.
                if (currentClient.CommInterface == (short)LANNOTRA.ClientPort.Interface.COM)
                {
                    if (selectedIO.slotComportNumber <= 0)
                    {
                        if (currentClient.opened)
                            currentClient.Close();
                    }
                    else if (selectedIO.slotUart.IsOpen)
                        selectedIO.CloseSlotComport();
                }
            }
        }

        /// <summary>
        /// Clears only the event list; the command and reply boxes keep their text.
        /// </summary>
        private void btnClrRec_Click(object sender, System.EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        /// <summary>
        /// Writes each event line to the log under "Command_Line_Result", in list order. A failure
        /// is raised through EventCenter, which OnExceptionMessage shows in a message box.
        /// </summary>
        private void btnSaveEvent_Click(object sender, System.EventArgs e)
        {
            try  
            {
                for (int i = 0; i < lstEvent.Items.Count; i++)
                {
                    LANNOTRA.Document.TLog("Command_Line_Result", lstEvent.Items[i].ToString());
                }
            }
            catch (Exception ex) 
            { 
                LANNOTRA.EventCenter.Raise(ex.Message, "Exception at Command Line Result"); 
            }
        }

        /// <summary>
        /// Runs only after activation, so the selection Load makes does not trigger it. It enables
        /// the checksum box only for DCON, stores the protocol in selectedIO and puts a sample
        /// command for address 1 into txtCmd. When a module is chosen, it also reloads the command
        /// list for that protocol.
        /// </summary>
        private void cboProtocol_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (activated)
            {
                if (cboProtocol.SelectedIndex == 0)
                {
                    cboChecksum.Enabled = true;
                    selectedIO.useProtocol = (short)LANNOTRA.Var.Protocol.DCON;
                    txtCmd.Text = "$01M";
                }
                else if (cboProtocol.SelectedIndex == 1)
                {
                    cboChecksum.Enabled = false;
                    selectedIO.useProtocol = (short)LANNOTRA.Var.Protocol.RTU;
                    txtCmd.Text = "01 46 00";
                }
                else
                {
                    selectedIO.useProtocol = (short)LANNOTRA.Var.Protocol.ASCII;
                    cboChecksum.Enabled = false;
                    txtCmd.Text = ":014600";
                }
                lstCmd.Items.Clear();
                if (cboIOList.SelectedIndex != -1)
                {
                    // The module ID is taken from the selected list text, such as a catalogue name
                    // from cboModel, before CheckProtocolSupport fills the command title lists.
                    selectedIO.module.ID = cboIOList.Text;
                    // selectedIO is passed by reference, so the call may replace it.
                    selectedIO.CheckProtocolSupport(ref selectedIO, false);
                    // DCON sorts below RTU in the protocol values. This picks the DCON titles only
                    // for DCON, and the Modbus titles for both RTU and ASCII.
                    if (selectedIO.useProtocol < (short)LANNOTRA.Var.Protocol.RTU)
                    {
                        lstCmd.Items.Clear();     
                        if (selectedIO.dconTitleList.Count > 0)
                        {
                            foreach (string t in selectedIO.dconTitleList) { lstCmd.Items.Add(t); }
                        }
                    }
                    else
                    {
                        lstCmd.Items.Clear();
                        if (selectedIO.modTitleList.Count > 0)
                        {
                            foreach (string t in selectedIO.modTitleList) { lstCmd.Items.Add(t); }
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Collects the designer texts with GetUIText before LoadUIText replaces any of them, and
        /// saves the English set once when tIO has none saved. Combo indexes set here do not run
        /// the protocol or port handler bodies, because the form is not yet active. The port
        /// matching below therefore calls ChangePortOption and LoadClientIO directly.
        /// </summary>
        private void frmTerminal_Load(object sender, System.EventArgs e)
        {
            GetUIText();
            if (tIO.LangSaved == false)
            {
                tIO.LangSaved = true;
                LANNOTRA.Document.SaveUILanguage(tIO, "English", tIO.uiName, tIO.uiValue, false);
            }
            LoadUIText();
            useTimeout = 300;
            cboTimeout.SelectedIndex = 0;
            // Combo positions 0, 1 and 2 are DCON, RTU and ASCII. Every handler that reads
            // cboProtocol.SelectedIndex relies on this order.
            cboProtocol.Items.Add(LANNOTRA.Var.protocolStr[(int)LANNOTRA.Var.Protocol.DCON]);
            cboProtocol.Items.Add(LANNOTRA.Var.protocolStr[(int)LANNOTRA.Var.Protocol.RTU]);
            cboProtocol.Items.Add(LANNOTRA.Var.protocolStr[(int)LANNOTRA.Var.Protocol.ASCII]);
            selectedIO.netAddress = 0x01;
            int i = 0;
            // Lists BaudRateSelection entries 10 down to 3, eight items, so combo index i stands
            // for entry 10 - i, the mapping SendCmd uses.
            for (int j = 10; j >= 3; j--)
            {
                cboBaudrate.Items.Add(LANNOTRA.Var.BaudRateSelection[j].ToString());
            }
            cboChecksum.Items.Add(LANNOTRA.Var.checksumStr[(int)LANNOTRA.Var.ChecksumStr.Disabled]);
            cboChecksum.Items.Add(LANNOTRA.Var.checksumStr[(int)LANNOTRA.Var.ChecksumStr.Enable]);
            for (int j = 0; j < 4; j++)
            {
                cboParity.Items.Add(LANNOTRA.Var.parityS[j] + "-" + LANNOTRA.Var.parityString[j]);
            }
            cboProtocol.SelectedIndex = 0;
            cboBaudrate.SelectedIndex = 0;
            cboChecksum.SelectedIndex = 0;
            cboParity.SelectedIndex = 0;
            string portInfo = string.Empty;
            // With no PAC ports, a single COM1 entry is shown and Send is disabled.
            if (LANNOTRA.ClientPool.pacPortList.Count == 0)
            {
                hasAvailableClient = false; 
                cboProtocol.SelectedIndex = 0;
                cboBaudrate.SelectedIndex = 0;
                cboChecksum.SelectedIndex = 0;
                cboParity.SelectedIndex = 0;
                cboComport.Items.Add("COM1");
                cboComport.SelectedIndex = 0;
                btnSendCmd.Enabled = false;
            }
            else
            {
                // portInfo is built in the same text form as the combo entries below, "COM<n>",
                // "COM<n>:Backplane" or "COM<n>:<IP>:<remotePAC>", so the match loop can find the
                // client's entry.
                if (currentClient != null)
                {
                    hasAvailableClient = true;
                    if (currentClient.CommInterface == (short)LANNOTRA.ClientPort.Interface.COM)
                    {
                        if (currentClient.backplaneCom == true)
                            portInfo = "COM" + currentClient.portNum.ToString() + ":Backplane";
                        else
                            portInfo = "COM" + currentClient.portNum.ToString();
                    }
                    else
                    {
                        portInfo = "COM" + currentClient.portNum.ToString() + ":" + currentClient.IP + ":" + currentClient.remotePAC;
                    }
                }
                foreach (LANNOTRA.pacCOM pacPort in LANNOTRA.ClientPool.pacPortList)
                {
                    if (pacPort.isBackplaneCOM == true)
                        cboComport.Items.Add(pacPort.portName + ":Backplane");
                    else
                        cboComport.Items.Add(pacPort.portName);
                }
                // Network clients from the pool are listed after the local ports, in the
                // three-part form that cboComport_SelectedIndexChanged splits on colons.
                foreach (LANNOTRA.ClientPort c in LANNOTRA.ClientPool.clientList)
                {
                    if (c.CommInterface == (short)LANNOTRA.ClientPort.Interface.NET)
                        cboComport.Items.Add("COM" + c.portNum.ToString() + ":" + c.IP + ":" + c.remotePAC);
                }
                // Selects the first entry equal to portInfo; when none is equal, the first entry
                // is selected.
                i = 0;
                foreach (string s in cboComport.Items)
                {
                    if (s == portInfo)
                    {
                        cboComport.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
                if (cboComport.SelectedIndex == -1)
                {
                    cboComport.SelectedIndex = 0;
                    portInfo = LANNOTRA.ClientPool.pacPortList[0].portName;
                }
                if (currentClient != null)
                {
                    // ChangePortOption already ends in LoadClientIO. The searched-list case below
                    // also disables model and slot choice, because the module comes from the
                    // search.
                    ChangePortOption();
                    if (currentClient.searchIOList.Count > 0)
                    {
                        isSearchedIO = true;
                        LoadClientIO();
                        cboModel.Enabled = false;
                        cboSlot.Enabled = false;
                    }
                    else
                    {
                        isSearchedIO = false;                        
                        cboModel.Enabled = true;
                        cboSlot.Enabled = true;
                    }
                }
                else
                {
                    // With no client, the window falls back to a single COM1 entry and disables
                    // Send.
                    isSearchedIO = false;
                    cboBaudrate.SelectedIndex = 0;
                    cboChecksum.SelectedIndex = 0;
                    cboParity.SelectedIndex = 0;
                    cboComport.Items.Add("COM1");
                    cboComport.SelectedIndex = 0;
                    btnSendCmd.Enabled = false;
                }
            }
            this.Text = "Terminal Command Line Tool";
        }        

        /// <summary>
        /// Runs only after activation, and splits the chosen entry on colons. "COM2" and
        /// "COM2:Backplane" look up pooled port 2. A three-part network entry looks up its remote
        /// PAC and IP with port key 10000 + n. When no pooled port matches, a new ClientPort is
        /// created with the backplane flag taken from the entry. The command and module lists are
        /// cleared, the target module is reset from the new port's search results, and
        /// ChangePortOption sets the controls.
        /// </summary>
        private void cboComport_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            bool hasBackplaneCOM = false;
            if (activated)
            {
                string s = (string)cboComport.Items[cboComport.SelectedIndex];
                string _IP = string.Empty;
                string _PAC = string.Empty;
                short _port = 0;
                string[] temp = s.Split(':');
                lstCmd.Items.Clear();
                cboIOList.Items.Clear();
                LANNOTRA.ClientPort newClient = null;
                if (temp.Length > 1)
                {
                    if (temp[1].IndexOf("Backplane") >= 0)
                    {
                        hasBackplaneCOM = true;
                        // Substring(3) drops the "COM" prefix, so "COM2" gives port 2.
                        _port = Convert.ToInt16(temp[0].Substring(3));
                        newClient = LANNOTRA.ClientPool.GetClientPort(_port);
                    }
                    else
                    {
                        _port = Convert.ToInt16(temp[0].Substring(3));
                        _IP = temp[1].Trim();
                        _PAC = temp[2].Trim();
                        // Network ports are looked up with 10000 added to the port number, so an
                        // entry starting "COM3:" uses 10003.
                        newClient = LANNOTRA.ClientPool.GetClientPort(_PAC, _IP, (short)(10000 + _port));
                    }
                }
                else
                {
                    _port = Convert.ToInt16(temp[0].Substring(3));
                    newClient = LANNOTRA.ClientPool.GetClientPort(_port);
                }
                if (newClient == null)
                {
                    currentClient = new LANNOTRA.ClientPort(_port);
                    if (hasBackplaneCOM)
                        currentClient.backplaneCom = true;
                    else
                        currentClient.backplaneCom = false;
                }
                else
                {
                    currentClient = newClient;
                }
                // A port with search results supplies its modules and locks model and slot choice.
                // Otherwise a fresh CIO is used, and it takes its settings from the controls.
                if (currentClient.searchIOList.Count > 0)
                {
                    ioFromClientPort = true;
                    LoadClientIO();
                    cboModel.Enabled = false;
                    cboSlot.Enabled = false;
                }
                else
                {
                    ioFromClientPort = false;
                    selectedIO = new LANNOTRA.CIO(currentClient);                    
                    cboModel.Enabled = true;
                    cboSlot.Enabled = true;
                }
                ChangePortOption();                
            }
        }

        /// <summary>
        /// Not gated by activated, so it also runs when LoadClientIO selects index 0. With no
        /// searched modules it changes nothing, and SendCmd then uses the controls. A position past
        /// the searched count resets to a fresh CIO that takes its settings from the controls.
        /// </summary>
        private void cboIOList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int selectedIndex = cboIOList.SelectedIndex;
            if (currentClient != null)
            {
                if (currentClient.searchIOList.Count > 0)
                {
                    if (selectedIndex >= currentClient.searchIOList.Count)
                    {
                        selectedIO = new LANNOTRA.CIO(currentClient);
                        ioFromClientPort = false;
                        return;
                    }
                    selectedIO = terminalIOList[cboIOList.SelectedIndex];
                    // A module of type None is selected, but its settings are neither shown nor
                    // marked as searched.
                    if (selectedIO.module.moduleType != (byte)LANNOTRA.Module.Type.None)
                    {
                        ChangeIOParameter();
                        ioFromClientPort = true;
                    }
                }
            }            
        }

        /// <summary>
        /// Sets the controls for the current port, with three cases for each interface. On a
        /// backplane port, the slot or address picks the module and the line settings are fixed. On
        /// a PAC whose name contains "WP5231", the protocol is fixed to RTU at address 1. On any
        /// other port, every setting is open and addresses run 0 to 255. COM and network ports
        /// differ only in the backplane list. It ends with LoadClientIO, which replaces these
        /// defaults with a searched module's settings.
        /// </summary>
        private void ChangePortOption()
        {
            cboModel.Items.Clear();
            if (currentClient != null)
            {
                if (currentClient.CommInterface == (short)LANNOTRA.ClientPort.Interface.COM)
                {
                    if (currentClient.backplaneCom == true)
                    {
                        // A module on its own slot COM port answers at address 1; modules reached
                        // through a backplane slot use address 0.
                        if (selectedIO.slotComportNumber > 0)
                            selectedIO.netAddress = 0x01;
                        else
                            selectedIO.netAddress = 0;
                        lbSlot.Text = "Slot";
                        cboParity.Enabled = false;
                        cboBaudrate.SelectedIndex = 0;
                        cboBaudrate.Enabled = false;
                        cboChecksum.Enabled = false;
                        cboProtocol.Enabled = false;
                        cboSlot.Items.Clear();
                        cboModel.Items.Add("87K Series");
                        // Adds one entry per platform slot, labelled from slotOffset, so with
                        // offset 1 and four slots the list reads "Slot 1" to "Slot 4".
                        for (int i = 0; i < LANNOTRA.Platform.GetSlotCount(); i++)
                        {
                            cboSlot.Items.Add("Slot " + (i + slotOffset).ToString());
                        }
                        // Selecting index 0 runs cboSlot_SelectedIndexChanged, which sets the
                        // address and, for a backplane slot, switches to that slot.
                        cboSlot.SelectedIndex = 0;
                        cboSlot.Enabled = true;
                        if (selectedIO.slotComportNumber > 0)
                            txtCmd.Text = "01 46 00";
                        else
                            txtCmd.Text = "$00M";
                    }
                    else
                    {
                        if (LANNOTRA.Utility.PacName.IndexOf("WP5231") >= 0)
                        {
                            // When the form is active, selecting RTU runs the protocol handler,
                            // which rewrites txtCmd. The command text is set again below, so this
                            // method's text is the one kept.
                            cboProtocol.SelectedIndex = 1;
                            lbSlot.Text = "Address";
                            cboModel.Items.Add("XV Series");
                            cboSlot.Items.Add("1");                            
                            cboSlot.SelectedIndex = 0;
                            txtCmd.Text = "01 46 00";
                            cboModel.SelectedIndex = 0;
                            cboParity.Enabled = false;
                            cboBaudrate.SelectedIndex = 0;
                            cboBaudrate.Enabled = false;
                            cboChecksum.Enabled = false;
                            cboProtocol.Enabled = false;

                        }
                        else
                        {
                            cboModel.Items.Add("87K Series");
                            cboModel.Items.Add("7K Series");
                            cboModel.Items.Add("tM Series");
                            cboModel.Items.Add("Others");
                            selectedIO.netAddress = 0x01;
                            lbSlot.Text = "Address";
                            cboSlot.Items.Clear();
                            // Addresses 0 to 255 make the combo index equal the address. Selecting
                            // index 1 sets address 1 through cboSlot_SelectedIndexChanged.
                            for (int i = 0; i < 256; i++)
                            {
                                cboSlot.Items.Add(i.ToString());
                            }
                            cboSlot.SelectedIndex = 1;
                            cboParity.Enabled = true;
                            cboBaudrate.Enabled = true;
                            cboChecksum.Enabled = true;
                            cboProtocol.Enabled = true;
                            txtCmd.Text = "$01M";
                        }                        
                    }
                }
                else
                {
                    if (currentClient.backplaneCom == true)
                    {
                        if (selectedIO.slotComportNumber > 0)
                            selectedIO.netAddress = 0x01;
                        else
                            selectedIO.netAddress = 0;
                        lbSlot.Text = "Address";
                        cboParity.Enabled = false;
                        cboBaudrate.SelectedIndex = 0;
                        cboBaudrate.Enabled = false;
                        cboChecksum.Enabled = false;
                        cboProtocol.Enabled = false;
                        cboSlot.Items.Clear();
                        cboModel.Items.Add("87K Series");
                        // Lists addresses 0 through endAddress inclusive, so an endAddress of 7
                        // gives eight entries.
                        for (int i = 0; i <= (int)currentClient.sOption.endAddress; i++)
                        {
                            cboSlot.Items.Add(i).ToString();
                        }
                        cboSlot.SelectedIndex = 0;
                        cboSlot.Enabled = true;
                        txtCmd.Text = "$00M";
                    }
                    else
                    {
                        if (LANNOTRA.Utility.PacName.IndexOf("WP5231") >= 0)
                        {
                            // Uses the RTU value as a combo index. This selects the RTU entry only
                            // while that value equals RTU's combo position, 1.
                            cboProtocol.SelectedIndex = (int)LANNOTRA.Var.Protocol.RTU;
                            lbSlot.Text = "Address";
                            cboModel.Items.Add("XV Series");
                            cboSlot.Items.Add("1");
                            cboSlot.SelectedIndex = 0;
                            selectedIO.netAddress = 0x01;
                            txtCmd.Text = "01 46 00";
                            cboModel.SelectedIndex = 0;
                            cboParity.Enabled = false;
                            cboBaudrate.SelectedIndex = 0;
                            cboBaudrate.Enabled = false;
                            cboChecksum.Enabled = false;
                            cboProtocol.Enabled = false;

                        }
                        else
                        {
                            cboModel.Items.Add("87K Series");
                            cboModel.Items.Add("7K Series");
                            cboModel.Items.Add("tM Series");
                            cboModel.Items.Add("Others");
                            selectedIO.netAddress = 0x01;
                            lbSlot.Text = "Address";
                            cboSlot.Items.Clear();
                            for (int i = 0; i < 256; i++)
                            {
                                cboSlot.Items.Add(i.ToString());
                            }
                            cboSlot.SelectedIndex = 1;
                            cboParity.Enabled = true;
                            cboBaudrate.Enabled = true;
                            cboChecksum.Enabled = true;
                            cboProtocol.Enabled = true;
                            txtCmd.Text = "$01M";
                        }
                    }
                }
                LoadClientIO();
            }
        }

        /// <summary>
        /// Rebuilds cboIOList from the current port's search results. It adds the first module
        /// whose type is not None and stops there, so the list holds at most one searched module.
        /// That module becomes selectedIO and its settings are copied to the controls. Selecting
        /// index 0 then runs cboIOList_SelectedIndexChanged for it. With no search results, the IO
        /// list is left as it was.
        /// </summary>
        private void LoadClientIO()
        {
            int i = 0, j = 0;
            terminalIOList.Clear();
            if (currentClient != null)
            {
                if (currentClient.searchIOList.Count > 0)
                {
                    // Marked as searched as soon as search results exist, even when every module
                    // in them is of type None.
                    ioFromClientPort = true;
                    cboIOList.Items.Clear();
                    foreach (LANNOTRA.CIO io in currentClient.searchIOList)
                    {
                        if (io.module.moduleType != (byte)LANNOTRA.Module.Type.None)
                        {
                            cboIOList.Items.Add(io.module.Aliases);
                            j++;
                            terminalIOList.Add(io);
                            break;
                        }
                        i++;
                    }
                    if (j > 0)
                    {
                        selectedIO = terminalIOList[0];
                        ChangeIOParameter();
                        cboIOList.SelectedIndex = 0;
                    }
                }
            }            
        }

        /// <summary>
        /// Copies selectedIO's settings back into the controls. The baud list is rebuilt as entries
        /// 16 down to 3 for a slot COM port, or 10 down to 3 otherwise, so useBaudrate 8 selects
        /// index 8 or index 2. A setting outside a list's range throws. The error goes to the
        /// console, and the controls after it keep their old values.
        /// </summary>
        private void ChangeIOParameter()
        {
            try
            {
                if (selectedIO.slotComportNumber > 0)
                {
                    cboBaudrate.Items.Clear();
                    for (int j = 16; j >= 3; j--)
                    {
                        cboBaudrate.Items.Add(LANNOTRA.Var.BaudRateSelection[j].ToString());
                    }
                    cboBaudrate.SelectedIndex = 16 - selectedIO.useBaudrate;
                }
                else
                {
                    cboBaudrate.Items.Clear();
                    for (int j = 10; j >= 3; j--)
                    {
                        cboBaudrate.Items.Add(LANNOTRA.Var.BaudRateSelection[j].ToString());
                    }
                    cboBaudrate.SelectedIndex = 10 - selectedIO.useBaudrate;
                }
                cboChecksum.SelectedIndex = selectedIO.useChecksum;
                // Sets the protocol combo before txtCmd, because the protocol handler writes its
                // own address-1 sample and the address-specific command written here must win.
                // Address 5 gives ":054600", "$05M" or "05 46 00".
                if (selectedIO.useProtocol == (short)LANNOTRA.Var.Protocol.ASCII)
                {
                    cboProtocol.SelectedIndex = 2;
                    txtCmd.Text = ":" + selectedIO.netAddress.ToString("X2") + "4600";
                }
                else
                {
                    // For DCON and RTU, the protocol value is used as the combo position.
                    cboProtocol.SelectedIndex = selectedIO.useProtocol;                    
                    if (selectedIO.useProtocol == (short)LANNOTRA.Var.Protocol.DCON)
                        txtCmd.Text = "$" + selectedIO.netAddress.ToString("X2") + "M";
                    else
                        txtCmd.Text = selectedIO.netAddress.ToString("X2") + " 46 00";
                }
                cboParity.SelectedIndex = selectedIO.parityIndex;
                // On a backplane the combo shows slots starting from slotOffset, so slotLocate 3
                // with offset 1 selects index 2. Elsewhere the index is the address.
                if (currentClient.backplaneCom == true)
                    cboSlot.SelectedIndex = selectedIO.slotLocate - slotOffset;
                else
                    cboSlot.SelectedIndex = (int)selectedIO.netAddress;
                if (selectedIO.useProtocol == (short)LANNOTRA.Var.Protocol.DCON)
                {
                    lstCmd.Items.Clear();
                    if (selectedIO.dconTitleList.Count > 0)
                    {
                        foreach (string t in selectedIO.dconTitleList) { lstCmd.Items.Add(t); }
                    }
                }
                else
                {
                    // For Modbus, the module ID follows the selected IO list text.
                    if (cboIOList.SelectedIndex != -1)
                    {
                        selectedIO.module.ID = cboIOList.Text;
                    }
                    lstCmd.Items.Clear();
                    if (selectedIO.modTitleList.Count > 0)
                    {
                        foreach (string t in selectedIO.modTitleList) {
                            lstCmd.Items.Add(t); 
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception " + ex.Message);
            }
        }

        /// <summary>
        /// Fills txtCmd from the chosen command title, with selectedIO's address put in. For DCON,
        /// the title's position in dconTitleList picks the matching dconCmdList entry. Its first
        /// character is kept, the two address hex digits follow, then the characters from index 3,
        /// so "$01M" at address 0x0A becomes "$0AM". The entry "~**" is not rewritten, and txtCmd
        /// gets the fresh record's command. For Modbus, the title's position picks an entry from
        /// the RTU or ASCII list, according to the protocol.
        /// </summary>
        private void lstCmd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (selectedIO.useProtocol < (short)LANNOTRA.Var.Protocol.RTU)
            {                
                // A local record, so the DCON branch never touches the shared field p.
                LANNOTRA.CmdDebug p = new LANNOTRA.CmdDebug("");
                if (lstCmd.SelectedIndex != -1)
                {
                    string item = lstCmd.Items[lstCmd.SelectedIndex].ToString();
                    p.cmdName = item;
                    int i = 0;
                    foreach (string t in selectedIO.dconTitleList)
                    {
                        if (t == item)
                            break;
                        i++;
                    }
                    string s = selectedIO.dconCmdList[i];
                    if (s != "~**")
                        p.cmd = s.Substring(0, 1) + selectedIO.netAddress.ToString("X2") + s.Substring(3);
                }
                // With nothing selected, txtCmd gets the command of the fresh empty record.
                txtCmd.Text = p.cmd;
            }
            else
            {
                if (lstCmd.SelectedIndex != -1)
                {
                    string item = lstCmd.Items[lstCmd.SelectedIndex].ToString();
                    p.cmdName = item;
                    int i = 0;
                    string s = string.Empty;
                    foreach (string t in selectedIO.modTitleList)
                    {
                        if (t == item)
                        {
                            if (selectedIO.useProtocol == (short)LANNOTRA.Var.Protocol.RTU)
                            {
                                s = selectedIO.rtuCmdList[i];
                                // The two address characters are replaced, so "01 03 00 00 00 01"
                                // at address 0x0A becomes "0A 03 00 00 00 01".
                                p.cmd = selectedIO.netAddress.ToString("X2") + s.Substring(2);
                                break;
                            }
                            else
                            {
                                s = selectedIO.asciiCmdList[i];
                                // The colon and the two address characters are replaced, so
                                // ":010300" at address 0x0A becomes ":0A0300".
                                p.cmd = ":" + selectedIO.netAddress.ToString("X2") + s.Substring(3);
                                break;
                            }
                        }
                        i++;
                    }
                }   
                // Unlike the DCON branch, this reads the shared p. With no selection or no
                // matching title, txtCmd gets whatever command p last held, which SendCmd also
                // sets.
                txtCmd.Text = p.cmd;
            }
        }
        
        /// <summary>
        /// Enables the handlers gated by activated once the form is first shown; Load has run by
        /// then.
        /// </summary>
        private void frmTerminal_Activated(object sender, System.EventArgs e)
        {
            activated = true;
        }

        /// <summary>
        /// Stops the gated handlers before the window closes, and closes the client port if it is
        /// still open.
        /// </summary>
        private void frmTerminal_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            activated = false;
            if (currentClient != null)
            {
                if (currentClient.opened)
                    currentClient.Close();
            }            
        }

        /// <summary>
        /// Not gated by activated. On a backplane, a slot COM module uses address 1. Any other
        /// module there uses address 0, and the platform switches at once to the chosen slot,
        /// numbered as the index plus slotOffset. Without a backplane the index is the address, so
        /// index 1 gives address 1. It reads currentClient, so a client must exist when the list
        /// changes.
        /// </summary>
        private void cboSlot_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (currentClient.backplaneCom == true)
            {
                if (selectedIO.slotComportNumber > 0)
                    selectedIO.netAddress = 0x01;
                else
                {
                    selectedIO.netAddress = 0;
                    LANNOTRA.Platform.SDKChangeSlot((byte)(cboSlot.SelectedIndex + slotOffset));
                }                
            }
            else
                selectedIO.netAddress = (short)cboSlot.SelectedIndex;   
        }

        private void inputPanel1_EnabledChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Shows the on-screen input panel while the command is typed; btnSendCmd_Click hides it
        /// again.
        /// </summary>
        private void txtCmd_GotFocus(object sender, System.EventArgs e)
        {
            inputPanel1.Enabled = true;
        }

        /// <summary>
        /// Character 13 is a carriage return, so pressing Enter sends the command.
        /// </summary>
        private void txtCmd_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (Convert.ToInt16(e.KeyChar) == 13)
            {
                SendCmd();
            }
        }

        /// <summary>
        /// Keeps the command in upper case, so typing "$0am" leaves "$0AM".
        /// </summary>
        private void txtCmd_TextChanged(object sender, System.EventArgs e)
        {            
            txtCmd.Text = txtCmd.Text.ToUpper();
        }

        /// <summary>
        /// Not gated by activated. Fills the IO list with catalogue names for the chosen series:
        /// indexes 0 to 5 load the 87K, 7K, tM, ZT, GAS and Others lists. Channel variants are
        /// split into separate entries: 7017Z and 87017Z each give "/10Ch" and "/20Ch" items, and
        /// 87017D gives "/8Ch" and "/16Ch". An index outside 0 to 5 leaves the list empty.
        /// </summary>
        private void cboModel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cboIOList.Items.Clear();
            System.Collections.Generic.List<string> modSeries = new System.Collections.Generic.List<string>();
            if (cboModel.SelectedIndex == 0)
            {
                modSeries = LANNOTRA.IOList.Load87KList();
            }
            else if (cboModel.SelectedIndex == 1)
            {
                modSeries = LANNOTRA.IOList.Load7KList();
            }
            else if (cboModel.SelectedIndex == 2)
            {
                modSeries = LANNOTRA.IOList.LoadtMList();
            }
            else if (cboModel.SelectedIndex == 3)
            {
                modSeries = LANNOTRA.IOList.LoadZTList();
            }
            else if (cboModel.SelectedIndex == 4)
            {
                modSeries = LANNOTRA.IOList.LoadGASList();
            }
            else if (cboModel.SelectedIndex == 5)
            {
                modSeries = LANNOTRA.IOList.LoadOthers();
            }
            foreach (string item in modSeries)
            {
                if (item == "7017Z" || item == "87017Z")
                {
                    cboIOList.Items.Add(item + "/10Ch");
                    cboIOList.Items.Add(item + "/20Ch");
                }
                else if (item == "87017D")
                {
                    cboIOList.Items.Add(item + "/8Ch");
                    cboIOList.Items.Add(item + "/16Ch");
                }
                else
                {
                    cboIOList.Items.Add(item);
                }                                              
            }
            // A catalogue choice is not a searched module, so SendCmd takes its settings from the
            // controls.
            ioFromClientPort = false;
        }

        /// <summary>
        /// Rebuilds the selected module's command pool and shows it as a table, but only when the
        /// command list on screen is not empty. DCON commands are copied as they are. Modbus
        /// commands come from the RTU list for both RTU and ASCII, and each is parsed into a
        /// function code, a start address and a count.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            if (selectedIO.useProtocol < (short)LANNOTRA.Var.Protocol.RTU)
            {
                if (lstCmd.Items.Count > 0)
                {
                    // Clearing the pool first keeps repeated exports from duplicating entries.
                    selectedIO.dconPool.Clear();
                    int i = 0;
                    foreach (string item in selectedIO.dconTitleList)
                    {
                        // Titles and commands are paired by position, so dconCmdList needs at
                        // least as many entries as dconTitleList.
                        LANNOTRA.DCONReg reg = new LANNOTRA.DCONReg();
                        reg.cmdName = item;
                        reg.cmd = selectedIO.dconCmdList[i];
                        reg.hasDefined = true;
                        selectedIO.dconPool.Add(reg);
                        i++;
                    }
                    selectedIO.ShowDCONTable();
                }
            }
            else
            {
                if (lstCmd.Items.Count > 0)
                {
                    selectedIO.modPool.Clear();
                    int j = 0;
                    foreach (string item in selectedIO.modTitleList)
                    {
                        LANNOTRA.ModbusReg reg = new LANNOTRA.ModbusReg();
                        reg.cmdName = item;
                        reg.cmd = selectedIO.rtuCmdList[j];
                        byte[] tmp = LANNOTRA.Modbus.ModbusStrToByte(reg.cmd);
                        reg.hasDefined = true;
                        // Byte 1 of the frame, after the address byte, is the function code. Bytes
                        // 2 and 3 give the big-endian start address, and in the FC1 to FC4 cases
                        // bytes 4 and 5 give the count. "01 03 00 0A 00 02" gives code 3, refAddr
                        // 10 and offset 2.
                        reg.funCode = tmp[1];
                        switch (reg.funCode)
                        {
                            case LANNOTRA.Modbus.MODBUS_FC1:
                                reg.refAddr = (UInt16)(tmp[2] * 256 + tmp[3]);
                                reg.offset = (UInt16)(tmp[4] * 256 + tmp[5]);
                                if (p.cmdName.IndexOf("GET_SIMPLE_AI_ALARM_STATUS") >= 0)
                                    p.cmdType = -1;
                                break;
                            case LANNOTRA.Modbus.MODBUS_FC2:
                                reg.refAddr = (UInt16)(tmp[2] * 256 + tmp[3]);
                                reg.offset = (UInt16)(tmp[4] * 256 + tmp[5]);
                                break;
                            case LANNOTRA.Modbus.MODBUS_FC3:
                                reg.refAddr = (UInt16)(tmp[2] * 256 + tmp[3]);
                                reg.offset = (UInt16)(tmp[4] * 256 + tmp[5]);
                                break;
                            case LANNOTRA.Modbus.MODBUS_FC4:
                                reg.refAddr = (UInt16)(tmp[2] * 256 + tmp[3]);
                                reg.offset = (UInt16)(tmp[4] * 256 + tmp[5]);
                                break;
                            // FC5 and FC6 write a single coil or register, so offset is 1. FC15
                            // and FC16 keep only the start address.
                            case LANNOTRA.Modbus.MODBUS_FC5:
                                reg.refAddr = (UInt16)(tmp[2] * 256 + tmp[3]);
                                reg.offset = 1;
                                break;
                            case LANNOTRA.Modbus.MODBUS_FC6:
                                reg.refAddr = (UInt16)(tmp[2] * 256 + tmp[3]);
                                reg.offset = 1;
                                break;
                            case LANNOTRA.Modbus.MODBUS_FC15:
                                reg.refAddr = (UInt16)(tmp[2] * 256 + tmp[3]);
                                break;
                            case LANNOTRA.Modbus.MODBUS_FC16:
                                reg.refAddr = (UInt16)(tmp[2] * 256 + tmp[3]);
                                break;
                            case LANNOTRA.Modbus.MODBUS_FC70:
                                break;
                            default:
                                break;
                        }
                        selectedIO.modPool.Add(reg);
                        j++;
                    }
                    selectedIO.ShowModbusTable();
                }
            }
        }

        /// <summary>
        /// Replaces control texts with the loaded UI text set. It visits each top-level control,
        /// each tab page, each control on a tab page, and each control one tab level deeper. A
        /// trimmed text equal to uiName at some position takes uiValue at that same position, and
        /// the first match wins. ListView column headers are matched the same way. Combo boxes,
        /// text boxes and list boxes are skipped at every level, as are numeric up-downs inside tab
        /// pages. Unmatched texts stay as they are. Any exception is raised through EventCenter and
        /// ends the pass.
        /// </summary>
        private void LoadUIText()
        {
            int i = 0;
            // gIO is passed by reference and filled with the uiName and uiValue lists read below.
            LANNOTRA.Document.LoadUIText(ref gIO);
            try
            {
                foreach (System.Windows.Forms.Control frmItem in Controls)
                {
                    if (frmItem is System.Windows.Forms.ComboBox || frmItem is System.Windows.Forms.TextBox)
                        continue;
                    if (frmItem is System.Windows.Forms.ListView)
                    {
                        ListView lv = (ListView)frmItem;
                        for (int j = 0; j < lv.Columns.Count; j++)
                        {
                            // i tracks the position in uiName, so the same position in uiValue
                            // gives the replacement.
                            i = 0;
                            foreach (string s2 in gIO.uiName)
                            {
                                if (lv.Columns[j].Text.Trim() == s2)
                                {
                                    lv.Columns[j].Text = gIO.uiValue[i];
                                    break;
                                } 
                                i++;
                            }
                        }
                    }
                    else if (frmItem is TabControl)
                    {
                        TabControl tab = (TabControl)frmItem;
                        for (int j = 0; j < tab.TabPages.Count; j++)
                        {
                            i = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (tab.TabPages[j].Text.Trim() == s)
                                {
                                    tab.TabPages[j].Text = gIO.uiValue[i];
                                    break;
                                } 
                                i++;
                            }
                            foreach (System.Windows.Forms.Control item in tab.TabPages[j].Controls)
                            {
                                if (item is System.Windows.Forms.ComboBox || item is System.Windows.Forms.TextBox || item is System.Windows.Forms.NumericUpDown || item is System.Windows.Forms.ListBox)
                                    continue;
                                if (item is System.Windows.Forms.ListView)
                                {
                                    ListView lv = (ListView)item;
                                    for (int k = 0; k < lv.Columns.Count; k++)
                                    {
                                        i = 0;
                                        foreach (string s2 in gIO.uiName)
                                        {
                                            if (lv.Columns[k].Text.Trim() == s2)
                                            {
                                                lv.Columns[k].Text = gIO.uiValue[i];
                                                break;
                                            }  
                                            i++;
                                        }
                                    }
                                }
                                else if (item is TabControl)
                                {
                                    TabControl tab1 = (TabControl)item;
                                    for (int k = 0; k < tab1.TabPages.Count; k++)
                                    {
                                        i = 0;
                                        foreach (string s10 in gIO.uiName)
                                        {
                                            if (tab1.TabPages[k].Text.Trim() == s10)
                                            {
                                                tab1.TabPages[k].Text = gIO.uiValue[i];
                                                break;
                                            }
                                            i++;
                                        }
                                        foreach (System.Windows.Forms.Control item1 in tab1.TabPages[k].Controls)
                                        {
                                            if (item1 is System.Windows.Forms.ComboBox || item1 is System.Windows.Forms.TextBox || item1 is System.Windows.Forms.NumericUpDown || item1 is System.Windows.Forms.ListBox)
                                                continue;
                                            if (item1 is System.Windows.Forms.ListView)
                                            {
                                                ListView lv = (ListView)item1;
                                                for (int m = 0; m < lv.Columns.Count; m++)
                                                {
                                                    i = 0;
                                                    foreach (string s2 in gIO.uiName)
                                                    {
                                                        if (lv.Columns[m].Text.Trim() == s2)
                                                        {
                                                            lv.Columns[m].Text = gIO.uiValue[i];
                                                            break;
                                                        }
                                                        i++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                i = 0;
                                                foreach (string s10 in gIO.uiName)
                                                {
                                                    if (item1.Text.Trim() == s10)
                                                    {
                                                        item1.Text = gIO.uiValue[i];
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
                                    foreach (string s3 in gIO.uiName)
                                    {
                                        if (item.Text.Trim() == s3)
                                        {
                                            item.Text = gIO.uiValue[i];
                                            break;
                                        } 
                                        i++;
                                    }
                                }
                            }
                        }
                    }
                    else if (frmItem is System.Windows.Forms.ListBox) continue;
                    else
                    {
                        i = 0;
                        foreach (string s in gIO.uiName)
                        {
                            if (frmItem.Text.Trim() == s)
                            {
                                frmItem.Text = gIO.uiValue[i];
                                break;
                            } 
                            i++;
                        }
                    }
                }
            }
            catch (Exception ex)
            { 
                LANNOTRA.EventCenter.Raise(ex.Message, "Exception at LoadUILanguage"); 
            }
        }

        /// <summary>
        /// Walks the controls in the same order and depth as LoadUIText, passing each text and gIO
        /// to AddUITextToIO. ListView columns are recorded with their header text as both key and
        /// text. Tab pages and other controls are recorded with their Name as key and their Text as
        /// text, skipping those whose trimmed text is empty. The skipped control types are the same
        /// as in LoadUIText. Load runs this before LoadUIText, so it records the designer texts.
        /// Any exception is raised through EventCenter.
        /// </summary>
        private void GetUIText()
        {
            string funcName = string.Empty;
            string languageName = string.Empty;
            string language = string.Empty;
            try
            {
                foreach (System.Windows.Forms.Control frmItem in Controls)
                {
                    if (frmItem is System.Windows.Forms.ComboBox || frmItem is System.Windows.Forms.TextBox)
                        continue;
                    if (frmItem is System.Windows.Forms.ListView)
                    {
                        ListView lv = (ListView)frmItem;
                        for (int j = 0; j < lv.Columns.Count; j++)
                        {                            
                            string columnText = lv.Columns[j].Text.Trim();
                            funcName = columnText;
                            languageName = columnText.Trim();
                            LANNOTRA.Document.AddUITextToIO(funcName, languageName, gIO);
                        }
                    }
                    else if (frmItem is TabControl)
                    {
                        TabControl tab = (TabControl)frmItem;
                        for (int j = 0; j < tab.TabPages.Count; j++)
                        {                            
                            funcName = tab.TabPages[j].Name.Trim();
                            languageName = tab.TabPages[j].Text.Trim();
                            LANNOTRA.Document.AddUITextToIO(funcName, languageName, gIO);
                            foreach (System.Windows.Forms.Control item in tab.TabPages[j].Controls)
                            {
                                if (item is System.Windows.Forms.ComboBox || item is System.Windows.Forms.TextBox || item is System.Windows.Forms.NumericUpDown || item is System.Windows.Forms.ListBox)
                                    continue;
                                if (item is System.Windows.Forms.ListView)
                                {
                                    ListView lv = (ListView)item;
                                    for (int k = 0; k < lv.Columns.Count; k++)
                                    {
                                        string s = lv.Columns[k].Text.Trim();
                                        funcName = s;
                                        languageName = s.Trim();
                                        LANNOTRA.Document.AddUITextToIO(funcName, languageName, gIO);
                                    }
                                }
                                else if (item is TabControl)
                                {
                                    TabControl tabInner = (TabControl)item;
                                    for (int k = 0; k < tabInner.TabPages.Count; k++)
                                    {                                        
                                        funcName = tabInner.TabPages[k].Name.Trim();
                                        languageName = tabInner.TabPages[k].Text.Trim();
                                        LANNOTRA.Document.AddUITextToIO(funcName, languageName, gIO);
                                        foreach (System.Windows.Forms.Control itemInner in tabInner.TabPages[k].Controls)
                                        {
                                            if (itemInner is System.Windows.Forms.ComboBox || itemInner is System.Windows.Forms.TextBox 
                                                || itemInner is System.Windows.Forms.NumericUpDown || itemInner is System.Windows.Forms.ListBox)
                                                continue;
                                            if (itemInner is System.Windows.Forms.ListView)
                                            {
                                                ListView lv = (ListView)itemInner;
                                                for (int m = 0; m < lv.Columns.Count; m++)
                                                {
                                                    string s = lv.Columns[m].Text.Trim();
                                                    funcName = s;
                                                    languageName = s.Trim();
                                                    LANNOTRA.Document.AddUITextToIO(funcName, languageName, gIO);
                                                }
                                            }
                                            else
                                            {                                                
                                                funcName = itemInner.Name.Trim();
                                                languageName = itemInner.Text.Trim();
                                                if (languageName != "" && languageName != null)
                                                    LANNOTRA.Document.AddUITextToIO(funcName, languageName, gIO);
                                            }
                                        }
                                    }
                                }
                                else
                                {                                    
                                    funcName = item.Name.Trim();
                                    languageName = item.Text.Trim();
                                    if (languageName != "" && languageName != null)
                                        LANNOTRA.Document.AddUITextToIO(funcName, languageName, gIO);                                     
                                }
                            }
                        }
                    }
                    else if (frmItem is System.Windows.Forms.ListBox) continue;
                    else
                    {                        
                        funcName = frmItem.Name.Trim();
                        languageName = frmItem.Text.Trim();
                        if (languageName != "" && languageName != null)
                            LANNOTRA.Document.AddUITextToIO(funcName, languageName, gIO);
                    }
                }
            }
            catch (Exception ex)
            { 
                LANNOTRA.EventCenter.Raise(ex.Message, "Exception at SaveUILanguage"); 
            }
        }

        private void cboBaudrate_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container, which owns the input panel, before the base form's
        /// cleanup.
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
        /// Creates and places the controls and wires their event handlers. cboTimeout gets the
        /// millisecond choices 100 to 5000. Load selects index 0, so SendCmd uses 100 ms unless
        /// another value is picked. The form scales by DPI and scrolls when the screen is smaller
        /// than its 679 by 438 client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTerminal));
            this.lbRec = new System.Windows.Forms.Label();
            this.lbCmd = new System.Windows.Forms.Label();
            this.txtRec = new System.Windows.Forms.TextBox();
            this.lbSlot = new System.Windows.Forms.Label();
            this.btnSendCmd = new System.Windows.Forms.Button();
            this.lstCmd = new System.Windows.Forms.ListBox();
            this.txtCmd = new System.Windows.Forms.TextBox();
            this.lbTimeout = new System.Windows.Forms.Label();
            this.lbParity = new System.Windows.Forms.Label();
            this.lbChecksum = new System.Windows.Forms.Label();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.lbProtocol = new System.Windows.Forms.Label();
            this.cboChecksum = new System.Windows.Forms.ComboBox();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.cboProtocol = new System.Windows.Forms.ComboBox();
            this.cboBaudrate = new System.Windows.Forms.ComboBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnClrRec = new System.Windows.Forms.Button();
            this.lbTimeUnit = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboComport = new System.Windows.Forms.ComboBox();
            this.cboTimeout = new System.Windows.Forms.ComboBox();
            this.cboSlot = new System.Windows.Forms.ComboBox();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.cboModel = new System.Windows.Forms.ComboBox();
            this.lbSelIO = new System.Windows.Forms.Label();
            this.cboIOList = new System.Windows.Forms.ComboBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbRec
            // 
            this.lbRec.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbRec.Location = new System.Drawing.Point(5, 143);
            this.lbRec.Name = "lbRec";
            this.lbRec.Size = new System.Drawing.Size(91, 18);
            this.lbRec.Text = "Response";
            // 
            // lbCmd
            // 
            this.lbCmd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbCmd.Location = new System.Drawing.Point(5, 117);
            this.lbCmd.Name = "lbCmd";
            this.lbCmd.Size = new System.Drawing.Size(91, 18);
            this.lbCmd.Text = "Command";
            // 
            // txtRec
            // 
            this.txtRec.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.txtRec.Location = new System.Drawing.Point(102, 143);
            this.txtRec.Name = "txtRec";
            this.txtRec.Size = new System.Drawing.Size(570, 24);
            this.txtRec.TabIndex = 165;
            // 
            // lbSlot
            // 
            this.lbSlot.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbSlot.Location = new System.Drawing.Point(296, 67);
            this.lbSlot.Name = "lbSlot";
            this.lbSlot.Size = new System.Drawing.Size(75, 17);
            this.lbSlot.Text = "Slot";
            // 
            // btnSendCmd
            // 
            this.btnSendCmd.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.btnSendCmd.Location = new System.Drawing.Point(575, 11);
            this.btnSendCmd.Name = "btnSendCmd";
            this.btnSendCmd.Size = new System.Drawing.Size(97, 97);
            this.btnSendCmd.TabIndex = 162;
            this.btnSendCmd.Text = "Send";
            this.btnSendCmd.Click += new System.EventHandler(this.btnSendCmd_Click);
            // 
            // lstCmd
            // 
            this.lstCmd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lstCmd.Location = new System.Drawing.Point(3, 168);
            this.lstCmd.Name = "lstCmd";
            this.lstCmd.Size = new System.Drawing.Size(201, 236);
            this.lstCmd.TabIndex = 161;
            this.lstCmd.SelectedIndexChanged += new System.EventHandler(this.lstCmd_SelectedIndexChanged);
            // 
            // txtCmd
            // 
            this.txtCmd.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.txtCmd.Location = new System.Drawing.Point(102, 117);
            this.txtCmd.Name = "txtCmd";
            this.txtCmd.Size = new System.Drawing.Size(570, 24);
            this.txtCmd.TabIndex = 160;
            this.txtCmd.TextChanged += new System.EventHandler(this.txtCmd_TextChanged);
            this.txtCmd.GotFocus += new System.EventHandler(this.txtCmd_GotFocus);
            this.txtCmd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCmd_KeyPress);
            // 
            // lbTimeout
            // 
            this.lbTimeout.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbTimeout.Location = new System.Drawing.Point(5, 87);
            this.lbTimeout.Name = "lbTimeout";
            this.lbTimeout.Size = new System.Drawing.Size(96, 18);
            this.lbTimeout.Text = "Timeout";
            // 
            // lbParity
            // 
            this.lbParity.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbParity.Location = new System.Drawing.Point(296, 34);
            this.lbParity.Name = "lbParity";
            this.lbParity.Size = new System.Drawing.Size(66, 19);
            this.lbParity.Text = "Format";
            // 
            // lbChecksum
            // 
            this.lbChecksum.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbChecksum.Location = new System.Drawing.Point(5, 60);
            this.lbChecksum.Name = "lbChecksum";
            this.lbChecksum.Size = new System.Drawing.Size(91, 23);
            this.lbChecksum.Text = "Checksum";
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbBaudrate.Location = new System.Drawing.Point(5, 32);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(91, 21);
            this.lbBaudrate.Text = "Baud Rate";
            // 
            // lbProtocol
            // 
            this.lbProtocol.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbProtocol.Location = new System.Drawing.Point(296, 4);
            this.lbProtocol.Name = "lbProtocol";
            this.lbProtocol.Size = new System.Drawing.Size(75, 25);
            this.lbProtocol.Text = "Protocol";
            // 
            // cboChecksum
            // 
            this.cboChecksum.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboChecksum.Location = new System.Drawing.Point(102, 58);
            this.cboChecksum.Name = "cboChecksum";
            this.cboChecksum.Size = new System.Drawing.Size(150, 26);
            this.cboChecksum.TabIndex = 158;
            // 
            // cboParity
            // 
            this.cboParity.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboParity.Location = new System.Drawing.Point(388, 32);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(175, 26);
            this.cboParity.TabIndex = 157;
            // 
            // cboProtocol
            // 
            this.cboProtocol.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboProtocol.Location = new System.Drawing.Point(388, 3);
            this.cboProtocol.Name = "cboProtocol";
            this.cboProtocol.Size = new System.Drawing.Size(175, 26);
            this.cboProtocol.TabIndex = 156;
            this.cboProtocol.SelectedIndexChanged += new System.EventHandler(this.cboProtocol_SelectedIndexChanged);
            // 
            // cboBaudrate
            // 
            this.cboBaudrate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboBaudrate.Location = new System.Drawing.Point(102, 30);
            this.cboBaudrate.Name = "cboBaudrate";
            this.cboBaudrate.Size = new System.Drawing.Size(150, 26);
            this.cboBaudrate.TabIndex = 155;
            this.cboBaudrate.SelectedIndexChanged += new System.EventHandler(this.cboBaudrate_SelectedIndexChanged);
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.btnSaveEvent.Location = new System.Drawing.Point(395, 409);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(263, 26);
            this.btnSaveEvent.TabIndex = 154;
            this.btnSaveEvent.Text = "Save to \\logger_report\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // lstEvent
            // 
            this.lstEvent.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lstEvent.Location = new System.Drawing.Point(210, 170);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(462, 236);
            this.lstEvent.TabIndex = 153;
            // 
            // btnClrRec
            // 
            this.btnClrRec.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.btnClrRec.Location = new System.Drawing.Point(258, 409);
            this.btnClrRec.Name = "btnClrRec";
            this.btnClrRec.Size = new System.Drawing.Size(126, 26);
            this.btnClrRec.TabIndex = 152;
            this.btnClrRec.Text = "Clear ";
            this.btnClrRec.Click += new System.EventHandler(this.btnClrRec_Click);
            // 
            // lbTimeUnit
            // 
            this.lbTimeUnit.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbTimeUnit.Location = new System.Drawing.Point(223, 93);
            this.lbTimeUnit.Name = "lbTimeUnit";
            this.lbTimeUnit.Size = new System.Drawing.Size(29, 17);
            this.lbTimeUnit.Text = "ms";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(5, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 21);
            this.label2.Text = "COM Port";
            // 
            // cboComport
            // 
            this.cboComport.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboComport.Location = new System.Drawing.Point(102, 2);
            this.cboComport.Name = "cboComport";
            this.cboComport.Size = new System.Drawing.Size(150, 26);
            this.cboComport.TabIndex = 178;
            this.cboComport.SelectedIndexChanged += new System.EventHandler(this.cboComport_SelectedIndexChanged);
            // 
            // cboTimeout
            // 
            this.cboTimeout.Items.Add("100");
            this.cboTimeout.Items.Add("200");
            this.cboTimeout.Items.Add("300");
            this.cboTimeout.Items.Add("500");
            this.cboTimeout.Items.Add("1000");
            this.cboTimeout.Items.Add("1500");
            this.cboTimeout.Items.Add("2000");
            this.cboTimeout.Items.Add("5000");
            this.cboTimeout.Location = new System.Drawing.Point(102, 87);
            this.cboTimeout.Name = "cboTimeout";
            this.cboTimeout.Size = new System.Drawing.Size(115, 23);
            this.cboTimeout.TabIndex = 190;
            // 
            // cboSlot
            // 
            this.cboSlot.Items.Add("100");
            this.cboSlot.Items.Add("200");
            this.cboSlot.Items.Add("300");
            this.cboSlot.Items.Add("500");
            this.cboSlot.Items.Add("1000");
            this.cboSlot.Items.Add("1500");
            this.cboSlot.Items.Add("2000");
            this.cboSlot.Items.Add("5000");
            this.cboSlot.Location = new System.Drawing.Point(388, 61);
            this.cboSlot.Name = "cboSlot";
            this.cboSlot.Size = new System.Drawing.Size(61, 23);
            this.cboSlot.TabIndex = 191;
            this.cboSlot.SelectedIndexChanged += new System.EventHandler(this.cboSlot_SelectedIndexChanged);
            // 
            // inputPanel1
            // 
            this.inputPanel1.Enabled = true;
            this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
            // 
            // cboModel
            // 
            this.cboModel.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular);
            this.cboModel.Items.Add("87K Series");
            this.cboModel.Items.Add("7K Series");
            this.cboModel.Items.Add("tM Series");
            this.cboModel.Items.Add("Others");
            this.cboModel.Location = new System.Drawing.Point(455, 60);
            this.cboModel.Name = "cboModel";
            this.cboModel.Size = new System.Drawing.Size(108, 26);
            this.cboModel.TabIndex = 237;
            this.cboModel.SelectedIndexChanged += new System.EventHandler(this.cboModel_SelectedIndexChanged);
            // 
            // lbSelIO
            // 
            this.lbSelIO.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbSelIO.Location = new System.Drawing.Point(296, 89);
            this.lbSelIO.Name = "lbSelIO";
            this.lbSelIO.Size = new System.Drawing.Size(79, 19);
            this.lbSelIO.Text = "Select ID";
            // 
            // cboIOList
            // 
            this.cboIOList.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold);
            this.cboIOList.Items.Add("7084");
            this.cboIOList.Items.Add("7018Z");
            this.cboIOList.Location = new System.Drawing.Point(388, 87);
            this.cboIOList.Name = "cboIOList";
            this.cboIOList.Size = new System.Drawing.Size(175, 26);
            this.cboIOList.TabIndex = 236;
            this.cboIOList.SelectedIndexChanged += new System.EventHandler(this.cboIOList_SelectedIndexChanged);
            // 
            // btnExport
            // 
            this.btnExport.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btnExport.Location = new System.Drawing.Point(5, 407);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(155, 28);
            this.btnExport.TabIndex = 249;
            this.btnExport.Text = "Export Commands";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // frmTerminal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(679, 438);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.cboModel);
            this.Controls.Add(this.lbSelIO);
            this.Controls.Add(this.cboIOList);
            this.Controls.Add(this.cboSlot);
            this.Controls.Add(this.cboTimeout);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboComport);
            this.Controls.Add(this.lbTimeUnit);
            this.Controls.Add(this.lbRec);
            this.Controls.Add(this.lbCmd);
            this.Controls.Add(this.txtRec);
            this.Controls.Add(this.lbSlot);
            this.Controls.Add(this.btnSendCmd);
            this.Controls.Add(this.lstCmd);
            this.Controls.Add(this.txtCmd);
            this.Controls.Add(this.lbTimeout);
            this.Controls.Add(this.lbParity);
            this.Controls.Add(this.lbChecksum);
            this.Controls.Add(this.lbBaudrate);
            this.Controls.Add(this.lbProtocol);
            this.Controls.Add(this.cboChecksum);
            this.Controls.Add(this.cboParity);
            this.Controls.Add(this.cboProtocol);
            this.Controls.Add(this.cboBaudrate);
            this.Controls.Add(this.btnSaveEvent);
            this.Controls.Add(this.lstEvent);
            this.Controls.Add(this.btnClrRec);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmTerminal";
            this.Text = "frmTerminal";
            this.Load += new System.EventHandler(this.frmTerminal_Load);
            this.Activated += new System.EventHandler(this.frmTerminal_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmTerminal_Closing);
            this.ResumeLayout(false);
        }
	}
}
