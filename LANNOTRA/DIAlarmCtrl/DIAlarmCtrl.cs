/*
 * A WinForms panel that reads a module's digital-input alarm settings and status through
 * DIOProtocol over the shared CIO link, and sends the user's changes back. The constructor wires
 * three channels of checkboxes and status labels into index-addressed arrays. It then reads the
 * input-alarm enables, the short-circuit enables and the live status, and only then turns on the
 * activated flag and loads the localized texts. Click handlers build a full channel mask from the
 * cached enable bytes, send it between Var.waitFlag set and clear, and re-read the config on
 * success. The public UpdateAlarmStatus can be called again at any time to refresh the mode, the
 * colours and which controls are enabled.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace LANNOTRA
{
	/// <summary>
	/// Panel for a module's digital-input alarms: alarm mode, per-channel input and short-circuit
	/// alarm enables, live status, and clearing latched alarms. Only three channels are wired to
	/// controls, so gIO.module.diCh must be 3.
	/// </summary>
	public class DIAlarmCtrl : UserControl
	{
        private System.ComponentModel.IContainer components = null;
        private Label lbAlarmMode;
        private ComboBox cboAlarm;
        private Button btnClearLatch;
        private Label lbEnableDIAlm;
        private CheckBox ckDIAlm;
        private CheckBox ckDIAlm1;
        private CheckBox ckDIAlm2;
        private CheckBox ckShortAlm2;
        private CheckBox ckShortAlm1;
        private CheckBox ckShortAlm0;
        private Label lbShortCircuit;
        private Label DIAlarm0;
        private Label lbDIAlarmStatus;
        private Label DIAlarm1;
        private Label DIAlarm2;
        private Label ShortAlarm2;
        private Label ShortAlarm1;
        private Label label3;
        private Label ShortAlarm0;
        private CheckBox ckDIAlm0;

        /// <summary>
        /// The activated flag keeps command handlers from sending anything while the panel is
        /// filling its controls from the device.
        /// </summary>
        private CIO gIO;
        private bool activated;
        private bool OffLineFlag;
        /// <summary>
        /// Status label backgrounds used by UpdateAlarmStatus: onColor (red) when the device flag
        /// for that channel is 1, offColor (white) for any other value.
        /// </summary>
        private Color offColor;
        private Color onColor;
        /// <summary>
        /// Index i in these four arrays is channel i, and matches the string in the Tag of the
        /// clicked checkbox.
        /// </summary>
        private CheckBox[] ckDIAlarm;
        private CheckBox[] ckShortAlarm;
        private Label[] lbDIAlmStatus;
        private Label[] lbShortAlmStatus;
        /// <summary>
        /// Enable bytes from the last successful config read, one per channel. A failed read leaves
        /// the previous values in place.
        /// </summary>
        private byte[] diEnableBit;
        private byte[] shortEnableBit;
        /// <summary>
        /// Only element 0 is written. UpdateAlarmStatus resets it to 0 before each read and sets it
        /// to 1 when the device reports a mode above 0.
        /// </summary>
        private byte[] lockBit;
        /// <summary>
        /// True once the combo has been set from the device. That stops later polls from
        /// overwriting it until a user change or a short-circuit config read clears the flag.
        /// </summary>
        private bool alarmModeUpdate;
        /// <summary>
        /// Created after the initial reads; it collects and applies the UI texts for this control.
        /// </summary>
        private ComponentUICtrl uiCtrl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The checkbox Tags "0", "1" and "2" set here are parsed as channel indexes by
        /// SetDIChAlarm and SetDIChShortAlarm. The combo items are added in the order the mode
        /// numbers use.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbAlarmMode = new Label();
            this.cboAlarm = new ComboBox();
            this.btnClearLatch = new Button();
            this.lbEnableDIAlm = new Label();
            this.ckDIAlm1 = new CheckBox();
            this.ckDIAlm2 = new CheckBox();
            this.ckShortAlm2 = new CheckBox();
            this.ckShortAlm1 = new CheckBox();
            this.ckShortAlm0 = new CheckBox();
            this.lbShortCircuit = new Label();
            this.DIAlarm0 = new Label();
            this.lbDIAlarmStatus = new Label();
            this.DIAlarm1 = new Label();
            this.DIAlarm2 = new Label();
            this.ShortAlarm2 = new Label();
            this.ShortAlarm1 = new Label();
            this.label3 = new Label();
            this.ShortAlarm0 = new Label();
            this.ckDIAlm0 = new CheckBox();
            this.SuspendLayout();
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new Point(11, 13);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new Size(100, 22);
            this.lbAlarmMode.Text = "DI Alarm Mode";
            // 
            // cboAlarm
            // 
            this.cboAlarm.Items.Add("Disable");
            this.cboAlarm.Items.Add("Momentary");
            this.cboAlarm.Items.Add("Latch");
            this.cboAlarm.Location = new Point(137, 12);
            this.cboAlarm.Name = "cboAlarm";
            this.cboAlarm.Size = new Size(105, 23);
            this.cboAlarm.TabIndex = 1;
            this.cboAlarm.SelectedIndexChanged += new EventHandler(this.cboAlarm_SelectedIndexChanged);
            this.cboAlarm.Validated += new EventHandler(this.cboAlarm_Validated);
            // 
            // btnClearLatch
            // 
            this.btnClearLatch.Location = new Point(251, 13);
            this.btnClearLatch.Name = "btnClearLatch";
            this.btnClearLatch.Size = new Size(93, 24);
            this.btnClearLatch.TabIndex = 2;
            this.btnClearLatch.Text = "Clear Latch";
            this.btnClearLatch.Click += new EventHandler(this.btnClearLatch_Click);
            // 
            // lbEnableDIAlm
            // 
            this.lbEnableDIAlm.Location = new Point(11, 58);
            this.lbEnableDIAlm.Name = "lbEnableDIAlm";
            this.lbEnableDIAlm.Size = new Size(127, 22);
            this.lbEnableDIAlm.Text = "Enable DI Alarm";
            // 
            // ckDIAlm1
            // 
            this.ckDIAlm1.Location = new Point(213, 59);
            this.ckDIAlm1.Name = "ckDIAlm1";
            this.ckDIAlm1.Size = new Size(57, 21);
            this.ckDIAlm1.TabIndex = 6;
            this.ckDIAlm1.Tag = "1";
            this.ckDIAlm1.Text = "DI 1";
            this.ckDIAlm1.Click += new EventHandler(this.SetDIChAlarm);
            // 
            // ckDIAlm2
            // 
            this.ckDIAlm2.Location = new Point(289, 58);
            this.ckDIAlm2.Name = "ckDIAlm2";
            this.ckDIAlm2.Size = new Size(55, 21);
            this.ckDIAlm2.TabIndex = 7;
            this.ckDIAlm2.Tag = "2";
            this.ckDIAlm2.Text = "DI 2";
            this.ckDIAlm2.Click += new EventHandler(this.SetDIChAlarm);
            // 
            // ckShortAlm2
            // 
            this.ckShortAlm2.Location = new Point(289, 121);
            this.ckShortAlm2.Name = "ckShortAlm2";
            this.ckShortAlm2.Size = new Size(55, 21);
            this.ckShortAlm2.TabIndex = 11;
            this.ckShortAlm2.Tag = "2";
            this.ckShortAlm2.Text = "DI 2";
            this.ckShortAlm2.Click += new EventHandler(this.SetDIChShortAlarm);
            // 
            // ckShortAlm1
            // 
            this.ckShortAlm1.Location = new Point(213, 122);
            this.ckShortAlm1.Name = "ckShortAlm1";
            this.ckShortAlm1.Size = new Size(57, 21);
            this.ckShortAlm1.TabIndex = 10;
            this.ckShortAlm1.Tag = "1";
            this.ckShortAlm1.Text = "DI 1";
            this.ckShortAlm1.Click += new EventHandler(this.SetDIChShortAlarm);
            // 
            // ckShortAlm0
            // 
            this.ckShortAlm0.Location = new Point(137, 121);
            this.ckShortAlm0.Name = "ckShortAlm0";
            this.ckShortAlm0.Size = new Size(59, 21);
            this.ckShortAlm0.TabIndex = 9;
            this.ckShortAlm0.Tag = "0";
            this.ckShortAlm0.Text = "DI 0";
            this.ckShortAlm0.Click += new EventHandler(this.SetDIChShortAlarm);
            // 
            // lbShortCircuit
            // 
            this.lbShortCircuit.Location = new Point(11, 121);
            this.lbShortCircuit.Name = "lbShortCircuit";
            this.lbShortCircuit.Size = new Size(120, 22);
            this.lbShortCircuit.Text = "Short Circuit Alarm";
            // 
            // DIAlarm0
            // 
            this.DIAlarm0.BackColor = Color.White;
            this.DIAlarm0.Location = new Point(137, 83);
            this.DIAlarm0.Name = "DIAlarm0";
            this.DIAlarm0.Size = new Size(57, 19);
            // 
            // lbDIAlarmStatus
            // 
            this.lbDIAlarmStatus.Location = new Point(11, 83);
            this.lbDIAlarmStatus.Name = "lbDIAlarmStatus";
            this.lbDIAlarmStatus.Size = new Size(100, 22);
            this.lbDIAlarmStatus.Text = "Alarm Status";
            // 
            // DIAlarm1
            // 
            this.DIAlarm1.BackColor = Color.White;
            this.DIAlarm1.Location = new Point(213, 84);
            this.DIAlarm1.Name = "DIAlarm1";
            this.DIAlarm1.Size = new Size(57, 19);
            // 
            // DIAlarm2
            // 
            this.DIAlarm2.BackColor = Color.White;
            this.DIAlarm2.Location = new Point(289, 83);
            this.DIAlarm2.Name = "DIAlarm2";
            this.DIAlarm2.Size = new Size(55, 19);
            // 
            // ShortAlarm2
            // 
            this.ShortAlarm2.BackColor = Color.White;
            this.ShortAlarm2.Location = new Point(289, 145);
            this.ShortAlarm2.Name = "ShortAlarm2";
            this.ShortAlarm2.Size = new Size(55, 19);
            // 
            // ShortAlarm1
            // 
            this.ShortAlarm1.BackColor = Color.White;
            this.ShortAlarm1.Location = new Point(213, 146);
            this.ShortAlarm1.Name = "ShortAlarm1";
            this.ShortAlarm1.Size = new Size(57, 19);
            // 
            // label3
            // 
            this.label3.Location = new Point(11, 145);
            this.label3.Name = "label3";
            this.label3.Size = new Size(127, 22);
            this.label3.Text = "Alarm Status";
            // 
            // ShortAlarm0
            // 
            this.ShortAlarm0.BackColor = Color.White;
            this.ShortAlarm0.Location = new Point(137, 145);
            this.ShortAlarm0.Name = "ShortAlarm0";
            this.ShortAlarm0.Size = new Size(57, 19);
            // 
            // ckDIAlm0
            // 
            this.ckDIAlm0.Location = new Point(137, 58);
            this.ckDIAlm0.Name = "ckDIAlm0";
            this.ckDIAlm0.Size = new Size(57, 21);
            this.ckDIAlm0.TabIndex = 15;
            this.ckDIAlm0.Tag = "0";
            this.ckDIAlm0.Text = "DI 0";
            this.ckDIAlm0.CheckStateChanged += new EventHandler(this.ckDIAlm0_CheckStateChanged);
            this.ckDIAlm0.Click += new EventHandler(this.SetDIChAlarm);
            // 
            // DIAlarmCtrl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.ckDIAlm0);
            this.Controls.Add(this.ShortAlarm2);
            this.Controls.Add(this.ShortAlarm1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ShortAlarm0);
            this.Controls.Add(this.DIAlarm2);
            this.Controls.Add(this.DIAlarm1);
            this.Controls.Add(this.lbDIAlarmStatus);
            this.Controls.Add(this.DIAlarm0);
            this.Controls.Add(this.ckShortAlm2);
            this.Controls.Add(this.ckShortAlm1);
            this.Controls.Add(this.ckShortAlm0);
            this.Controls.Add(this.lbShortCircuit);
            this.Controls.Add(this.ckDIAlm2);
            this.Controls.Add(this.ckDIAlm1);
            this.Controls.Add(this.lbEnableDIAlm);
            this.Controls.Add(this.btnClearLatch);
            this.Controls.Add(this.cboAlarm);
            this.Controls.Add(this.lbAlarmMode);
            this.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.Name = "DIAlarmCtrl";
            this.Size = new Size(356, 180);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// assemName and assemVer are filled in the constructor from the assembly that contains
        /// this control. protoVer is not assigned in this class.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;

        public DIAlarmCtrl(CIO io, bool ifOffline)
        {
            Assembly objAssem = Assembly.GetExecutingAssembly();
            AssemblyName objAssemName = objAssem.GetName();

            this.assemName = objAssemName.Name;
            this.assemVer = (objAssemName.Version).ToString();

            // gIO must be set before the array allocations below, because they read its channel
            // counts.
            gIO = io;
            OffLineFlag = ifOffline;
            onColor = Color.Red;
            offColor = Color.White;
            // These arrays are sized by diCh, but the code fills indexes 0 to 2 and the loops run
            // to diCh. With fewer channels this throws, and with more it hits null entries.
            ckDIAlarm = new CheckBox[gIO.module.diCh];
            ckShortAlarm = new CheckBox[gIO.module.diCh];
            lbDIAlmStatus = new Label[gIO.module.diCh];
            lbShortAlmStatus = new Label[gIO.module.diCh];
            diEnableBit = new byte[gIO.module.diCh];
            shortEnableBit = new byte[gIO.module.diCh];
            // Sized by doCh, and only element 0 is used, so doCh must be at least 1.
            lockBit = new byte[gIO.module.doCh];
            this.InitializeComponent();

            ckDIAlarm[0] = this.ckDIAlm0;
            ckDIAlarm[1] = this.ckDIAlm1;
            ckDIAlarm[2] = this.ckDIAlm2;
            ckShortAlarm[0] = this.ckShortAlm0;
            ckShortAlarm[1] = this.ckShortAlm1;
            ckShortAlarm[2] = this.ckShortAlm2;
            lbDIAlmStatus[0] = this.DIAlarm0;
            lbDIAlmStatus[1] = this.DIAlarm1;
            lbDIAlmStatus[2] = this.DIAlarm2;
            lbShortAlmStatus[0] = this.ShortAlarm0;
            lbShortAlmStatus[1] = this.ShortAlarm1;
            lbShortAlmStatus[2] = this.ShortAlarm2;

            // Sets only the starting state. UpdateAlarmStatus later sets the checkboxes' Enabled
            // from the mode, whatever this block did.
            if ((gIO.module.autoConfig == true) && !OffLineFlag && !gIO.isOffline)
            {
                cboAlarm.Enabled = false;
                // Fixed at three iterations, matching the three controls assigned above rather
                // than diCh.
                for (int i = 0; i < 3; i++)
                {
                    ckDIAlarm[i].Enabled = false;
                    ckShortAlarm[i].Enabled = false;
                }
            }

            // The order matters. GetShortAlarmConfig clears alarmModeUpdate, so UpdateAlarmStatus
            // can then copy the device mode into the combo, which starts with SelectedIndex -1.
            // For example, a device in mode 0 differs from -1, so the combo shows Disable and
            // alarmModeUpdate becomes true.
            this.GetDIChAlarmConfig();
            this.GetShortAlarmConfig();
            this.UpdateAlarmStatus();

            // Each read above already restores activated on exit. Setting it here keeps it true
            // even after the last read has left it that way.
            activated = true;
            uiCtrl = new ComponentUICtrl(gIO, this);
            // GetUIText must run before SaveUILanguage, which stores the collected uiName/uiValue
            // texts under English when nothing has been saved yet.
            uiCtrl.GetUIText();

            // Texts are stored under English only the first time, when no language has been saved
            // yet. LoadUIText then applies the stored texts in either case.
            if (gIO.LangSaved == false)
            {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }

            uiCtrl.LoadUIText();
        }

        private void cboAlarm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Events raised while activated is false, such as the SelectedIndex set in
            // UpdateAlarmStatus, send no command.
            CmdDebug cmd = new CmdDebug("SetDIChAlarmConig");
            if (activated)
            {
                // Var.waitFlag is cleared on every path, including when waitReady returns false.
                Var.waitFlag = true;
                // If waitReady returns false, no mode is sent, and the combo keeps the user's
                // choice until a later refresh.
                if (Var.waitReady() == true)
                {
                    // The combo's item order (Disable, Momentary, Latch) must match both this
                    // mapping and the mode number (0, 1, 2) that UpdateAlarmStatus copies into
                    // SelectedIndex.
                    switch (cboAlarm.SelectedIndex)
                    {
                        // Disable sends 0, but the other two modes send the characters 'M' and
                        // 'L'. The set command therefore takes different values from the 0, 1, 2
                        // mode number that ReadDIAlarmStatus returns.
                        case 0: DIOProtocol.SetDIAlarmMode(gIO, ref cmd, (byte)0);
                            break;
                        case 1: DIOProtocol.SetDIAlarmMode(gIO, ref cmd, (byte)'M');
                            break;
                        case 2: DIOProtocol.SetDIAlarmMode(gIO, ref cmd, (byte)'L');
                            break;
                    }
                    // Lets the next status poll copy the device's mode back into the combo.
                    alarmModeUpdate = false;
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// If the read fails (err other than 0), the checkboxes and diEnableBit keep their previous
        /// values. The index value returned by the read is not used.
        /// </summary>
        private void GetDIChAlarmConfig()
        {
            short err = -1;
            uint index = 0;
            byte[] enableFlag = new byte[gIO.module.diCh];
            // Setting Checked does not raise Click, but activated is cleared anyway so no handler
            // sends a command during the refresh.
            activated = false;

            CmdDebug cmd = new CmdDebug("GetDIChAlarmConig");
            err = DIOProtocol.GetDIChAlarmConig(gIO, ref cmd, ref index, enableFlag);
            if (err == 0)
            {
                for (int i = 0; i < gIO.module.diCh; i++)
                {
                    // The device value is cached so the next single-channel change sends every
                    // other channel unchanged.
                    diEnableBit[i] = enableFlag[i];
                    // Any value other than 1 shows as unchecked.
                    if (enableFlag[i] == 1)
                    {
                        ckDIAlarm[i].Checked = true;
                    }
                    else
                    {
                        ckDIAlarm[i].Checked = false;
                    }
                }
            }
            activated = true;
        }


        /// <summary>
        /// Works the same way as GetDIChAlarmConfig, but for the short-circuit enables, and it
        /// fills shortEnableBit. Its debug label reuses the input-alarm name.
        /// </summary>
        private void GetShortAlarmConfig()
        {
            short err = -1;
            uint index = 0;
            byte[] enableFlag = new byte[gIO.module.diCh];
            activated = false;

            CmdDebug cmd = new CmdDebug("GetDIChAlarmConig");
            err = DIOProtocol.GetDIChShortCircuitAlarmConig(gIO, ref cmd, ref index, enableFlag);
            if (err == 0)
            {
                for (int i = 0; i < gIO.module.diCh; i++)
                {
                    shortEnableBit[i] = enableFlag[i];
                    if (enableFlag[i] == 1)
                    {
                        ckShortAlarm[i].Checked = true;
                    }
                    else
                    {
                        ckShortAlarm[i].Checked = false;
                    }
                }
            }
            // This runs whether or not the read succeeded, so every call lets the next
            // UpdateAlarmStatus rewrite the combo from the device.
            alarmModeUpdate = false;
            activated = true;
        }

        /* Update DIO Input Alarm-LED status */
        private void SetAlarmColor(Label lbAlarm, bool onStatus)
        {
            // Colours come from the shared Var settings, not from onColor and offColor, which
            // UpdateAlarmStatus uses.
            if (onStatus == true)
            {
                lbAlarm.BackColor = Color.FromArgb(Var.alarmOnColor._R,Var.alarmOnColor._G,Var.alarmOnColor._B);
            }
            else
            {
                lbAlarm.BackColor = Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B);
            }
        }

        /// <summary>
        /// Reads the mode and the per-channel alarm flags, then refreshes the combo, the status
        /// labels and which controls are enabled. The returned array is the lockBit field itself,
        /// so callers see later changes to it.
        /// </summary>
        public byte[] UpdateAlarmStatus()
        {
            short err = -1;
            uint index0 = 0;
            uint index1 = 0;
            byte[] flag0 = new byte[gIO.module.diCh];
            byte[] flag1 = new byte[gIO.module.diCh];
            short mode = 0;

            activated = false;

            CmdDebug cmd = new CmdDebug("GetDIChAlarmConig");
            // Resetting first means a failed read returns lockBit[0] as 0.
            lockBit[0] = 0; //disable auto config       
            // flag0 holds the per-channel input-alarm states and flag1 the short-circuit states,
            // matching how the loop below uses them. The two index values are not read afterwards.
            err = DIOProtocol.ReadDIAlarmStatus(gIO, ref cmd, ref mode, ref index1, ref index0, flag0, flag1);
            if (err == 0)
            {
                // The device mode is copied into the combo only once per alarmModeUpdate cycle, so
                // a selection the user just made is not overwritten.
                if ((mode != cboAlarm.SelectedIndex) && !alarmModeUpdate)
                {
                    // The mode is used directly as an item index, so a mode outside 0 to 2 would
                    // make SelectedIndex throw ArgumentOutOfRangeException.
                    cboAlarm.SelectedIndex = mode;
                    if (mode == 2)  // latch mode
                    {
                        btnClearLatch.Enabled = true;
                    }
                    else
                    {
                        btnClearLatch.Enabled = false;
                    }
                    alarmModeUpdate = true;
                }
                // For example, mode 1 (Momentary) or 2 (Latch) returns lockBit[0] = 1, and mode 0
                // returns 0.
                if (mode > 0)
                {
                    lockBit[0] = 1; //enable auto config       
                }

                for (int i = 0; i < gIO.module.diCh; i++)
                {
                    // Example in mode 2 with flag0 {1,0,0}: DI 0's label turns red and reads
                    // "Latched", while DI 1 and DI 2 turn white with empty text.
                    if (flag0[i] == 1)
                    {
                        lbDIAlmStatus[i].BackColor = onColor;
                    }
                    else
                    {
                        lbDIAlmStatus[i].BackColor = offColor;
                    }

                    if (flag1[i] == 1)
                    {
                        lbShortAlmStatus[i].BackColor = onColor;
                    }
                    else
                    {
                        lbShortAlmStatus[i].BackColor = offColor;
                    }
                    // In Disable mode the enable checkboxes are locked, and the status texts are
                    // not rewritten.
                    if (mode == 0)
                    {
                        ckDIAlarm[i].Enabled = false;
                        ckShortAlarm[i].Enabled = false;
                    }
                    else
                    {
                        ckDIAlarm[i].Enabled = true;
                        ckShortAlarm[i].Enabled = true;
                        // The texts are chosen only when mode is 1 or 2. A flag value other than 0
                        // or 1 leaves the previous text unchanged.
                        if ((mode == 2) && (flag0[i] == 1))
                        {
                            lbDIAlmStatus[i].Text = "Latched";
                        }
                        if ((mode == 2) && (flag1[i] == 1))
                        {
                            lbShortAlmStatus[i].Text = "Latched";
                        }
                        if ((mode == 1) && (flag0[i] == 1))
                        {
                            lbDIAlmStatus[i].Text = "Momentary";
                        }
                        if ((mode == 1) && (flag1[i] == 1))
                        {
                            lbShortAlmStatus[i].Text = "Momentary";
                        }
                        if (flag0[i] == 0)
                        {
                            lbDIAlmStatus[i].Text = "";
                        }
                        if (flag1[i] == 0)
                        {
                            lbShortAlmStatus[i].Text = "";
                        }
                        // This sets the same value on each pass through the loop. In mode 0 the
                        // button keeps whatever state the combo branch above last gave it.
                        if (mode == 2)
                        {
                            btnClearLatch.Enabled = true;
                        }
                        else
                        {
                            btnClearLatch.Enabled = false;
                        }
                    }
                }
            }
            activated = true;
            return lockBit;
        }

        /// <summary>
        /// Sends the input-alarm enable mask for all channels after a single checkbox is clicked.
        /// Example: the cache holds {1,0,1} and the user checks DI 1, so {1,1,1} is packed by
        /// Utility.BitToLong and sent. DI 0 and DI 2 use their cached values even if their boxes
        /// show something else.
        /// </summary>
        private void SetDIChAlarm(object sender, EventArgs e)
        {
            // Each checkbox's Tag must hold its channel index as a string; the index addresses the
            // arrays directly.
            short chNo = short.Parse(((CheckBox)sender).Tag.ToString());
            short err = -1;
            byte[] enableBits = new byte[gIO.module.diCh];
            CmdDebug cmd = new CmdDebug("SetDIChAlarmConig");
            // The command starts from the cached state rather than the other checkboxes, so only
            // the clicked channel changes.
            for (int i = 0; i < gIO.module.diCh; i++)
            {
                enableBits[i] = diEnableBit[i];
            }

            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady() == true)
                {
                    if (ckDIAlarm[chNo].Checked == true)
                    {
                        enableBits[chNo] = 1;
                    }
                    else
                    {
                        enableBits[chNo] = 0;
                    }

                    short channelMask = 0;
                    // Packs the per-channel 0/1 flags into the single value the set command takes.
                    channelMask = (short)Utility.BitToLong(enableBits, (int)gIO.module.diCh);
                    err = DIOProtocol.SetDIChAlarmConig(gIO, ref cmd, channelMask);
                    // On failure nothing is re-read. The clicked box keeps its new state while
                    // diEnableBit keeps the old one, so the next click on another channel sends
                    // the old value for this channel.
                    if (err == 0)
                    {
                        // Re-reading keeps diEnableBit in step with the device before the next
                        // click builds on it.
                        this.GetDIChAlarmConfig();
                    }
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Sends the short-circuit enable mask. The sequence matches SetDIChAlarm: copy the cache,
        /// change the clicked channel, pack the mask, send it, and re-read on success.
        /// </summary>
        private void SetDIChShortAlarm(object sender, EventArgs e)
        {
            short chNo = short.Parse(((CheckBox)sender).Tag.ToString());
            short err = -1;
            byte[] enableBits = new byte[gIO.module.diCh];
            CmdDebug cmd = new CmdDebug("SetDIChShortCircuitAlarmConig");
            for (int i = 0; i < gIO.module.diCh; i++)
            {
                // Same scheme as SetDIChAlarm, but using the short-circuit cache and command.
                enableBits[i] = shortEnableBit[i];
            }

            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady() == true)
                {
                    if (ckShortAlarm[chNo].Checked == true)
                    {
                        enableBits[chNo] = 1;
                    }
                    else
                    {
                        enableBits[chNo] = 0;
                    }

                    short channelMask = 0;
                    channelMask = (short)Utility.BitToLong(enableBits, (int)gIO.module.diCh);
                    err = DIOProtocol.SetDIChShortCircuitAlarmConig(gIO, ref cmd, channelMask);
                    if (err == 0)
                    {
                        // Also clears alarmModeUpdate, so the next poll resyncs the mode combo.
                        this.GetShortAlarmConfig();
                    }
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Unlike the other handlers, this one does not check activated, and it ignores the
        /// command's result. The status labels change only when UpdateAlarmStatus next runs.
        /// </summary>
        private void btnClearLatch_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                CmdDebug cmd = new CmdDebug("ClearDIAlarmLatch");
                DIOProtocol.ClearDIAlarmLatch(gIO, ref cmd);
            }
            Var.waitFlag = false;
        }

        private void cboAlarm_Validated(object sender, EventArgs e)
        {
        }

        private void ckDIAlm0_CheckStateChanged(object sender, EventArgs e)
        {
        }
    } // end class
} // end namespace
