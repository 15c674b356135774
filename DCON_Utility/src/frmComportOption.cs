/*
 * Runs the dialog where the user picks a local COM port or a TCP link to a remote PAC port, and
 * sets the search options a ClientPort keeps in its sOption. The Load handler fills the lists and
 * selects entries. Those selections fire the SelectedIndexChanged handlers, which pick or create
 * clientP and copy its options into the controls through LoadClientOption. btnOK_Click opens the
 * link, copies the controls back into sOption and adds the port to ClientPool. Every handler reads
 * clientP and selectedInterface; an open that fails puts tempClient back, and the Closing handler
 * saves and closes whatever clientP is then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Threading;
using LANNOTRA;
namespace DCON_Utility
{
    public partial class frmComportOption : Form
    {
        /// <summary>
        /// Holds this dialog's UI text table, with the parallel uiName and uiValue lists that
        /// GetUIText fills and LoadUIText reads.
        /// </summary>
        CIO gIO;
        /// <summary>
        /// Raw port names from the last LoadPacRemotePort call, without the ":Backplane" or
        /// ":XVBoard" suffixes added to the combo items.
        /// </summary>
        List<String> remoteCOMList = new List<string>();
        /// <summary>
        /// Folder holding PACList.txt, which LoadPacList reads when the dialog loads.
        /// </summary>
        string pacPath = FileUtil.GetAppPath() + @"\system\pac\";
        /// <summary>
        /// backplaneCOM and xvPort are passed by ref to LoadPacDetail, which fills them.
        /// LoadPacRemotePort uses them to mark remote ports, and btnOK_Click uses them to choose
        /// between backplane and XV options.
        /// </summary>
        string backplaneCOM = string.Empty;
        string xvPort = string.Empty;
       
        /// <summary>
        /// The port being edited. The combo handlers replace it whenever a different port or PAC
        /// link is chosen, so it can end up a different object from the one passed in.
        /// </summary>
        public ClientPort clientP;
        /// <summary>
        /// The ClientPort handed to the constructor. btnOK_Click assigns it back to clientP
        /// whenever an open fails or throws.
        /// </summary>
        public ClientPort tempClient;
        /// <summary>
        /// COM number parsed from cboComport's text when the dialog closes, for the caller to read
        /// afterwards.
        /// </summary>
        public short activePort = 1;
        /// <summary>
        /// 0 while a COM entry is selected in cboComport, 1 while "TCP" is. It chooses the branch
        /// in btnOK_Click and the wording of the error titles.
        /// </summary>
        int selectedInterface;

        /// <summary>
        /// client may be null. Load then falls back to the last port recorded in ClientPool, or to
        /// COM1.
        /// </summary>
        public frmComportOption(ClientPort client)
        {
            clientP = client;       
            tempClient = client;
            // The tool INI is loaded into gIO before InitializeComponent runs, so the language
            // data is ready before the Load handler reads it.
            gIO = new CIO(clientP);
            gIO.module.ID = "ComportOption";
            Document.LoadToolINI(ref gIO);
            this.InitializeComponent();
        }

        /// <summary>
        /// The order matters here. The port list is filled first, then the PAC list, and only then
        /// are selections made, because each SelectedIndex assignment runs its handler at once and
        /// those handlers read the other lists and clientP. The UI text is captured and translated
        /// last, after tabs may have been removed.
        /// </summary>
        private void ComportOption_Load(object sender, System.EventArgs e)
        {
            this.Text = "Connection Search Options";
            Boolean lastPortFound = false;
            short activeNo = 1;
            string activeIP = string.Empty;
            string activePAC = string.Empty;
            int index = 0;

            // If the pool has no ports, only COM1 and TCP are offered. Selecting index 0 fires
            // cboComport_SelectedIndexChanged straight away, and that handler assigns clientP for
            // COM1 before the null check below.
            if (ClientPool.pacPortList.Count == 0)
            {
                this.cboComport.Items.Add("COM1");
                this.cboComport.Items.Add("TCP");
                this.cboComport.SelectedIndex = 0;
            }
            else
            {
                foreach (pacCOM Com in ClientPool.pacPortList)
                {
                    // The suffix after ':' later makes cboComport_SelectedIndexChanged split the
                    // text into two parts and load the port as a backplane port.
                    if (Com.isBackplaneCOM)
                    {
                        this.cboComport.Items.Add(Com.portName + ":Backplane");
                      
                    }
                    else if (Com.xVBoard)
                    {
                        this.cboComport.Items.Add(Com.portName + ":XVBoard");
                    }
                    else
                    {
                        this.cboComport.Items.Add(Com.portName);
                    }
                }

                // "TCP" is always the last item; the TCP branch below relies on that by selecting
                // Count - 1.
                this.cboComport.Items.Add("TCP");       
            }

            // This must run before the TCP branch below, which looks for clientP.remotePAC among
            // cboPAC's items.
            LoadPacList();
           
            if (clientP == null)
            {
                // When the last active port was a remote one, its TCP port is the remote COM
                // number plus 10000. For example, activeNo 2 gives TCP port 10002.
                lastPortFound = ClientPool.GetLastPort(ref activeNo, ref activeIP, ref activePAC);
                if (lastPortFound)
                {
                    if (activeIP != "")   //active port is remote connection
                    {
                        clientP = new ClientPort(activeIP, (short)(activeNo + 10000));
                        clientP.remotePAC = activePAC;
                    }
                    else   //active port is COM
                    {
                        clientP = ClientPool.GetClientPort(activeNo);
                    }
                }

                // The port may be missing from the pool, or no last port may have been recorded;
                // in either case COM1 is the default.
                if (clientP == null)
                {
                    clientP = new ClientPort(1);
                }
            }
            else
            {
                
                if (clientP.CommInterface == 0) //using COM
                {
                    activeNo = clientP.portNum;
                    // The PAC tab is the first page in the designer order, so index 0 removes
                    // tbPAC. cboComport_SelectedIndexChanged inserts it again if "TCP" is chosen
                    // later.
                    this.tabOption.TabPages.RemoveAt(0);     //Remove PAC
                    index = 0;
                    int comIndex = 0;
                    
                   // cboComport's items were added in the same order as pacPortList, so a position
                   // in the pool list is also a combo position. If no port matches, index stays 0.
                   foreach(pacCOM Com in ClientPool.pacPortList)
                   {
                        if (Com.portNum == activeNo)
                        {
                            index = comIndex;
                        }
                        comIndex++;
                    }

                    // Setting the index runs cboComport_SelectedIndexChanged, which reloads
                    // clientP from the pool and fills the option controls.
                    this.cboComport.SelectedIndex = index;
                    
                    this.btnCloseTCP.Visible = false;
                }
                else    //using TCP
                {
                    // This runs the TCP part of cboComport_SelectedIndexChanged. Because clientP
                    // is already a TCP port there, it is kept, and the PAC tab is shown.
                    this.cboComport.SelectedIndex = this.cboComport.Items.Count - 1;    //Select the last item "TCP"
                    //Select PAC Model
                        index = 0;
                        lastPortFound = false;
                        // This is a linear search for the saved PAC model. If it is not found,
                        // lastPortFound stays false and index ends at the item count.
                        foreach (string item in this.cboPAC.Items)
                        {
                            if (item == clientP.remotePAC)
                            {
                                lastPortFound = true;
                                break;
                            }
                            index++;
                        }

                        if (lastPortFound)
                        {
                            // Selecting the PAC runs cboPAC_SelectedIndexChanged, which rebuilds
                            // cboRemoteCOM; so the remote-port search below only sees that PAC's
                            // ports.
                            this.cboPAC.SelectedIndex = index;
                            int portNo = 0;
                            // This undoes the offset of 10000. For example, TCP port 10003 gives
                            // remote COM 3.
                            portNo = clientP.tcpPort - 10000;
                            index = 0;
                        //Select Remote port     
                            foreach (string item in this.cboRemoteCOM.Items)
                            {
                               string[] items =item.Split(':');                               
                               // Each item starts with "COMn", so Substring(3) of the part before
                               // ':' gives n. For example, "COM3:Backplane" gives 3. The loop
                               // stops at the first match.
                               if (Convert.ToInt16(items[0].Trim().Substring(3)) == portNo) break;
                               index++;
                            }
                            // Selecting the remote port runs cboRemoteCOM_SelectedIndexChanged,
                            // which loads the options for it into the controls.
                            this.cboRemoteCOM.SelectedIndex = index;
                            this.txtIP.Text = clientP.IP;
                            this.btnCloseTCP.Visible = true;
                        }
                        else
                        {
                            // This falls back to the first PAC model, which fills the remote-port
                            // list for that model.
                            this.cboPAC.SelectedIndex = 0;
                        }
                    }  
            }

            // The English texts must be collected before LoadUIText replaces them with
            // translations.
            GetUIText();
            // The English table is written only once per gIO, and the flag stops later loads from
            // writing it again.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO,"English",gIO.uiName,gIO.uiValue,false);
            }
            LoadUIText();
         
        }

        /// <summary>
        /// Each line of PACList.txt, trimmed, becomes one PAC model entry. Blank lines are added as
        /// empty items.
        /// </summary>
        private void LoadPacList()
        {
            StreamReader sR = new StreamReader(pacPath+"PACList.txt", System.Text.Encoding.UTF8);
            cboPAC.Items.Clear();
            while (!sR.EndOfStream)
            {
                cboPAC.Items.Add(sR.ReadLine().Trim());
            }
        }

        /// <summary>
        /// Runs for every change of cboComport's selection, including the ones the Load handler
        /// makes in code.
        /// </summary>
        private void cboComport_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // -1 happens while the selection is cleared. The "No available COM Port" text is a
            // placeholder that has no port number to parse.
            if (cboComport.SelectedIndex == -1 || cboComport.Text == "No available COM Port") return;      
            // "TCP" has no COM number: it shows the PAC tab (which the Load removes for a COM
            // port) for the remote port, and btnOK_Click takes its TCP branch. The PAC and remote
            // port handlers set up clientP, so a local port is swapped for a TCP one first.
            if (cboComport.Text == "TCP")
            {
                selectedInterface = 1;
                if (clientP.CommInterface == 0) clientP = new ClientPort(txtIP.Text, (short)10000);
                if (!tabOption.TabPages.Contains(tbPAC)) tabOption.TabPages.Insert(0, tbPAC);
                tabOption.SelectedTab = tbPAC;
                tbPAC.Show();
                return;
            }
            // A COM entry is selected. Every branch below reads selectedInterface, so it is set
            // before anything else.
            selectedInterface = 0;
             short portIndex;
             string[] s;      
             string selected = cboComport.Text;
             s = selected.Split(':');
             // For example, "COM2:Backplane" splits into {"COM2", "Backplane"}, and Substring(3)
             // of "COM2" gives 2. Text with fewer than three characters before ':' would throw
             // here.
             portIndex = Convert.ToInt16(s[0].Substring(3));  //COM2:Backplane

             // A port already in the pool is used with its saved options; otherwise a new port
             // with default options is made.
             clientP = ClientPool.GetClientPort(portIndex);
             if (clientP == null)
             {
                 clientP = new ClientPort(portIndex);
             }

            
            // Two parts mean the entry carries a ":Backplane" or ":XVBoard" suffix, and both are
            // loaded with the backplane layout.
            if(s.Length ==2 )
            {
                LoadClientOption(portIndex, true);
            }
            else
            {
                LoadClientOption(portIndex, false);
            }
        }

        /// <summary>
        /// Copies a SearchComportOption into the option controls. For a backplane port it locks the
        /// baud, checksum, protocol, format and RU-address checkboxes. Any exception is recorded on
        /// clientP and shown in a message box rather than thrown.
        /// </summary>
        void LoadClientOption(short portIndex,bool isBackplane)
        {
            // When false, the checkboxes below are disabled; ckLoadIOConfig and the text boxes
            // stay editable either way.
            Boolean ITEMSENABLED = !isBackplane;
            SearchComportOption sOption = new SearchComportOption();
             // If clientP was made for another port number, its options are reused only for a TCP
             // backplane or XV port. In every other case fresh defaults are shown.
             if (clientP.portNum != portIndex)
             {
                 if (clientP.CommInterface == 1 && (clientP.backplaneCom || clientP.xvCom))
                 {
                     sOption = clientP.sOption;
                 }
                 else
                 {
                     sOption = new SearchComportOption();
                 }
             }
             else
             {
                 sOption = clientP.sOption;
             } 
        
            try
            {
              
                if (isBackplane)
                {
                    // On TCP the saved range is shown. On a local backplane the range is written
                    // into clientP.sOption from the platform, and SaveOptions later computes the
                    // same values again.
                    if (this.selectedInterface == 1)
                    {
                        this.txtStart.Text = clientP.sOption.startAddress.ToString();
                        this.txtEnd.Text = clientP.sOption.endAddress.ToString();
                    }
                    else
                    {
                        // Platforms 1 and 5 number slots from 0, and 2 to 4 from 1. Any other
                        // value leaves startAddress as it was.
                        if (Utility.OSPlatform == 1 || Utility.OSPlatform == 5)  //Based 0
                        {
                            clientP.sOption.startAddress = 0;
                        }
                        else if (Utility.OSPlatform == 2 || Utility.OSPlatform == 3 || Utility.OSPlatform == 4) //Based 1
                        {
                            clientP.sOption.startAddress = 1;
                        }
                        clientP.sOption.endAddress = (short)Platform.GetSlotCount();

                    }
                }
                else
                {
                this.txtStart.Text = sOption.startAddress.ToString();
                this.txtEnd.Text = sOption.endAddress.ToString();
                }   
                int i, j;
                int baudRate;

                // Positions 0 to 2 are null, so a stored baud code can be used as the index as it
                // is. Codes 3 to 10 map to baud3 to baud10, which the designer labels 1200 to
                // 115200.
                CheckBox[] baud = new CheckBox[11] { null, null, null,baud3, baud4, baud5, baud6, baud7, baud8, baud9, baud10 };

                i = 0;

                this.txtTimeout.Text = sOption.useTimeout.ToString();

                // Every baud box is first cleared and enabled or locked, so only the codes in the
                // list below end up checked.
                for (j = 3; j <= 10; j++)
                {
                    baud[j].Checked = false;
                    baud[j].Enabled = ITEMSENABLED;
                }

                // For example, a list of {10, 6} checks the 115200 and 9600 boxes. Codes below 3
                // have no checkbox and are skipped.
                for (i = 0; i < sOption.baudrate.Count; i++)
                {
                    baudRate = sOption.baudrate[i];
                    // A backplane port always shows 115200 alone, whatever codes are stored,
                    // though only when the list holds at least one entry.
                    if (isBackplane)
                    {
                        baud[10].Checked = true;
                    }
                    else if (baudRate >= 3)
                    {
                        baud[baudRate].Checked = true;
                    }
                }

                // The two checksum boxes are separate flags, not a radio pair, so both, one or
                // neither can be checked.
                this.check0.Checked = sOption.noChecksum;
                this.check0.Enabled = ITEMSENABLED;
                this.check1.Checked = sOption.needChecksum;
                this.check1.Enabled = ITEMSENABLED;

                this.dcon.Checked = sOption.useDCON;
                this.dcon.Enabled = ITEMSENABLED;
                this.rtu.Checked = sOption.useRTU;
                this.rtu.Enabled = ITEMSENABLED;
                this.ascii.Checked = sOption.useASCII;
                this.ascii.Enabled = ITEMSENABLED;

                this.n81.Checked = sOption.useN81;
                this.n81.Enabled = ITEMSENABLED;
                this.n82.Checked = sOption.useN82;
                this.n82.Enabled = ITEMSENABLED;
                this.e81.Checked = sOption.useEven;
                this.e81.Enabled = ITEMSENABLED;
                this.o81.Checked = sOption.useOdd;
                this.o81.Enabled = ITEMSENABLED;

                this.ckRUAddrMode.Checked = sOption.needRUAddrMode;
                this.ckLoadIOConfig.Checked = sOption.needLoadIOConfig;
                this.ckRUAddrMode.Enabled = ITEMSENABLED;
              
            }
            catch (Exception e)
            {
                // The title names the COM number or the IP and TCP port, depending on which
                // interface is selected.
                string title = string.Empty;
                clientP.lastError = winPlatform.GetLastError();
                clientP.errStr = e.Message;
                if (selectedInterface == 0)
                {

                    title = string.Format("Exception when open COM{0} , ErrorCode = {1}", clientP.portNum, winPlatform.GetLastError());
                }
                else
                {
                    title = string.Format("Exception when open TCP IP:{0} TCP Port{1} , ErrorCode = {2}", clientP.IP, clientP.tcpPort, winPlatform.GetLastError());
                }
                MessageBox.Show(e.Message, title);
            }
        }

        /// <summary>
        /// Opens the chosen link and stores its options. Whatever the result, the method ends with
        /// this.Close(), which also runs frmComportOption_Closing.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The indexes match the baud codes, just as in LoadClientOption.
            CheckBox[] baud = new CheckBox[11] { null, null, null, baud3, baud4, baud5, baud6, baud7, baud8, baud9, baud10 };
            string strCom,strPAC;
            string[] s,sPAC;
            short portIndex;

            try
            {

                if (selectedInterface == 0) //Select COM
                {
                    // The port is opened before the options are saved, so a port that fails to
                    // open does not overwrite its stored options.
                    if (clientP.Open())
                    {                   
                        SaveOptions();
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        //Connection Fail
                        clientP = tempClient;
                        // None marks the failed open.
                        this.DialogResult = DialogResult.None;
                    }
                }
                else                 //Select TCP
                {

                    // Nothing happens until a PAC is chosen. cboRemoteCOM must also have a
                    // selection, or the next lookup throws and is caught below.
                    if (cboPAC.SelectedIndex < 0) return;
                    strPAC = (string)cboPAC.Items[cboPAC.SelectedIndex];
                    strCom = (string)cboRemoteCOM.Items[cboRemoteCOM.SelectedIndex];
                    s = strCom.Split(':');
                    // The remote COM number; for example, "COM4" gives 4, so the TCP port is
                    // 10004.
                    portIndex = Convert.ToInt16(s[0].Substring(3));

                    // If either the IP or the TCP port changed, a pooled port for that PAC, IP and
                    // TCP port is looked up, and a new one is made if there is none.
                    if (clientP.IP != txtIP.Text || clientP.tcpPort != (short)(Convert.ToInt16(s[0].Substring(3)) + 10000))
                    {
                        clientP = ClientPool.GetClientPort(strPAC, txtIP.Text, (short)(Convert.ToInt16(s[0].Substring(3)) + 10000));
                        
                        if (clientP == null)
                        {
                            strPAC = (string)cboPAC.Items[cboPAC.SelectedIndex];
                          
                            clientP = new ClientPort(txtIP.Text, (short)(Convert.ToInt16(s[0].Substring(3)) + 10000));                           
                            clientP.remotePAC = strPAC;

                            // A new backplane or XV port gets its options from the PAC detail:
                            // backplane options if LoadPacDetail found a backplane COM, otherwise
                            // XV options. Any other remote port starts from defaults.
                            if (strCom.IndexOf("Backplane") >= 0 || strCom.IndexOf("XVBoard") >= 0)
                            {
                                backplaneCOM = string.Empty;
                                xvPort = string.Empty;
                                clientP.LoadPacDetail(strPAC, ref backplaneCOM, ref xvPort);
                                if (backplaneCOM != string.Empty)
                                {
                                    clientP.LoadBackplaneOptions(clientP.remotePAC);
                                }
                                else
                                {
                                    clientP.LoadXVOptions(clientP.remotePAC);
                                }
                            }
                            else
                            {
                                clientP.sOption = new SearchComportOption();
                            }
                            
                        }
                          
                    }
                    else
                    {
                        // Same address as before, so the existing TCP link is closed and then
                        // opened again by OpenTCP below.
                        clientP.CloseTCP();
                    }

                    clientP.portNum = Convert.ToInt16(s[0].Substring(3));

                   
                    // This marks the port as TCP. cboComport_SelectedIndexChanged checks this
                    // field before it replaces clientP.
                    clientP.CommInterface = 1;
                    clientP.sOption.needLoadIOConfig = this.ckLoadIOConfig.Checked;


                    // Index 0 is the entry that LoadPacRemotePort may have marked as backplane or
                    // XV. Only the other entries take their options from the controls, and so they
                    // keep the values the user typed.
                    if (cboRemoteCOM.SelectedIndex != 0)    //COM1~N
                    {
                        clientP.sOption.needRUAddrMode = this.ckRUAddrMode.Checked;
                        clientP.backplaneCom = false;
                        clientP.portNum = Convert.ToInt16(s[0].Substring(3));
                        clientP.sOption.startAddress = Convert.ToInt16(this.txtStart.Text);
                        clientP.sOption.endAddress = Convert.ToInt16(this.txtEnd.Text);
                        clientP.sOption.baudrate.Clear();
                        // The loop runs from 10 down to 3, so the list is stored fastest first.
                        // For example, 115200 and 9600 checked gives {10, 6}.
                        for (int i = 10; i >= 3; i--)
                        {
                            if (baud[i].Checked)
                            {
                                clientP.sOption.baudrate.Add((short)i);
                            }
                        }
                        clientP.sOption.noChecksum = this.check0.Checked;
                        clientP.sOption.needChecksum = this.check1.Checked;
                        clientP.sOption.useDCON = this.dcon.Checked;
                        clientP.sOption.useRTU = this.rtu.Checked;
                        clientP.sOption.useASCII = this.ascii.Checked;
                        clientP.sOption.useN81 = this.n81.Checked;
                        clientP.sOption.useN82 = this.n82.Checked;
                        clientP.sOption.useEven = this.e81.Checked;
                        clientP.sOption.useOdd = this.o81.Checked;
                        clientP.sOption.needRUAddrMode = this.ckRUAddrMode.Checked;
                        clientP.sOption.needLoadIOConfig = this.ckLoadIOConfig.Checked;
                        clientP.sOption.useTimeout = Convert.ToInt16(this.txtTimeout.Text);
                    }

                    // Backplane and XV ports keep the options loaded for their PAC and are not
                    // saved here.
                    if (!clientP.backplaneCom && !clientP.xvCom)
                    {
                        SaveOptions();
                    }



                    if (clientP.OpenTCP())
                    {
                        // The remote backplane COM has to be assigned after the link opens, and
                        // the sleep gives the remote side 1.5 seconds before the port is used.
                        if (clientP.backplaneCom)
                        {
                            clientP.AssignTCPBackplaneCOM(Convert.ToInt32(portIndex));
                            //Wait for System initial
                            Thread.Sleep(1500);
                        }

                        // The opened port joins the pool, and the pool's active flags are reset.
                        ClientPool.AddClientPortToPool(clientP);
                        ClientPool.ResetClientPortActiveFlag();

                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // A failed open puts back the port the dialog started with.
                        clientP = tempClient;
                        this.DialogResult = DialogResult.None;
                    }
                    

                }
            }         
            catch (Exception msg)
            {
                string title = string.Empty;

                // The error code and message are stored on the port before the message box is
                // shown, so that a caller reading clientP.lastError sees them.
                clientP.lastError = winPlatform.GetLastError();
                clientP.errStr = msg.Message;
         
                this.DialogResult = DialogResult.None;
              
              if(selectedInterface ==0)
              {
                title = string.Format("Exception when open COM{0} , ErrorCode = {1}", clientP.portNum, winPlatform.GetLastError());
              }
              else
              {
                  title = string.Format("Exception when open TCP IP:{0} TCP Port{1} , ErrorCode = {2}", clientP.IP,clientP.tcpPort,winPlatform.GetLastError());
              }

              MessageBox.Show(msg.Message,title);

               // The port that failed is taken out of the pool before the original port is
               // restored.
               ClientPool.RemoveClientPort(clientP);
               clientP = tempClient;
            }

            this.Close();
        }

        /// <summary>
        /// Copies the option controls into clientP.sOption, stores them with SaveSearchOption and
        /// adds clientP to the pool. Backplane and XV ports take fixed values for most fields.
        /// Non-numeric text in the address or timeout boxes makes Convert.ToInt16 throw to the
        /// caller.
        /// </summary>
        void SaveOptions()
        {
            int i;
            CheckBox[] baud = new CheckBox[11] { null, null, null, baud3, baud4, baud5, baud6, baud7, baud8, baud9, baud10 };
            string[] s;


            // The same guard as in cboComport_SelectedIndexChanged: with nothing usable selected,
            // nothing is saved or pooled.
            if (cboComport.SelectedIndex == -1 || cboComport.Text == "No available COM Port") return;      
            if (!clientP.backplaneCom && !clientP.xvCom)
            {
               
                s = cboComport.Text.Split(':');


                clientP.sOption.startAddress = Convert.ToInt16(this.txtStart.Text);
                clientP.sOption.endAddress = Convert.ToInt16(this.txtEnd.Text);
                clientP.sOption.baudrate.Clear();
                // The baud list is built fastest first, for example {10, 6} for 115200 and 9600.
                for (i = 10; i >= 3; i--)
                {
                    if (baud[i].Checked)
                    {
                        clientP.sOption.baudrate.Add((short)i);
                    }
                }
                clientP.sOption.noChecksum = this.check0.Checked;
                clientP.sOption.needChecksum = this.check1.Checked;
                clientP.sOption.useDCON = this.dcon.Checked;
                clientP.sOption.useRTU = this.rtu.Checked;
                clientP.sOption.useASCII = this.ascii.Checked;
                clientP.sOption.useN81 = this.n81.Checked;
                clientP.sOption.useN82 = this.n82.Checked;
                clientP.sOption.useEven = this.e81.Checked;
                clientP.sOption.useOdd = this.o81.Checked;
                clientP.sOption.needRUAddrMode = this.ckRUAddrMode.Checked;
                clientP.sOption.needLoadIOConfig = this.ckLoadIOConfig.Checked;
                clientP.sOption.useTimeout = Convert.ToInt16(this.txtTimeout.Text);

                clientP.SaveSearchOption();
            }
            else        //Backplane and XV board
            {
                // The start address depends on the platform here, though an XV port sets it again
                // to 1 below.
                if (Utility.OSPlatform == 1 || Utility.OSPlatform == 5)  //Based 0
                {
                    clientP.sOption.startAddress = 0;
                }
                else if (Utility.OSPlatform == 2 || Utility.OSPlatform == 3 || Utility.OSPlatform == 4) //Based 1
                {
                    clientP.sOption.startAddress = 1;
                }
               

                // An XV port always searches address 1 only, at baud code 10, with RTU, N,8,1 and
                // no checksum. Only the I/O-config flag and the timeout come from the controls.
                if (clientP.xvCom)  //XV Board
                {
                    clientP.sOption.startAddress = 1;
                    clientP.sOption.endAddress = 1;
                    clientP.sOption.baudrate.Clear();
                    clientP.sOption.baudrate.Add(10);
                    clientP.sOption.noChecksum = true;
                    clientP.sOption.needChecksum = false;
                    clientP.sOption.useDCON = false;
                    clientP.sOption.useRTU = true;
                    clientP.sOption.useASCII = false;
                    clientP.sOption.useN81 = true;
                    clientP.sOption.useN82 = false;
                    clientP.sOption.useEven = false;
                    clientP.sOption.useOdd = false;
                    clientP.sOption.needRUAddrMode = false;
                    clientP.sOption.needLoadIOConfig = this.ckLoadIOConfig.Checked;
                    clientP.sOption.useTimeout = Convert.ToInt16(this.txtTimeout.Text);

                    clientP.SaveSearchOption();
                }
                else
                {
                    // A backplane port's end address is the platform's slot count; its other
                    // options are taken from the controls.
                    clientP.sOption.endAddress = (short)Platform.GetSlotCount();
                    clientP.sOption.baudrate.Clear();
                    for (i = 10; i >= 3; i--)
                    {
                        if (baud[i].Checked)
                        {
                            clientP.sOption.baudrate.Add((short)i);
                        }
                    }
                    clientP.sOption.noChecksum = this.check0.Checked;
                    clientP.sOption.needChecksum = this.check1.Checked;
                    clientP.sOption.useDCON = this.dcon.Checked;
                    clientP.sOption.useRTU = this.rtu.Checked;
                    clientP.sOption.useASCII = this.ascii.Checked;
                    clientP.sOption.useN81 = this.n81.Checked;
                    clientP.sOption.useN82 = this.n82.Checked;
                    clientP.sOption.useEven = this.e81.Checked;
                    clientP.sOption.useOdd = this.o81.Checked;
                    clientP.sOption.needRUAddrMode = this.ckRUAddrMode.Checked;
                    clientP.sOption.needLoadIOConfig = this.ckLoadIOConfig.Checked;
                    clientP.sOption.useTimeout = Convert.ToInt16(this.txtTimeout.Text);

                    clientP.SaveSearchOption();
                }


            }
            // This runs for every port type, so even a port that is only saved while the dialog
            // closes is added to the pool.
            ClientPool.AddClientPortToPool(clientP);
        }

        /// <summary>
        /// It only closes; frmComportOption_Closing still saves the options and closes clientP.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Replaces the text of each non-input control with its translation. It searches gIO.uiName
        /// for the control's trimmed text and writes the entry at the same position in gIO.uiValue.
        /// The first match wins, and a control with no match keeps its text.
        /// </summary>
        private void LoadUIText()
        {
            int index = 0;
            // This loads the translation table into gIO before any lookup is made.
            Document.LoadUIText(ref gIO);

            try
            {
                // Only the form's direct children are examined, and tab pages are followed two
                // levels deep. Any exception stops the walk and is reported through EventCenter.
                foreach (Control cntrl in this.Controls)
                {
                    // Combo boxes and text boxes hold user data, not captions, so they are never
                    // translated.
                    if (cntrl is ComboBox || cntrl is TextBox)
                    {
                        continue;
                    }
                    else if (cntrl is ListView)
                    {
                        ListView lstv1 = (ListView)cntrl;
                        for (int i = 0; i < lstv1.Columns.Count; i++)
                        {
                            index = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (lstv1.Columns[i].Text.Trim() == s)
                                {
                                    lstv1.Columns[i].Text = gIO.uiValue[index];
                                    break;
                                }
                                index++;
                            }
                        }
                    }
                    else if (cntrl is TabControl)
                    {
                        // Each tab caption is translated first, and then the controls on that
                        // page.
                        for (int j = 0; j < ((TabControl)cntrl).TabPages.Count; j++)
                        {
                            index = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (((TabControl)cntrl).TabPages[j].Text.Trim() == s)
                                {
                                    ((TabControl)cntrl).TabPages[j].Text = gIO.uiValue[index];
                                    break;
                                }
                                index++;
                            }


                            foreach (Control cntrl2 in ((TabControl)cntrl).TabPages[j].Controls)
                            {
                                if (cntrl2 is ComboBox || cntrl2 is TextBox || cntrl2 is NumericUpDown || cntrl2 is ListBox)
                                {
                                    continue;
                                }
                                else if (cntrl2 is ListView)
                                {
                                    ListView lstv1 = (ListView)cntrl2;
                                    for (int i = 0; i < lstv1.Columns.Count; i++)
                                    {
                                        index = 0;
                                        foreach (string s in gIO.uiName)
                                        {
                                            if (lstv1.Columns[i].Text.Trim() == s)
                                            {
                                                lstv1.Columns[i].Text = gIO.uiValue[index];
                                                break;
                                            }
                                            index++;
                                        }
                                    }
                                }
                                else if (cntrl2 is TabControl)
                                {
                                    for (int j2 = 0; j2 < ((TabControl)cntrl2).TabPages.Count; j2++)
                                    {
                                        index = 0;
                                        foreach (string s in gIO.uiName)
                                        {
                                            if (((TabControl)cntrl2).TabPages[j2].Text.Trim() == s)
                                            {
                                                ((TabControl)cntrl2).TabPages[j2].Text = gIO.uiValue[index];
                                                break;
                                            }
                                            index++;
                                        }


                                        foreach (Control cntrl3 in ((TabControl)cntrl2).TabPages[j2].Controls)
                                        {
                                            if (cntrl3 is ComboBox || cntrl3 is TextBox || cntrl3 is NumericUpDown || cntrl3 is ListBox)
                                            {
                                                continue;
                                            }
                                            else if (cntrl3 is ListView)
                                            {
                                                ListView lstv1 = (ListView)cntrl3;
                                                for (int i = 0; i < lstv1.Columns.Count; i++)
                                                {
                                                    index = 0;
                                                    foreach (string s in gIO.uiName)
                                                    {
                                                        if (lstv1.Columns[i].Text.Trim() == s)
                                                        {
                                                            lstv1.Columns[i].Text = gIO.uiValue[index];
                                                            break;
                                                        }
                                                        index++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // This is the deepest level: a plain control on a
                                                // tab page nested inside a tab page.
                                                index = 0;
                                                foreach (string s in gIO.uiName)
                                                {
                                                    if (cntrl3.Text.Trim() == s)
                                                    {
                                                        cntrl3.Text = gIO.uiValue[index];
                                                        break;
                                                    }
                                                    index++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    index = 0;
                                    foreach (string s in gIO.uiName)
                                    {
                                        if (cntrl2.Text.Trim() == s)
                                        {
                                            cntrl2.Text = gIO.uiValue[index];
                                            break;
                                        }
                                        index++;
                                    }
                                }
                            }
                        }

                    }
                    else if (cntrl is ListBox)
                    {
                        continue;
                    }
                    else
                    {
                        index = 0;
                        foreach (string s in gIO.uiName)
                        {
                            if (cntrl.Text.Trim() == s)
                            {
                                cntrl.Text = gIO.uiValue[index];
                                break;
                            }
                            index++;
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
        /// Walks the same control tree as LoadUIText and records each control's name with its
        /// current trimmed text in gIO through Document.AddUITextToIO. The Load handler saves this
        /// table as English once. Exceptions are reported through EventCenter.
        /// </summary>
        private void GetUIText()
        {
            string name = string.Empty;
            string value = string.Empty;
            string objName = string.Empty;



            try
            {

                foreach (Control cntrl in this.Controls)
                {
                    name = string.Empty;

                    // Input controls are skipped here as in LoadUIText, so their contents never
                    // enter the text table.
                    if (cntrl is ComboBox || cntrl is TextBox)
                    {
                        continue;
                    }
                    else if (cntrl is ListView)
                    {
                        ListView lstv = (ListView)cntrl;
                        for (int i = 0; i < lstv.Columns.Count; i++)
                        {
                            name = lstv.Columns[i].Text.Trim();
                            objName = name;
                            value = name.Trim();
                            Document.AddUITextToIO(objName, value, gIO);
                        }
                    }
                    else if (cntrl is TabControl)
                    {
                        for (int j = 0; j < ((TabControl)cntrl).TabPages.Count; j++)
                        {
                            // A tab page is recorded by its Name with its caption, even when the
                            // caption is empty.
                            objName = ((TabControl)cntrl).TabPages[j].Name.Trim();
                            name = ((TabControl)cntrl).TabPages[j].Text.Trim();
                            value = name.Trim();
                            Document.AddUITextToIO(objName, value, gIO);

                            foreach (Control cntrl2 in ((TabControl)cntrl).TabPages[j].Controls)
                            {
                                if (cntrl2 is ComboBox || cntrl2 is TextBox || cntrl2 is NumericUpDown || cntrl2 is ListBox)
                                {
                                    continue;
                                }
                                else if (cntrl2 is ListView)
                                {
                                    ListView lstv = (ListView)cntrl2;
                                    for (int i = 0; i < lstv.Columns.Count; i++)
                                    {
                                        name = lstv.Columns[i].Text.Trim();
                                        objName = name;
                                        value = name.Trim();
                                        Document.AddUITextToIO(objName, value, gIO);
                                    }
                                }
                                else if (cntrl2 is TabControl)
                                {
                                    for (int j2 = 0; j2 < ((TabControl)cntrl2).TabPages.Count; j2++)
                                    {
                                        objName = ((TabControl)cntrl2).TabPages[j2].Name.Trim();
                                        name = ((TabControl)cntrl2).TabPages[j2].Text.Trim();
                                        value = name.Trim();
                                        Document.AddUITextToIO(objName, value, gIO);

                                        foreach (Control cntrl3 in ((TabControl)cntrl2).TabPages[j2].Controls)
                                        {
                                            if (cntrl3 is ComboBox || cntrl3 is TextBox || cntrl3 is NumericUpDown || cntrl3 is ListBox)
                                            {
                                                continue;
                                            }
                                            else if (cntrl3 is ListView)
                                            {
                                                ListView lstv = (ListView)cntrl3;
                                                for (int i = 0; i < lstv.Columns.Count; i++)
                                                {
                                                    name = lstv.Columns[i].Text.Trim();
                                                    objName = name;
                                                    value = name.Trim();
                                                    Document.AddUITextToIO(objName, value, gIO);
                                                }
                                            }
                                            else
                                            {
                                                objName = cntrl3.Name.Trim();
                                                value = cntrl3.Text.Trim();
                                                // Controls with empty text, such as unlabeled boxes,
                                                // are not recorded.
                                                if (value != "" && value != null)
                                                {
                                                    Document.AddUITextToIO(objName, value, gIO);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    objName = cntrl2.Name.Trim();
                                    value = cntrl2.Text.Trim();
                                    if (value != "" && value != null)
                                    {
                                        Document.AddUITextToIO(objName, value, gIO);
                                    }
                                }
                            }
                        }

                    }
                    else if (cntrl is ListBox)
                    {
                        continue;
                    }
                    else
                    {
                        objName = cntrl.Name.Trim();
                        value = cntrl.Text.Trim();
                        if (value != "" && value != null)
                        {
                            Document.AddUITextToIO(objName, value, gIO);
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
        /// Runs on every close, both from Exit and from the Close at the end of btnOK_Click. It
        /// saves the options and closes clientP. Any exception is only logged, and the close is
        /// never cancelled.
        /// </summary>
        private void frmComportOption_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                string cport = cboComport.Text;
                string[] s;

                s = cport.Split(':');
                // With "TCP" selected, Substring(3) is empty and Convert.ToInt16 throws a
                // FormatException. The catch then logs it, so the saving and closing below are
                // skipped.
                activePort = Convert.ToInt16(s[0].Substring(3));

                // This saves the options before the port is closed, while clientP still refers to
                // the selected port.
                this.SaveOptions();
           
                clientP.Close();
                clientP.opened = false;

              
            }
            catch (Exception ex)
            {
                Document.TLog("Test Exit", "Exit Exception " + ex.Message);
            }
        }

        /// <summary>
        /// Items[SelectedIndex] throws if the selection is -1; the remote-port list is rebuilt for
        /// every PAC chosen.
        /// </summary>
        private void cboPAC_SelectedIndexChanged(object sender, EventArgs e)
        {
           
            string pac;
            pac = (string)cboPAC.Items[cboPAC.SelectedIndex];
            LoadPacRemotePort(pac);

        }

        /// <summary>
        /// Sets clientP.remotePAC and fills cboRemoteCOM with the ports LoadPacDetail returns for
        /// the PAC. The port that matches the backplane COM, or else the XV port, gets a suffix.
        /// </summary>
        private void LoadPacRemotePort(string pac)
        {
            remoteCOMList.Clear();
            // These are cleared before the call so that values from the previous PAC cannot mark
            // ports of this one.
            backplaneCOM = "";
            xvPort = "";

            clientP.remotePAC = pac;
           // LoadPacDetail returns the remote port names and fills backplaneCOM and xvPort by ref.
           List<string> remoteList =  clientP.LoadPacDetail(pac,ref backplaneCOM,ref xvPort);
            cboRemoteCOM.Items.Clear();
            if (remoteCOMList != null)
            {
                foreach (string item in remoteList)
                {
                    // The backplane is checked first, so when a PAC reports both, only the
                    // backplane port is marked.
                    if (backplaneCOM != "")
                    {
                        if (item.Trim() == backplaneCOM)
                        {                           
                            cboRemoteCOM.Items.Add(item.Trim() + ":Backplane");
                        }
                        else
                        {
                            cboRemoteCOM.Items.Add(item.Trim());
                        }
                    }
                    else if (xvPort != "")
                    {
                        if (item.Trim() == xvPort)
                        {                           
                            cboRemoteCOM.Items.Add(item.Trim() + ":XVBoard");
                        }
                        else
                        {
                            cboRemoteCOM.Items.Add(item.Trim());
                        }
                    }
                    else
                    {
                        cboRemoteCOM.Items.Add(item.Trim());
                    }
                    // remoteCOMList keeps the untrimmed name without a suffix, in the same order
                    // as the combo items.
                    remoteCOMList.Add(item);
                }
            }
            else
            {
                MessageBox.Show(pac + " model does not exist " );
            }
        }

        /// <summary>
        /// Fills the option controls for the chosen remote port, and first loads backplane or XV
        /// options into clientP when the first entry carries a suffix.
        /// </summary>
        private void cboRemoteCOM_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(this.cboPAC.SelectedIndex <0 ) return;
            string strPAC = (string)cboPAC.Items[cboPAC.SelectedIndex];     
            string strCom = (string)cboRemoteCOM.Items[cboRemoteCOM.SelectedIndex];
            string[] s;
            s = strCom.Split(':');

            // If a link is already open, a pooled port for the same PAC, IP and TCP port (remote
            // COM plus 10000) replaces clientP when one exists.
            if (clientP.opened == true)    //if tcp is openned 
            {
                ClientPort newP = null;

                newP = ClientPool.GetClientPort(strPAC, clientP.IP, (short)(10000 + Convert.ToInt16(s[0].Substring(3))));
                if (newP != null)
                {
                    clientP = newP;
                }
            }


            if (cboRemoteCOM.SelectedIndex == 0) //Backplane
            {
                // The last part after ':' holds the suffix. For example, "COM1:XVBoard" splits
                // into {"COM1", "XVBoard"}. Only the first entry is checked for a suffix.
                if (s[s.Length - 1].IndexOf("Backplane") >= 0 || s[s.Length - 1].IndexOf("XVBoard") >= 0)
                {
                   
                    if (strCom.IndexOf("Backplane") >= 0)
                    {
                        clientP.LoadBackplaneOptions(clientP.remotePAC);
                    }
                    else
                    {
                        clientP.LoadXVOptions(clientP.remotePAC);
                    }

                    // Both suffixes are loaded with the backplane layout, which locks the
                    // checkboxes and shows the saved TCP address range.
                    LoadClientOption(Convert.ToInt16(s[0].Substring(3)), true);
                    
                }
                else
                {
                    clientP.backplaneCom = false;
                    clientP.xvCom = false;
                    LoadClientOption(Convert.ToInt16(s[0].Substring(3)),false);
                }
      
            }
            else     //COM1~N
            {
                // Any later entry is a plain remote COM. The flags are cleared so that btnOK_Click
                // and SaveOptions take the values from the controls.
                clientP.backplaneCom = false;
                clientP.xvCom = false;
                LoadClientOption(Convert.ToInt16(s[0].Substring(3)),false);
                
            }
        }
    }
}
