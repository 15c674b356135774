/*
 * Shows a window for one data logger: live channel readings, a high-temperature alarm, and a
 * configuration tab. Construction builds the tabs from a channel-name list. The first activation
 * starts a single read pass through RunMonitor, which fills the read-only boxes. Event handlers
 * from EventCenter route protocol changes, configuration messages and exceptions into the window,
 * but only while it is activated. Closing clears the run flags and detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The DL-302 window (CO2, PM2.5, humidity, temperature and dew point in C and F, the channels of CL-212), written from the
    /// calls of DL_302 after frmDL103x and frmDLW102x: readings, the temperature alarm, configuration.
    /// </summary>
    public partial class frmDL302 : Form
    {
        /// <summary>
        /// Shared device state; nearly every method reads or updates its protocol, offline and
        /// loop-timing fields.
        /// </summary>
        public CIO gIO;
        public bool canShutdown = false;
        public bool gotFocus = false;
        public bool updateFinished = true;
        bool activated, frmActivated, runFlag;
        /// <summary>
        /// Set at the start of each read pass and also used by RunMonitor's return value, so a call
        /// with runFlag false measures from the previous pass.
        /// </summary>
        double startLoopTime = 0;
        int updateCount = 0;
        FormUICtrl uiCtrl;
        ConfigCtrl ioConfig;
        /// <summary>The channels as the window lists them; the first rawChs are shown as read, the rest (humidity to dew point F) in 3.2 digits.</summary>
        readonly string[] chNames;
        /// <summary>
        /// Index of the Temperature (C) box in txtAI; the box just before it is taken as humidity,
        /// so the names list must keep that order.
        /// </summary>
        readonly short ChTempC;
        readonly int rawChs;

        TabControl tabAI = new TabControl();
        TabPage tbConfiguration = new TabPage("Configuration"), tbAI = new TabPage("AI"), tbAlarm = new TabPage("Alarm");
        TextBox[] txtAI;
        TextBox txtAIHumid, txtAITempC, txtHLimitTempC;
        ComboBox cboModeTempC = new ComboBox();
        Button btnSetAlarm = new Button();
        StatusBar statusBar = new StatusBar();

        public frmDL302(CIO io, bool ifOffline)
            : this(io, ifOffline, new[] { "CO2 (ppm)", "PM2.5 (ug/m3)", "Humidity (%)", "Temperature (C)", "Temperature (F)", "Dew point (C)", "Dew point (F)" }, 3, 2)
        {
        }

        /// <summary>
        /// Subclasses can pass another channel list, temperature index and raw count; the default
        /// constructor passes index 3 and raw count 2.
        /// </summary>
        protected frmDL302(CIO io, bool ifOffline, string[] names, short tempCh, int raw)
        {
            chNames = names;
            ChTempC = tempCh;
            rawChs = raw;
            // Must follow the three assignments above, because building the boxes reads chNames
            // and ChTempC.
            InitializeComponent();
            gIO = io;
            gIO.isOffline = ifOffline;
            uiCtrl = new FormUICtrl(gIO, this);
            if (io.needShow)
                EventCenter.ProtocolChangedEvent += new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
            try
            {
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                ioConfig = new ConfigCtrl(gIO, ifOffline, true, true, false, false);
                tbConfiguration.Controls.Add(ioConfig);
            }
            catch (Exception ex)
            {
                // A failure here leaves ioConfig unset and reports through EventCenter instead of
                // throwing out of the constructor.
                EventCenter.Raise(ex.Message, "Init UI failed ");
            }
        }

        private void InitializeComponent()
        {
            txtAI = new TextBox[chNames.Length];
            for (int i = 0; i < txtAI.Length; i++)
            {
                tbAI.Controls.Add(new Label { Text = chNames[i], Location = new Point(20, 20 + 30 * i), Width = 120 });
                txtAI[i] = new TextBox { ReadOnly = true, Location = new Point(150, 20 + 30 * i), Width = 100 };
                tbAI.Controls.Add(txtAI[i]);
            }
            txtAIHumid = txtAI[ChTempC - 1];
            txtAITempC = txtAI[ChTempC];

            tbAlarm.Controls.Add(new Label { Text = "Temperature (C)", Location = new Point(20, 20), Width = 120 });
            cboModeTempC.Name = "cboModeTempC";
            cboModeTempC.DropDownStyle = ComboBoxStyle.DropDownList;
            cboModeTempC.Items.AddRange(new object[] { "Disable", "Momentary", "Latch" });
            cboModeTempC.Location = new Point(150, 20);
            txtHLimitTempC = new TextBox { Name = "txtHLimitTempC", Location = new Point(260, 20), Width = 80 };
            btnSetAlarm.Name = "btnSetAlarm";
            btnSetAlarm.Text = "Set Alarm";
            btnSetAlarm.Location = new Point(150, 60);
            btnSetAlarm.Click += new EventHandler(btnSetAlarm_Click);
            tbAlarm.Controls.AddRange(new Control[] { cboModeTempC, txtHLimitTempC, btnSetAlarm });

            tabAI.Dock = DockStyle.Fill;
            tabAI.TabPages.AddRange(new TabPage[] { tbConfiguration, tbAI, tbAlarm });
            Controls.Add(tabAI);
            Controls.Add(statusBar);
            ClientSize = new Size(640, 480);
            Name = GetType().Name;
            Load += new EventHandler(frmDL302_Load);
            Activated += new EventHandler(frmDL302_Activated);
            Closing += new System.ComponentModel.CancelEventHandler(frmDL302_Closing);
        }

        private void frmDL302_Load(object sender, EventArgs e)
        {
            UIRefresh();
            if (gIO.isOffline)
                Text = uiCtrl.ID + " [Offline Configuration]";
            else
                Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "]";
        }

        private void frmDL302_Activated(object sender, EventArgs e)
        {
            // frmActivated keeps the activation event and the monitor pass to the first activation
            // only; later activations do nothing.
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }

        private void frmDL302_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clearing runFlag and activated stops further reads and silences the event handlers
            // before they are detached below.
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            gIO.quit = true;
            activated = false;
            canShutdown = true;
            EventCenter.ProtocolChangedEvent -= OnProtocolChanged;
            if (gIO.doModel)
            {
                EventCenter.doConfigEvent -= OnConfigEvent;
                EventCenter.ExceptionEvent -= OnExceptionMessage;
            }
        }

        private void OnProtocolChanged(int protocol)
        {
            if (gIO.isRemote && activated)
            {
                gIO.useProtocol = (short)protocol;
                // Protocol values below 1 clear the DCON command-list flag and others clear the
                // Modbus one, before basic info is reloaded and the tabs are redrawn.
                if (gIO.useProtocol < 1)
                    gIO.hasDCONCmdList = false;
                else
                    gIO.hasModCmdList = false;
                Utility.LoadIOBasicInfo(ref gIO);
                UIRefresh();
            }
        }

        public void UI_Activated()
        {
            if (WindowState != FormWindowState.Normal)
            {
                Show();
                WindowState = FormWindowState.Normal;
            }
            Activate();
            Focus();
            // gotFocus becomes true on the fifth call or sooner when Var.ui_activated was set;
            // that flag is reset once consumed.
            updateCount++;
            if (updateCount >= 5 || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        public void UIRefresh()
        {
            byte useTT = 0, useFF = 0;
            // Configuration is not read back when useProtocol is 2; the alarm settings are read in
            // every case.
            if (gIO.useProtocol != 2)
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            GetAlarmConfig();
        }

        public uint RunMonitor()
        {
            if (runFlag)
            {
                startLoopTime = gIO.GetTicks();
                gIO.updateFinished = false;
                try
                {
                    ReadAI();
                }
                catch (Exception err)
                {
                    statusBar.Text = "RunMonitor Exception  " + err.Message;
                }
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
            }
            // These flags are set even when runFlag is false and nothing was read.
            gIO.updateFinished = true;
            gIO.hasFinishFirstUpdate = true;
            return (uint)(gIO.GetTicks() - startLoopTime);
        }

        private void ReadAI()
        {
            for (short ch = 0; ch < txtAI.Length; ch++)
            {
                Single fData = 0;
                Int16 intData = 0;
                CmdDebug dbg = new CmdDebug("ReadAI");
                // Channels below rawChs are read as unsigned and shown unformatted; e.g. with the
                // defaults only CO2 and PM2.5.
                dbg.unsignedData = ch < rawChs;
                // A non-zero result marks just that box as "Error" and the loop goes on to the
                // next channel.
                if (AIProtocol.ReadAI(gIO, ref dbg, ch, 0, 14, ref fData, ref intData) != 0)
                    txtAI[ch].Text = "Error";
                else if (ch < rawChs)
                    txtAI[ch].Text = fData.ToString();
                else
                    txtAI[ch].Text = Utility.Float2Str(gIO.useProtocol > 0 ? fData / 100 : fData, 3, 2);
            }
        }

        private void GetAlarmConfig()
        {
            float limit = 0;
            short mode = 0;
            CmdDebug dbg = new CmdDebug("Get_Temperature_High_AlarmLimit");
            // On a failed read the limit box keeps its previous text; the same holds for the mode
            // box below.
            if (AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChTempC, 1, ref limit, SensorType.Temperature) == 0)
                txtHLimitTempC.Text = Utility.ToSensorStr(limit, SensorType.Temperature);
            dbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            if (AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChTempC, ref mode) == 0)
                cboModeTempC.SelectedIndex = mode;
        }

        private void btnSetAlarm_Click(object sender, EventArgs e)
        {
            // Letters line up with the combo items, so index 1 sends "M" and 2 sends "L".
            string[] modes = { "D", "M", "L" };
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short mode = (short)cboModeTempC.SelectedIndex;
                CmdDebug dbg = new CmdDebug("EnableAI_ChAlarmMode");
                // Index 0, or -1 when nothing is selected, disables the alarm instead of enabling
                // a mode.
                if (mode <= 0)
                    AIProtocol.DisableAI_ChAlarm(gIO, ref dbg, ChTempC);
                else
                    AIProtocol.EnableAI_ChAlarmMode(gIO, ref dbg, ChTempC, modes[mode]);
                dbg = new CmdDebug("Set_High_AlarmLimit");
                // The limit is written whatever the mode step returned, then both values are read
                // back so the tab shows what the device holds.
                AIProtocol.SetSensorAlarmLimit(gIO, ref dbg, ChTempC, 1, Utility.Str2Float(txtHLimitTempC.Text), SensorType.Temperature);
                GetAlarmConfig();
            }
            // The wait flag is cleared even when waitReady failed and nothing was sent.
            Var.waitFlag = false;
        }

        public void SaveOffCmd()
        {
            // Only protocols below 1 produce a file; for others the call does nothing.
            if (gIO.useProtocol < 1)
            {
                Log log = new Log(Document.searchResultPath, Utility.ToIOParameter(gIO) + ".ini");
                log.OpenOverwrite("[SYSTEM]");
                List<string> msgList = new List<string>();
                msgList.Add("[COMMENTS]");
                msgList.AddRange(OffLineIO.INIComment);
                // The count is written in hex, e.g. 26 commands give "TOTAL=1A".
                msgList.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                for (int i = 0; i < gIO.offlineCmdList.Count; i++)
                    msgList.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], gIO.offlineCmdList[i]));
                log.Overwrite(msgList);
            }
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            // exceptionSource becomes the message text and msg the caption.
            if (activated)
                MessageBox.Show(exceptionSource, msg);
        }

        public void OnConfigEvent(int grade, String title, String message)
        {
            if (!activated)
                return;
            // Grades 1 and 20 raise a dialog, 0 and 4 go to the status bar, and any other grade is
            // ignored.
            if (grade == 1 || grade == 20)
                MessageBox.Show(message, title);
            else if (grade == 0 || grade == 4)
                statusBar.Text = title + "==>" + message;
        }

        public void OnUpdateMessage(string msg)
        {
            // Unlike the other handlers this one updates the status bar even when the window is
            // not activated.
            statusBar.Text = msg;
        }
    }
}
