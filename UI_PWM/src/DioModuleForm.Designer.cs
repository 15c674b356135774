using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The designer part of DioModuleForm: the controls its code uses, the 8 PWM
    /// channel rows and the 8 DI counter rows; tab 0 takes ConfigCtrl, tab 3 WDTCtrl.
    /// </summary>
    public partial class DioModuleForm
    {
        public CIO gIO;
        private ConfigCtrl ioConfig;
        private WDTCtrl wdt;
        private iniComment iniCtrl;
        private FormUICtrl uiCtrl;

        private TabControl tabPWM;
        private TabPage tbConfiguration, tbPWM, tbDI, tbWDT, tbEvent, tbSummary, tbAbout;
        private Button btnSetting, btnExit, btnRefresh, btnCmdConfig, btnSavePWM, btnStartSyncPWM, btnStopSyncPWM, btnClear, btnSaveEvent, btnShowCmd;
        private Button btnPWM0, btnPWM1, btnPWM2, btnPWM3, btnPWM4, btnPWM5, btnPWM6, btnPWM7;
        private Button btnPresetMax0, btnPresetMax1, btnPresetMax2, btnPresetMax3, btnPresetMax4, btnPresetMax5, btnPresetMax6, btnPresetMax7;
        private Button btnClr0, btnClr1, btnClr2, btnClr3, btnClr4, btnClr5, btnClr6, btnClr7;
        private ComboBox cboTypeCode, cboDIReverse;
        private ComboBox cboMode0, cboMode1, cboMode2, cboMode3, cboMode4, cboMode5, cboMode6, cboMode7;
        private ComboBox cboTrigState0, cboTrigState1, cboTrigState2, cboTrigState3, cboTrigState4, cboTrigState5, cboTrigState6, cboTrigState7;
        private TextBox txtHz0, txtHz1, txtHz2, txtHz3, txtHz4, txtHz5, txtHz6, txtHz7;
        private TextBox txtDuty0, txtDuty1, txtDuty2, txtDuty3, txtDuty4, txtDuty5, txtDuty6, txtDuty7;
        private TextBox txtCnt0, txtCnt1, txtCnt2, txtCnt3, txtCnt4, txtCnt5, txtCnt6, txtCnt7;
        private TextBox txtVal0, txtVal1, txtVal2, txtVal3, txtVal4, txtVal5, txtVal6, txtVal7;
        private CheckBox ckLogOption;
        private CheckBox ckEnPWM0, ckEnPWM1, ckEnPWM2, ckEnPWM3, ckEnPWM4, ckEnPWM5, ckEnPWM6, ckEnPWM7;
        private CheckBox ckSync0, ckSync1, ckSync2, ckSync3, ckSync4, ckSync5, ckSync6, ckSync7;
        private CheckBox ckCh0, ckCh1, ckCh2, ckCh3, ckCh4, ckCh5, ckCh6, ckCh7;
        private Label lbLSTIO;
        private Label pwm0, pwm1, pwm2, pwm3, pwm4, pwm5, pwm6, pwm7;
        private Label lbDI0, lbDI1, lbDI2, lbDI3, lbDI4, lbDI5, lbDI6, lbDI7;
        private ListBox lstEvent, lstIO, lstFile, lstAbout;
        private StatusBar statusBar;
        private System.Windows.Forms.Timer timer1;

        private static T Put<T>(Control parent, T c, string text, int x, int y, int w, EventHandler click = null) where T : Control
        {
            c.Text = text;
            c.Location = new Point(x, y);
            c.Size = new Size(w, 23);
            if (click != null) c.Click += click;
            parent.Controls.Add(c);
            return c;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.tabPWM = new TabControl();
            this.tabPWM.Location = new Point(4, 4);
            this.tabPWM.Size = new Size(760, 400);
            TabPage[] pages = { tbConfiguration = new TabPage("Configuration"), tbPWM = new TabPage("PWM"), tbDI = new TabPage("DI Counter"),
                tbWDT = new TabPage("WDT"), tbEvent = new TabPage("Event"), tbSummary = new TabPage("Summary"), tbAbout = new TabPage("About") };
            string[] names = { "tbConfiguration", "tbPWM", "tbDI", "tbWDT", "tbEvent", "tbSummary", "tbAbout" };
            for (int i = 0; i < pages.Length; i++) { pages[i].Name = names[i]; tabPWM.TabPages.Add(pages[i]); }
            this.tabPWM.SelectedIndexChanged += new EventHandler(this.tabPWM_SelectedIndexChanged);

            // Configuration: the module's type code beside the ConfigCtrl.
            cboTypeCode = Put(tbConfiguration, new ComboBox(), "", 420, 20, 200);
            cboTypeCode.DropDownStyle = ComboBoxStyle.DropDownList;
            cboTypeCode.Items.AddRange(new object[] { "[40] PWM / DI Counter" });
            btnSetting = Put(tbConfiguration, new Button(), "Setting", 420, 60, 150, this.btnSetting_Click);

            // PWM: one row a channel.
            string[] heads = { "CH", "Frequency (Hz)", "Duty (%)", "Mode", "Pulse Count", "Sync", "DI Trigger", "", "Start", "Status" };
            int[] xs = { 8, 40, 130, 200, 300, 380, 430, 540, 600, 660 };
            for (int i = 0; i < heads.Length; i++) Put(tbPWM, new Label(), heads[i], xs[i], 8, i < 9 ? xs[i + 1] - xs[i] : 85);
            TextBox[] hz = { txtHz0 = new TextBox(), txtHz1 = new TextBox(), txtHz2 = new TextBox(), txtHz3 = new TextBox(), txtHz4 = new TextBox(), txtHz5 = new TextBox(), txtHz6 = new TextBox(), txtHz7 = new TextBox() };
            TextBox[] duty = { txtDuty0 = new TextBox(), txtDuty1 = new TextBox(), txtDuty2 = new TextBox(), txtDuty3 = new TextBox(), txtDuty4 = new TextBox(), txtDuty5 = new TextBox(), txtDuty6 = new TextBox(), txtDuty7 = new TextBox() };
            ComboBox[] mode = { cboMode0 = new ComboBox(), cboMode1 = new ComboBox(), cboMode2 = new ComboBox(), cboMode3 = new ComboBox(), cboMode4 = new ComboBox(), cboMode5 = new ComboBox(), cboMode6 = new ComboBox(), cboMode7 = new ComboBox() };
            TextBox[] cnt = { txtCnt0 = new TextBox(), txtCnt1 = new TextBox(), txtCnt2 = new TextBox(), txtCnt3 = new TextBox(), txtCnt4 = new TextBox(), txtCnt5 = new TextBox(), txtCnt6 = new TextBox(), txtCnt7 = new TextBox() };
            CheckBox[] sync = { ckSync0 = new CheckBox(), ckSync1 = new CheckBox(), ckSync2 = new CheckBox(), ckSync3 = new CheckBox(), ckSync4 = new CheckBox(), ckSync5 = new CheckBox(), ckSync6 = new CheckBox(), ckSync7 = new CheckBox() };
            ComboBox[] trig = { cboTrigState0 = new ComboBox(), cboTrigState1 = new ComboBox(), cboTrigState2 = new ComboBox(), cboTrigState3 = new ComboBox(), cboTrigState4 = new ComboBox(), cboTrigState5 = new ComboBox(), cboTrigState6 = new ComboBox(), cboTrigState7 = new ComboBox() };
            Button[] set = { btnPWM0 = new Button(), btnPWM1 = new Button(), btnPWM2 = new Button(), btnPWM3 = new Button(), btnPWM4 = new Button(), btnPWM5 = new Button(), btnPWM6 = new Button(), btnPWM7 = new Button() };
            CheckBox[] en = { ckEnPWM0 = new CheckBox(), ckEnPWM1 = new CheckBox(), ckEnPWM2 = new CheckBox(), ckEnPWM3 = new CheckBox(), ckEnPWM4 = new CheckBox(), ckEnPWM5 = new CheckBox(), ckEnPWM6 = new CheckBox(), ckEnPWM7 = new CheckBox() };
            Label[] sta = { pwm0 = new Label(), pwm1 = new Label(), pwm2 = new Label(), pwm3 = new Label(), pwm4 = new Label(), pwm5 = new Label(), pwm6 = new Label(), pwm7 = new Label() };
            // DI counter: one row a channel.
            string[] dheads = { "CH", "DI", "Count", "Counter", "", "" };
            int[] dxs = { 8, 40, 100, 160, 280, 360 };
            for (int i = 0; i < dheads.Length; i++) Put(tbDI, new Label(), dheads[i], dxs[i], 8, i < 5 ? dxs[i + 1] - dxs[i] : 60);
            Label[] di = { lbDI0 = new Label(), lbDI1 = new Label(), lbDI2 = new Label(), lbDI3 = new Label(), lbDI4 = new Label(), lbDI5 = new Label(), lbDI6 = new Label(), lbDI7 = new Label() };
            CheckBox[] ch = { ckCh0 = new CheckBox(), ckCh1 = new CheckBox(), ckCh2 = new CheckBox(), ckCh3 = new CheckBox(), ckCh4 = new CheckBox(), ckCh5 = new CheckBox(), ckCh6 = new CheckBox(), ckCh7 = new CheckBox() };
            TextBox[] val = { txtVal0 = new TextBox(), txtVal1 = new TextBox(), txtVal2 = new TextBox(), txtVal3 = new TextBox(), txtVal4 = new TextBox(), txtVal5 = new TextBox(), txtVal6 = new TextBox(), txtVal7 = new TextBox() };
            Button[] clr = { btnClr0 = new Button(), btnClr1 = new Button(), btnClr2 = new Button(), btnClr3 = new Button(), btnClr4 = new Button(), btnClr5 = new Button(), btnClr6 = new Button(), btnClr7 = new Button() };
            Button[] preset = { btnPresetMax0 = new Button(), btnPresetMax1 = new Button(), btnPresetMax2 = new Button(), btnPresetMax3 = new Button(), btnPresetMax4 = new Button(), btnPresetMax5 = new Button(), btnPresetMax6 = new Button(), btnPresetMax7 = new Button() };
            for (int i = 0; i < 8; i++)
            {
                int y = 36 + i * 30;
                string tag = i.ToString();
                Put(tbPWM, new Label(), tag, 8, y, 30);
                Put(tbPWM, hz[i], "", 40, y, 80).Name = "txtHz" + tag;
                Put(tbPWM, duty[i], "", 130, y, 60).Name = "txtDuty" + tag;
                Put(tbPWM, mode[i], "", 200, y, 90).Items.AddRange(new object[] { "Burst Count", "Continuos" });
                mode[i].DropDownStyle = ComboBoxStyle.DropDownList;
                Put(tbPWM, cnt[i], "", 300, y, 70).Name = "txtCnt" + tag;
                Put(tbPWM, sync[i], "", 380, y, 40);
                Put(tbPWM, trig[i], "", 430, y, 100).Items.AddRange(new object[] { "Disable Trigger", "Trigger Start", "Trigger Stop" });
                trig[i].DropDownStyle = ComboBoxStyle.DropDownList;
                Put(tbPWM, set[i], "Set", 540, y, 50, this.ConfigPWMSettings).Tag = tag;
                Put(tbPWM, en[i], "", 600, y, 40).Tag = tag;
                en[i].CheckedChanged += new EventHandler(this.EnablePWM);
                Put(tbPWM, sta[i], "OFF", 660, y, 50).Name = "pwm" + tag;
                Put(tbDI, new Label(), tag, 8, y, 30);
                Put(tbDI, di[i], "OFF", 40, y, 50).Name = "lbDI" + tag;
                Put(tbDI, ch[i], "", 100, y, 40);
                Put(tbDI, val[i], "0", 160, y, 110).ReadOnly = true;
                Put(tbDI, clr[i], "Clear", 280, y, 70, this.ClearCnt).Tag = tag;
                Put(tbDI, preset[i], "", 360, y, 300).Tag = tag;
            }
            btnStartSyncPWM = Put(tbPWM, new Button(), "Start Sync", 40, 290, 110, this.btnStartSyncPWM_Click);
            btnStopSyncPWM = Put(tbPWM, new Button(), "Stop Sync", 160, 290, 110, this.btnStopSyncPWM_Click);
            btnSavePWM = Put(tbPWM, new Button(), "Save PWM Configurations", 280, 290, 200, this.btnSavePWM_Click);
            Put(tbDI, new Label(), "DI Reverse", 8, 290, 80);
            cboDIReverse = Put(tbDI, new ComboBox(), "", 100, 290, 120);
            cboDIReverse.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDIReverse.Items.AddRange(new object[] { "Normal", "Reverse" });
            cboDIReverse.SelectedIndexChanged += new EventHandler(this.cboDIReverse_SelectedIndexChanged);

            // Event, summary, about.
            lstEvent = Put(tbEvent, new ListBox(), "", 8, 8, 560);
            lstEvent.Height = 320;
            ckLogOption = Put(tbEvent, new CheckBox(), "Log Events", 580, 8, 150);
            btnClear = Put(tbEvent, new Button(), "Clear", 580, 40, 150, this.btnClear_Click);
            btnSaveEvent = Put(tbEvent, new Button(), "Save", 580, 72, 150, this.btnSaveEvent_Click);
            btnShowCmd = Put(tbEvent, new Button(), "Show Commands", 580, 104, 150, this.btnShowCmd_Click);
            lbLSTIO = Put(tbSummary, new Label(), "", 8, 8, 350);
            lstIO = Put(tbSummary, new ListBox(), "", 8, 36, 350);
            lstFile = Put(tbSummary, new ListBox(), "", 370, 36, 350);
            lstIO.Height = lstFile.Height = 280;
            btnRefresh = Put(tbSummary, new Button(), "Refresh", 8, 325, 150, this.btnRefresh_Click);
            btnCmdConfig = Put(tbSummary, new Button(), "Save Summary", 170, 325, 150, this.btnCmdConfig_Click);
            lstAbout = Put(tbAbout, new ListBox(), "", 8, 8, 600);
            lstAbout.Height = 300;

            this.Controls.Add(this.tabPWM);
            btnExit = Put(this, new Button(), "Exit", 8, 412, 100, this.btnExit_Click);
            this.statusBar = new StatusBar();
            this.Controls.Add(this.statusBar);
            this.ClientSize = new Size(770, 470);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "DioModuleForm";
            this.Load += new EventHandler(this.frm88_Load);
            this.Activated += new EventHandler(this.frm88_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frm88_Closing);
            this.MouseMove += new MouseEventHandler(this.frm88_MouseMove);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void GetUIText() { uiCtrl = uiCtrl ?? new FormUICtrl(gIO, this); uiCtrl.GetUIText(); }

        private void LoadUIText() { uiCtrl.LoadUIText(); }

        /// <summary>The preset value and the maximum of the DI counter of a channel, on its button.</summary>
        private void GetChPresetMax(short chIndex)
        {
            Button[] preset = { btnPresetMax0, btnPresetMax1, btnPresetMax2, btnPresetMax3, btnPresetMax4, btnPresetMax5, btnPresetMax6, btnPresetMax7 };
            CmdDebug p = new CmdDebug("GetChPresetMax");
            uint pre = 0, max = 0;
            if (CFProtocol.GetPresetCounterValue_CF(gIO, ref p, chIndex, ref pre) == 0 && CFProtocol.GetMaxCounter_CF(gIO, ref p, chIndex, ref max) == 0)
                preset[chIndex].Text = "Preset " + pre.ToString("X8") + " / Max " + max.ToString("X8");
        }
    }

    /// <summary>io.operateMode of a module opened from a file or from a saved search result (neither is set by a search).</summary>
    public static class OperateMode
    {
        public const int FILE = 2;
        public const int SEARCH_RESULT = 3;
    }
}
