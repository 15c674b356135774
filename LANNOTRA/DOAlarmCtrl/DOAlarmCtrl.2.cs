/*
 * Builds and drives a digital-output panel: one checkbox per DO channel, high and low alarm LEDs
 * with latch-clear buttons, and buttons that store the current outputs as power-on or safe values.
 * The constructor lays out controls from the module ID and channel counts in gIO, reads the stored
 * values, then collects and translates captions. UpdateAlarmDO then refreshes the panel, polling
 * live state or showing a stored pattern. The 0/1 arrays doBit, powerOnBit and safeBit are packed
 * into masks (channel i at bit i) for AIProtocol calls. Click handlers talk to the device only
 * when Var.waitReady() returns true.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace LANNOTRA
{
	public class DOAlarmCtrl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The three radio buttons choose what the DO checkboxes show: rdo_DO (checked by default)
		/// shows live outputs and lets clicks write them, while rdo_PO and rdo_SA show the stored
		/// power-on or safe pattern read-only.
		/// </summary>
		private System.Windows.Forms.RadioButton rdo_SA;
		private System.Windows.Forms.RadioButton rdo_PO;
		private System.Windows.Forms.RadioButton rdo_DO;
		private System.Windows.Forms.Button btnSafeValue;
		private System.Windows.Forms.Button btnPowerOn;
		private System.Windows.Forms.Label lbDOStatus;
		private System.Windows.Forms.Label lbHiAlarmStatus;
		private System.Windows.Forms.Label lbLoAlarmStatus;
		/// <summary>
		/// Connection and module description; ID, DOCh, DICh and AICh all read through gIO.module,
		/// and every AIProtocol call is given this object.
		/// </summary>
		private CIO gIO;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Filled in the constructor from the executing assembly's name and version.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Not assigned in this class, so it stays empty unless set from outside.
        /// </summary>
        public string protoVer = string.Empty;
        //global variable
        private bool OffLineFlag = false;
		/// <summary>
		/// Number of alarm channels; sizes the LED and clear-button arrays and bounds the
		/// per-channel loops in InitDO and getDOAlarmON. A value of 1 selects the single-alarm
		/// layout.
		/// </summary>
		private short alarmDOCnt = 0;
		/// <summary>
		/// One byte per DO channel, 0 or 1, for the stored power-on and safe patterns; filled by
		/// GetPowerOnSafeConfig and packed by SetPowerOnSafeValue.
		/// </summary>
		public byte[] powerOnBit ;
		public byte[] safeBit ;
		/// <summary>
		/// Current output state per channel, 0 or 1. DOButtonHandler sets it from a checkbox before
		/// writing, GetAlarmDIOStatus overwrites it from the device reply, and the power-on and
		/// safe buttons copy it as the new pattern.
		/// </summary>
		private byte[] doBit ;
		/// <summary>
		/// Packed masks of the last power-on and safe values read from the device or accepted by
		/// it.
		/// </summary>
		private ushort powerONValue = 0;
		private ushort safeValue = 0;
		/// <summary>
		/// Per-channel alarm mode supplied by UpdateAlarmDO; in GetAlarmDIOStatus 0 leaves a
		/// channel under manual control, 2 enables its clear buttons, and any non-zero value makes
		/// its checkbox read-only.
		/// </summary>
		private short[] chAlarmMode ;
		/// <summary>
		/// Module-wide alarm mode written by the status read in GetAlarmDIOStatus; 0 leaves outputs
		/// manual, 2 enables latch clearing, and any value above 0 locks the DO checkboxes.
		/// </summary>
		public short alarmMode= 0;
        /// <summary>
        /// Each checkbox stores its channel index in Tag, which DOButtonHandler parses back.
        /// </summary>
        private System.Windows.Forms.CheckBox[] btnDO;
        private ledPic[] lbHiAlarmDO;
		private ledPic[] lbLoAlarmDO;
		/// <summary>
		/// Clear buttons: btnClearHi carry Tag i, btnClearLo carry Tag i + 4, and btnClearLatch
		/// holds the single button of the one-alarm layout; all route to ClearCHAlarmLatchHandler.
		/// </summary>
		private System.Windows.Forms.Button[] btnClearHi;
		private System.Windows.Forms.Button[] btnClearLo;
		private System.Windows.Forms.Button[] btnClearLatch;
		/// <summary>
		/// Raw high and low alarm masks from the last successful getDOAlarmON read; -1 before any
		/// read and again after a power-on value is set.
		/// </summary>
		private int preAlarmHiOn = -1;
        private int preAlarmLoOn = -1;
        /// <summary>
        /// Argument alarmDOCh becomes alarmDOCnt, while the DO count comes from gIO.module.doCh via
        /// DOCh, so io must already describe the module.
        /// </summary>
        public DOAlarmCtrl( CIO io , bool ifOffline , short alarmDOCh )
        {
            System.Reflection.Assembly assemInfo = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName aName = assemInfo.GetName();
            assemName = aName.Name;
            assemVer = aName.Version.ToString();
            // Designer controls must exist first because InitDO positions everything relative to
            // lbDOStatus and moves the designer buttons and radios.
            InitializeComponent();
 
            gIO = io;
            OffLineFlag = ifOffline;
            alarmDOCnt = alarmDOCh;
            // btnDO and the three bit arrays are sized by DOCh as read now and the alarm arrays by
            // alarmDOCh; later loops index them with the live DOCh or alarmDOCnt.
            btnDO = new System.Windows.Forms.CheckBox[DOCh];
            lbHiAlarmDO = new ledPic[alarmDOCh];
            lbLoAlarmDO = new ledPic[alarmDOCh];
            btnClearHi = new Button[alarmDOCh];
            btnClearLo = new Button[alarmDOCh];

            doBit = new byte[DOCh];
            powerOnBit = new byte[DOCh];
            safeBit = new byte[DOCh];
            chAlarmMode = new short[alarmDOCh];
            // InitDO creates the checkboxes that GetPowerOnSafeConfig then disables and fills, so
            // the order cannot be swapped. Since rdo_DO starts checked, that call leaves every DO
            // checkbox disabled with its check state untouched until UpdateAlarmDO re-enables
            // them.
            InitDO();
            GetPowerOnSafeConfig();

            // Captions are collected after InitDO so its runtime texts are included, such as the
            // single-alarm layout's "Alarm Status" heading, and before LoadUIText replaces them;
            // swapping these calls would record translated text as the source.
            GetUIText();
            // When gIO.LangSaved is false, the collected names and texts are saved as the English
            // set before any translation is applied.
            if (!gIO.LangSaved)
            {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            LoadUIText();
        }

        /// <summary>
        /// Releases the designer container; the controls created in InitDO sit in Controls and are
        /// disposed with the base control.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer positions here are provisional: InitDO moves the buttons, radios and headings
        /// and resizes the control to fit the channel count.
        /// </summary>
        private void InitializeComponent()
        {
            this.rdo_SA = new System.Windows.Forms.RadioButton();
            this.rdo_PO = new System.Windows.Forms.RadioButton();
            this.rdo_DO = new System.Windows.Forms.RadioButton();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.lbDOStatus = new System.Windows.Forms.Label();
            this.lbHiAlarmStatus = new System.Windows.Forms.Label();
            this.lbLoAlarmStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.rdo_SA.Location = new System.Drawing.Point(359, 50);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new System.Drawing.Size(181, 23);
            this.rdo_SA.TabIndex = 74;
            this.rdo_SA.Text = "Read Safe Value";
            this.rdo_PO.Location = new System.Drawing.Point(361, 32);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new System.Drawing.Size(197, 19);
            this.rdo_PO.TabIndex = 73;
            this.rdo_PO.Text = "Read Power On Value";
            this.rdo_DO.Checked = true;
            this.rdo_DO.Location = new System.Drawing.Point(361, 11);
            this.rdo_DO.Name = "rdo_DO";
            this.rdo_DO.Size = new System.Drawing.Size(111, 20);
            this.rdo_DO.TabIndex = 72;
            this.rdo_DO.Text = "Read DO";
            this.btnSafeValue.Location = new System.Drawing.Point(179, 47);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(167, 26);
            this.btnSafeValue.TabIndex = 71;
            this.btnSafeValue.Text = "Set [Safe Value]";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSetSafeValue_Click);
            this.btnPowerOn.Location = new System.Drawing.Point(179, 11);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(168, 26);
            this.btnPowerOn.TabIndex = 70;
            this.btnPowerOn.Text = "Set [Power On Value]";
            this.btnPowerOn.Click += new System.EventHandler(this.btnSetPowerOn_Click);
            this.lbDOStatus.Location = new System.Drawing.Point(10, 8);
            this.lbDOStatus.Name = "lbDOStatus";
            this.lbDOStatus.Size = new System.Drawing.Size(100, 18);
            this.lbDOStatus.Text = "DO Bit Status";
            this.lbHiAlarmStatus.Location = new System.Drawing.Point(15, 80);
            this.lbHiAlarmStatus.Name = "lbHiAlarmStatus";
            this.lbHiAlarmStatus.Size = new System.Drawing.Size(130, 18);
            this.lbHiAlarmStatus.Text = "High Alarm Status";
            this.lbLoAlarmStatus.Location = new System.Drawing.Point(173, 80);
            this.lbLoAlarmStatus.Name = "lbLoAlarmStatus";
            this.lbLoAlarmStatus.Size = new System.Drawing.Size(130, 18);
            this.lbLoAlarmStatus.Text = "Low Alarm Status";
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbLoAlarmStatus);
            this.Controls.Add(this.lbHiAlarmStatus);
            this.Controls.Add(this.lbDOStatus);
            this.Controls.Add(this.rdo_SA);
            this.Controls.Add(this.rdo_PO);
            this.Controls.Add(this.rdo_DO);
            this.Controls.Add(this.btnSafeValue);
            this.Controls.Add(this.btnPowerOn);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "DOAlarmCtrl";
            this.Size = new System.Drawing.Size(561, 212);
            this.ResumeLayout(false);
        }
        #endregion

        #region InitInterface

        /// <summary>
        /// Builds the runtime controls in two layouts. The single-alarm layout (one alarm channel,
        /// or an ID containing 7016, 7011, 7012, 7014 or 7013P) shows one LED pair and one Clear
        /// Latch button. Every other module gets a Hi LED, a Lo LED and Clear buttons per alarm
        /// channel on the row of its DO checkbox, except IDs containing XV, which get no alarm
        /// controls. Exceptions are reported through EventCenter rather than thrown, so the
        /// constructor continues with whatever was built.
        /// </summary>
        private void InitDO()
        {
            bool defaultUI = true;
            int i = 0;
            try
            {
                int chWidth = 60;
                int MoreLBWid = 40;
                int StartLeft = 10; ;
                int h1 = 22;
                int h2 = 15;
                int h3 = 16;
                int DiffTop = 28;
                // Rows begin just below the DO heading; each branch resets this and advances it
                // per checkbox.
                int startTop = lbDOStatus.Top + lbDOStatus.Height + 5;
                if (alarmDOCnt == 1 || ID.IndexOf("7016") >= 0 || ID.IndexOf("7011") >= 0 || ID.IndexOf("7012") >= 0 || ID.IndexOf("7014") >= 0 || ID.IndexOf("7013P") >= 0)
                {
                    // Only this layout creates btnClearLatch, and GetAlarmDIOStatus reads it only
                    // under the same ID test, so that test must stay identical wherever it is
                    // repeated.
                    btnClearLatch = new System.Windows.Forms.Button[1];
                    startTop = lbDOStatus.Top + lbDOStatus.Height + 5;
                    lbLoAlarmStatus.Visible = false;
                    for (i = 0; i < DOCh; i++)
                    {
                        btnDO[i] = new System.Windows.Forms.CheckBox();
                        btnDO[i].Width = (int)this.lbDOStatus.Width;
                        btnDO[i].Height = (int)h3 + 2;
                        btnDO[i].Name = "DO:" + i.ToString();
                        btnDO[i].Text = "DO:" + i.ToString("D2");
                        btnDO[i].Tag = i;
                        btnDO[i].ForeColor = Color.Black;
                        btnDO[i].Location = new Point(lbDOStatus.Left + 10, startTop);
                        btnDO[i].Click += new EventHandler(DOButtonHandler);
                        // Rows step by checkbox height plus 5; with h3 = 16 the height is 18, so
                        // with the designer heading at top 8 and height 18 the checkboxes sit at
                        // 31, 54, 77 and so on.
                        startTop = startTop + btnDO[i].Height + 5;
                        Controls.Add(btnDO[i]);
                    }
                }
                else
                {
                    btnClearHi = new System.Windows.Forms.Button[DOCh];
                    //for 00x remote io model
                    startTop = lbDOStatus.Top + lbDOStatus.Height + 2;
                    // Same checkbox column but starting 2 pixels under the heading at the
                    // control's left margin and stepping 6 pixels between rows; the alarm LEDs and
                    // clear buttons later align to each btnDO[i].Top.
                    for (i = 0; i < DOCh; i++)
                    {
                        btnDO[i] = new System.Windows.Forms.CheckBox();
                        btnDO[i].Width = (int)this.lbDOStatus.Width;
                        btnDO[i].Height = (int)h3 + 2;
                        btnDO[i].Name = "DO:" + i.ToString();
                        btnDO[i].Text = "DO:" + i.ToString("D2");
                        btnDO[i].Tag = i;
                        btnDO[i].ForeColor = Color.Black;
                        btnDO[i].Location = new Point(StartLeft, startTop);
                        btnDO[i].Click += new EventHandler(DOButtonHandler);
                        startTop = btnDO[i].Top + btnDO[i].Height + 6;
                        Controls.Add(btnDO[i]);
                    }
                }
                // Second pass under the same ID test: place the alarm indicators, then move the
                // designer buttons and radios below the last checkbox.
                if (alarmDOCnt == 1 || ID.IndexOf("7016") >= 0 || ID.IndexOf("7011") >= 0 || ID.IndexOf("7012") >= 0 || ID.IndexOf("7014") >= 0 || ID.IndexOf("7013P") >= 0)
                {
                    i = 0;
                    lbHiAlarmStatus.Location = new Point(lbDOStatus.Left + lbDOStatus.Width + 20, lbDOStatus.Top);
                    lbHiAlarmStatus.Text = "Alarm Status";
                    // The single alarm pair is split over two rows: the high LED sits on the DO1
                    // row and the low LED on the DO0 row, matching GetAlarmDIOStatus, which lights
                    // the low LED from DO0 and the high LED from DO1. btnDO[1] is read, so this
                    // layout needs at least two DO channels.
                    lbHiAlarmDO[i] = new ledPic(65, i, Var.led_w, Var.led_h, Var.led_s);
                    lbHiAlarmDO[i].Name = "HiDO" + i.ToString();
                    lbHiAlarmDO[i].Tag = i;
                    lbHiAlarmDO[i].Location = new Point(this.lbHiAlarmStatus.Left, btnDO[1].Top);
                    Controls.Add(lbHiAlarmDO[i]);

                    lbLoAlarmDO[i] = new ledPic(64, i, Var.led_w, Var.led_h, Var.led_s);
                    lbLoAlarmDO[i].Name = "LoDO" + i.ToString();
                    lbLoAlarmDO[i].Tag = i;
                    lbLoAlarmDO[i].Location = new Point(this.lbHiAlarmDO[i].Left, btnDO[0].Top);
                    Controls.Add(lbLoAlarmDO[i]);

                    // Starts on the high LED's row; GetAlarmDIOStatus moves it vertically to
                    // whichever LED is lit.
                    btnClearLatch[0] = new Button();
                    btnClearLatch[0].Width = h1 + 30;
                    btnClearLatch[0].Height = h3 + 3;
                    btnClearLatch[0].Name = "CLath" + i.ToString();
                    btnClearLatch[0].Text = "Clear Latch";
                    btnClearLatch[0].Tag = 0;
                    btnClearLatch[0].Location = new Point(this.lbLoAlarmDO[i].Left + lbLoAlarmDO[i].Width + 5, this.lbHiAlarmDO[i].Top);
                    btnClearLatch[0].Click += new EventHandler(ClearCHAlarmLatchHandler);
                    Controls.Add(btnClearLatch[0]);
                    // Power-on and safe buttons go side by side under the last checkbox, the three
                    // radios stack beneath them, and the control's height and width follow the
                    // lowest radio and the safe button, so the size tracks the channel count.
                    btnPowerOn.Location = new Point(btnDO[DOCh - 1].Left, btnDO[DOCh - 1].Top + btnDO[DOCh - 1].Height + 5);
                    btnSafeValue.Location = new Point(btnPowerOn.Left + btnPowerOn.Width + 5, btnPowerOn.Top);
                    rdo_DO.Location = new Point(btnPowerOn.Left, btnPowerOn.Top + btnPowerOn.Height + 2);
                    rdo_PO.Location = new Point(rdo_DO.Left, rdo_DO.Top + rdo_DO.Height + 2);
                    rdo_SA.Location = new Point(rdo_DO.Left, rdo_PO.Top + rdo_PO.Height + 2);
                    Height = rdo_SA.Top + rdo_SA.Height + 5;
                    Width = btnSafeValue.Left + btnSafeValue.Width + 20;
                }
                else
                {
                    // For IDs containing 002, 003 or XV, or equal to tAD4P2C2 or 7026, the
                    // designer buttons and radios move under the checkbox column. Other IDs keep
                    // their designer positions and only receive the per-channel alarm controls.
                    if (ID.IndexOf("002") >= 0 || ID.IndexOf("003") >= 0 || ID == "tAD4P2C2" || ID.IndexOf("XV") >= 0 || ID == "7026")
                    {
                        btnPowerOn.Location = new Point(btnDO[0].Left, btnDO[DOCh - 1].Top + btnDO[DOCh - 1].Height + 10);
                        if (ID.IndexOf("XV") >= 0)
                        {
                            // XV modules show no safe value here, so this button, the safe radio
                            // and both alarm headings are hidden.
                            btnSafeValue.Visible = false;
                        }
                        else
                        {
                            btnSafeValue.Location = new Point(btnPowerOn.Left + btnPowerOn.Width + 10, btnPowerOn.Top);
                        }
                        rdo_DO.Location = new Point(btnPowerOn.Left, btnPowerOn.Top + btnPowerOn.Height + 5);
                        rdo_PO.Location = new Point(rdo_DO.Left, rdo_DO.Top + rdo_DO.Height + 5);
                        if (ID.IndexOf("XV") >= 0)
                        {
                            rdo_SA.Visible = false;
                        }
                        // rdo_SA is still positioned even when hidden; only Visible differs.
                        rdo_SA.Location = new Point(rdo_DO.Left, rdo_PO.Top + rdo_PO.Height + 5);
                        if (ID.IndexOf("XV") >= 0)
                        {
                            this.lbHiAlarmStatus.Visible = false;
                            this.lbLoAlarmStatus.Visible = false;
                        }
                        else
                        {
                            // Alarm headings sit right of the DO heading, the Lo heading 20 pixels
                            // after the Hi heading.
                            MoreLBWid = lbDOStatus.Left + lbDOStatus.Width + 5;
                            lbHiAlarmStatus.Location = new Point(MoreLBWid, lbDOStatus.Top);
                            lbLoAlarmStatus.Location = new Point(lbHiAlarmStatus.Left + lbHiAlarmStatus.Width + 20, lbHiAlarmStatus.Top);
                        }
                    }
                    else
                        MoreLBWid = lbHiAlarmStatus.Left;
                    // XV modules get no per-channel alarm controls, so lbHiAlarmDO, lbLoAlarmDO
                    // and the clear-button arrays stay empty for them; GetAlarmDIOStatus has its
                    // own XV branch that touches only btnDO.
                    if (ID.IndexOf("XV") >= 0)
                    {
                    }
                    else
                    {
                        // One row per alarm channel, aligned to btnDO[i].Top, so alarmDOCnt must
                        // not exceed DOCh. Hi LED and Clear go under the Hi heading, Lo LED and
                        // Clear under the Lo heading; both headings are re-positioned on every
                        // pass with the same values.
                        for (i = 0; i < alarmDOCnt; i++)
                        {
                            MoreLBWid = lbDOStatus.Left + lbDOStatus.Width + 20;
                            lbHiAlarmStatus.Left = MoreLBWid;
                            // Hi Alarm
                            lbHiAlarmDO[i] = new ledPic(1, i, Var.led_w, Var.led_h, Var.led_s);
                            lbHiAlarmDO[i].Name = "HiDO" + i.ToString();
                            lbHiAlarmDO[i].Tag = i;
                            lbHiAlarmDO[i].Location = new Point(MoreLBWid, btnDO[i].Top);
                            Controls.Add(lbHiAlarmDO[i]);
                            //Clear Hi Latch
                            btnClearHi[i] = new Button();
                            btnClearHi[i].Width = chWidth;
                            btnClearHi[i].Height = h3 + 6;
                            btnClearHi[i].Name = "CLath" + i.ToString();
                            btnClearHi[i].Text = "Clear";
                            btnClearHi[i].Tag = i;
                            btnClearHi[i].ForeColor = Color.Black;
                            // The Clear button sits right after the LED; its Tag i marks a
                            // high-latch clear for channel i.
                            btnClearHi[i].Location = new Point(MoreLBWid + lbHiAlarmDO[i].Width, btnDO[i].Top);
                            btnClearHi[i].Click += new EventHandler(ClearCHAlarmLatchHandler);
                            Controls.Add(btnClearHi[i]);
                            //Low Alarm
                            MoreLBWid = lbHiAlarmStatus.Left + lbHiAlarmStatus.Width + 15;
                            lbLoAlarmStatus.Left = MoreLBWid;
                            lbLoAlarmDO[i] = new ledPic(1, i, Var.led_w, Var.led_h, Var.led_s);
                            lbLoAlarmDO[i].Name = "LoDO" + i.ToString();
                            lbLoAlarmDO[i].Tag = i;
                            lbLoAlarmDO[i].Location = new Point(MoreLBWid, btnDO[i].Top);
                            Controls.Add(lbLoAlarmDO[i]);
                            btnClearLo[i] = new Button();
                            btnClearLo[i].Width = chWidth;
                            btnClearLo[i].Height = h3 + 6;
                            btnClearLo[i].Name = "CLath" + i.ToString();
                            btnClearLo[i].Text = "Clear";
                            // Tag i + 4 marks a low-latch clear: ClearCHAlarmLatchHandler treats
                            // tags below 4 as high and subtracts 4 from the rest, so channel 1's
                            // low button (Tag 5) clears the low latch of channel 1. The encoding
                            // holds for at most four alarm channels.
                            btnClearLo[i].Tag = i + 4;
                            btnClearLo[i].ForeColor = Color.Black;
                            btnClearLo[i].Location = new Point(MoreLBWid + lbLoAlarmDO[i].Width, btnDO[i].Top);
                            btnClearLo[i].Click += new EventHandler(ClearCHAlarmLatchHandler);
                            Controls.Add(btnClearLo[i]);
                        }
                    }
                    // Only XV and the 002/003/tAD4P2C2/7026 family are resized here; other IDs
                    // keep the designer size of 561 by 212.
                    if (ID.IndexOf("XV") >= 0)
                    {
                        Height = rdo_PO.Top + rdo_PO.Height + 30;
                        Width = btnPowerOn.Left + btnPowerOn.Width + 50;
                    }
                    else if (ID.IndexOf("002") >= 0 || ID.IndexOf("003") >= 0 || ID == "tAD4P2C2" || ID == "7026")
                    {
                        Height = rdo_SA.Top + rdo_SA.Height + 30;
                        Width = lbLoAlarmStatus.Left + lbLoAlarmStatus.Width + 30;
                    }
                }
                //Power On / Safe Status 
                if (gIO.module.autoConfig && !OffLineFlag && !gIO.isOffline)
                {
                    // With auto configuration on and both offline flags false, power-on and safe
                    // values cannot be set from this panel; UpdateAlarmDO repeats this check later
                    // but tests only gIO.isOffline.
                    btnPowerOn.Enabled = false;
                    btnSafeValue.Enabled = false;
                }
            }
            catch (Exception exc)
            {
                EventCenter.Raise(exc.Message , "Init DO failed ");
            }
        }


        #endregion

        #region DOHandler
        /// <summary>
        /// Writes a checkbox click to the device, and only while rdo_DO is selected; in the other
        /// modes the handler does nothing. The clicked channel's bit in doBit is updated first,
        /// then sent in one of three forms chosen by gIO.useProtocol and the module ID. The next
        /// GetAlarmDIOStatus call overwrites doBit from the device reply.
        /// </summary>
        private  void DOButtonHandler(object sender, System.EventArgs e)
        {
            if (rdo_DO.Checked != true)
            {
            }
            else
            {
                short retCode = 0;
                short index = 0;
                CmdDebug cmd = new CmdDebug("");

                // Raised before waitReady and lowered afterwards, so it is cleared whether or not
                // the write was attempted.
                Var.waitFlag = true;

                if (Var.waitReady())
                {
                    cmd = new CmdDebug("AI_DOOutput");
                    short temp = 0;
                    // Channel index from the checkbox Tag set in InitDO.
                    index = Int16.Parse(((Control)(CheckBox)sender).Tag.ToString());
                    if (btnDO[index].Checked == true)
                        doBit[index] = 1;
                    else
                        doBit[index] = 0;
                    // Three encodings: with useProtocol above 0 the single channel and its bit are
                    // sent; for IDs starting with 7016 two packed writes cover DO0-DO1 and
                    // DO2-DO3; otherwise one mask of all channels is sent with channel -1.
                    if (gIO.useProtocol > 0)
                        retCode = AIProtocol.SetAI_DOOutput(gIO, ref cmd, index, doBit[index]);
                    else if (gIO.module.ID.Substring(0, 4) == "7016")
                    {
                        // Example with doBit = {1,0,1,1}: the first write sends (0<<1)|1 = 1 and
                        // the second sends 16|(1<<1)|1 = 19; the second value always has 16 added.
                        temp = (short)((doBit[1] << 1) | doBit[0]);
                        retCode = AIProtocol.SetAI_DOOutput(gIO, ref cmd, -1, temp);
                        temp = (short)(16 | (doBit[3] << 1) | doBit[2]);
                        retCode = AIProtocol.SetAI_DOOutput(gIO, ref cmd, -1, temp);
                    }
                    else
                    {
                        // Packs doBit into a mask, channel i at bit i: doBit = {1,0,1} gives 1 + 0
                        // + 4 = 5. Adding equals OR here because each entry is 0 or 1.
                        for (int i = 0; i < DOCh; i++)
                        {
                            temp += (short)(doBit[i] << i);
                        }
                        retCode = AIProtocol.SetAI_DOOutput(gIO, ref cmd, -1, temp);
                    }
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Public refresh entry: stores the per-channel alarm modes and, by radio selection, either
        /// polls live outputs and alarms (rdo_DO) or re-reads the stored power-on or safe pattern
        /// (rdo_PO, rdo_SA). alarmArr is kept by reference and, for 7026, 87002 and tAD4P2C2,
        /// indexed for every DO channel, so it needs at least DOCh entries there.
        /// </summary>
        public void UpdateAlarmDO(short[] alarmArr)
        {
            chAlarmMode = alarmArr;
            if (rdo_DO.Checked)
            {
                // In live mode the set buttons are enabled unless auto configuration is on and the
                // connection is online.
                if (gIO.module.autoConfig && !gIO.isOffline)
                {
                    btnPowerOn.Enabled = false;
                    btnSafeValue.Enabled = false;
                }
                else
                {
                    btnPowerOn.Enabled = true;
                    btnSafeValue.Enabled = true;
                }
                GetAlarmDIOStatus();

            }
            else if (rdo_PO.Checked || rdo_SA.Checked)
            {
                // While a stored pattern is shown nothing can be saved, so both set buttons stay
                // disabled.
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                GetPowerOnSafeConfig();
            }
        }

        /// <summary>
        /// Clears alarm latches for a clicked Clear or Clear Latch button inside the waitFlag
        /// guard. ID LC291 clears the channel-0 high latch; modules with fewer than three AI
        /// channels clear high then low with channel -1, whichever button was clicked; all others
        /// decode the button Tag.
        /// </summary>
        private void ClearCHAlarmLatchHandler(object sender, System.EventArgs e)
        {
            short retCode = 0;
            short chIndex = 0;
            short Layer = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (gIO.module.ID == "LC291")
                {
                    retCode = ClearAlarmLatch(0, 1);
                }
                else if (AICh < 3)
                {
                    retCode = ClearAlarmLatch(-1, 1);
                    retCode = ClearAlarmLatch(-1, 0);
                }
                else
                {
                    // Tags below 4 come from btnClearHi (channel = tag, high latch), 4 and above
                    // from btnClearLo (channel = tag - 4, low latch). Example: Tag 6 clears the
                    // low latch of channel 2.
                    chIndex = Int16.Parse(((Control)(Button)sender).Tag.ToString());
                    if (chIndex < 4)
                        retCode = ClearAlarmLatch(chIndex, 1);
                    else
                        retCode = ClearAlarmLatch((short)(chIndex - 4), 0);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Clears one latch: hilo 0 selects low and any other value high, passed on to
        /// ClearAI_AlarmLatch as 0 or 1, and the command name carries the channel number. With
        /// OffLineFlag set nothing is sent and 0 is returned.
        /// </summary>
        public short ClearAlarmLatch(short chIndex, short hilo)
        {
            short retCode = 0;
            CmdDebug cmd = new CmdDebug("");
            if (!OffLineFlag)
            {
                if (hilo == 0)
                {
                    cmd = new CmdDebug("Clear_Low_AlarmLatch_" + chIndex.ToString());
                    retCode = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 0, chIndex);
                }
                else
                {
                    cmd = new CmdDebug("Clear_High_AlarmLatch_" + chIndex.ToString());
                    retCode = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 1, chIndex);
                }
            }
            return retCode;

        }
        /// <summary>
        /// Clears low then high latches with channel -1; only the high clear's return code is
        /// returned, and with OffLineFlag set it returns 0 without sending.
        /// </summary>
        public short ClearAlarmLatch()
        {
            short retCode = 0;
            CmdDebug cmd = new CmdDebug("");
            if (!OffLineFlag)
            {
                cmd = new CmdDebug("Clear_Low_AlarmLatch");
                retCode = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 0, -1);
                cmd = new CmdDebug("Clear_High_AlarmLatch");
                retCode = AIProtocol.ClearAI_AlarmLatch(gIO, ref cmd, 1, -1);
            }
            return retCode;
        }
        #endregion

        #region AlarmStatus

        /// <summary>
        /// Reads live DO and alarm state and refreshes checkboxes, LEDs and clear buttons. Offline
        /// the mask is rebuilt from doBit, so the display echoes the last local state; online one
        /// status read fills alarmMode and the DO mask. On success one of four branches applies:
        /// per-channel modes (7026, 87002, tAD4P2C2), XV, module-wide alarm active, or alarm off.
        /// On failure the command and reply in tCmd go to the console and the controls stay as they
        /// were.
        /// </summary>
        private short GetAlarmDIOStatus()
        {
            short retCode = 0;
            short dioON = 0;
            short digitalValue = 0;
            uint digInt = 0;
            CmdDebug tCmd = new CmdDebug("GetAlarmStatus_DIO");
            if (OffLineFlag)
            {
                for (int i = 0; i < DOCh; i++)
                {
                    dioON += (short)(doBit[i] << i);
                }
                retCode = 0;
            }
            else
            {
                retCode = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref tCmd, ref alarmMode, ref dioON, ref digitalValue);

            }

            if (retCode == 0)
            {
                // Replaces doBit with the device state; every branch below reads it to set the
                // checkboxes.
                Protocol.toBinary((uint)dioON, DOCh, doBit);
                // Here the alarm mode comes per channel from chAlarmMode rather than from
                // alarmMode; 7026 and 87002 are tested on gIO.module.ID and tAD4P2C2 on ID, which
                // returns the same value.
                if (gIO.module.ID == "7026" || gIO.module.ID == "87002" || ID == "tAD4P2C2")
                {
                    for (short i = 0; i < DOCh; i++)
                    {
                        // Mode 2 enables both clear buttons of the channel; other modes disable
                        // them.
                        if (chAlarmMode[i] == 2)
                        {
                            btnClearHi[i].Enabled = true;
                            btnClearLo[i].Enabled = true;
                        }
                        else
                        {
                            btnClearHi[i].Enabled = false;
                            btnClearLo[i].Enabled = false;
                        }
                        // A channel with any alarm mode follows the alarm, so its checkbox is
                        // disabled and only mirrors doBit; getDOAlarmON uses this Enabled state to
                        // decide which LEDs it may light.
                        if (chAlarmMode[i] != 0)
                        {
                            btnDO[i].Enabled = false;
                            btnDO[i].Checked = false;
                            if (doBit[i] == 1)
                                btnDO[i].Checked = true;
                            else
                                btnDO[i].Checked = false;
                        }
                        else
                        {
                            btnDO[i].Enabled = true;
                            btnDO[i].Enabled = true;

                            // Manual channels show no alarm: their LEDs are disabled here and
                            // getDOAlarmON paints them off because the checkbox is enabled.
                            lbHiAlarmDO[i].Enabled = false;
                            lbLoAlarmDO[i].Enabled = false;
                            if (doBit[i] == 1)
                                btnDO[i].Checked = true;
                            else
                                btnDO[i].Checked = false;
                        }
                    }
                    // Must run after the Enabled states above are set, since it reads
                    // btnDO[i].Enabled per channel.
                    getDOAlarmON();
                }
                else if (ID.IndexOf("XV") >= 0)  // 7024
                {
                    // XV modules have no alarm controls; every checkbox is enabled and mirrors
                    // doBit.
                    for (short i = 0; i < DOCh; i++)
                    {
                        btnDO[i].Enabled = true;
                        btnDO[i].Enabled = true;

                        if (doBit[i] == 1)
                            btnDO[i].Checked = true;
                        else
                            btnDO[i].Checked = false;
                    }
                }
                else if (alarmMode > 0)// do bit not include in the returned value
                {
                    // Single-alarm layout with the alarm active: DO0 and DO1 are locked to the
                    // alarm, DO0 drives the low LED and DO1 the high LED, and the Clear Latch
                    // button appears only in mode 2.
                    if (alarmDOCnt == 1 || ID.IndexOf("7016") >= 0 || ID.IndexOf("7011") >= 0 || ID.IndexOf("7012") >= 0 || ID.IndexOf("7014") >= 0 || ID.IndexOf("7013P") >= 0)
                    {
                        if (alarmMode == 2)
                        {
                            btnClearLatch[0].Visible = true;
                            btnClearLatch[0].Enabled = true;
                        }
                        else
                        {
                            btnClearLatch[0].Visible = false;
                        }

                        btnDO[0].Enabled = false;
                        btnDO[1].Enabled = false;
                        btnDO[0].Checked = false;
                        btnDO[1].Checked = false;

                        // The Clear Latch button follows the lit LED; when DO0 and DO1 are both 1
                        // it ends on the high LED row because DO1 is checked second.
                        if (doBit[0] == 1)
                        {
                            btnDO[0].Checked = true;
                            SetAlarmColor(lbLoAlarmDO[0], true);
                            btnClearLatch[0].Top = lbLoAlarmDO[0].Top;
                        }
                        else
                        {
                            btnDO[0].Checked = false;
                            SetAlarmColor(lbLoAlarmDO[0], false);
                        }
                        if (doBit[1] == 1)
                        {
                            btnDO[1].Checked = true;
                            SetAlarmColor(lbHiAlarmDO[0], true);
                            btnClearLatch[0].Top = lbHiAlarmDO[0].Top;
                        }
                        else
                        {
                            btnDO[1].Checked = false;
                            SetAlarmColor(lbHiAlarmDO[0], false);
                        }
                    }
                    else
                    {
                        // Per-channel layout with the module-wide mode active: every checkbox
                        // becomes read-only and mode 2 enables all clear buttons, then
                        // getDOAlarmON lights LEDs for the disabled channels, which here means all
                        // of them.
                        for (short i = 0; i < DOCh; i++)
                        {
                            if (alarmMode == 2)
                            {
                                btnClearHi[i].Enabled = true;
                                btnClearLo[i].Enabled = true;
                            }
                            else
                            {
                                btnClearHi[i].Enabled = false;
                                btnClearLo[i].Enabled = false;
                            }
                            btnDO[i].Enabled = false;
                            btnDO[i].Checked = false;
                            if (doBit[i] == 1)
                                btnDO[i].Checked = true;
                            else
                                btnDO[i].Checked = false;
                        }
                        getDOAlarmON();
                    }
                }
                else
                {
                    // Alarm off in the single-alarm layout: outputs return to manual control, so
                    // checkboxes are enabled and mirror doBit, both LEDs take the off color and
                    // the latch button is disabled.
                    if (alarmDOCnt == 1 || ID.IndexOf("7016") >= 0 || ID.IndexOf("7011") >= 0 || ID.IndexOf("7012") >= 0 || ID.IndexOf("7014") >= 0 || ID.IndexOf("7013P") >= 0)  // add on 11.30 for 7012
                    {

                        for (short i = 0; i < DOCh; i++)
                        {

                            btnDO[i].Enabled = true;
                            btnDO[i].Enabled = true;
                            if (doBit[i] == 1)
                                btnDO[i].Checked = true;
                            else
                                btnDO[i].Checked = false;
                        }
                        //one alarm DO(DO0) invole 2 DO, one for HI, the others for LO
                        SetAlarmColor(lbHiAlarmDO[0], false);
                        SetAlarmColor(lbLoAlarmDO[0], false);
                        btnClearLatch[0].Enabled = false;

                    }

                    else
                    {
                        // Same for the per-channel layout: enabled checkboxes, disabled and
                        // off-colored LEDs, and disabled clear buttons for each DO channel.
                        for (short i = 0; i < DOCh; i++)
                        {
                            btnDO[i].Enabled = true;
                            btnDO[i].Enabled = true;

                            lbHiAlarmDO[i].Enabled = false;
                            lbLoAlarmDO[i].Enabled = false;
                            if (doBit[i] == 1)
                                btnDO[i].Checked = true;
                            else
                                btnDO[i].Checked = false;
                            SetAlarmColor(lbHiAlarmDO[i], false);
                            SetAlarmColor(lbLoAlarmDO[i], false);

                            btnClearHi[i].Enabled = false;
                            btnClearLo[i].Enabled = false;
                        }
                    }
                }
            }
            else
            {
                // Diagnostic output only; retCode is still returned, and UpdateAlarmDO does not
                // use it.
                Console.WriteLine("cmd name {0} , cmd {1}, rec {2}", tCmd.cmdName, tCmd.cmd, tCmd.rec);
            }
            return retCode;
        }

        /// <summary>
        /// Paints an LED with the alarm-on or alarm-off color built from the RGB parts held in Var.
        /// </summary>
        private void SetAlarmColor(ledPic lbAlarm, bool onStatus)
        {
            if (onStatus)
            {
                lbAlarm.SetColor(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
            }
            else
            {
                lbAlarm.SetColor(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
            }
        }

        /// <summary>
        /// Reads high and low alarm flags for all channels (channel -1) into one byte per alarm
        /// channel and paints the LEDs. A channel whose checkbox is enabled is under manual
        /// control, so its LEDs are painted off whatever the flags say; otherwise the LED is
        /// enabled and lit when its flag is 1. Callers must set btnDO Enabled first. On a failed
        /// read nothing changes, including preAlarmHiOn and preAlarmLoOn.
        /// </summary>
        private void getDOAlarmON()
        {
            short retCode = 0;
            uint hiON = 0;
            uint loON = 0;
            byte[] HiAlarm = new byte[alarmDOCnt];
            byte[] LoAlarm = new byte[alarmDOCnt];
            short index = 0;
            CmdDebug tCmd = new CmdDebug("GetAIAlarmON_HiLo");
            retCode = AIProtocol.GetAIAlarmON_HiLo(gIO, ref tCmd, -1, ref hiON, ref loON, HiAlarm, LoAlarm);
            if (retCode == 0)
            {
                for (index = 0; index < alarmDOCnt; index++)
                {
                    // Example: with HiAlarm = {0,1} and only channel 0's checkbox enabled, channel
                    // 0's high LED is painted off and channel 1's is lit.
                    if (btnDO[index].Enabled)
                        SetAlarmColor(lbHiAlarmDO[index], false);
                    else
                    {
                        lbHiAlarmDO[index].Enabled = true;
                        if (HiAlarm[index] == 1)
                            SetAlarmColor(lbHiAlarmDO[index], true);
                        else
                            SetAlarmColor(lbHiAlarmDO[index], false);
                    }
                }
                // The raw masks are stored as int so that -1 can stand for no reading.
                preAlarmHiOn = (int)hiON;
                for (index = 0; index < alarmDOCnt; index++)
                {
                    if (btnDO[index].Enabled)
                        SetAlarmColor(lbLoAlarmDO[index], false);
                    else
                    {
                        lbLoAlarmDO[index].Enabled = true;
                        if (LoAlarm[index] == 1)
                            SetAlarmColor(lbLoAlarmDO[index], true);
                        else
                            SetAlarmColor(lbLoAlarmDO[index], false);
                    }
                }

                preAlarmLoOn = (int)loON;
            }
        }

        #endregion

        #region Power On/Safe Value

        /// <summary>
        /// Packs powerOnBit and safeBit into masks, channel i at bit i, and sends both in one call,
        /// so setting one value always re-sends the other's current array. Example: powerOnBit =
        /// {1,1,0,1} gives 1 + 2 + 0 + 8 = 11. The cached masks are updated only on a zero return
        /// code.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short retCode = 0;
            CmdDebug cmd = new CmdDebug("SetPower_Safe_AI");
            ushort powerOn = 0;
            ushort safeVal = 0;
            for (int i = 0; i < DOCh; i++)
            {
                powerOn += (ushort)(powerOnBit[i] << i);
            }
            for (int i = 0; i < DOCh; i++)
            {
                safeVal += (ushort)(safeBit[i] << i);
            }
            retCode = AIProtocol.SetPower_Safe_AI(gIO, ref cmd, powerOn, safeVal);
            if (retCode == 0)
            {
                powerONValue = powerOn;
                safeValue = safeVal;
            }
            return retCode;
        }

        /// <summary>
        /// Reads the stored power-on and safe masks, caches them and expands them into powerOnBit
        /// and safeBit. Whether or not the read succeeds, every DO checkbox is then disabled and,
        /// under rdo_PO or rdo_SA, shows the matching pattern; under rdo_DO the check states are
        /// left alone. Called from the constructor, UpdateAlarmDO and both set buttons.
        /// </summary>
        public short GetPowerOnSafeConfig()
        {
            short retCode = 0;
            ushort getPowerOn = 0;
            ushort getSafeVal = 0;
            CmdDebug cmd = new CmdDebug("GetPower_Safe_AI");
            retCode = AIProtocol.GetPower_Safe_AI(gIO, ref cmd, ref getPowerOn, ref getSafeVal);
            if (retCode == 0)
            {
                powerONValue = getPowerOn;
                safeValue = getSafeVal;
                // Expanded with gIO.module.doCh, the same count DOCh returns, so the expansion
                // matches the arrays sized in the constructor.
                Protocol.toBinary((uint)getPowerOn, gIO.module.doCh, powerOnBit);
                Protocol.toBinary((uint)getSafeVal, gIO.module.doCh, safeBit);
            }
            for (short i = 0; i < DOCh; i++)
            {
                btnDO[i].Enabled = false;
                if (rdo_PO.Checked)
                {
                    if (powerOnBit[i] == 1)
                        btnDO[i].Checked = true;
                    else
                        btnDO[i].Checked = false;
                }
                else if (rdo_SA.Checked)
                {
                    if (safeBit[i] == 1)
                        btnDO[i].Checked = true;
                    else
                        btnDO[i].Checked = false;
                }
            }
            return retCode;
        }

        #endregion
        #region PublicPeoperty
        /// <summary>
        /// Each property reads through gIO.module on every access, so it reflects the module object
        /// gIO holds at that moment.
        /// </summary>
        private string ID
        {
            get { return gIO.module.ID; }
        }

        private short DOCh
        {
            get { return gIO.module.doCh; }
        }

        private short DICh
        {
            get { return gIO.module.diCh; }
        }

        private short AICh
        {
            get { return gIO.module.aiCh; }
        }
        #endregion
        #region Power/Safe Button Click
        /// <summary>
        /// Takes the current outputs as the new power-on pattern while keeping safeBit as last
        /// read, writes both, then re-reads them so the arrays and caches show what the device
        /// stored. The alarm masks are reset to -1. The read-back runs even when waitReady fails
        /// and leaves all DO checkboxes disabled until the next UpdateAlarmDO.
        /// </summary>
        private void btnSetPowerOn_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            Document.LoadSystemPara();
            preAlarmLoOn = -1;
            preAlarmHiOn = -1;
            for (i = 0; i < DOCh; i++)
            {
                powerOnBit[i] = doBit[i];
            }
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                SetPowerOnSafeValue();
            }
            GetPowerOnSafeConfig();
            Var.waitFlag = false;
        }

        /// <summary>
        /// Same as the power-on button but copies doBit into safeBit; powerOnBit is re-sent
        /// unchanged.
        /// </summary>
        private void btnSetSafeValue_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            for (i = 0; i < DOCh; i++)
            {
                safeBit[i] = doBit[i];
            }
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                SetPowerOnSafeValue();
            }
            GetPowerOnSafeConfig();
            Var.waitFlag = false;
        }
        #endregion

        #region LanguageConfig
        /// <summary>
        /// Applies the configured font and the translated captions. Each control's trimmed Text is
        /// looked up in gIO.uiName and the first match's index selects the replacement in
        /// gIO.uiValue, so both lists must stay parallel. Matched labels, buttons and checkboxes
        /// get fixed heights. Panels and tab pages are walked, panels inside tab pages one level
        /// further; combo boxes, text boxes, numeric inputs and list boxes keep their text.
        /// </summary>
        void LoadUIText()
        {
            Document.LoadSystemPara();
            FontStyle uiStyle = FontStyle.Regular;
            float uiSize = 10;
            int i = 0;
            Document.LoadUIText(ref gIO);
            try
            {
                foreach (System.Windows.Forms.Control CT in Controls)
                {
                    // Font per control: fontStype 0 gives regular and anything else bold, fontType
                    // 0 gives Arial and anything else Tahoma, at Var.fontSize. Fonts are assigned
                    // only to top-level controls here.
                    if (Var.fontStype == 0)
                        uiStyle = FontStyle.Regular;
                    else
                        uiStyle = FontStyle.Bold;
                    uiSize = Var.fontSize;
                    if (Var.fontType == 0)//Arial
                    {
                        CT.Font = new System.Drawing.Font("Arial", uiSize, uiStyle);
                    }
                    else//"Tahoma"
                    {
                        CT.Font = new System.Drawing.Font("Tahoma", uiSize, uiStyle);
                    }
                    if (CT is ComboBox)
                    {
                    }
                    else if (CT is Panel)
                    {
                        Panel panel = (Panel)CT;
                        foreach (System.Windows.Forms.Control SubCT in panel.Controls)
                        {
                            if (SubCT is ComboBox)
                            {
                            }
                            else if (SubCT is TextBox)
                            {
                            }
                            else if (SubCT is NumericUpDown)
                            {
                            }
                            else if (SubCT is ListBox)
                            {
                            }
                            else
                            {

                                i = 0;
                                // Example: if uiName holds "Clear" at index 3, a child whose text
                                // is " Clear " gets uiValue[3]; a text with no match stays as it
                                // is.
                                foreach (string s in gIO.uiName)
                                {
                                    if (SubCT.Text.Trim() == s)
                                    {
                                        SubCT.Text = gIO.uiValue[i];
                                        if (SubCT is Label)
                                        {
                                            SubCT.Height = 20;
                                        }
                                        else if (SubCT is Button)
                                        {
                                            SubCT.Height = 26;
                                        }
                                        else if (SubCT is CheckBox)
                                        {
                                            SubCT.Height = 25;
                                        }
                                        break;
                                    }
                                    i++;
                                }
                            }
                        }
                    }
                    else if (CT is TabControl)
                    {
                        // Tab page titles are translated first, then each page's controls.
                        TabControl TC = (TabControl)CT;
                        for (int j = 0; j < TC.TabPages.Count; j++)
                        {
                            i = 0;
                            foreach (string s in gIO.uiName)
                            {
                                if (TC.TabPages[j].Text.Trim() == s)
                                {
                                    TC.TabPages[j].Text = gIO.uiValue[i];
                                    break;
                                }
                                i++;
                            }
                            foreach (System.Windows.Forms.Control SubCT in TC.TabPages[j].Controls)
                            {
                                if (SubCT is ComboBox)
                                {
                                }
                                else if (SubCT is TextBox)
                                {
                                }
                                else if (SubCT is NumericUpDown)
                                {
                                }
                                else if (SubCT is ListBox)
                                {
                                }
                                else if (SubCT is Panel)
                                {
                                    Panel panel = (Panel)SubCT;
                                    foreach (System.Windows.Forms.Control Cont in panel.Controls)
                                    {
                                        if (Cont is ComboBox)
                                        {
                                        }
                                        else if (Cont is TextBox)
                                        {
                                        }
                                        else if (Cont is NumericUpDown)
                                        {
                                        }
                                        else if (Cont is ListBox)
                                        {
                                        }
                                        else if (Cont is Panel)
                                        {
                                            Panel subPanel = (Panel)Cont;
                                            foreach (System.Windows.Forms.Control subCont in subPanel.Controls)
                                            {
                                                if (subCont is ComboBox)
                                                {
                                                }
                                                else if (subCont is TextBox)
                                                {
                                                }
                                                else if (subCont is NumericUpDown)
                                                {
                                                }
                                                else if (subCont is ListBox)
                                                {
                                                }
                                                else if (subCont is Panel)
                                                {
                                                }
                                                else
                                                {
                                                    i = 0;
                                                    foreach (string s in gIO.uiName)
                                                    {
                                                        if (subCont.Text.Trim() == s)
                                                        {
                                                            subCont.Text = gIO.uiValue[i];
                                                            if (subCont is Label)
                                                            {
                                                                subCont.Height = 20;
                                                            }
                                                            else if (subCont is Button)
                                                            {
                                                                subCont.Height = 26;
                                                            }
                                                            else if (subCont is CheckBox)
                                                            {
                                                                subCont.Height = 25;
                                                            }
                                                            break;
                                                        }
                                                        i++;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            i = 0;
                                            foreach (string s in gIO.uiName)
                                            {
                                                if (Cont.Text.Trim() == s)
                                                {
                                                    Cont.Text = gIO.uiValue[i];
                                                    if (Cont is Label)
                                                    {
                                                        Cont.Height = 20;
                                                    }
                                                    else if (Cont is Button)
                                                    {
                                                        Cont.Height = 26;
                                                    }
                                                    else if (Cont is CheckBox)
                                                    {
                                                        Cont.Height = 26;
                                                    }
                                                    break;
                                                }
                                                i++;
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    i = 0;
                                    foreach (string s in gIO.uiName)
                                    {
                                        if (SubCT.Text.Trim() == s)
                                        {
                                            SubCT.Text = gIO.uiValue[i];
                                            if (SubCT is Label)
                                            {
                                                SubCT.Height = 20;
                                            }
                                            else if (SubCT is Button)
                                            {
                                                SubCT.Height = 26;
                                            }
                                            else if (SubCT is CheckBox)
                                            {
                                                SubCT.Height = 25;
                                            }
                                            break;
                                        }
                                        i++;
                                    }
                                }
                            }
                        }
                    }
                    else if (CT is ListBox)
                    {
                    }
                    else
                    {
                        // Top-level controls that are not containers are matched here, including
                        // the runtime checkboxes, LEDs and clear buttons from InitDO.
                        i = 0;
                        foreach (string s in gIO.uiName)
                        {
                            if (CT.Text.Trim() == s)
                            {
                                CT.Text = gIO.uiValue[i];
                                if (CT is Label)
                                {
                                    CT.Height = 20;
                                }
                                else if (CT is Button)
                                {
                                    CT.Height = 26;
                                }
                                else if (CT is CheckBox)
                                {
                                    CT.Height = 25;
                                }
                                break;
                            }
                            i++;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                EventCenter.Raise(exc.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Records each captioned control's name and trimmed text into gIO through
        /// Document.AddUITextToIO, giving the source strings LoadUIText later matches. Tab page
        /// titles are always recorded, even when empty, and tab controls inside tab pages are
        /// walked one level; other controls are recorded only with non-empty text. Combo boxes,
        /// text boxes and list boxes are skipped, numeric inputs only inside tab pages. A top-level
        /// panel falls to the last branch, which records only its own caption.
        /// </summary>
        void GetUIText()
        {
            String Name = String.Empty, Text = String.Empty, ini = String.Empty;
            try
            {
                foreach (System.Windows.Forms.Control CT in Controls)
                {
                    if (CT is ComboBox)
                    {
                    }
                    else if (CT is TextBox)
                    {
                    }
                    else if (CT is TabControl)
                    {
                        TabControl TC = (TabControl)CT;
                        for (int j = 0; j < TC.TabPages.Count; j++)
                        {
                            Name = TC.TabPages[j].Name.Trim();
                            Text = TC.TabPages[j].Text.Trim();
                            Document.AddUITextToIO(Name, Text, gIO);
                            foreach (System.Windows.Forms.Control SubCT in TC.TabPages[j].Controls)
                            {
                                if (SubCT is ComboBox)
                                {
                                }
                                else if (SubCT is TextBox)
                                {
                                }
                                else if (SubCT is NumericUpDown)
                                {
                                }
                                else if (SubCT is ListBox)
                                {
                                }
                                else if (SubCT is TabControl)
                                {
                                    TabControl TCS = (TabControl)SubCT;
                                    for (int i = 0; i < TCS.TabPages.Count; i++)
                                    {
                                        Name = TCS.TabPages[i].Name.Trim();
                                        Text = TCS.TabPages[i].Text.Trim();
                                        Document.AddUITextToIO(Name, Text, gIO);
                                        foreach (System.Windows.Forms.Control SubCont in TCS.TabPages[i].Controls)
                                        {
                                            if (SubCont is ComboBox)
                                            {
                                            }
                                            else if (SubCont is TextBox)
                                            {
                                            }
                                            else if (SubCont is NumericUpDown)
                                            {
                                            }
                                            else if (SubCont is ListBox)
                                            {
                                            }
                                            else
                                            {
                                                Name = SubCont.Name.Trim();
                                                Text = SubCont.Text.Trim();
                                                if (Text != string.Empty && Text != null)
                                                {
                                                    Document.AddUITextToIO(Name, Text, gIO);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    Name = SubCT.Name.Trim();
                                    Text = SubCT.Text.Trim();
                                    if (Text != string.Empty && Text != null)
                                    {
                                        Document.AddUITextToIO(Name, Text, gIO);
                                    }
                                }
                            }
                        }
                    }
                    else if (CT is ListBox)
                    {
                    }
                    else
                    {
                        Name = CT.Name.Trim();
                        Text = CT.Text.Trim();
                        if (Text != string.Empty && Text != null)
                        {
                            Document.AddUITextToIO(Name, Text, gIO);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                EventCenter.Raise(exc.Message, "Exception at SaveUILanguage");
            }
        }
        #endregion
	}
}
