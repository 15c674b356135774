/*
 * Holds the fields of a 16-channel window whose channels serve as analog inputs, analog outputs or
 * digital inputs, together with the code that starts the window and shows AI and DI data. The
 * constructor hooks EventCenter events, caps the output channel count at 16, builds the
 * configuration, watchdog, event and summary pages, and reads the configuration. Load then loads
 * the UI text and every channel's settings and titles the window. UIRefresh repeats those reads on
 * demand. The Update methods read live values for the host's monitor passes, and every handler
 * that writes to the module sets Var.waitFlag around its commands so monitor passes stay out of
 * the way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>The DDC-6026 window's fields, constructor, start-up and AI/DI handlers.</summary>
    public partial class frmUI6026 : Form
    {
        #region Controls
        private System.ComponentModel.IContainer components = null;
        private TabControl tabAO;
        private TabPage tbConfiguration, tbAI, tbAODI, tbWDT, tbEvent, tbSummary, tbAbout;
        private StatusBar statusBar;
        private System.Windows.Forms.Timer timer1, tmrRefresh;
        private ListBox lstAbout;
        private RadioButton rdoSA, rdoPO, rdoAO;
        private ComboBox cboDataFormat, cboAIT0, cboAIT1, cboAIT2, cboAIT3, cboAIT4, cboAIT5, cboAIT6, cboAIT7, cboAIT8, cboAIT9, cboAIT10, cboAIT11, cboAIT12, cboAIT13, cboAIT14, cboAIT15,
            cboSlew0, cboSlew1, cboSlew2, cboSlew3, cboSlew4, cboSlew5, cboSlew6, cboSlew7, cboSlew8, cboSlew9, cboSlew10, cboSlew11, cboSlew12, cboSlew13, cboSlew14, cboSlew15,
            cboAOT0, cboAOT1, cboAOT2, cboAOT3, cboAOT4, cboAOT5, cboAOT6, cboAOT7, cboAOT8, cboAOT9, cboAOT10, cboAOT11, cboAOT12, cboAOT13, cboAOT14, cboAOT15;
        private Button btnExit, btnSetting, btnClearLatch, btnSetSafeValue, btnSetPowerOn,
            bdown0, bdown1, bdown2, bdown3, bdown4, bdown5, bdown6, bdown7, bdown8, bdown9, bdown10, bdown11, bdown12, bdown13, bdown14, bdown15,
            bup0, bup1, bup2, bup3, bup4, bup5, bup6, bup7, bup8, bup9, bup10, bup11, bup12, bup13, bup14, bup15,
            bClr0, bClr1, bClr2, bClr3, bClr4, bClr5, bClr6, bClr7, bClr8, bClr9, bClr10, bClr11, bClr12, bClr13, bClr14, bClr15,
            bAO0, bAO1, bAO2, bAO3, bAO4, bAO5, bAO6, bAO7, bAO8, bAO9, bAO10, bAO11, bAO12, bAO13, bAO14, bAO15;
        private CheckBox ckAsCh0, cboSetAOAsCh0, ckAsEngineer, ck0, ck1, ck2, ck3, ck4, ck5, ck6, ck7, ck8, ck9, ck10, ck11, ck12, ck13, ck14, ck15;
        private TextBox txtOff0, txtOff1, txtOff2, txtOff3, txtOff4, txtOff5, txtOff6, txtOff7, txtOff8, txtOff9, txtOff10, txtOff11, txtOff12, txtOff13, txtOff14, txtOff15,
            txtAO0, txtAO1, txtAO2, txtAO3, txtAO4, txtAO5, txtAO6, txtAO7, txtAO8, txtAO9, txtAO10, txtAO11, txtAO12, txtAO13, txtAO14, txtAO15;
        private Label lbDataFormat, lbRealAO, lbLastAO,
            txtAI0, txtAI1, txtAI2, txtAI3, txtAI4, txtAI5, txtAI6, txtAI7, txtAI8, txtAI9, txtAI10, txtAI11, txtAI12, txtAI13, txtAI14, txtAI15,
            lbRAO0, lbRAO1, lbRAO2, lbRAO3, lbRAO4, lbRAO5, lbRAO6, lbRAO7, lbRAO8, lbRAO9, lbRAO10, lbRAO11, lbRAO12, lbRAO13, lbRAO14, lbRAO15,
            lbLAO0, lbLAO1, lbLAO2, lbLAO3, lbLAO4, lbLAO5, lbLAO6, lbLAO7, lbLAO8, lbLAO9, lbLAO10, lbLAO11, lbLAO12, lbLAO13, lbLAO14, lbLAO15,
            lbCnt0, lbCnt1, lbCnt2, lbCnt3, lbCnt4, lbCnt5, lbCnt6, lbCnt7, lbCnt8, lbCnt9, lbCnt10, lbCnt11, lbCnt12, lbCnt13, lbCnt14, lbCnt15,
            label1, label2, label3, label4, label5, label6, label7, label8, label9, label10, label11, label12, label16, label62, label63, label64, label65, label66,
            label67, label68, label69, label70, label71, label72, label73, label74, label75, label76, label77, label79, label80, label81, label82, label83, label84, label85, label86;
        private PictureBox lbDI0, lbDI1, lbDI2, lbDI3, lbDI4, lbDI5, lbDI6, lbDI7, lbDI8, lbDI9, lbDI10, lbDI11, lbDI12, lbDI13, lbDI14, lbDI15,
            lbDIH0, lbDIH1, lbDIH2, lbDIH3, lbDIH4, lbDIH5, lbDIH6, lbDIH7, lbDIH8, lbDIH9, lbDIH10, lbDIH11, lbDIH12, lbDIH13, lbDIH14, lbDIH15,
            lbDIL0, lbDIL1, lbDIL2, lbDIL3, lbDIL4, lbDIL5, lbDIL6, lbDIL7, lbDIL8, lbDIL9, lbDIL10, lbDIL11, lbDIL12, lbDIL13, lbDIL14, lbDIL15;
        #endregion

        #region Variable
        public CIO gIO;
        private FormUICtrl uiCtrl;
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private iniComment iniCtrl;
        private eventLog evLog;
        private SummaryCtrl summary;
        public bool updateFinished = true;
        public bool canShutdown = false;
        public bool gotFocus = false;
        public bool OfflineFlag = false;
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        double startLoopTime = 0;
        bool frmActivated = false;
        bool activated = false;
        bool actived = false;
        bool runFlag = false;
        bool hasWDT = false;
        bool keyPressed = false;
        int updateCount = 0;
        short useDataFormat = 0;
        /// <summary>
        /// Number of output channels handled. The constructor sets it to the module's aoCh capped
        /// at 16, and loops over output channels stop here.
        /// </summary>
        short AOCh = 16;
        /// <summary>Per channel: AO type code (0x0F a digital input), DI mode flag, offline and last accepted outputs.</summary>
        short[] useChAOTypeCode = new short[16];
        /// <summary>
        /// 1 marks a channel as a digital input. UpdateDI, UpdateDILatch and UpdateCnt show or read
        /// only the channels marked this way.
        /// </summary>
        byte[] DIEnBit = new byte[16];
        float[] offlineAO = new float[16];
        short[] offlineAOHex = new short[16];
        float[] realAO = new float[16];
        short[] realAOHex = new short[16];
        /// <summary>
        /// Each AI channel's current type code, filled by LoadAIConfig and passed to ReadAI with
        /// every reading.
        /// </summary>
        byte[] useChAITypeCode = new byte[16];
        /// <summary>
        /// Buffers that ReadDI and ReadDILatch fill with one byte per channel. They are reused on
        /// every pass.
        /// </summary>
        byte[] diBits = new byte[16], hiLatch = new byte[16], loLatch = new byte[16];
        #endregion

        public frmUI6026(CIO io, bool ifOffline)
        {
            System.Reflection.AssemblyName verNumber = System.Reflection.Assembly.GetExecutingAssembly().GetName();
            assemName = verNumber.Name;
            assemVer = verNumber.Version.ToString();
            // The controls must exist before OnProtocolChanged fills cboDataFormat and before the
            // pages are added below.
            InitializeComponent();
            // frmUI6026_Closing unsubscribes these under the same conditions.
            if (io.needShow)
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                gIO = io;
                uiCtrl = new FormUICtrl(gIO, this);
                // Config and exception events are subscribed only when gIO.doModel is set.
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                OfflineFlag = ifOffline;
                // e.g. a module that reports 20 outputs still gets 16, the size of every
                // per-channel array and control set in this window.
                AOCh = (short)Math.Min(16, (int)gIO.module.aoCh);
                gIO.ui.Clear();
                // Called directly so the data format list is filled for the current protocol
                // before any protocol event arrives.
                OnProtocolChanged(gIO.useProtocol);
                ioConfig = new ConfigCtrl(gIO, OfflineFlag, true, true, true, false);
                tbConfiguration.Controls.Add(ioConfig);
                byte tt = 0, ff = 0;
                // Reads the module configuration into gIO through the new ConfigCtrl before the
                // other pages are built.
                ioConfig.GetConfig(ref gIO, ref tt, ref ff);
                hasWDT = true;
                wdt = new WDTCtrl(gIO, OfflineFlag);
                tbWDT.Controls.Add(wdt);
                evLog = new eventLog(gIO, tbEvent.Width, tbEvent.Height);
                tbEvent.Controls.Add(evLog);
                summary = new SummaryCtrl(gIO, tbSummary.Width, tbSummary.Height);
                tbSummary.Controls.Add(summary);
            }
            catch (Exception ex)
            {
                // A failure during setup is reported through EventCenter instead of being thrown,
                // so the window still opens with whatever was already built.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        private void frmUI6026_Load(object sender, EventArgs e)
        {
            try
            {
                // Only remote modules get the comment control, placed 10 pixels to the right of
                // Exit.
                if (gIO.isRemote)
                {
                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                }
                // When the module configures itself and is online, the Setting button is disabled.
                if (gIO.module.autoConfig && !gIO.isOffline)
                    btnSetting.Enabled = false;
                uiCtrl.GetUIText();
                // The English UI text is saved once per CIO. LangSaved stops later windows that
                // share the same gIO from saving it again.
                if (gIO.LangSaved == false)
                {
                    gIO.LangSaved = true;
                    Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
                }
                uiCtrl.LoadUIText();
                LoadConfig(gIO);
                // Type and slew are read only for output channels below AOCh.
                for (short i = 0; i < AOCh; i++)
                    GetAOTypeSlew(i);
                LoadAIConfig();
                if (gIO.isOffline)
                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                else
                    this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
                LoadVer();
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at FormLoad");
            }
            // actived is set only after loading, so SelectedIndexChanged events raised while the
            // combos are filled do not write back to the module (see ChangeInputRange). It is set
            // even when loading threw.
            actived = true;
            tabAO.SelectedIndex = 0;
            summary.UpdateSummarize();
            if (gIO.doModel)
            {
                // The 2-second refresh timer runs only when gIO.doModel is set.
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>Rereads the configuration, the channel settings and the summary.</summary>
        public void UIRefresh()
        {
            // Follows the same reading order as Load and also rereads the watchdog settings. The
            // window title and UI text stay as they are.
            byte tt = 0, ff = 0;
            ioConfig.GetConfig(ref gIO, ref tt, ref ff);
            LoadConfig(gIO);
            for (short i = 0; i < AOCh; i++)
                GetAOTypeSlew(i);
            LoadAIConfig();
            if (wdt != null)
                wdt.GetWDTConfig();
            summary.UpdateSummarize();
        }

        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        /// <summary>DCON offers engineering, percent and hex; Modbus hex and engineering (see LoadConfig).</summary>
        private void OnProtocolChanged(int protocol)
        {
            // Items are cleared first so repeated protocol changes do not pile up entries.
            cboDataFormat.Items.Clear();
            // Protocols numbered below Modbus ASCII get all three formats in order. The rest get
            // format 2 and then format 0, so index 0 means a different format under each.
            if (protocol < Var.protocolModbusASCII)
            {
                for (int i = 0; i < 3; i++)
                    cboDataFormat.Items.Add(Var.formatString[i]);
            }
            else
            {
                cboDataFormat.Items.Add(Var.formatString[2]);
                cboDataFormat.Items.Add(Var.formatString[0]);
            }
        }

        #region AI
        private void LoadAIConfig()
        {
            ComboBox[] types = { cboAIT0, cboAIT1, cboAIT2, cboAIT3, cboAIT4, cboAIT5, cboAIT6, cboAIT7, cboAIT8, cboAIT9, cboAIT10, cboAIT11, cboAIT12, cboAIT13, cboAIT14, cboAIT15 };
            CheckBox[] cks = { ck0, ck1, ck2, ck3, ck4, ck5, ck6, ck7, ck8, ck9, ck10, ck11, ck12, ck13, ck14, ck15 };
            // actived is turned off while the combos and check boxes change, so ChangeInputRange
            // ignores these changes made by code. The earlier value is restored at the end, even
            // when it was false.
            bool wasActived = actived;
            actived = false;
            uint status = 0;
            CmdDebug cmd = new CmdDebug("GetChannelStatus");
            // Bit i of the status word is channel i's check box; e.g. 0x0005 checks channels 0 and
            // 2. A failed read leaves every box as it was.
            if (Protocol.GetChannelStatus(gIO, ref cmd, ref status) == 0)
            {
                for (int i = 0; i < 16; i++)
                    cks[i].Checked = ((status >> i) & 1) == 1;
            }
            // Limited by both the module's AI count and the 16 controls.
            for (short i = 0; i < gIO.module.aiCh && i < 16; i++)
            {
                cmd = new CmdDebug("GetChTypeCode_" + i.ToString());
                if (Protocol.GetChTypeCode(gIO, ref cmd, i, ref useChAITypeCode[i]) == 0)
                {
                    for (int j = 0; j < types[i].Items.Count; j++)
                    {
                        // Characters 1 and 2 of each item text are parsed as a hex type code; e.g.
                        // an item whose characters 1 and 2 are 0D matches code 0x0D. The last
                        // matching item is selected, and with no match the combo keeps its old
                        // selection.
                        if (Convert.ToByte(((string)types[i].Items[j]).Substring(1, 2), 16) == useChAITypeCode[i])
                            types[i].SelectedIndex = j;
                    }
                }
                // The offset is read even when the type code read failed.
                GetChOffset(i);
            }
            actived = wasActived;
        }

        public void UpdateAI()
        {
            Label[] txtAIs = { txtAI0, txtAI1, txtAI2, txtAI3, txtAI4, txtAI5, txtAI6, txtAI7, txtAI8, txtAI9, txtAI10, txtAI11, txtAI12, txtAI13, txtAI14, txtAI15 };
            CheckBox[] cks = { ck0, ck1, ck2, ck3, ck4, ck5, ck6, ck7, ck8, ck9, ck10, ck11, ck12, ck13, ck14, ck15 };
            for (short i = 0; i < gIO.module.aiCh && i < 16; i++)
            {
                // Disabled channels are not read.
                if (!cks[i].Checked)
                    continue;
                float fVal = 0;
                short hVal = 0;
                CmdDebug cmd = new CmdDebug("ReadAI_" + i.ToString());
                // A failed read leaves the label's previous text.
                if (AIProtocol.ReadAI(gIO, ref cmd, i, 2, useChAITypeCode[i], ref fVal, ref hVal) == 0)
                    txtAIs[i].Text = Utility.Float2Str(fVal, 2, 3);
            }
        }

        private void ChangeInputRange(object sender, EventArgs e)
        {
            ComboBox[] types = { cboAIT0, cboAIT1, cboAIT2, cboAIT3, cboAIT4, cboAIT5, cboAIT6, cboAIT7, cboAIT8, cboAIT9, cboAIT10, cboAIT11, cboAIT12, cboAIT13, cboAIT14, cboAIT15 };
            // Ignored while actived is false, that is, while loading fills the combos.
            if (actived == true)
            {
                Var.waitFlag = true;
                if (Var.waitReady() == true)
                {
                    // The combo's Tag holds its channel number as text.
                    short ch = short.Parse(((ComboBox)sender).Tag.ToString());
                    // The new type code is parsed from characters 1 and 2 of the chosen item, in
                    // the same way LoadAIConfig does.
                    byte tt = Convert.ToByte(((string)types[ch].SelectedItem).Substring(1, 2), 16);
                    // With "Set Type Code As CH:0" checked, channel 0's range goes to every channel.
                    short first = ch, last = ch;
                    // e.g. with ckAsCh0 checked, changing channel 0 on a 16-channel module writes
                    // channels 0 through 15. Any other channel, or an unchecked box, writes only
                    // that channel.
                    if (ckAsCh0.Checked == true && ch == 0)
                        last = (short)(Math.Min(16, (int)gIO.module.aiCh) - 1);
                    for (short i = first; i <= last; i++)
                    {
                        CmdDebug cmd = new CmdDebug("SetChTypeCode_" + i.ToString());
                        Protocol.SetChTypeCode(gIO, ref cmd, i, tt);
                    }
                    // Rereading makes each combo show the code the module kept.
                    LoadAIConfig();
                }
                Var.waitFlag = false;
            }
        }

        private void SetChEnStatus(object sender, EventArgs e)
        {
            CheckBox[] cks = { ck0, ck1, ck2, ck3, ck4, ck5, ck6, ck7, ck8, ck9, ck10, ck11, ck12, ck13, ck14, ck15 };
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                uint status = 0;
                // Builds the mask with bit i for channel i; e.g. only ck1 and ck3 checked gives
                // 0x000A.
                for (int i = 0; i < 16; i++)
                    if (cks[i].Checked) status |= (uint)(1 << i);
                CmdDebug cmd = new CmdDebug("SetChannelStatus");
                Protocol.SetChannelStatus(gIO, ref cmd, status);
                // Rereading puts the boxes back to the status the module reports.
                LoadAIConfig();
            }
            Var.waitFlag = false;
        }

        /// <summary>Offsets step by one count (0.1) within -128..127, as the module stores them.</summary>
        private void UpOffset(object sender, EventArgs e)
        {
            StepOffset(short.Parse(((Button)sender).Tag.ToString()), 1);
        }

        private void DownOffset(object sender, EventArgs e)
        {
            StepOffset(short.Parse(((Button)sender).Tag.ToString()), -1);
        }

        private void StepOffset(short ch, int step)
        {
            TextBox[] offs = { txtOff0, txtOff1, txtOff2, txtOff3, txtOff4, txtOff5, txtOff6, txtOff7, txtOff8, txtOff9, txtOff10, txtOff11, txtOff12, txtOff13, txtOff14, txtOff15 };
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // The text is converted to tenths, rounded and stepped; e.g. "1.2" becomes 12, and
                // then 13 on Up. The clamp keeps 12.7 at 127 on Up and -12.8 at -128 on Down.
                int value = (int)Math.Round(Utility.Str2Float(offs[ch].Text) * 10) + step;
                value = Math.Max(-128, Math.Min(127, value));
                CmdDebug cmd = new CmdDebug("SetChOffset_" + ch.ToString());
                // On success the offset is read back, so the box shows the module's value rather
                // than the computed one.
                if (AIProtocol.SetTemperatureOffset(gIO, ref cmd, ch, (short)value) == 0)
                    GetChOffset(ch);
            }
            Var.waitFlag = false;
        }

        private void GetChOffset(short ch)
        {
            TextBox[] offs = { txtOff0, txtOff1, txtOff2, txtOff3, txtOff4, txtOff5, txtOff6, txtOff7, txtOff8, txtOff9, txtOff10, txtOff11, txtOff12, txtOff13, txtOff14, txtOff15 };
            float offset = 0;
            CmdDebug cmd = new CmdDebug("GetChOffset_" + ch.ToString());
            try
            {
                // Exceptions from the read are reported, not thrown, so one failing channel does
                // not stop LoadAIConfig's loop over the channels.
                if (AIProtocol.GetTemperatureOffset(gIO, ref cmd, ch, ref offset) == 0)
                    offs[ch].Text = Utility.Float2Str(offset, 1, 1);
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetChOffset");
            }
        }
        #endregion

        #region DI
        private static void SetDIColor(PictureBox pic, byte on)
        {
            // 1 shows red, and any other value shows gray.
            pic.BackColor = on == 1 ? Color.Red : Color.Gray;
        }

        public void UpdateDI()
        {
            PictureBox[] dis = { lbDI0, lbDI1, lbDI2, lbDI3, lbDI4, lbDI5, lbDI6, lbDI7, lbDI8, lbDI9, lbDI10, lbDI11, lbDI12, lbDI13, lbDI14, lbDI15 };
            uint value = 0;
            CmdDebug cmd = new CmdDebug("ReadDI");
            // A failed read leaves every indicator as it was.
            if (DIOProtocol.ReadDI(gIO, ref cmd, ref value, diBits) != 0)
                return;
            // Only channels set as digital inputs (type 0x0F) show a state.
            for (int i = 0; i < 16; i++)
                SetDIColor(dis[i], (byte)(DIEnBit[i] == 1 ? diBits[i] : 0));
        }

        public void UpdateDILatch()
        {
            PictureBox[] his = { lbDIH0, lbDIH1, lbDIH2, lbDIH3, lbDIH4, lbDIH5, lbDIH6, lbDIH7, lbDIH8, lbDIH9, lbDIH10, lbDIH11, lbDIH12, lbDIH13, lbDIH14, lbDIH15 };
            PictureBox[] los = { lbDIL0, lbDIL1, lbDIL2, lbDIL3, lbDIL4, lbDIL5, lbDIL6, lbDIL7, lbDIL8, lbDIL9, lbDIL10, lbDIL11, lbDIL12, lbDIL13, lbDIL14, lbDIL15 };
            uint value = 0;
            CmdDebug cmd = new CmdDebug("ReadHiLatch");
            // 1 reads the high latch and 0 the low latch. Each row of indicators updates only when
            // its own read succeeds.
            if (DIOProtocol.ReadDILatch(gIO, ref cmd, 1, ref value, hiLatch) == 0)
                for (int i = 0; i < 16; i++) SetDIColor(his[i], (byte)(DIEnBit[i] == 1 ? hiLatch[i] : 0));
            cmd = new CmdDebug("ReadLoLatch");
            if (DIOProtocol.ReadDILatch(gIO, ref cmd, 0, ref value, loLatch) == 0)
                for (int i = 0; i < 16; i++) SetDIColor(los[i], (byte)(DIEnBit[i] == 1 ? loLatch[i] : 0));
        }

        public void UpdateCnt()
        {
            Label[] cnts = { lbCnt0, lbCnt1, lbCnt2, lbCnt3, lbCnt4, lbCnt5, lbCnt6, lbCnt7, lbCnt8, lbCnt9, lbCnt10, lbCnt11, lbCnt12, lbCnt13, lbCnt14, lbCnt15 };
            for (int i = 0; i < 16; i++)
            {
                // Counters are read only for digital-input channels, with one command per channel,
                // so the labels of other channels keep their text.
                if (DIEnBit[i] != 1)
                    continue;
                uint cnt = 0;
                CmdDebug cmd = new CmdDebug("ReadDICnt_" + i.ToString());
                if (DIOProtocol.ReadDICnt(gIO, ref cmd, i, ref cnt) == 0)
                    cnts[i].Text = cnt.ToString();
            }
        }

        private void ResetDI(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // The button's Tag gives the channel to clear. The displayed count changes on the
                // next UpdateCnt.
                int ch = int.Parse(((Button)sender).Tag.ToString());
                CmdDebug cmd = new CmdDebug("ClearDICnt_" + ch.ToString());
                DIOProtocol.ClearDICnt(gIO, ref cmd, ch);
            }
            Var.waitFlag = false;
        }

        private void btnClearLatch_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                CmdDebug cmd = new CmdDebug("ClearDILatch");
                // One command with no channel argument. The indicators change on the next
                // UpdateDILatch.
                DIOProtocol.ClearDILatch(gIO, ref cmd);
            }
            Var.waitFlag = false;
        }
        #endregion
    }
}
