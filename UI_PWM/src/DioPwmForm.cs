/*
 * Windows Forms window that configures and monitors a module with PWM outputs and digital inputs,
 * reached through a shared CIO device object. The constructor builds the controls and then calls
 * ConfigID, which creates a ConfigCtrl panel, loads the module configuration into it and puts it
 * on the first tab. Code outside the form calls RunMonitor repeatedly; when runFlag is set, each
 * call reads the PWM status once and copies each channel's started state into labels, enable
 * checkboxes and pwmStartBit, and writes timing fields on DeviceIO. OnConfigEvent sends graded
 * messages to the status bar, the event list or message boxes. UpdateSummarize fills the summary
 * lists and marks file values that differ from device values, and SaveOffCmd writes the offline
 * commands to an ini file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using LANNOTRA;

namespace LANNOTRA
{
    /// <summary>
    /// Form for configuring and monitoring a PWM / DI module.
    /// </summary>
    public partial class DioPwmForm : Form
    {
        /// <summary>
        /// Shared device and connection object: every module-info property below reads through it,
        /// protocol and config calls receive it, and RunMonitor writes its updateFinished,
        /// oneLoopTime and hasFinishFirstUpdate fields.
        /// </summary>
        public CIO DeviceIO;
        public bool updateFinished = true;
        /// <summary>
        /// Tick value taken at the start of the last monitored read. RunMonitor returns the ticks
        /// elapsed since this value, so while runFlag is false the return value keeps growing from
        /// the last read's start, or from 0 if no read has run.
        /// </summary>
        double startLoopTime = 0;
        public bool canShutdown = false;
        public bool gotFocus = false;
        /// <summary>
        /// Passed by ref to ioConfig.GetConfig in ConfigID and UIRefresh, which may fill them in;
        /// this form only passes them along.
        /// </summary>
        private byte useTT = 0, useFF = 0;
        #region Var

        /// <summary>
        /// Set in the constructor from the executing assembly and shown as the first line of the
        /// About list by LoadVer.
        /// </summary>
        public string assemName = String.Empty;
        public string assemVer = String.Empty;

        /// <summary>
        /// OnConfigEvent ignores every event while this is false; the constructor sets it to false.
        /// </summary>
        bool frmActivated = false;
        /// <summary>
        /// Gates OnExceptionMessage. ReadPWM_DIStatus clears it around each Checked change it makes
        /// itself and sets it back to true afterwards, so after the first successful status read it
        /// stays true.
        /// </summary>
        bool activated = false;
        /// <summary>
        /// RunMonitor reads the device only while this is true; the error paths in OnConfigEvent
        /// (grade 2) and btnSetting_Click clear it before closing the form.
        /// </summary>
        bool runFlag = false;
        bool OfflineFlag = false;
        short useDataFormat = 0;
        /// <summary>
        /// btnSetting_Click only ever passes element 0 of this array to UpdateModuleConfig, as the
        /// type code.
        /// </summary>
        byte[] useChannelTypeCode = new byte[256];
        bool hasWDT = false;
        bool supportParity = false;
        bool supportDelay = false;
        bool supportModbusEngineer = false;
        bool supportModuleTypeCode = false;
        /// <summary>
        /// One entry per PWM channel, 1 = started and 0 = stopped, as last read from the device.
        /// The array and the label and checkbox arrays in ReadPWM_DIStatus have 16 slots, so PWMCh
        /// must not be more than 16 or the status loop throws IndexOutOfRangeException.
        /// </summary>
        byte[] pwmStartBit = new byte[16];
        /// <summary>
        /// Created in ConfigID; UIRefresh, btnSetting_Click and LoadVer use it without a null
        /// check, so they depend on ConfigID having succeeded.
        /// </summary>
        ConfigCtrl ioConfig;
        /// <summary>
        /// Used only when DeviceIO.isRemote is true, to push settings in btnSetting_Click and to
        /// add a version line in LoadVer.
        /// </summary>
        iniComment iniCtrl;
        int updateCount = 0;
		bool keyPressed = false;
        #endregion

        #region Form Designer declaration
        /// <summary>
        /// The per-channel controls are numbered 0 to 15 by channel; ReadPWM_DIStatus gathers the
        /// pwm status labels and the ckEnPWM boxes into arrays indexed by channel, so index i is
        /// always channel i.
        /// </summary>
        private TabControl tabPWM;
        private Button btnSetting;
        private TabPage tbConfiguration;
        private TabPage tbPWM;
        private Button btnSavePWM;
        private Button btnStopSyncPWM;
        private Button btnStartSyncPWM;
        private Button btnPWM7;
        private Button btnPWM6;
        private Button btnPWM5;
        private Button btnPWM4;
        private Button btnPWM3;
        private Button btnPWM2;
        private Button btnPWM1;
        private Button btnPWM0;
        private CheckBox ckEnPWM7;
        private CheckBox ckEnPWM6;
        private CheckBox ckEnPWM5;
        private CheckBox ckEnPWM4;
        private CheckBox ckEnPWM3;
        private CheckBox ckEnPWM2;
        private CheckBox ckEnPWM1;
        private CheckBox ckEnPWM0;
        private TextBox txtCnt7;
        private TextBox txtCnt6;
        private TextBox txtCnt5;
        private TextBox txtCnt4;
        private TextBox txtCnt3;
        private TextBox txtCnt2;
        private TextBox txtCnt1;
        private TextBox txtCnt0;
        private Label label19;
        private CheckBox ckSync7;
        private CheckBox ckSync6;
        private CheckBox ckSync5;
        private CheckBox ckSync4;
        private CheckBox ckSync3;
        private CheckBox ckSync2;
        private CheckBox ckSync1;
        private Label label27;
        private CheckBox ckSync0;
        private Label label8;
        private ComboBox cboMode7;
        private ComboBox cboMode6;
        private ComboBox cboMode5;
        private ComboBox cboMode4;
        private ComboBox cboMode3;
        private ComboBox cboMode2;
        private ComboBox cboMode1;
        private Label label7;
        private Label label5;
        private TextBox txtDuty7;
        private TextBox txtDuty6;
        private TextBox txtDuty5;
        private TextBox txtDuty4;
        private TextBox txtDuty3;
        private TextBox txtDuty2;
        private TextBox txtDuty1;
        private TextBox txtDuty0;
        private ComboBox cboMode0;
        private TextBox txtHz7;
        private Label lbPCh7;
        private TextBox txtHz6;
        private Label lbPCh6;
        private TextBox txtHz5;
        private Label lbPCh5;
        private TextBox txtHz4;
        private Label lbPCh4;
        private TextBox txtHz3;
        private Label lbPCh3;
        private TextBox txtHz2;
        private Label lbPCh2;
        private TextBox txtHz1;
        private Label lbPCh1;
        private TextBox txtHz0;
        private Label label3;
        private Label lbPCh0;
        private TabPage tbEvent;
        private Button btnShowCmd;
        private CheckBox ckLogOption;
        private Button btnSaveEvent;
        private ListBox lstEvent;
        private Button btnClear;
        private TabPage tbAbout;
        private ListBox lstAbout;
        private Label pwm15;
        private Label pwm9;
        private Label pwm14;
        private Label pwm7;
        private Label pwm13;
        private Label pwm1;
        private Label pwm12;
        private Label pwm6;
        private Label pwm11;
        private Label pwm10;
        private Label pwm5;
        private Label pwm4;
        private Label pwm8;
        private Label pwm3;
        private Label pwm2;
        private Label label20;
        private Label pwm0;
        private StatusBar statusBar;
        private Button btnExit;
        private System.Windows.Forms.Timer timer1;
        private Button btnPWM15;
        private Button btnPWM14;
        private Button btnPWM13;
        private Button btnPWM12;
        private Button btnPWM11;
        private Button btnPWM10;
        private Button btnPWM9;
        private Button btnPWM8;
        private CheckBox ckEnPWM15;
        private CheckBox ckEnPWM14;
        private CheckBox ckEnPWM13;
        private CheckBox ckEnPWM12;
        private CheckBox ckEnPWM11;
        private CheckBox ckEnPWM10;
        private CheckBox ckEnPWM9;
        private CheckBox ckEnPWM8;
        private TextBox txtCnt15;
        private TextBox txtCnt14;
        private TextBox txtCnt13;
        private TextBox txtCnt12;
        private TextBox txtCnt11;
        private TextBox txtCnt10;
        private TextBox txtCnt9;
        private TextBox txtCnt8;
        private CheckBox ckSync15;
        private CheckBox ckSync14;
        private CheckBox ckSync13;
        private CheckBox ckSync12;
        private CheckBox ckSync11;
        private CheckBox ckSync10;
        private CheckBox ckSync9;
        private CheckBox ckSync8;
        private ComboBox cboMode15;
        private ComboBox cboMode14;
        private ComboBox cboMode13;
        private ComboBox cboMode12;
        private ComboBox cboMode11;
        private ComboBox cboMode10;
        private ComboBox cboMode9;
        private TextBox txtDuty15;
        private TextBox txtDuty14;
        private TextBox txtDuty13;
        private TextBox txtDuty12;
        private TextBox txtDuty11;
        private TextBox txtDuty10;
        private TextBox txtDuty9;
        private TextBox txtDuty8;
        private ComboBox cboMode8;
        private TextBox txtHz15;
        private Label label1;
        private TextBox txtHz14;
        private Label label2;
        private TextBox txtHz13;
        private Label label4;
        private TextBox txtHz12;
        private Label label9;
        private TextBox txtHz11;
        private Label label10;
        private TextBox txtHz10;
        private Label label11;
        private TextBox txtHz9;
        private Label label12;
        private TextBox txtHz8;
        private Label label13;
        private CheckBox stopSyn15;
        private CheckBox stopSyn14;
        private CheckBox stopSyn13;
        private CheckBox stopSyn12;
        private CheckBox stopSyn11;
        private CheckBox stopSyn10;
        private CheckBox stopSyn9;
        private CheckBox stopSyn8;
        private CheckBox stopSyn7;
        private CheckBox stopSyn6;
        private CheckBox stopSyn5;
        private CheckBox stopSyn4;
        private CheckBox stopSyn3;
        private CheckBox stopSyn2;
        private CheckBox stopSyn1;
        private Label label6;
        private CheckBox stopSyn0;
        private TabPage tbSummary;
        private Label label14;
        private Button btnRefresh;
        private Label lbLSTIO;
        private ListBox lstFile;
        private ListBox lstIO;
        private Button btnAsCh0;
        private Button btnCmdConfig;
		private System.ComponentModel.IContainer components = null;

        #endregion

        #region Create And Dispose
        public DioPwmForm(CIO io, bool ifOffline)
        {
            // Reads the name and version of the running assembly for the About list before
            // anything else can fail.
            Assembly frmAssembly = Assembly.GetExecutingAssembly();
            AssemblyName frmAssemblyName = frmAssembly.GetName();
            assemName = frmAssemblyName.Name;
            assemVer = frmAssemblyName.Version.ToString();
            DeviceIO = io;
            canShutdown = false;
            activated = false;
            frmActivated = false;

            // Must come before ConfigID, because ConfigID adds the config panel to tabPWM and may
            // disable btnSetting and btnSavePWM.
            InitializeComponent();
            // Add protocol event
            EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                // Must be stored before ConfigID, which passes it to the ConfigCtrl constructor.
                OfflineFlag = ifOffline;
                ConfigID();
            }
            catch (Exception ex)
            {
                // A failure during setup is reported through EventCenter instead of being thrown,
                // so the form is still created even when the device configuration cannot be read.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }
        #endregion

        #region Run Monitor
        /// <summary>
        /// Update value for run monitor
        /// </summary>
        public uint RunMonitor()
        {
            // One monitoring pass, meant to be called again and again. When runFlag is true it
            // reads the PWM status once and sets DeviceIO.updateFinished to false for the duration
            // of the read so other code can tell a read is in progress. When runFlag is false it
            // only marks the update as finished. Any exception is shown on the status bar and is
            // not passed to the caller.
            int i = 0;
            try
            {
                if (runFlag)
                {
                    // Worked timing: if GetTicks returns 1000 here and 1012 after the read,
                    // oneLoopTime becomes 12. The return value is measured after the 1 ms sleep,
                    // so it is at least that, for example 1014 - 1000 = 14.
                    startLoopTime = DeviceIO.GetTicks(); // set start time
                    DeviceIO.updateFinished = false;
                    i = 0;
                    ReadPWM_DIStatus();
                    DeviceIO.oneLoopTime = DeviceIO.GetTicks() - startLoopTime; // Time for one loop execute
                    DeviceIO.updateFinished = true;
                    // Gives up the thread for about a millisecond after each read, so repeated
                    // calls do not run in a tight loop.
                    System.Threading.Thread.Sleep(1);
                }
                else
                {
                    DeviceIO.updateFinished = true;
                }
            }
            catch (Exception ex)
            {
                statusBar.Text = "RunMonitor Exception at step  " + i + "  " + ex.Message;
            }
            // Set on every call, even when runFlag is false or an exception was caught, so the
            // first call always counts as the first finished update.
            DeviceIO.hasFinishFirstUpdate = true;
            // The tick difference is converted to uint, which drops any fraction.
            return (uint)(DeviceIO.GetTicks() - startLoopTime);
        }
        #endregion
        #region Read PWM, DI
        /// <summary>
        /// Reads the started state of every PWM channel in one protocol call and mirrors it into
        /// the UI. The digital input buffer is filled by the same call but is not displayed here.
        /// </summary>
        private void ReadPWM_DIStatus()
        {
            Label[] pwmStaLabel = new Label[]{
                 pwm0
                ,pwm1
                ,pwm2
                ,pwm3
                ,pwm4
                ,pwm5
                ,pwm6
                ,pwm7
                ,pwm8
                ,pwm9
                ,pwm10
                ,pwm11
                ,pwm12
                ,pwm13
                ,pwm14
                ,pwm15};

            CheckBox[] ckEnPWM = new CheckBox[] {
                 ckEnPWM0
                ,ckEnPWM1
                ,ckEnPWM2
                ,ckEnPWM3
                ,ckEnPWM4
                ,ckEnPWM5
                ,ckEnPWM6
                ,ckEnPWM7
                ,ckEnPWM8
                ,ckEnPWM9
                ,ckEnPWM10
                ,ckEnPWM11
                ,ckEnPWM12
                ,ckEnPWM13
                ,ckEnPWM14
                ,ckEnPWM15 };

            UInt32 responseCmd = 0;
            UInt32 getValue = 0;

            // Buffers are sized from the module's channel counts; GetPWMDIOStatus fills them in
            // place.
            byte[] PWM_Sta = new byte[(int)PWMCh];
            byte[] DI_Sta = new byte[(int)DICh];

            Int16 initStatus = 0;
            CmdDebug cmdDebug = new CmdDebug("GetPWMDIOStatus");

            // CmdDebug is passed by ref, so the protocol call can record its command details in
            // it.
            initStatus = DIOProtocol.GetPWMDIOStatus(DeviceIO, ref cmdDebug, PWM_Sta, DI_Sta);

            // On any status other than NoError the UI is left unchanged, so the labels and
            // checkboxes keep the last state that was read.
            if (initStatus == (short)ErrorCode.NoError)
            {
                for (int i = 0; i < PWMCh; i++)
                {
                    // Show PWM Status
                    if (PWM_Sta[i] == 1)    // 1 PWM started, 0 PWM stopped
                    {
                        pwmStartBit[i] = 1; // 1 PWM started, 0 PWM stopped
                        pwmStaLabel[i].Text = "ON";
                        pwmStaLabel[i].BackColor = System.Drawing.Color.Red;
                        // activated is false while Checked is changed here, so code that tests the
                        // flag can tell this change apart from a user click. It is set back to
                        // true right after.
                        activated = false;
                        ckEnPWM[i].Checked = true;
                        activated = true;
                    }
                    else
                    {
                        // Example: a status byte of 0 for channel 3 gives pwmStartBit[3] = 0, a
                        // gray "OFF" label and a cleared enable box. Any byte other than 1 is
                        // treated as stopped.
                        pwmStartBit[i] = 0; // 1 PWM started, 0 PWM stopped
                        pwmStaLabel[i].Text = "OFF";
                        pwmStaLabel[i].BackColor = System.Drawing.Color.Gray;
                        activated = false;
                        ckEnPWM[i].Checked = false;
                        activated = true;
                    }
                }
            }
        }
        #endregion

        #region Protocol & Exception Handler

        /// <summary>
        /// Subscribed to EventCenter.ProtocolChangedEvent in the constructor; the protocol number
        /// it receives is not used.
        /// </summary>
        private void OnProtocolChanged(int protocol)
        {
            if (DeviceIO.isRemote)
            {
            }
        }

        #region ConfigID

        /// <summary>
        /// Builds the configuration panel. The flags say that parity, delay and module type code
        /// are supported and Modbus engineer mode is not, and ConfigCtrl receives them together
        /// with the offline flag. GetConfig then loads the settings through DeviceIO by ref before
        /// the panel is added to the first tab page.
        /// </summary>
        private void ConfigID()
        {
            // UnitID need to get from module hardware , read config first fo initial
            int position = 10;
            try
            {
                string moduleID = DeviceIO.module.ID;// moduleID already get at dll
                supportParity = true;
                supportDelay = true;
                supportModbusEngineer = false;
                supportModuleTypeCode = true;
                ioConfig = new ConfigCtrl(DeviceIO, OfflineFlag, supportParity, supportDelay, supportModbusEngineer, supportModuleTypeCode);
                ioConfig.GetConfig(ref DeviceIO, ref useTT, ref useFF);
                tabPWM.TabPages[0].Controls.Add(ioConfig);

                // When the module configures itself and the device is online, manual setting and
                // saving are turned off. Offline, or without autoConfig, both buttons stay
                // enabled.
                if (DeviceIO.module.autoConfig)
                {
                    if (!DeviceIO.isOffline)// online
                    {
                        btnSetting.Enabled = false;
                        btnSavePWM.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "ConfigID failed ");
            }
        }
        #endregion
        #region On Close And Events
        /// <summary>
        /// MessageBox.Show(text, caption) is called here with exceptionSource as the text and msg
        /// as the caption. Nothing is shown until activated becomes true.
        /// </summary>
        public void OnExceptionMessage(String exceptionSource, String msg)
        {
            if (activated == true)
                MessageBox.Show(exceptionSource, msg);
        }

        /// <summary>
        /// Sends a message to the UI according to its grade. Grades 0 and 4 go to the status bar,
        /// grades 1, 5, 7, 8 and 20 open a message box and log it, grade 2 closes the form, and
        /// grade 3 logs it and shows an error box. Grade 6 and any other value are ignored.
        /// </summary>
        public void OnConfigEvent(int grade, String title, String message)
        {
            if (frmActivated == true)
            {
                switch (grade)
                {
                    case 0:   // Display message on status bar
                    case 4:   // info
                        // With logging on, the three frequent alarm titles break out of the whole
                        // switch, so they skip the summary refresh and the status bar too.
                        // Example: "Host WDT Timeout" with logging on changes nothing, but with
                        // logging off it appears on the status bar.
                        if (ckLogOption.Checked == true)
                        {
                            if (title.IndexOf("Analog Input Under Range") >= 0 || title.IndexOf("Analog Input Exceed Range") >= 0 || title.IndexOf("Host WDT Timeout") >= 0)
                            {
                                break;
                            }
                            else
                            {
                                lstEvent.Items.Add(title + "==>" + message);
                            }
                        }
                        UpdateSummarize();
                        statusBar.Text = title + "==>" + message;
                        break;
                    case 1:   // Display on messagebox

                        MessageBox.Show(message, title);
                        // Grades 1, 3, 5, 7, 8 and 20 always add to the event list, whether or not
                        // logging is checked.
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 2:   // Warning : Sed command file error

                        if (ckLogOption.Checked == true) lstEvent.Items.Add(title + "==>" + message);
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                        // runFlag is cleared before the form closes so RunMonitor stops reading
                        // the device.
                        runFlag = false;
                        this.Close();
                        break;
                    case 3:

                        lstEvent.Items.Add(title + "==>" + message);
                        // The text comes from Var and the event's message is used as the caption;
                        // the title is only logged.
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;

                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        lstEvent.Items.Add(title + "==>" + message);

                        break;

                    case 8:
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 20:
                        MessageBox.Show(message, title);
                        lstEvent.Items.Add(title + "==>" + message);
                        break;
                    case 6:
                        break;
                }
            }
        }

        #endregion

        #endregion

        #region Module Info.

        public int Firmware
        {
            get { 
                // Converts the module's firmware value with Utility.ToFirmware; UIRefresh prints
                // the result as four hex digits.
                return Utility.ToFirmware(DeviceIO.module.Firmware);
            }
        }

        /// <summary>
        /// These properties pass values straight through from DeviceIO, so they show the device's
        /// current values with no local copy.
        /// </summary>
        public string ID
        {
            get { return DeviceIO.module.ID; }
        }
        public short DOCh
        {
            get { return DeviceIO.module.doCh; }
        }

        public short DICh
        {
            get { return DeviceIO.module.diCh; }
        }

        public short AICh
        {
            get { return DeviceIO.module.aiCh; }
        }

        public short PWMCh
        {
            // Sets the size of the status buffers and the number of channels that ReadPWM_DIStatus
            // and UIRefresh loop over.
            get { return DeviceIO.module.pwmCh; }
        }

        public short CommunicationInterface
        {
            get { return DeviceIO.useInterface; }
        }

        public short Comport
        {
            get { return DeviceIO.usePort; }
        }

        #endregion
        private void LoadVer()
        {
            // Adds one "name.dll Version :" line per component. The last line is added only for
            // remote devices and needs iniCtrl to be set.
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add(IOModule.assemName + ".dll Version :" + IOModule.assemVer);
            lstAbout.Items.Add(Utility.assemName + ".dll Version :" + Utility.assemVer);
            lstAbout.Items.Add(Protocol.assemName + ".dll Version :" + Protocol.assemVer);
            lstAbout.Items.Add(ioConfig.assemName + ".dll Version :" + ioConfig.assemVer);
            if (DeviceIO.isRemote) lstAbout.Items.Add(iniCtrl.assemName + ".dll Version :" + iniCtrl.assemName);
        }

        #region Button Handle Event ... Setting, Clear Event

        // Set Loop information
        private void btnSetting_Click(object sender, EventArgs e)
        {
            // Var.waitFlag is raised before waitReady is checked and is cleared on every path out
            // of this handler, including when waitReady fails.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {
                    byte useTypeCode = 0;
                    short initStatus = 0;

                    #region Set type code
                    // A remote device is updated from the ini settings through iniCtrl. A local
                    // device gets the module config written with the type code from channel slot
                    // 0.
                    if (DeviceIO.isRemote)
                        iniCtrl.ToRemote();
                    else
                    {
                        initStatus = ioConfig.UpdateModuleConfig(ref DeviceIO, useChannelTypeCode[0]);

                        // A failed write closes the form and stops monitoring; a successful write
                        // reloads the shown configuration from the device through LoadConfig.
                        if (initStatus != (short)ErrorCode.NoError)
                        {
                            Var.waitFlag = false;
                            runFlag = false;
                            this.Close();
                        }
                        else
                        {
                            LoadConfig(DeviceIO);
                        }
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    Var.waitFlag = false;
                    EventCenter.Raise(ex.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            lstEvent.Items.Clear();
        }

        private void btnSaveEvent_Click(object sender, EventArgs e)
        {
            try
            {
                // Writes the entries to the protocol log in list order. An exception stops the
                // loop, but any lines already written stay in the log.
                for (int i = 0; i < lstEvent.Items.Count; i++)
                {
                    DeviceIO.LogProtocol(lstEvent.Items[i].ToString());
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SaveEventMessage");
            }
        }

        #endregion

        #region UI - Refresh
        public void UIRefresh()
        {
            // Remote devices get a title such as "ID Firmware[001A] [Offline Configuration]" when
            // Firmware returns 26.
            if (DeviceIO.isRemote)
            {
                this.Text = this.ID + " Firmware[" + string.Format("{0:X4}", this.Firmware) + "] [Offline Configuration]";
            }
            // Order matters here: the configuration is reread into DeviceIO first, then shown,
            // then every PWM channel 0 to PWMCh-1 is loaded, then one monitoring pass and the
            // summary use the fresh values.
            ioConfig.GetConfig(ref DeviceIO, ref useTT, ref useFF);
            LoadConfig(DeviceIO);

            for (int i = 0; i < this.PWMCh; i++)
            {
                GetPWMConfig((short)i);
            }

            RunMonitor();
            UpdateSummarize();
        }

        #endregion

        #region SummarizePage
        /// <summary>
        /// Fills the summary tab according to DeviceIO.operateMode. Mode 0 lists the device's
        /// values. Mode 1 compares values from the loaded list file (temp lists) with the device's
        /// values, and marks pairs that differ with "&gt;&gt; " in both lists. Any other mode
        /// leaves the lists unchanged.
        /// </summary>
        public void UpdateSummarize()
        {
            int index = 0;
            // HardwareVer uses the module's reported firmware and firmwareVer the firmware
            // recorded in the configuration; mode 1 shows the matching one at the top of each
            // list.
            string HardwareVer = "VERSION = " + DeviceIO.module.Firmware;
            string firmwareVer = "VERSION = " + DeviceIO.module.configFirmware;
            switch (DeviceIO.operateMode)  // normal
            {
                case 0:

                    if (!DeviceIO.isOffline)
                    {
                        lbLSTIO.Text = Var.msg_LoadConnectIO;
                    }
                    else
                    {
                        lbLSTIO.Text = Var.msg_LoadOfflineIO;
                    }
                    lstIO.Items.Clear();


                    // Protocols at or above Modbus take titles from modGETTitleList and lower ones
                    // from offlineTitleList. In both cases index walks cmdDescList in step with
                    // the titles, so cmdDescList needs at least as many entries as the title list.
                    if (DeviceIO.useProtocol >= (int)ProtocolType.Modbus)
                    {
                        // Load File..........
                        if (DeviceIO.modGETTitleList.Count > 0)
                        {

                            foreach (string title in DeviceIO.modGETTitleList)
                            {
                                string source = "";

                                // Titles with an empty description are not listed, but index still
                                // advances so later titles stay paired with the right description.
                                if (DeviceIO.cmdDescList[index] != "")
                                {
                                    source = String.Format("{0} = {1}", title, DeviceIO.cmdDescList[index]);
                                    lstIO.Items.Add(source);   // loadLSTIO
                                }
                                index++;
                            }
                        }
                    }
                    else
                    {
                        // Load File..........

                        if (DeviceIO.offlineTitleList.Count > 0)
                        {
                            foreach (string eachLSTTitle in DeviceIO.offlineTitleList)
                            {
                                if (DeviceIO.cmdDescList[index].Length > 0)
                                {
                                    string source = String.Format("{0} = {1}", eachLSTTitle, DeviceIO.cmdDescList[index]);
                                    lstIO.Items.Add(source);   // loadLSTIO
                                }
                                index++;
                            }
                        }
                    }

                    break;
                case 1:

                    index = 0;
                    // Mode 1 clears both lists and starts each with a version line: lstFile always
                    // gets the configuration firmware, and lstIO gets the hardware firmware when
                    // online or the configuration firmware when offline.
                    lstFile.Items.Clear();
                    lstFile.Items.Add(firmwareVer); //==FIRMWARE

                    lstIO.Items.Clear();
                    if (!DeviceIO.isOffline)
                    {
                        lbLSTIO.Text = Var.msg_LoadConnectIO;
                        lstIO.Items.Add(HardwareVer); //==FIRMWARE
                    }
                    else
                    {
                        lbLSTIO.Text = Var.msg_LoadOfflineIO;
                        lstIO.Items.Add(firmwareVer); //==FIRMWARE
                    }


                    if (DeviceIO.useProtocol >= (int)ProtocolType.Modbus)
                    {
                        if (DeviceIO.tempTitleList.Count > 0 && DeviceIO.tempDescList.Count > 0)
                        {
                            // Iterates modGETTitleList while reading file values from tempDescList
                            // at the same index, and stops once index reaches the end of
                            // tempDescList.
                            foreach (string title in DeviceIO.modGETTitleList)
                            {
                                if (index >= DeviceIO.tempDescList.Count)
                                    break;
                                string lstFileString = String.Format("{0} = {1}", title, DeviceIO.tempDescList[index]);  // Read lst file

                                if (!DeviceIO.isOffline)
                                {
                                    if (DeviceIO.modGETTitleList.Count > 0 && DeviceIO.cmdDescList.Count > 0)
                                    {
                                        string lstHardwareString = String.Format("{0} = {1}", title, DeviceIO.cmdDescList[index]);
                                        // A pair is listed only when both the file value and the
                                        // device value are non-empty; otherwise the title is left
                                        // out of both lists.
                                        if (DeviceIO.tempDescList[index] != "" && DeviceIO.cmdDescList[index] != "")
                                        {
                                            // Example: title "A" with device value "1" and file
                                            // value "2" adds ">> A = 1" to lstIO and ">> A = 2" to
                                            // lstFile; equal values are added without the marker.
                                            if (lstHardwareString != lstFileString)
                                            {
                                                // Mark IO differences
                                                lstIO.Items.Add(">> " + lstHardwareString);
                                                lstFile.Items.Add(">> " + lstFileString);
                                            }
                                            else
                                            {
                                                lstIO.Items.Add(lstHardwareString);
                                                lstFile.Items.Add(lstFileString);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (DeviceIO.modGETTitleList.Count > 0 && DeviceIO.cmdDescList.Count > 0)
                                    {
                                        string lstHardwareString = String.Format("{0} = {1}", title, DeviceIO.cmdDescList[index]);
                                        if (DeviceIO.tempDescList[index] != "" && DeviceIO.cmdDescList[index] != "")
                                        {
                                            if (lstHardwareString != lstFileString)
                                            {
                                                // Mark IO differences
                                                lstIO.Items.Add(">> " + lstHardwareString);
                                                lstFile.Items.Add(">> " + lstFileString);
                                            }
                                            else
                                            {
                                                lstIO.Items.Add(lstHardwareString);
                                                lstFile.Items.Add(lstFileString);
                                            }
                                        }
                                    }
                                }
                                index++;
                            }
                        }

                    }
                    else
                    {

                        if (DeviceIO.tempTitleList.Count > 0 && DeviceIO.tempDescList.Count > 0)
                        {
                            foreach (string lstFileName in DeviceIO.tempTitleList)
                            {
                                int positionOfOffline = -1;
                                // GetCmd looks up the file's title and returns the title's device
                                // position through positionOfOffline; -1 means not found and the
                                // title is skipped. The device value comes from that position
                                // while the file value comes from index, so the two lists do not
                                // need to share an order.
                                string lstFileCmd = DeviceIO.GetCmd(lstFileName, ref positionOfOffline);
                                if (positionOfOffline != -1)
                                {
                                    if (index < DeviceIO.tempDescList.Count)
                                    {
                                        string lstFileString = String.Format("{0} = {1}", lstFileName, DeviceIO.tempDescList[index]);  // Read lst file
                                        if (DeviceIO.isOffline)
                                        {
                                            if (DeviceIO.offlineTitleList.Count > 0 && DeviceIO.cmdDescList.Count > 0)
                                            {
                                                string lstHardwareString = String.Format("{0} = {1}", lstFileName, DeviceIO.cmdDescList[positionOfOffline]);
                                                if (lstHardwareString != lstFileString)
                                                {
                                                    // Mark IO differences
                                                    lstIO.Items.Add(">> " + lstHardwareString);
                                                    lstFile.Items.Add(">> " + lstFileString);
                                                }
                                                else
                                                {
                                                    lstIO.Items.Add(lstHardwareString);
                                                    lstFile.Items.Add(lstFileString);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (DeviceIO.offlineTitleList.Count > 0 && DeviceIO.cmdDescList.Count > 0)
                                            {
                                                string lstHardwareString = String.Format("{0} = {1}", lstFileName, DeviceIO.cmdDescList[positionOfOffline]);
                                                if (lstHardwareString != lstFileString)
                                                {
                                                    // Mark IO differences
                                                    lstIO.Items.Add(">> " + lstHardwareString);
                                                    lstFile.Items.Add(">> " + lstFileString);
                                                }
                                                else
                                                {
                                                    lstIO.Items.Add(lstHardwareString);
                                                    lstFile.Items.Add(lstFileString);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Advances for every file title, including skipped ones, so index
                                // stays aligned with tempDescList.
                                index++;
                            }
                        }
                    }
                    break;
            }
        }

        public void SaveOffCmd()
        {
            // Writes the file only for protocols below Modbus; for Modbus and above the call does
            // nothing.
            if (DeviceIO.useProtocol < (int)ProtocolType.Modbus)
            {
                // Load module def
                string filePath = Document.searchResultPath;
                // The file is named from Utility.ToIOParameter(DeviceIO) plus ".ini" and placed
                // under Document.searchResultPath; OpenOverwrite starts it with the "[SYSTEM]"
                // line.
                string filename = Utility.ToIOParameter(DeviceIO) + ".ini";
                Log save_ini = new Log(filePath, filename );
                save_ini.OpenOverwrite("[SYSTEM]");

                // Add ini comment
                List<string> editContent = new List<string>();
                editContent.Add("[COMMENTS]");
                foreach (string record in OffLineIO.INIComment)
                {
                    editContent.Add(record);
                }
                // The count is written in hex, for example 26 commands give "TOTAL=1A".
                editContent.Add("TOTAL=" + string.Format("{0:X}", DeviceIO.offlineCmdList.Count));
                int offlineCmdIndex = 0;
                foreach (string record in DeviceIO.offlineCmdList)
                {
                    // Pairs each command with the title at the same index, so offlineTitleList
                    // needs at least as many entries as offlineCmdList.
                    editContent.Add(string.Format("{0}={1}", DeviceIO.offlineTitleList[offlineCmdIndex], record));
                    offlineCmdIndex++;
                }
                save_ini.Overwrite(editContent);
            }
        }
        #endregion


        public void OnUpdateMessage(string msg)
        {
            // Replaces the status bar text with msg.
            statusBar.Text = msg;
        }

    }
}
