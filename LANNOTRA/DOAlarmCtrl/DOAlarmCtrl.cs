/*
 * Builds a Windows Forms panel of digital output checkboxes, high and low alarm LEDs and
 * latch-clear buttons for an I/O module, and drives the module through AIProtocol calls. The
 * constructor sizes per-channel arrays from gIO.module, then InitDO lays out the controls in one
 * of two shapes chosen by alarmDOCnt and the module ID, and a UI text pass translates the captions
 * last. The three radio buttons choose what the checkboxes show: live outputs read by
 * GetAlarmDIOStatus, or the stored power-on or safe masks read by GetPowerOnSafeConfig. doBit,
 * powerOnBit and safeBit hold one 0/1 byte per output channel, and each is packed into a bit mask
 * with channel i at bit i before sending. UpdateAlarmDO is the public refresh entry point, and it
 * dispatches on the selected radio button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LANNOTRA;
using System.Reflection;

namespace LANNOTRA
{
    /// <summary>
    /// Keeps a reference to the shared CIO object rather than copies of its values. The module ID
    /// and channel counts are read through it on every use, so they follow whatever module gIO
    /// currently holds.
    /// </summary>
    public class DOAlarmCtrl : UserControl
    {
        /// <summary>
        /// Designer container that no code in this class assigns, so Dispose only acts on it if
        /// something else sets it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RadioButton rdo_SA;
        private RadioButton rdo_PO;
        private RadioButton rdo_DO;
        private Button btnSafeValue;
        private Button btnPowerOn;
        private Label lbDOStatus;
        private Label lbHiAlarmStatus;
        private Label lbLoAlarmStatus;
        /// <summary>
        /// Shared module and connection state passed to every AIProtocol call. It is also the
        /// source of ID, DOCh and AICh and of the language tables uiName and uiValue.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Offline choice made at construction. When true, latch clears send nothing and
        /// GetAlarmDIOStatus rebuilds status from doBit instead of reading the module; other checks
        /// use gIO.isOffline instead.
        /// </summary>
        private Boolean OffLineFlag;
        /// <summary>
        /// One byte per DO channel, 1 meaning on, sized DOCh. GetPowerOnSafeConfig fills it from
        /// the module, and the power-on button overwrites it from doBit before SetPowerOnSafeValue
        /// packs it.
        /// </summary>
        public Byte[] powerOnBit;
        /// <summary>
        /// Same layout as powerOnBit for the safe mask; the safe button overwrites it from doBit
        /// before it is packed and sent.
        /// </summary>
        public Byte[] safeBit;
        /// <summary>
        /// Number of alarm channels from the constructor argument. It sizes the LED and
        /// clear-button arrays and the flag buffers in getDOAlarmON, and a value of 1 forces the
        /// single LED pair layout.
        /// </summary>
        private Int16 alarmDOCnt;
        /// <summary>
        /// Latest known state of each DO channel as 0 or 1. Checkbox clicks and GetAlarmDIOStatus
        /// write it, and a set button copies it into powerOnBit or safeBit.
        /// </summary>
        private Byte[] doBit;
        /// <summary>
        /// Packed power-on and safe masks from the last successful read or write, with bit i
        /// holding channel i.
        /// </summary>
        private UInt16 powerONValue;
        private UInt16 safeValue;
        /// <summary>
        /// Module-wide alarm mode, filled by reference in GetAlarmDIOStatus. A value of 0 leaves
        /// the checkboxes enabled, a value above 0 locks them, and 2 also enables the clear
        /// buttons.
        /// </summary>
        public Int16 alarmMode;
        /// <summary>
        /// Per-channel alarm modes, read only for the 7026, 87002 and tAD4P2C2 IDs. UpdateAlarmDO
        /// replaces this array with its argument, which must hold at least DOCh entries.
        /// </summary>
        private Int16[] chAlarmMode;
        /// <summary>
        /// One checkbox per DO channel, each with its index in Tag. Depending on the radio buttons
        /// they show either the live outputs or a stored mask.
        /// </summary>
        private CheckBox[] btnDO;
        /// <summary>
        /// High and low alarm LEDs. In the combined layout only entry 0 of each is created;
        /// otherwise there is one per alarm channel.
        /// </summary>
        private ledPic[] lbHiAlarmDO;
        private ledPic[] lbLoAlarmDO;
        /// <summary>
        /// High-latch Clear buttons, each with the channel index in Tag.
        /// </summary>
        private Button[] btnClearHi;
        /// <summary>
        /// Low-latch Clear buttons, each with Tag set to the channel index plus 4 so the shared
        /// handler can tell them from the high buttons.
        /// </summary>
        private Button[] btnClearLo;
        /// <summary>
        /// Holds the single Clear Latch button, which is created only in the combined layout.
        /// </summary>
        private Button[] btnClearLatch;

        /// <summary>
        /// Set from the executing assembly's name and version in the constructor; protoVer is left
        /// empty by this class.
        /// </summary>
        public String assemName = String.Empty;
        public String assemVer = String.Empty;
        public String protoVer = String.Empty;

        /// <summary>
        /// Raw high and low alarm masks from the last successful getDOAlarmON read. A value of -1
        /// means no reading yet; it is the starting value and is restored by the power-on button.
        /// </summary>
        private int preAlarmHiOn = -1;
        private int preAlarmLoOn = -1;

        private ComponentUICtrl uiCtrl;		//ui text control

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child controls in Controls, including those built at run time, are disposed by
            // base.Dispose; components covers only designer components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Sets rdo_DO checked so the panel opens in live-output mode. The positions set here are
        /// defaults that InitDO moves for most module IDs, and the three radio buttons form one
        /// group because they share this control as parent.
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
            // 
            // rdo_SA
            // 
            this.rdo_SA.Location = new System.Drawing.Point(359, 50);
            this.rdo_SA.Name = "rdo_SA";
            this.rdo_SA.Size = new System.Drawing.Size(181, 23);
            this.rdo_SA.TabIndex = 74;
            this.rdo_SA.Text = "Read Safe Value";
            // 
            // rdo_PO
            // 
            this.rdo_PO.Location = new System.Drawing.Point(361, 32);
            this.rdo_PO.Name = "rdo_PO";
            this.rdo_PO.Size = new System.Drawing.Size(197, 19);
            this.rdo_PO.TabIndex = 73;
            this.rdo_PO.Text = "Read Power On Value";
            // 
            // rdo_DO
            // 
            this.rdo_DO.Checked = true;
            this.rdo_DO.Location = new System.Drawing.Point(361, 11);
            this.rdo_DO.Name = "rdo_DO";
            this.rdo_DO.Size = new System.Drawing.Size(111, 20);
            this.rdo_DO.TabIndex = 72;
            this.rdo_DO.Text = "Read DO";
            // 
            // btnSafeValue
            // 
            this.btnSafeValue.Location = new System.Drawing.Point(179, 47);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(167, 26);
            this.btnSafeValue.TabIndex = 71;
            this.btnSafeValue.Text = "Set [Safe Value]";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSetSafeValue_Click);
            // 
            // btnPowerOn
            // 
            this.btnPowerOn.Location = new System.Drawing.Point(179, 11);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(168, 26);
            this.btnPowerOn.TabIndex = 70;
            this.btnPowerOn.Text = "Set [Power On Value]";
            this.btnPowerOn.Click += new System.EventHandler(this.btnSetPowerOn_Click);
            // 
            // lbDOStatus
            // 
            this.lbDOStatus.Location = new System.Drawing.Point(10, 8);
            this.lbDOStatus.Name = "lbDOStatus";
            this.lbDOStatus.Size = new System.Drawing.Size(100, 18);
            this.lbDOStatus.Text = "DO Bit Status";
            // 
            // lbHiAlarmStatus
            // 
            this.lbHiAlarmStatus.Location = new System.Drawing.Point(15, 80);
            this.lbHiAlarmStatus.Name = "lbHiAlarmStatus";
            this.lbHiAlarmStatus.Size = new System.Drawing.Size(130, 18);
            this.lbHiAlarmStatus.Text = "High Alarm Status";
            // 
            // lbLoAlarmStatus
            // 
            this.lbLoAlarmStatus.Location = new System.Drawing.Point(173, 80);
            this.lbLoAlarmStatus.Name = "lbLoAlarmStatus";
            this.lbLoAlarmStatus.Size = new System.Drawing.Size(130, 18);
            this.lbLoAlarmStatus.Text = "Low Alarm Status";
            // 
            // DOAlarmCtrl
            // 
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
            this.Font = new System.Drawing.Font("Tahoma", 10F);
            this.Name = "DOAlarmCtrl";
            this.Size = new System.Drawing.Size(561, 212);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The order of steps matters. gIO is stored before the arrays because DOCh reads
        /// gIO.module, InitDO builds btnDO before GetPowerOnSafeConfig touches it, and the text
        /// pass runs last so it sees every runtime control.
        /// </summary>
        public DOAlarmCtrl(CIO io, Boolean ifOffline, Int16 alarmDOCh)
        {
            Assembly assem = Assembly.GetExecutingAssembly();
            AssemblyName assemTitle = assem.GetName();
            assemName = assemTitle.Name;
            assemVer = assemTitle.Version.ToString();

            InitializeComponent();
          
            gIO = io;
            OffLineFlag = ifOffline;
            // alarmDOCh may differ from DOCh. The LED, clear-button and mode arrays follow
            // alarmDOCh, while the checkbox and bit arrays follow DOCh.
            alarmDOCnt = alarmDOCh;

            btnDO = new CheckBox[DOCh];
            lbHiAlarmDO = new ledPic[alarmDOCh];
            lbLoAlarmDO = new ledPic[alarmDOCh];
            btnClearHi = new Button[alarmDOCh];
            btnClearLo = new Button[alarmDOCh];
            doBit = new Byte[DOCh];
            powerOnBit = new Byte[DOCh];
            safeBit = new Byte[DOCh];
            chAlarmMode = new Int16[alarmDOCh];

            InitDO();
            // Initial read of the stored masks. rdo_DO is checked at this point, so this call only
            // disables every checkbox, and they stay disabled until the next UpdateAlarmDO
            // refreshes live status.
            GetPowerOnSafeConfig();

            // Created after InitDO so its text collection sees the channel controls built at run
            // time.
            uiCtrl = new ComponentUICtrl(gIO, this);
            uiCtrl.GetUIText();

            // When gIO.LangSaved is false, the collected texts are first written as the English
            // table, before the stored texts are loaded back.
            if (!gIO.LangSaved)
            {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            //Load ui text from file
            uiCtrl.LoadUIText();
        }
        /// <summary>
        /// Lays out the channel controls in one of two shapes. The combined shape, used when
        /// alarmDOCnt is 1 or the ID contains one of the listed substrings, has one high/low LED
        /// pair and one Clear Latch button. The per-channel shape has an LED pair and two Clear
        /// buttons for each alarm channel.
        /// </summary>
        private void InitDO()
        {
            try
            {
                // Pixel sizes for the generated controls; chWidth and chHeight set button and
                // checkbox sizes, not channel counts.
                Int16 btnClearWid = 60;
                Int32 btnDOLeft = 10;
                Int16 chWidth = 22;
                Int16 chHeight = 16;
                Int32 cmbTop = 0;

                // The same condition appears in GetAlarmDIOStatus, and both must stay in step. The
                // combined shape builds btnClearLatch, while the per-channel shape builds
                // btnClearHi and btnClearLo, and each status branch indexes only its own set.
                if ((alarmDOCnt == 1) || (ID.IndexOf("7016") >= 0) || (ID.IndexOf("7011") >= 0) || (ID.IndexOf("7012") >= 0) || (ID.IndexOf("7014") >= 0) ||
                    ( ID.IndexOf("7013P") >=0 ))
                {
                    //Two alarms either High or Low Alarm ON
                    btnClearLatch = new Button[1];

                    // Rows start 5 px under the header and step by checkbox height plus 5. With
                    // the designer label at top 8 and height 18, DO:00 sits at 31 and DO:01 at 54.
                    cmbTop = lbDOStatus.Top + lbDOStatus.Height + 5;

                    // The combined shape uses a single header, renamed Alarm Status below, so the
                    // low header is hidden.
                    lbLoAlarmStatus.Visible = false;

                    for (int i = 0; i < DOCh; i++)
                    {
                        //DO With Buttons
                        btnDO[i] = new CheckBox();
                        btnDO[i].Width = lbDOStatus.Width;
                        btnDO[i].Height = chHeight + 2;
                        // Name and caption both carry the index, and the caption is zero-padded,
                        // so channel 3 reads DO:03. Tag holds the index that DOButtonHandler
                        // parses back.
                        btnDO[i].Name = "DO:" + i;
                        btnDO[i].Text = "DO:" + i.ToString("D2");
                        btnDO[i].Tag = i;
                        btnDO[i].ForeColor = Color.Black;
                        btnDO[i].Location = new Point(lbDOStatus.Left + 10, cmbTop);
                        btnDO[i].Click += new System.EventHandler(DOButtonHandler);
                        cmbTop = cmbTop + btnDO[i].Height + 5;
                        Controls.Add(btnDO[i]);
                    }
                }
                else
                {
                    //One Alarm, either High or Low Alarm ON
                    btnClearHi = new Button[DOCh];

                    // In this shape rows start 2 px under the header and step by height plus 6.
                    // With the label at top 8 and height 18, the first two rows sit at 28 and 52.
                    cmbTop = lbDOStatus.Top + lbDOStatus.Height + 2;

                    for (int i = 0; i < DOCh; i++)
                    {
                        //DO With Buttons
                        btnDO[i] = new CheckBox();
                        btnDO[i].Width = lbDOStatus.Width;
                        btnDO[i].Height = chHeight + 2;
                        btnDO[i].Name = "DO:" + i;
                        btnDO[i].Text = "DO:" + i.ToString("D2");
                        btnDO[i].Tag = i;
                        btnDO[i].ForeColor = Color.Black;
                        // The left edge here is the fixed btnDOLeft of 10, not the header's left
                        // plus 10 as in the combined shape.
                        btnDO[i].Location = new Point(btnDOLeft, cmbTop);
                        btnDO[i].Click += new System.EventHandler(DOButtonHandler);
                        cmbTop = btnDO[i].Top + btnDO[i].Height + 6;
                        Controls.Add(btnDO[i]);
                    }

                }

            
                if ((alarmDOCnt == 1) || (ID.IndexOf("7016") >= 0) || (ID.IndexOf("7011") >= 0) || (ID.IndexOf("7012") >= 0) || (ID.IndexOf("7014") >= 0) ||
                    ( ID.IndexOf("7013P") >=0 ))
                {
                    //Single CH Alarm LED
                    int chIndex = 0;

                    //Horizontal
                    lbHiAlarmStatus.Location = new Point(lbDOStatus.Left + lbDOStatus.Width + 20, lbDOStatus.Top);
                    lbHiAlarmStatus.Text = "Alarm Status";

                    // Only entry 0 of each LED array is drawn. The high LED is aligned with DO:01
                    // and the low LED with DO:00, matching GetAlarmDIOStatus, which lights the low
                    // LED from doBit[0] and the high LED from doBit[1].
                    lbHiAlarmDO[chIndex] = new ledPic(65, chIndex, Var.led_w, Var.led_h, Var.led_s);
                    lbHiAlarmDO[chIndex].Name = "HiDO" + chIndex;
                    lbHiAlarmDO[chIndex].Tag = chIndex;
                    lbHiAlarmDO[chIndex].Location = new Point(lbHiAlarmStatus.Left, btnDO[1].Top);
                    Controls.Add(lbHiAlarmDO[chIndex]);

                    lbLoAlarmDO[chIndex] = new ledPic(64, chIndex, Var.led_w, Var.led_h, Var.led_s);
                    lbLoAlarmDO[chIndex].Name = "LoDO" + chIndex;
                    lbLoAlarmDO[chIndex].Tag = chIndex;
                    lbLoAlarmDO[chIndex].Location = new Point(lbHiAlarmDO[chIndex].Left, btnDO[0].Top);
                    Controls.Add(lbLoAlarmDO[chIndex]);

                    btnClearLatch[0] = new Button();
                    btnClearLatch[0].Width = chWidth + 30;
                    btnClearLatch[0].Height = chHeight + 3;
                    btnClearLatch[0].Name = "CLath" + chIndex;
                    btnClearLatch[0].Text = "Clear Latch";
                    btnClearLatch[0].Tag = 0;
                    // The button starts right of the LEDs on the high row; GetAlarmDIOStatus later
                    // moves its Top to the row of whichever LED is lit.
                    btnClearLatch[0].Location = new Point(lbLoAlarmDO[chIndex].Left + lbLoAlarmDO[chIndex].Width + 5, lbHiAlarmDO[chIndex].Top);
                    btnClearLatch[0].Click += new System.EventHandler(ClearCHAlarmLatchHandler);
                    Controls.Add(btnClearLatch[0]);

                    //Controls Position
                    btnPowerOn.Location = new Point(btnDO[DOCh - 1].Left, btnDO[DOCh - 1].Top + btnDO[DOCh - 1].Height + 5);
                    btnSafeValue.Location = new Point(btnPowerOn.Left + btnPowerOn.Width + 5, btnPowerOn.Top);

                    rdo_DO.Location = new Point(btnPowerOn.Left, btnPowerOn.Top + btnPowerOn.Height + 2);
                    rdo_PO.Location = new Point(rdo_DO.Left, rdo_DO.Top + rdo_DO.Height + 2);
                    rdo_SA.Location = new Point(rdo_DO.Left, rdo_PO.Top + rdo_PO.Height + 2);

                    this.Height = rdo_SA.Top + rdo_SA.Height + 5;
                    this.Width = btnSafeValue.Left + btnSafeValue.Width + 20;

                }
                else
                {
                    // These IDs place the set buttons 10 px under the last checkbox. IDs matching
                    // neither this branch nor the combined one keep the designer positions and the
                    // designer size of 561 by 212.
                    if ((ID.IndexOf("002") >= 0) || (ID.IndexOf("003") >= 0) || ID == "tAD4P2C2" || (ID.IndexOf("XV") >= 0) || ID == "7026")
                    {
                        btnPowerOn.Location = new Point(btnDO[0].Left, btnDO[DOCh - 1].Top + btnDO[DOCh - 1].Height + 10);
                        // IDs containing XV get no safe value: the safe button and radio button
                        // are hidden, and so are both alarm headers and the LED columns.
                        if (ID.IndexOf("XV") >= 0)
                        {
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
                        rdo_SA.Location = new Point(rdo_DO.Left, rdo_PO.Top + rdo_PO.Height + 5);

                        if (ID.IndexOf("XV") >= 0)
                        {
                            lbHiAlarmStatus.Visible = false;
                            lbLoAlarmStatus.Visible = false;
                        }
                        else
                        {
                            //横Alarm柱LED region
                            btnDOLeft = lbDOStatus.Left + lbDOStatus.Width + 5;
                            lbHiAlarmStatus.Location = new Point(btnDOLeft, lbDOStatus.Top);
                            lbLoAlarmStatus.Location = new Point(lbHiAlarmStatus.Left + lbHiAlarmStatus.Width + 20, lbHiAlarmStatus.Top);
                        }
                    }
                    else
                    {
                        btnDOLeft = lbHiAlarmStatus.Left;
                    }

                    // Each alarm row is aligned with checkbox i, so alarmDOCnt must not exceed
                    // DOCh. Within a row, the high LED is followed by its Clear button, then the
                    // low LED and its Clear button.
                    if (ID.IndexOf("XV") < 0)
                    {
                        //Horizontal
                        for (int i = 0; i < alarmDOCnt; i++)
                        {
                            // The columns are recomputed on each pass with the same result. With
                            // the designer sizes, the high column starts at 10 + 100 + 20 = 130,
                            // and the low column at 130 + 130 + 15 = 275.
                            btnDOLeft = lbDOStatus.Left + lbDOStatus.Width + 20;
                            lbHiAlarmStatus.Left = btnDOLeft;

                            lbHiAlarmDO[i] = new ledPic(1, i, Var.led_w, Var.led_h, Var.led_s);
                            lbHiAlarmDO[i].Name = "HiDO" + i;
                            lbHiAlarmDO[i].Tag = i;
                            lbHiAlarmDO[i].Location = new Point(btnDOLeft, btnDO[i].Top);
                            Controls.Add(lbHiAlarmDO[i]);

                            btnClearHi[i] = new Button();
                            btnClearHi[i].Width = btnClearWid;
                            btnClearHi[i].Height = chHeight + 6;
                            // The high and low Clear buttons of a channel share this name, so only
                            // Tag tells them apart.
                            btnClearHi[i].Name = "CLath" + i;
                            btnClearHi[i].Text = "Clear";
                            btnClearHi[i].Tag = i;
                            btnClearHi[i].ForeColor = Color.Black;
                            btnClearHi[i].Location = new Point(btnDOLeft + lbHiAlarmDO[i].Width, btnDO[i].Top);
                            btnClearHi[i].Click += new System.EventHandler(ClearCHAlarmLatchHandler);
                            Controls.Add(btnClearHi[i]);

                            btnDOLeft = (lbHiAlarmStatus.Left + lbHiAlarmStatus.Width) + 15;
                            lbLoAlarmStatus.Left = btnDOLeft;

                            lbLoAlarmDO[i] = new ledPic(1, i, Var.led_w, Var.led_h, Var.led_s);
                            lbLoAlarmDO[i].Name = "LoDO" + i;
                            lbLoAlarmDO[i].Tag = i;
                            lbLoAlarmDO[i].Location = new Point(btnDOLeft, btnDO[i].Top);
                            Controls.Add(lbLoAlarmDO[i]);

                            btnClearLo[i] = new Button();
                            btnClearLo[i].Width = btnClearWid;
                            btnClearLo[i].Height = chHeight + 6;
                            btnClearLo[i].Name = "CLath" + i;
                            btnClearLo[i].Text = "Clear";
                            // Low buttons carry the channel plus 4 so ClearCHAlarmLatchHandler
                            // routes them to the low clear; channel 2's low button has Tag 6 and
                            // clears low latch 2. This stays unambiguous only while channel
                            // indices are below 4.
                            btnClearLo[i].Tag = i + 4;
                            btnClearLo[i].ForeColor = Color.Black;
                            btnClearLo[i].Location = new Point(btnDOLeft + lbLoAlarmDO[i].Width, btnDO[i].Top);
                            btnClearLo[i].Click += new System.EventHandler(ClearCHAlarmLatchHandler);
                            Controls.Add(btnClearLo[i]);
                        }
                    }
                    
                    //調整視窗大小
                    if (ID.IndexOf("XV") >= 0)
                    {
                        // Resizing happens only for XV and the listed IDs. For XV the control ends
                        // 30 px below Read Power On Value, because the safe radio button is
                        // hidden.
                        this.Height = rdo_PO.Top + rdo_PO.Height + 30;
                        this.Width = btnPowerOn.Left + btnPowerOn.Width + 50;
                    }
                    else if ((ID.IndexOf("002") >= 0) || (ID.IndexOf("003") >= 0) || ID == "tAD4P2C2" || ID == "7026")
                    {
                        this.Height = rdo_SA.Top + rdo_SA.Height + 30;
                        this.Width = lbLoAlarmStatus.Left + lbLoAlarmStatus.Width + 30;
                    }
                }

                // The set buttons are disabled when the module is auto-configured and neither the
                // constructor flag nor gIO marks it offline. UpdateAlarmDO re-evaluates this on
                // each live refresh, but there it checks gIO.isOffline alone.
                if (gIO.module.autoConfig && !OffLineFlag && !(gIO.isOffline))
                {
                    btnPowerOn.Enabled = false;
                    btnSafeValue.Enabled = false;
                }
                
            }
            catch (Exception error)
            {
                // Layout errors are reported rather than thrown, so construction continues with
                // whatever controls were built before the failure.
                EventCenter.Raise(error.Message, "Init DO failed ");
            }
        }

        /// <summary>
        /// Writes the clicked checkbox's new state to the module, and only in live-output mode; in
        /// the stored-mask modes a click changes nothing in doBit. Var.waitFlag is raised before
        /// Var.waitReady and lowered afterwards, whether or not the write ran.
        /// </summary>
        private void DOButtonHandler(object sender, EventArgs e)
        {
            Int16 DoIndex = 0;
            CmdDebug errorMessage = new CmdDebug(String.Empty);

            if (rdo_DO.Checked)
            {
                DoIndex = 0;
                Var.waitFlag = true;

                if (Var.waitReady())
                {
                    errorMessage = new CmdDebug("AI_DOOutput");
                    Int16 putOutValue = 0;

                    // Tag was set to the channel index in InitDO, and Checked already reflects
                    // this click.
                    DoIndex = Int16.Parse(((CheckBox)sender).Tag.ToString());
                    if (btnDO[DoIndex].Checked)
                    {
                        doBit[DoIndex] = 1;
                    }
                    else
                    {
                        doBit[DoIndex] = 0;
                    }

                    // With gIO.useProtocol above 0, only the clicked channel is sent. Otherwise
                    // the whole output mask is rebuilt from doBit and sent with channel -1.
                    if (gIO.useProtocol > 0)
                    {
                        AIProtocol.SetAI_DOOutput(gIO, ref errorMessage, DoIndex, doBit[DoIndex]);
                    }
                    else
                    {
                        // This compares the first four characters of the module ID, so the ID
                        // needs at least four characters, and 7016 must be at the start rather
                        // than anywhere as in InitDO.
                        if (gIO.module.ID.Substring(0, 4) == "7016")
                        {
                            // Four channels go out in two writes of two bits each, with 16 added
                            // to the second. For example, doBit {1,0,1,1} sends 1 first and then
                            // 16 | 2 | 1 = 19.
                            putOutValue = (Int16)((doBit[1] << 1) | doBit[0]);
                            AIProtocol.SetAI_DOOutput(gIO, ref errorMessage, -1, putOutValue);
                            putOutValue = (Int16)(16 | (doBit[3] << 1) | doBit[2]);
                            AIProtocol.SetAI_DOOutput(gIO, ref errorMessage, -1, putOutValue);
                        }
                        else
                        {
                            // Channel i goes to bit i, so doBit {1,0,1} sums to 1 + 0 + 4 = 5.
                            for (int i = 0; i < DOCh; i++)
                            {
                                putOutValue = (Int16)(putOutValue + (doBit[i] << i));
                            }
                            AIProtocol.SetAI_DOOutput(gIO, ref errorMessage, -1, putOutValue);
                        }
                    }
                }
                Var.waitFlag = false;
            }
        }

        public void UpdateAlarmDO()
        {
            // Takes gIO's current per-channel alarm modes in place of the array allocated in the
            // constructor.
            UpdateAlarmDO(gIO.aiAlarmMode);
        }

        /// <summary>
        /// UpdateAlarmDO with the per-channel alarm modes given by the caller.
        /// </summary>
        public void UpdateAlarmDO(short[] alarmArr)
        {
            // The caller's array reference is stored, not copied, so later changes to that array
            // show on the next refresh.
            chAlarmMode = alarmArr;
            // Live mode refreshes the outputs and alarms. In the stored-mask modes the set buttons
            // are disabled and the masks are read again.
            if (rdo_DO.Checked)
            {
                // Unlike InitDO, only gIO.isOffline is checked here, so the constructor's offline
                // flag does not keep the buttons locked.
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
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                GetPowerOnSafeConfig();
            }
        }

        /// <summary>
        /// Shared by every Clear and Clear Latch button, and the return codes are discarded. The
        /// sender's Tag is read only when the ID is not LC291 and the module has 3 or more AI
        /// channels.
        /// </summary>
        private void ClearCHAlarmLatchHandler(object sender, EventArgs e)
        {
            Int16 ulRet = 0;
            Int16 CHIndex = 0;

            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // For LC291, only the high latch of channel 0 is cleared, whichever button was
                // pressed.
                if (gIO.module.ID == "LC291")
                {
                    ulRet = ClearAlarmLatch(0, 1);
                }
                else
                {
                    // With fewer than 3 AI channels, every high latch and then every low latch is
                    // cleared, whichever button was pressed.
                    if (AICh < 3)
                    {
                        ulRet = ClearAlarmLatch(-1, 1);
                        ulRet = ClearAlarmLatch(-1, 0);
                    }
                    else
                    {
                        CHIndex = Int16.Parse(((Button)sender).Tag.ToString());

                        // Tags 0 to 3 are high clears, and higher tags clear the low latch of Tag
                        // minus 4; for example, Tag 5 clears low latch 1.
                        if (CHIndex < 4)
                        {
                            ulRet = ClearAlarmLatch(CHIndex, 1);
                        }
                        else
                        {
                            ulRet = ClearAlarmLatch((Int16)(CHIndex - 4), 0);
                        }
                    }
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// hilo 0 selects the low latch and any other value the high latch. chIndex is passed
        /// through unchanged, so -1 addresses all channels. When OffLineFlag is set, nothing is
        /// sent and 0 is returned.
        /// </summary>
        public Int16 ClearAlarmLatch(Int16 chIndex, Int16 hilo)
        {
            Int16 ulRet = 0;
            CmdDebug errorMessage = new CmdDebug(String.Empty);
            if (!OffLineFlag)
            {
                if (hilo == 0)
                {
                    errorMessage = new CmdDebug("Clear_Low_AlarmLatch_" + chIndex);
                    ulRet = AIProtocol.ClearAI_AlarmLatch(gIO, ref errorMessage, 0, chIndex);
                }
                else
                {
                    errorMessage = new CmdDebug("Clear_High_AlarmLatch_" + chIndex);
                    ulRet = AIProtocol.ClearAI_AlarmLatch(gIO, ref errorMessage, 1, chIndex);
                }
            }
            return ulRet;
        }

        /// <summary>
        /// Clears the low latches and then the high latches of all channels. The returned code is
        /// that of the high clear, because the low result is overwritten.
        /// </summary>
        public Int16 ClearAlarmLatch()
        {
            Int16 ulRet = 0;
            CmdDebug errorMessage = new CmdDebug(String.Empty);

            if (!OffLineFlag)
            {
                //clear all high and low AlarmLatch
                errorMessage = new CmdDebug("Clear_Low_AlarmLatch");
                ulRet = AIProtocol.ClearAI_AlarmLatch(gIO, ref errorMessage, 0, -1);
                errorMessage = new CmdDebug("Clear_High_AlarmLatch");
                ulRet = AIProtocol.ClearAI_AlarmLatch(gIO, ref errorMessage, 1, -1);
            }
            return ulRet;
        }

        /// <summary>
        /// Reads the output and alarm state and sets the checkboxes, LEDs and clear buttons for the
        /// current layout. The branch is chosen by module ID first and by alarmMode second; on a
        /// nonzero return code the UI is left unchanged and the command is printed to the console.
        /// </summary>
        private Int16 GetAlarmDIOStatus()
        {
            Int16 ulRet = 0;
            Int16 do16Bit = 0;
            Int16 do18Bit = 0;
            CmdDebug errorMessage = new CmdDebug("GetAlarmStatus_DIO");

            // Offline, doBit is packed into do16Bit so the unpack below reproduces the last known
            // outputs, and alarmMode keeps its previous value.
            if (OffLineFlag)
            {
                for (int i = 0; i < DOCh; i++)
                {
                    do16Bit = (Int16)(do16Bit + (doBit[i] << i));
                }
                ulRet = 0;
            }
            else
            {
                // Fills alarmMode, do16Bit and do18Bit by reference; only the first two are used
                // below.
                ulRet = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref errorMessage, ref alarmMode, ref do16Bit, ref do18Bit);
            }

            if (ulRet == 0)
            {
                // Unpacks DOCh bits into doBit, so the checkbox states set below follow the module
                // rather than the last click.
                Protocol.toBinary((UInt32)do16Bit, DOCh, doBit);
                // These IDs use per-channel modes from chAlarmMode. Mode 2 enables both Clear
                // buttons, any nonzero mode locks the checkbox to show the output, and mode 0
                // unlocks it and disables its LEDs.
                if (gIO.module.ID == "7026" || gIO.module.ID == "87002" || ID == "tAD4P2C2")
                {
                    for (Int16 i = 0; i < DOCh; i++)
                    {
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

                        if (chAlarmMode[i] != 0)
                        {
                            btnDO[i].Enabled = false;
                            btnDO[i].Checked = false;
                            if (doBit[i] == 1)
                            {
                                btnDO[i].Checked = true;
                            }
                            else
                            {
                                btnDO[i].Checked = false;
                            }
                        }
                        else
                        {
                            btnDO[i].Enabled = true;
                            btnDO[i].Enabled = true;
                            //Not Using Alarm
                            lbHiAlarmDO[i].Enabled = false;
                            lbLoAlarmDO[i].Enabled = false;
                            
                            if (doBit[i] == 1)
                            {
                                btnDO[i].Checked = true;
                            }
                            else
                            {
                                btnDO[i].Checked = false;
                            }
                        }

                    }
                    // Must run after the checkboxes have been enabled or disabled, because
                    // getDOAlarmON lights only channels whose checkbox is disabled.
                    getDOAlarmON();
                }
                else if (ID.IndexOf("XV") >= 0)
                {
                    // XV IDs have no alarm controls, so every checkbox stays editable and simply
                    // mirrors doBit.
                    for (short i = 0; i < DOCh; i++)
                    {
                        btnDO[i].Enabled = true;
                        btnDO[i].Enabled = true;
                        if (doBit[i] == 1)
                        {
                            btnDO[i].Checked = true;
                        }
                        else
                        {
                            btnDO[i].Checked = false;
                        }
                    }
                }
                else if (alarmMode > 0)
                {
                    // Combined layout under an active alarm mode: both outputs are locked, the
                    // Clear Latch button is shown only in mode 2, and outputs 0 and 1 drive the
                    // low and high LEDs.
                    if ((alarmDOCnt == 1) || (ID.IndexOf("7016") >= 0) || (ID.IndexOf("7011") >= 0) || (ID.IndexOf("7012") >= 0) || (ID.IndexOf("7014") >= 0) ||
                         (ID.IndexOf("7013P") >=0 ))
                    {
                        //2 Alarms High or Low Alarm ON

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

                        if (doBit[0] == 1)
                        {
                            btnDO[0].Checked = true;
                            SetAlarmColor(lbLoAlarmDO[0], true);
                            // The button follows the lit LED. If both outputs are on, it ends up
                            // on the high row because output 1 is handled last.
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
                    else //One Alarm High or Low Alarm ON
                    {
                        // In the per-channel layout with a module-wide mode, every channel uses
                        // the same alarmMode, so all Clear buttons are enabled in mode 2 and all
                        // are disabled otherwise.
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
                            {
                                btnDO[i].Checked = true;
                            }
                            else
                            {
                                btnDO[i].Checked = false;
                            }
                        }
                        getDOAlarmON();
                    }
                }
                else
                {                    
                    // alarmMode 0 means the outputs are under manual control, so the checkboxes
                    // are enabled and the alarm LEDs are switched off.
                    if ((alarmDOCnt == 1) || (ID.IndexOf("7016") >= 0) || (ID.IndexOf("7011") >= 0) || (ID.IndexOf("7012") >= 0) || (ID.IndexOf("7014") >= 0) ||
                         (ID.IndexOf("7013P") >= 0))
                    {
                        for (short i = 0; i < DOCh; i++)
                        {
                            btnDO[i].Enabled = true;
                            btnDO[i].Enabled = true;
                            if (doBit[i] == 1)
                            {
                                btnDO[i].Checked = true;
                            }
                            else
                            {
                                btnDO[i].Checked = false;
                            }
                        }

                        //2 Alarms High and Low Alarm OFF
                        SetAlarmColor(lbHiAlarmDO[0], false);
                        SetAlarmColor(lbLoAlarmDO[0], false);
                        // Only Enabled is cleared here; btnClearLatch keeps whatever visibility
                        // the last active mode left it with.
                        btnClearLatch[0].Enabled = false;
                    }
                    else
                    {
                        for (short i = 0; i < DOCh; i++)
                        {
                            btnDO[i].Enabled = true;
                            btnDO[i].Enabled = true;
                            //Not Using Alarm
                            lbHiAlarmDO[i].Enabled = false;
                            lbLoAlarmDO[i].Enabled = false;


                            if (doBit[i] == 1)
                            {
                                btnDO[i].Checked = true;
                            }
                            else
                            {
                                btnDO[i].Checked = false;
                            }

                            //One Alarm High and Low Alarm OFF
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
                Console.WriteLine("cmd name {0} , cmd {1}, rec {2}", errorMessage.cmdName, errorMessage.cmd, errorMessage.rec);
            }
            return ulRet;
        }    

        /// <summary>
        /// Color.FromArgb with three components gives an opaque colour. The on and off colours come
        /// from Var.alarmOnColor and Var.alarmOffColor.
        /// </summary>
        private void SetAlarmColor(ledPic lbAlarm, Boolean onStatus)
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
        /// Reads the high and low alarm flags for all channels (-1) and lights LEDs only for
        /// channels whose checkbox is disabled, forcing the others dark. The raw masks are kept in
        /// preAlarmHiOn and preAlarmLoOn, and on a nonzero return every LED keeps its previous
        /// colour.
        /// </summary>
        private void getDOAlarmON()
        {
            UInt32 dwLowA = 0;
            UInt32 dwHighA = 0;
            // Flag buffers hold one byte per alarm channel, and a value of 1 marks that alarm as
            // on.
            Byte[] chLowA = new Byte[alarmDOCnt];
            Byte[] chHighA = new Byte[alarmDOCnt];
            Int16 ulRet = 0;
            CmdDebug errorMessage = new CmdDebug("GetAIAlarmON_HiLo");

            ulRet = AIProtocol.GetAIAlarmON_HiLo(gIO, ref errorMessage, -1, ref dwHighA, ref dwLowA, chHighA, chLowA);

            if (ulRet == 0)
            {
                for (short i = 0; i < alarmDOCnt; i++)
                {
                    // btnDO[i].Enabled marks whether a channel is under alarm control, so the
                    // caller must set it first. The loop also requires alarmDOCnt not to exceed
                    // DOCh.
                    if (btnDO[i].Enabled)
                    {
                        SetAlarmColor(lbHiAlarmDO[i], false);
                    }
                    else
                    {                        
                        lbHiAlarmDO[i].Enabled = true;

                        if (chHighA[i] == 1)
                        {
                            SetAlarmColor(lbHiAlarmDO[i], true);
                        }
                        else
                        {
                            SetAlarmColor(lbHiAlarmDO[i], false);
                        }
                    }
                }
                // Stores the raw high mask, which replaces the -1 marker after the first
                // successful read.
                preAlarmHiOn = (int)dwHighA;

                for (short i = 0; i < alarmDOCnt; i++)
                {                   
                    if (btnDO[i].Enabled)
                    {
                        SetAlarmColor(lbLoAlarmDO[i], false);
                    }
                    else
                    {

                        lbLoAlarmDO[i].Enabled = true;

                        if (chLowA[i] == 1)
                        {
                            SetAlarmColor(lbLoAlarmDO[i], true);
                        }
                        else
                        {
                            SetAlarmColor(lbLoAlarmDO[i], false);
                        }
                    }
                }
                preAlarmLoOn = (int)dwLowA;
            }
        }

        /// <summary>
        /// Packs powerOnBit and safeBit with channel i at bit i and sends both words in one call,
        /// so setting one mask also rewrites the other with its array's current contents. The
        /// cached powerONValue and safeValue change only when the call returns 0.
        /// </summary>
        private Int16 SetPowerOnSafeValue()
        {
            Int16 ulRet = 0;
            CmdDebug errorMessage = new CmdDebug("SetPower_Safe_AI");
            UInt16 wPower = 0;
            UInt16 wSafe = 0;

            for (int i = 0; i < DOCh; i++)
            {
                // With three channels, powerOnBit {0,1,1} packs to 0 + 2 + 4 = 6.
                wPower = (UInt16)(wPower + (powerOnBit[i] << i));
            }
            for (int i = 0; i < DOCh; i++)
            {
                wSafe = (UInt16)(wSafe + (safeBit[i] << i));
            }

            ulRet = AIProtocol.SetPower_Safe_AI(gIO, ref errorMessage, wPower, wSafe);

            if (ulRet == 0)
            {
                powerONValue = wPower;
                safeValue = wSafe;
            }
            return ulRet;
        }

        /// <summary>
        /// Reads both stored masks, unpacks them into powerOnBit and safeBit, and shows the
        /// selected one on the checkboxes. The values are taken only when ulRet is 0.
        /// </summary>
        public Int16 GetPowerOnSafeConfig()
        {
            Int16 ulRet = 0;
            UInt16 wPower = 0;
            UInt16 wSafe = 0;
            CmdDebug errorMessage = new CmdDebug("GetPower_Safe_AI");

            // Both words are filled by reference. On a nonzero return, powerOnBit and safeBit keep
            // their earlier contents, and those are still displayed below.
            ulRet = AIProtocol.GetPower_Safe_AI(gIO, ref errorMessage, ref wPower, ref wSafe);

            if (ulRet == 0)
            {
                powerONValue = wPower;
                safeValue = wSafe;
            
                // Unpacks doCh bits of each word into the byte arrays; gIO.module.doCh is the same
                // count that DOCh returns.
                Protocol.toBinary(wPower, gIO.module.doCh, powerOnBit);
                Protocol.toBinary(wSafe, gIO.module.doCh, safeBit);
            }
            // Every checkbox is disabled whatever the mode, so in live mode this call leaves the
            // checks as they are but locked until GetAlarmDIOStatus runs.
            for (short i = 0; i < DOCh; i++)
            {
                btnDO[i].Enabled = false;

                // Read Power On Value shows powerOnBit and Read Safe Value shows safeBit; Read DO
                // leaves Checked untouched.
                if (rdo_PO.Checked == true)
                {
                    if (powerOnBit[i] == 1)
                    {
                        btnDO[i].Checked = true;
                    }
                    else
                    {
                        btnDO[i].Checked = false;
                    }
                }
                else if (rdo_SA.Checked == true)
                {
                    if (safeBit[i] == 1)
                    {
                        btnDO[i].Checked = true;
                    }
                    else
                    {
                        btnDO[i].Checked = false;
                    }
                }
            }
            return ulRet;
        }

        #region Properties
        /// <summary>
        /// These shortcuts read gIO.module on every access, so gIO and its module must be set
        /// first, which is why the constructor stores gIO before sizing anything.
        /// </summary>
        private String ID{ get { return gIO.module.ID; } }
        private Int16 DOCh{ get { return gIO.module.doCh; } }
        private Int16 DICh{ get { return gIO.module.diCh; } }
        private Int16 AICh{ get { return gIO.module.aiCh; } }
        #endregion

        /// <summary>
        /// Makes the current outputs in doBit the power-on mask and resets both stored alarm masks
        /// to -1. The safe mask goes out unchanged from safeBit, because SetPowerOnSafeValue always
        /// sends both words.
        /// </summary>
        private void btnSetPowerOn_Click(object sender, EventArgs e)
        {
            Int32 i = 0;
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
                // The write runs only when Var.waitReady returns true, but the masks are read back
                // either way, which refreshes the cache and locks the checkboxes.
                SetPowerOnSafeValue();
            }
            GetPowerOnSafeConfig();
            Var.waitFlag = false;
        }

        /// <summary>
        /// Same sequence with safeBit taking doBit and powerOnBit sent unchanged. Unlike the
        /// power-on handler, it neither loads system parameters nor resets preAlarmHiOn and
        /// preAlarmLoOn.
        /// </summary>
        private void btnSetSafeValue_Click(object sender, EventArgs e)
        {
            Int32 i = 0;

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
        /// <summary>
        /// Applies the font chosen by Var to each top-level control, then replaces captions using
        /// the gIO.uiName and gIO.uiValue tables. A caption matches on its trimmed text, the first
        /// equal entry wins, and the value at the same index is used, so uiValue must be at least
        /// as long as uiName.
        /// </summary>
        private void LoadUIText()
        {
            Document.LoadSystemPara();
            FontStyle fontStyleValue = FontStyle.Regular;
            Single fontSizeValue = 10F;
            Int32 ii = 0;

            Document.LoadUIText(ref gIO);

            try
            {

                // The font is set before the type checks, so skipped controls such as ComboBox and
                // ListBox still receive it.
                foreach (Control item in Controls)
                {
                    //Get Value
                    if (Var.fontStype == 0)
                    {
                        fontStyleValue = FontStyle.Regular;
                    }
                    else
                    {
                        fontStyleValue = FontStyle.Bold;
                    }

                    // Var.fontType 0 selects Arial and any other value Tahoma; Var.fontStype 0
                    // gives Regular and any other value Bold.
                    fontSizeValue = Var.fontSize;

                    if (Var.fontType == 0)
                    {
                        item.Font = new Font("Arial", fontSizeValue, fontStyleValue);
                    }
                    else
                    {
                        item.Font = new Font("Tahoma", fontSizeValue, fontStyleValue);
                    }

                    // Top-level ComboBoxes keep their text, while Panels and TabControls are
                    // searched to fixed depths below.
                    if (item is ComboBox)
                    {
                    }
                    else if (item is Panel)
                    {
                        Panel pItem = (Panel)item;
                        foreach (Control subItem in pItem.Controls)
                        {
                            if ((subItem is ComboBox) || (subItem is TextBox) ||
                                (subItem is NumericUpDown) || (subItem is ListBox))
                            {
                                //do nothing
                            }
                            else
                            {
                                ii = 0;
                                foreach (String lc in gIO.uiName)
                                {
                                    // If "Clear" is at index 3 of uiName, every button captioned
                                    // Clear gets uiValue[3] and a height of 26. Matched labels are
                                    // set to height 20, buttons to 26 and checkboxes to 25.
                                    if (subItem.Text.Trim() == lc)
                                    {
                                        subItem.Text = gIO.uiValue[ii];
                                        if (subItem is Label)
                                        {
                                            subItem.Height = 20;
                                        }
                                        else if (subItem is Button)
                                        {
                                            subItem.Height = 26;
                                        }
                                        else if (subItem is CheckBox)
                                        {
                                            subItem.Height = 25;
                                        }
                                        break;
                                    }
                                    ii++;
                                }
                            }
                        }
                    }
                    else if (item is TabControl)
                    {
                        // Tab page captions are translated before their children. Panels inside a
                        // tab page are searched two levels deep, and a nested TabControl one level
                        // further.
                        TabControl tbItem = (TabControl)item;

                        for (Int32 jj = 0; jj < tbItem.TabPages.Count; jj++)
                        {
                            ii = 0;
                            foreach (String lc in gIO.uiName)
                            {
                                if (tbItem.TabPages[jj].Text.Trim() == lc)
                                {
                                    tbItem.TabPages[jj].Text = gIO.uiValue[ii];
                                    break;
                                }
                                ii++;
                            }
                            foreach (Control subItem222 in tbItem.TabPages[jj].Controls)
                            {
                                if ((subItem222 is ComboBox) || (subItem222 is TextBox) ||
                                    (subItem222 is NumericUpDown) || (subItem222 is ListBox))
                                {
                                    //do nothing
                                }
                                else if (subItem222 is Panel)
                                {
                                    //start loop
                                    Panel pItem222 = (Panel)subItem222;
                                    foreach (Control subItem in pItem222.Controls)
                                    {
                                        if ((subItem is ComboBox) || (subItem is TextBox) ||
                                            (subItem is NumericUpDown) || (subItem is ListBox))
                                        {
                                            //do nothing
                                        }
                                        else if (subItem is Panel)
                                        {
                                            Panel pItem = (Panel)subItem;
                                            foreach (Control subItem111 in pItem.Controls)
                                            {
                                                if ((subItem111 is ComboBox) || (subItem111 is TextBox) ||
                                                    (subItem111 is NumericUpDown) || (subItem111 is ListBox))
                                                {
                                                    //do nothing
                                                }
                                                else
                                                {
                                                    ii = 0;
                                                    foreach (String lc in gIO.uiName)
                                                    {
                                                        if (subItem111.Text.Trim() == lc)
                                                        {
                                                            subItem111.Text = gIO.uiValue[ii];
                                                            if (subItem111 is Label)
                                                            {
                                                                subItem111.Height = 20;
                                                            }
                                                            else if (subItem111 is Button)
                                                            {
                                                                subItem111.Height = 26;
                                                            }
                                                            else if (subItem111 is CheckBox)
                                                            {
                                                                subItem111.Height = 25;
                                                            }
                                                            break;
                                                        }
                                                        ii++;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ii = 0;
                                            foreach (String lc in gIO.uiName)
                                            {
                                                if (subItem.Text.Trim() == lc)
                                                {
                                                    subItem.Text = gIO.uiValue[ii];
                                                    if (subItem is Label)
                                                    {
                                                        subItem.Height = 20;
                                                    }
                                                    else if (subItem is Button)
                                                    {
                                                        subItem.Height = 26;
                                                    }
                                                    else if (subItem is CheckBox)
                                                    {
                                                        subItem.Height = 25;
                                                    }
                                                    break;
                                                }
                                                ii++;
                                            }
                                        }
                                        //end loop
                                    }
                                }
                                else if (subItem222 is TabControl)
                                {
                                    TabControl tbItem111 = (TabControl)subItem222;

                                    for (Int32 jj111 = 0; jj111 < tbItem111.TabPages.Count; jj111++)
                                    {
                                        ii = 0;
                                        foreach (String lc in gIO.uiName)
                                        {
                                            if (tbItem111.TabPages[jj111].Text.Trim() == lc)
                                            {
                                                tbItem111.TabPages[jj111].Text = gIO.uiValue[ii];
                                                break;
                                            }
                                            ii++;
                                        }
                                        foreach (Control subItem111 in tbItem111.TabPages[jj111].Controls)
                                        {
                                            if ((subItem111 is ComboBox) || (subItem111 is TextBox) ||
                                                (subItem111 is NumericUpDown) || (subItem111 is ListBox))
                                            {
                                                //do nothing
                                            }
                                            else if (subItem111 is Panel)
                                            {
                                                Panel pItem111 = (Panel)subItem111;
                                                foreach (Control subItem111222 in pItem111.Controls)
                                                {
                                                    if ((subItem111222 is ComboBox) || (subItem111222 is TextBox) ||
                                                        (subItem111222 is NumericUpDown) || (subItem111222 is ListBox))
                                                    {
                                                        //do nothing
                                                    }
                                                    else
                                                    {
                                                        ii = 0;
                                                        foreach (String lc in gIO.uiName)
                                                        {
                                                            if (subItem111222.Text.Trim() == lc)
                                                            {
                                                                subItem111222.Text = gIO.uiValue[ii];
                                                                if (subItem111222 is Label)
                                                                {
                                                                    subItem111222.Height = 20;
                                                                }
                                                                else if (subItem111222 is Button)
                                                                {
                                                                    subItem111222.Height = 26;
                                                                }
                                                                else if (subItem111222 is CheckBox)
                                                                {
                                                                    subItem111222.Height = 26;
                                                                }
                                                                break;
                                                            }
                                                            ii++;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                ii = 0;
                                                foreach (String lc in gIO.uiName)
                                                {
                                                    if (subItem111.Text.Trim() == lc)
                                                    {
                                                        subItem111.Text = gIO.uiValue[ii];
                                                        if (subItem111 is Label)
                                                        {
                                                            subItem111.Height = 20;
                                                        }
                                                        else if (subItem111 is Button)
                                                        {
                                                            subItem111.Height = 26;
                                                        }
                                                        else if (subItem111 is CheckBox)
                                                        {
                                                            subItem111.Height = 25;
                                                        }
                                                        break;
                                                    }
                                                    ii++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    ii = 0;
                                    foreach (String lc in gIO.uiName)
                                    {
                                        if (subItem222.Text.Trim() == lc)
                                        {
                                            subItem222.Text = gIO.uiValue[ii];
                                            if (subItem222 is Label)
                                            {
                                                subItem222.Height = 20;
                                            }
                                            else if (subItem222 is Button)
                                            {
                                                subItem222.Height = 26;
                                            }
                                            else if (subItem222 is CheckBox)
                                            {
                                                subItem222.Height = 25;
                                            }
                                            break;
                                        }
                                        ii++;
                                    }
                                }
                            }
                        }
                    }
                    else if (item is ListBox)
                    {
                        //nothing
                    }
                    else
                    {
                        // Any other control, including the runtime-built checkboxes and buttons,
                        // is matched by its caption.
                        ii = 0;
                        foreach (String lc in gIO.uiName)
                        {
                            if (item.Text.Trim() == lc)
                            {
                                item.Text = gIO.uiValue[ii];
                                if (item is Label)
                                {
                                    item.Height = 20;
                                }
                                else if (item is Button)
                                {
                                    item.Height = 26;
                                }
                                else if (item is CheckBox)
                                {
                                    item.Height = 25;
                                }
                                break;
                            }
                            ii++;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // An exception stops the pass, leaving the remaining controls untranslated, and is
                // reported through EventCenter.
                EventCenter.Raise(err.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Collects Name and trimmed Text pairs into gIO through Document.AddUITextToIO. It covers
        /// top-level controls, tab pages, and controls up to two TabControl levels deep. Controls
        /// with empty text are skipped, but tab pages are added whatever their text, and a
        /// top-level Panel is recorded as a single entry without its children.
        /// </summary>
        private void GetUIText()
        {
            String uiName = String.Empty;
            String uiValue = String.Empty;
            String uiFileName = String.Empty;

            try
            {
                foreach (Control item in Controls)
                {
                    if (item is ComboBox || item is TextBox)
                    {
                        //do nothing
                    }
                    else if (item is TabControl)
                    {
                        TabControl tbItem = (TabControl)item;

                        for (Int32 ii = 0; ii < tbItem.TabPages.Count; ii++)
                        {
                            // Tab pages are keyed by Name, the same as other controls.
                            uiName = tbItem.TabPages[ii].Name.Trim();
                            uiValue = tbItem.TabPages[ii].Text.Trim();
                            Document.AddUITextToIO(uiName, uiValue, gIO);
                            foreach (Control subItem222 in tbItem.TabPages[ii].Controls)
                            {
                                if ((subItem222 is ComboBox) || (subItem222 is TextBox) ||
                                    (subItem222 is NumericUpDown) || (subItem222 is ListBox))
                                {
                                    //do nothing
                                }
                                else if (subItem222 is TabControl)
                                {
                                    //start loop
                                    TabControl pItem222 = (TabControl)subItem222;
                                    for (Int32 jj = 0; jj < pItem222.TabPages.Count; jj++)
                                    {
                                        uiName = pItem222.TabPages[jj].Name.Trim();
                                        uiValue = pItem222.TabPages[jj].Text.Trim();
                                        Document.AddUITextToIO(uiName, uiValue, gIO);
                                        foreach (Control subItem in pItem222.TabPages[jj].Controls)
                                        {
                                            if ((subItem is ComboBox) || (subItem is TextBox) ||
                                                (subItem is NumericUpDown) || (subItem is ListBox))
                                            {
                                                //do nothing
                                            }
                                            else
                                            {
                                                uiName = subItem.Name.Trim();
                                                uiValue = subItem.Text.Trim();
                                                if (uiValue != "" && uiValue != null)
                                                {
                                                    //save ui language
                                                    Document.AddUITextToIO(uiName, uiValue, gIO);
                                                }
                                            }
                                        }
                                    }
                                    //end loop
                                }
                                else
                                {
                                    uiName = subItem222.Name.Trim();
                                    uiValue = subItem222.Text.Trim();
                                    if (uiValue != "" && uiValue != null)
                                    {
                                        //save ui language
                                        Document.AddUITextToIO(uiName, uiValue, gIO);
                                    }
                                }
                            }
                        }
                    }
                    else if (item is ListBox)
                    {
                        //nothing
                    }
                    else
                    {
                        // Runtime controls can share names: the high and low Clear buttons of
                        // channel i are both named CLath plus i, so both pairs are passed on under
                        // the same name.
                        uiName = item.Name.Trim();
                        uiValue = item.Text.Trim();
                        if (uiValue != "" && uiValue != null)
                        {
                            //save ui language
                            Document.AddUITextToIO(uiName, uiValue, gIO);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                EventCenter.Raise(err.Message, "Exception at SaveUILanguage");
            }
            return;
        }
    }
}
