/*
 * Builds a WinForms panel that shows and edits the analog-input alarm settings of the module held
 * in the shared CIO object: a high and a low limit per row, plus an alarm mode of Disable,
 * Momentary or Latch. The constructor sizes the control arrays from the module ID. InitUI then
 * creates one row of boxes per alarm channel, and GetAlarmDIOStatus and GetAlarmConfig read the
 * device's mode and limits into those rows. Edits go back through btnSetAlarm_Click and
 * UpdateAlarmConfig, which write with AIProtocol calls and then read the values back. A caller
 * passes type-code changes to UpdateUseTypeCode, which resets the limits to the type range and
 * returns the per-channel mode array, while GetUIText and LoadUIText collect the captions and then
 * translate them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;



namespace LANNOTRA
{
    public partial class aiAlarmCtrl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// assemName and assemVer receive the executing assembly's name and version in the
        /// constructor.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;

        /// <summary>
        /// Designer-made header labels and Set button; InitUI reads their positions to lay out the
        /// rows and moves the two limit labels and the button.
        /// </summary>
        private System.Windows.Forms.Label lbAlarmMode;
        private System.Windows.Forms.Label lbLowAlarm;
        private System.Windows.Forms.Label lbHighAlarm;
        private System.Windows.Forms.Button btnSetAlarm;

        /// <summary>
        /// Shared module context: ID, channel counts, protocol mode, type codes and the UI-text
        /// tables all come from it, and it is passed to every AIProtocol and Document call.
        /// </summary>
        private CIO gIO;



        private bool OffLineFlag = false;


        /// <summary>
        /// One high-limit box, low-limit box and mode combo per alarm row; the constructor picks
        /// the lengths from the module ID and InitUI fills them. The combo array has a single entry
        /// for IDs that share one module-wide mode.
        /// </summary>
        private TextBox[] txtHLimit;
        private TextBox[] txtLLimit;
        private ComboBox[] cboAlarmMode;

        /// <summary>
        /// Sized like the limit text-box arrays in the constructor.
        /// </summary>
        public float[] alarmHiLimit;
        public float[] alarmLoLimit;

        /// <summary>
        /// Number of rows InitUI builds: DOCh for the multi-channel IDs, 1 for the single-channel
        /// group, and 0 if the constructor's switch matches no case.
        /// </summary>
        private int AlarmChCount = 0;
        /// <summary>
        /// Type code of each channel, used as the index into Var.gTypeMax, Var.gTypeMin and
        /// Var.gMEnginSize when limits are defaulted, scaled or read back; UpdateUseTypeCode
        /// overwrites it element by element.
        /// </summary>
        private byte[] channelTypeCode;
        /// <summary>
        /// Last gIO.TT seen by the single-channel branch of UpdateUseTypeCode; starting at -1 makes
        /// the first call there reset the limits unless gIO.TT is also -1.
        /// </summary>
        private short moduleTypeCode = -1;
        /// <summary>
        /// True until the first multi-channel UpdateUseTypeCode call finishes; while it is true, an
        /// offline type change writes no default limits.
        /// </summary>
        private bool firstLoopUpdate = true;
        /// <summary>
        /// Per-channel alarm mode as read by GetAlarmConfig for the per-channel-mode IDs; each
        /// value doubles as the SelectedIndex of a combo whose items are Disable, Momentary, Latch.
        /// Every UpdateUseTypeCode call returns this same array, and it stays all zero for the
        /// other IDs.
        /// </summary>
        private short[] alarmArr;
        /// <summary>
        /// chTypeCode becomes channelTypeCode and needs an entry for every channel the limit loops
        /// visit. Order matters: InitUI must create the rows before the two Get calls fill them,
        /// and GetUIText collects the captions before LoadUIText replaces them.
        /// </summary>
        public aiAlarmCtrl(CIO io, bool ifOffline, byte[] chTypeCode)
        {
            Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
            AssemblyName asmName = asm.GetName();
            assemName = asmName.Name;
            assemVer = asmName.Version.ToString();
            // InitializeComponent runs first because InitUI reads the header labels and the button
            // it creates.
            InitializeComponent();

            gIO = io;
            OffLineFlag = ifOffline;

            channelTypeCode = chTypeCode;
            // m is the switch key that decides the array sizes below.
            string m = string.Empty;
            // An ID starting with 87 drops its first character and keeps four, so 87002 gives 7002
            // and 87016 gives 7016. The four listed IDs are used whole, and any other ID keeps its
            // first four characters, so 7013P gives 7013. The ID needs at least five characters in
            // the first case and four in the last, or Substring throws.
            if (ID.Substring(0, 2) == "87")
                m = ID.Substring(1, 4);
            else if (ID == "7026" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310") m = ID;
            else m = ID.Substring(0, 4);
            // Because 87002 is reduced to 7002 above, it reaches the arrays through the 7002
            // label. Whether it gets one combo per row still depends on the full ID tested inside.
            // A key that matches no case leaves every array null and AlarmChCount at 0.
            switch (m)
            {

                case "7002":
                case "2002":
                case "87002":
                case "tAD4P2C2":
                case "7003":
                case "XV308":
                case "XV310":
                    
                    // Multi-channel group: one row per DO channel. Only the IDs with a per-channel
                    // mode get a combo on each row; the rest get one shared combo, which InitUI
                    // creates after the rows.
                    txtHLimit = new TextBox[DOCh];
                    txtLLimit = new TextBox[DOCh];
                    alarmHiLimit = new float[DOCh];
                    alarmLoLimit = new float[DOCh];
                    if (ID == "87002" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310")
                        cboAlarmMode = new ComboBox[DOCh];
                    else cboAlarmMode = new ComboBox[1];
                    AlarmChCount = DOCh;
                    alarmArr = new short[DOCh];
                    break;
                case "7011":
                case "7012":
                case "7013":
                case "7014":
                case "7016":
                    // Single-channel group: one row and one combo, whatever channel count the
                    // module reports.
                    txtHLimit = new TextBox[1];
                    txtLLimit = new TextBox[1];
                    alarmHiLimit = new float[1];
                    alarmLoLimit = new float[1];
                    cboAlarmMode = new ComboBox[1];
                    AlarmChCount = 1;
                    alarmArr = new short[1];
                    break;
                // 7026 gets one row and one mode combo per DO channel.
                case "7026":
                    txtHLimit = new TextBox[DOCh];
                    txtLLimit = new TextBox[DOCh];
                    alarmHiLimit = new float[DOCh];
                    alarmLoLimit = new float[DOCh];
                    cboAlarmMode = new ComboBox[DOCh];
                    AlarmChCount = DOCh;                    
                    alarmArr = new short[DOCh];
                    break;
            }

            // Builds the rows; the reads that follow write into the controls created here.
            InitUI();
            // IDs with a single module-wide mode read it through the DIO status call, which sets
            // cboAlarmMode[0]; the per-channel-mode IDs get their modes from GetAlarmConfig
            // instead.
            if (ID != "7026" && ID != "87002" && ID != "tAD4P2C2" && ID != "XV308" && ID != "XV310") GetAlarmDIOStatus();            
            GetAlarmConfig();            
            // Captions are collected while they still hold the designer text. If gIO.LangSaved is
            // false, that set is saved as English before LoadUIText swaps in the translated texts.
            GetUIText();
            if (!gIO.LangSaved) Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            LoadUIText();
        }
        /// <summary>
        /// Lays out AlarmChCount rows under the header: the mode combo under lbAlarmMode, the
        /// high-limit box under lbHighAlarm and the low-limit box under lbLowAlarm. It then places
        /// the Set button, sizes the whole control to fit, and may disable the button.
        /// </summary>
        private void InitUI()
        {
            int i;
            int boxHeight = 18;
            // Rows start 2 pixels below the high-limit header; with the designer label at y 4 and
            // height 18, row 0 lands at y 24.
            int Top = lbHighAlarm.Top + lbHighAlarm.Height + 2;
            int space = 5;
            int full = AICh / 2;
            int columnLeft = 20;

            if (AICh > 10) full = AICh / 2;
            else full = AICh;

            if (AICh == 10 || AICh == 20)
                space = 30;
            else
                space = 10;

            // AlarmChCount, not DOCh, bounds the loop, so the single-channel IDs get exactly one
            // row.
            for (i = 0; i < AlarmChCount; i++)
            {
                // These label moves give the same result on every pass: 10 + 100 + 20 = 130 for
                // the high column and 130 + 130 + 15 = 275 for the low column with designer sizes.
                // The boxes take their left edge from the labels so each column lines up under its
                // header.
                lbHighAlarm.Left = lbAlarmMode.Left + lbAlarmMode.Width + 20;
                
                columnLeft = lbHighAlarm.Left;
                txtHLimit[i] = new TextBox();
                // Each box is 5 pixels narrower than its header, 125 with the designer width of
                // 130.
                txtHLimit[i].Width = lbHighAlarm.Width - 5;
                txtHLimit[i].Height = boxHeight;
                txtHLimit[i].Name = "txtHiLimit" + i.ToString();
                txtHLimit[i].Text = "0";
                txtHLimit[i].ForeColor = Color.Black;
                txtHLimit[i].BackColor = Color.White;
                txtHLimit[i].Location = new Point(columnLeft, Top);

                this.Controls.Add(txtHLimit[i]);

                lbLowAlarm.Left = lbHighAlarm.Left + lbHighAlarm.Width + 15;
                columnLeft = lbLowAlarm.Left;
                txtLLimit[i] = new TextBox();
                txtLLimit[i].Width = lbLowAlarm.Width - 5;
                txtLLimit[i].Height = boxHeight;
                txtLLimit[i].Name = "txtLoLimit" + i.ToString();
                txtLLimit[i].Text = "0";
                txtLLimit[i].ForeColor = Color.Black;
                txtLLimit[i].BackColor = Color.White;
                txtLLimit[i].Location = new Point(columnLeft, Top);
                this.Controls.Add(txtLLimit[i]);
                columnLeft = lbAlarmMode.Left;
                // Per-channel-mode IDs get a combo on every row. Its item order is what the mode
                // index in UpdateAlarmConfig and GetAlarmConfig relies on.
                if (ID == "7026" || ID == "87002" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310")
                {
                    cboAlarmMode[i] = new ComboBox();
                    cboAlarmMode[i].Width = lbAlarmMode.Width - 5;
                    cboAlarmMode[i].Location = new Point(columnLeft, Top);
                    this.Controls.Add(cboAlarmMode[i]);
                    cboAlarmMode[i].Items.Add("Disable");
                    cboAlarmMode[i].Items.Add("Momentary");
                    cboAlarmMode[i].Items.Add("Latch");
                }
                // The next row starts 2 pixels below this row's high-limit box, so the spacing
                // follows whatever height the box actually got rather than boxHeight.
                Top = txtHLimit[i].Top + txtHLimit[i].Height + 2;
            }

            // After the rows, per-channel-mode IDs only place the button. The other non-7026 IDs
            // first create their single shared combo, and 7026 takes the else branch.
            if (ID != "7026")
            {
                
                if (ID == "87002" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310")
                {
                    // The button sits 10 pixels under the last row's combo, aligned with the
                    // low-limit column.
                    btnSetAlarm.Location = new Point(txtLLimit[DOCh - 1].Left, cboAlarmMode[DOCh - 1].Top + cboAlarmMode[DOCh - 1].Height + 10);

                }
                else
                {
                    // The shared combo is created outside the row loop, so it gets no per-row
                    // position. For 7002, 2002 and 7003 it sits beside the first row, 5 pixels in,
                    // and the button goes to the mode column at the last row's height.
                    cboAlarmMode[0] = new ComboBox();
                    cboAlarmMode[0].Width = lbAlarmMode.Width - 5;
                    this.Controls.Add(cboAlarmMode[0]);
                    
                    if (ID == "7002" || ID == "2002" || ID == "7003")
                    {                        
                        cboAlarmMode[0].Location = new Point(lbAlarmMode.Left + 5, txtLLimit[0].Top);
                        btnSetAlarm.Location = new Point(lbAlarmMode.Left, txtLLimit[AlarmChCount - 1].Top);
                    }
                    else
                    {
                        // Single-channel IDs: the combo goes beside the only row, and the button
                        // sits 5 pixels below it in the low-limit column.
                        cboAlarmMode[0].Location = new Point(lbAlarmMode.Left, txtLLimit[0].Top);
                        btnSetAlarm.Location = new Point(txtLLimit[0].Left, cboAlarmMode[0].Top + cboAlarmMode[0].Height + 5);
                    }
                                       
                    // Same item order as the per-row combos, so SelectedIndex maps to the same
                    // mode in both layouts.
                    cboAlarmMode[0].Items.Add("Disable");
                    cboAlarmMode[0].Items.Add("Momentary");
                    cboAlarmMode[0].Items.Add("Latch");
                }
            }
            else
            {

                // For 7026 the button takes a row combo's width and sits 5 pixels below the last
                // row in the mode column.
                btnSetAlarm.Width = cboAlarmMode[0].Width;

                btnSetAlarm.Location = new Point(lbAlarmMode.Left, txtLLimit[AlarmChCount - 1].Top + txtLLimit[AlarmChCount - 1].Height + 5);
            }

            // Width ends 10 pixels past the low-limit header, 275 + 130 + 10 = 415 with designer
            // sizes; height ends 10 pixels below the button.
            this.Width = lbLowAlarm.Left + lbLowAlarm.Width + 10;
            this.Height = btnSetAlarm.Top + btnSetAlarm.Height + 10;

            // With module autoConfig on and the module online, the Set button is disabled, so
            // limits cannot be written from this panel; offline it stays enabled.
            if (gIO.module.autoConfig)
            {
                if (!gIO.isOffline)
                    btnSetAlarm.Enabled = false;
            }
        }
        /// <summary>
        /// ID, DOCh and DICh read through to gIO.module on every access, so they follow any change
        /// to the module object.
        /// </summary>
        public string ID
        {
            get { return gIO.module.ID; }
        }

        public short DOCh
        {
            get { return gIO.module.doCh; }

        }
        public short DICh
        {
            get { return gIO.module.diCh; }
        }
        /// <summary>
        /// 87016 and 7016 count as one input channel here; every other ID reports the module's
        /// aiCh.
        /// </summary>
        public short AICh
        {
            get
            {
                if (ID == "87016" || ID == "7016")
                    return 1;
                else
                    return gIO.module.aiCh;
            }
        }

        /// <summary>
        /// Takes the latest channel type codes and, when they changed, resets the shown limits to
        /// each type's range, writes to the device where required and reloads from it.
        /// Single-channel IDs detect a change by comparing gIO.TT with moduleTypeCode; the others
        /// rely on gIO.chTypeCodeChanged, which this method clears.
        /// </summary>
        public short[] UpdateUseTypeCode(byte[] chType)
        {
           bool diff = false;
            // IndexOf matches anywhere in the ID, so 87016 takes this branch too, while a plain
            // 7013 without P goes to the multi-channel branch.
            if (gIO.module.ID.IndexOf("7011") >= 0 || gIO.module.ID.IndexOf("7013P") >= 0 || gIO.module.ID.IndexOf("7012") >= 0 || gIO.module.ID.IndexOf("7014") >= 0 || gIO.module.ID.IndexOf("7016") >= 0)
            {
                // gIO.TT is the change signal here; chType is only read when it differs from the
                // cached value.
                if (moduleTypeCode != gIO.TT)
                {
                    moduleTypeCode = gIO.TT;
                    // The boxes get the range of chType[0], so chType must not be empty.
                    // UpdateAlarmConfig then writes the boxes and the current combo mode to the
                    // device straight away, online or offline.
                    txtHLimit[0].Text = Var.gTypeMax[chType[0]].ToString();
                    txtLLimit[0].Text = Var.gTypeMin[chType[0]].ToString();
                    // channelTypeCode must be at least as long as chType.
                    for (int i = 0; i < chType.Length; i++)
                        channelTypeCode[i] = chType[i];
                    UpdateAlarmConfig();
                }
            }
            else
            {

                for (int i = 0; i < chType.Length; i++)
                {


                    // The flag does not change inside the loop, so either every index is updated
                    // or none. The stored code comes from gIO.useAITypeCode while the displayed
                    // range is looked up from chType, and only the first DOCh channels have boxes
                    // to fill.
                    if (gIO.chTypeCodeChanged)
                    {
                        diff = true;
                        channelTypeCode[i] = gIO.useAITypeCode[i];
                        if (i < DOCh)
                        {
                            txtHLimit[i].Text = Var.gTypeMax[chType[i]].ToString();
                            txtLLimit[i].Text = Var.gTypeMin[chType[i]].ToString();
                        }
                    }
                }
                
                // On a change, shared-mode IDs refresh their combo first. Defaults are written
                // only when offline and past the first pass, and then the device is read back, so
                // each successful read replaces the range text set just above.
                if (diff)
                {
                    if (ID != "7026" && ID != "87002" && ID != "tAD4P2C2" && ID != "XV308" && ID != "XV310") GetAlarmDIOStatus();
                    if (gIO.isOffline)
                    {
                        // waitFlag is raised around the default write and lowered again whether or
                        // not waitReady returned true.
                        Var.waitFlag = true;
                        if (Var.waitReady())
                        {
                            if (!firstLoopUpdate)
                            {
                                SetDefaultAlarmConfig();
                            }
                        }
                        Var.waitFlag = false;
                    }
                    // The read-back runs whenever a change was seen, online as well as offline.
                    GetAlarmConfig();                    
                    // Clearing the shared flag means later calls see no change until it is set
                    // again elsewhere.
                    gIO.chTypeCodeChanged = false;
                }
                // The first call (the first monitor pass) writes no defaults; type changes after it do.
                firstLoopUpdate = false;
            }
            return alarmArr;
        }
        /// <summary>
        /// Writes the edited mode and limits. UpdateAlarmConfig runs only if Var.waitReady()
        /// returns true after waitFlag is raised, and the flag is lowered either way.
        /// </summary>
        private void btnSetAlarm_Click(object sender, EventArgs e)
        {

            Var.waitFlag = true;
            if (Var.waitReady())
            {
                UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Clears the alarm mode and writes each channel type's full range from Var.gTypeMax and
        /// Var.gTypeMin as its limits, without touching the text boxes.
        /// </summary>
        private void SetDefaultAlarmConfig()
        {
            float HiLimit = 0;
            float LoLimit = 0;
            short cboIndex = 0;
            string[] AlarmMode = { "D", "M", "L" };
            short Ret = -1;
            CmdDebug CMD = new CmdDebug("");
            // Per-channel-mode IDs call DisableAI_ChAlarm for every DO channel in turn; the others
            // call DisableAI_Alarm once with -1 for both arguments.
            if (ID == "7026" || ID == "87002" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310")
            {
                for (int i = 0; i < DOCh; i++)
                {
                    CMD = new CmdDebug("DisableAI_ChAlarm_" + i.ToString());
                    Ret = AIProtocol.DisableAI_ChAlarm(gIO, ref CMD, (short)i);

                }
            }
            else
            {
                CMD = new CmdDebug("DisableAI_Alarm");
                Ret = AIProtocol.DisableAI_Alarm(gIO, ref CMD, (short)-1, (short)-1);
            }

            // Multi-limit IDs write a high and then a low limit per channel, passing the channel
            // number and that channel's type code. The fifth argument is 1 for high and 0 for low
            // in every Set call.
            if (ID == "7002" || ID == "2002" || ID == "7003" || ID == "7026" || ID == "87002" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310")
            {
                for (short i = 0; i < DOCh; i++)
                {
                    if (gIO.useProtocol > 0)
                    {
                       
                            // With useProtocol above zero the range is scaled by the type's
                            // gMEnginSize; for example a range max of 10 with size 1000 is sent as
                            // 10000.
                            HiLimit = Var.gTypeMax[channelTypeCode[i]] * Var.gMEnginSize[channelTypeCode[i]];
                            LoLimit = Var.gTypeMin[channelTypeCode[i]] * Var.gMEnginSize[channelTypeCode[i]];
                    
                       
                    }
                    else
                    {
                        HiLimit = Var.gTypeMax[channelTypeCode[i]];
                        LoLimit = Var.gTypeMin[channelTypeCode[i]];
                    }

                        CMD = new CmdDebug("Set_High_AlarmLimit_" + i.ToString());
                        Ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref CMD, i, channelTypeCode[i], 1, HiLimit);
                        CMD = new CmdDebug("Set_Low_AlarmLimit_" + i.ToString());
                        Ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref CMD, i, channelTypeCode[i], 0, LoLimit);                    
                }
            }
            else
            {
                // Single-channel IDs pass -1 as the channel and channelTypeCode[0] as the type,
                // and send the low limit before the high one. With useProtocol above zero and
                // gIO.TT 0 the factor is 100, so a range of -2.5 to 2.5 goes out as -250 and 250.
                if (gIO.useProtocol > 0)
                {
                    if (gIO.TT != 0)
                    {
                        HiLimit = Var.gTypeMax[channelTypeCode[0]] * Var.gMEnginSize[channelTypeCode[0]];
                        LoLimit = Var.gTypeMin[channelTypeCode[0]] * Var.gMEnginSize[channelTypeCode[0]];
                    }
                    else
                    {
                        HiLimit = Var.gTypeMax[channelTypeCode[0]] * 100;
                        LoLimit = Var.gTypeMin[channelTypeCode[0]] * 100;
                    }
                }
                else
                {
                    HiLimit = Var.gTypeMax[channelTypeCode[0]];
                    LoLimit = Var.gTypeMin[channelTypeCode[0]];
                }

                CMD = new CmdDebug("Set_Low_AlarmLimit");
                Ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref CMD, (short)-1, channelTypeCode[0], 0, LoLimit);
                CMD = new CmdDebug("Set_High_AlarmLimit");
                Ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref CMD, (short)-1, channelTypeCode[0], 1, HiLimit);
            }

        }
        /// <summary>
        /// Sends the combo selection and the text-box limits to the device, mode first and limits
        /// second. It then reads everything back, so the boxes end up showing what the device
        /// reports wherever a read succeeds.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            float HiLimit = 0;
            float LoLimit = 0;
            short cboIndex = 0;
            string[] AlarmMode = { "D", "M", "L" };
            short Ret = -1;
            CmdDebug CMD = new CmdDebug("");
            if (ID == "7026" || ID == "87002" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310")
            {
                for (int i = 0; i < DOCh; i++)
                {
                    // SelectedIndex maps onto AlarmMode: 0 disables, 1 sends M and 2 sends L. The
                    // combo items must therefore keep the order Disable, Momentary, Latch. With
                    // nothing selected SelectedIndex is -1, and the mode is left as it is.
                    cboIndex = (short)cboAlarmMode[i].SelectedIndex;
                    if (cboIndex == 0)
                    {
                        CMD = new CmdDebug("DisableAI_ChAlarm_" + i.ToString());
                        Ret = AIProtocol.DisableAI_ChAlarm(gIO, ref CMD, (short)i);
                    }
                    else if (cboIndex > 0)
                    {
                        CMD = new CmdDebug("EnableAI_ChAlarmMode_" + i.ToString());
                        Ret = AIProtocol.EnableAI_ChAlarmMode(gIO, ref CMD, (short)i, AlarmMode[cboIndex]);
                    }
                }
            }
            else
            {
                // Shared-mode IDs use the single combo: index 0 calls DisableAI_Alarm module-wide,
                // 1 or 2 sends M or L through EnableSimpleAI_Alarm, and -1 leaves the mode as it
                // is.
                cboIndex = (short)cboAlarmMode[0].SelectedIndex;
                if (cboIndex == 0)
                {
                    CMD = new CmdDebug("DisableAI_Alarm");
                    Ret = AIProtocol.DisableAI_Alarm(gIO, ref CMD, (short)-1, (short)-1);
                }
                else if (cboIndex > 0)
                {
                    CMD = new CmdDebug("EnableSimpleAI_Alarm");
                    Ret = AIProtocol.EnableSimpleAI_Alarm(gIO, ref CMD, AlarmMode[cboIndex]);
                }
            }

            // Per-channel limits are parsed from each row's boxes with Utility.Str2Float and, when
            // useProtocol is above zero, multiplied by that channel's gMEnginSize. GetAlarmConfig
            // divides by the same factor, so text 4.5 with size 100 is sent as 450 and shown again
            // as 4.5.
            if (ID == "7002" || ID == "2002" || ID == "7003" || ID == "7026" || ID == "87002" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310")
            {
                for (short i = 0; i < DOCh; i++)
                {
                    if (gIO.useProtocol > 0)
                    {
                       
                          
                                HiLimit = Utility.Str2Float(txtHLimit[i].Text) * Var.gMEnginSize[channelTypeCode[i]];
                                LoLimit = Utility.Str2Float(txtLLimit[i].Text) * Var.gMEnginSize[channelTypeCode[i]];                          
                       
                    }
                    else
                    {
                        HiLimit = Utility.Str2Float(txtHLimit[i].Text);
                        LoLimit = Utility.Str2Float(txtLLimit[i].Text);
                    }

                    
                        // High is written before low for each channel, the reverse of the
                        // single-channel path below.
                        CMD = new CmdDebug("Set_High_AlarmLimit_" + i.ToString());
                        Ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref CMD, i, channelTypeCode[i], 1, HiLimit);
                        CMD = new CmdDebug("Set_Low_AlarmLimit_" + i.ToString());
                        Ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref CMD, i, channelTypeCode[i], 0, LoLimit);
                   
                   
                }
            }
            else
            {
                // The single-channel path takes the factor from gMEnginSize indexed by gIO.TT, or
                // 100 when gIO.TT is 0, and GetAlarmConfig undoes the same factor. Low is sent
                // before high, both on channel -1.
                if (gIO.useProtocol > 0)
                {
                    if (gIO.TT != 0)
                    {
                        HiLimit = Utility.Str2Float(txtHLimit[0].Text) * Var.gMEnginSize[gIO.TT];
                        LoLimit = Utility.Str2Float(txtLLimit[0].Text) * Var.gMEnginSize[gIO.TT];
                    }
                    else
                    {
                        HiLimit = Utility.Str2Float(txtHLimit[0].Text) * 100;
                        LoLimit = Utility.Str2Float(txtLLimit[0].Text) * 100;
                    }
                }
                else
                {
                    HiLimit = Utility.Str2Float(txtHLimit[0].Text);
                    LoLimit = Utility.Str2Float(txtLLimit[0].Text);
                }

                CMD = new CmdDebug("Set_Low_AlarmLimit");
                Ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref CMD, (short)-1, channelTypeCode[0], 0, LoLimit);
                CMD = new CmdDebug("Set_High_AlarmLimit");
                Ret = AIProtocol.SetSimpleAI_AlarmLimit(gIO, ref CMD, (short)-1, channelTypeCode[0], 1, HiLimit);
            }

            // The read-back replaces the combo and box contents with the device's values after the
            // writes.
            if (ID != "7026" && ID != "87002" && ID != "tAD4P2C2" && ID != "XV308" && ID != "XV310") GetAlarmDIOStatus();           
            GetAlarmConfig();
        }
        /// <summary>
        /// Reads the limits, and for per-channel-mode IDs also the modes, into the text boxes,
        /// combos and alarmArr. A box is only updated when its read returns 0, so a failed read
        /// leaves the previous text. Returns the status of the last call made: the last mode read
        /// for per-channel-mode IDs, the last high-limit read for 7002, 2002 and 7003, the single
        /// high-limit read otherwise, and 0 when DOCh is 0.
        /// </summary>
        public short GetAlarmConfig()
        {
            short Ret = 0;
            float HiLimit = 0;
            float LoLimit = 0;
            short AlarmMode = 0;
            CmdDebug CMD = new CmdDebug("");
            if (ID == "7002" || ID == "2002" || ID == "7003" || ID == "7026" || ID == "87002" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310")
            {
                for (short ch = 0; ch < DOCh; ch++)
                {
                    CMD = new CmdDebug("Get_Low_AlarmLimit_" + ch.ToString());
                    // Selector 0 asks for the low limit and 1 for the high, matching the numbers
                    // used in the Set calls.
                    Ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref CMD, (short)ch, 0, ref LoLimit);
                    if (Ret == 0)
                    {
                        // With useProtocol above zero the device value is divided by the channel
                        // type's gMEnginSize, undoing the multiplication in UpdateAlarmConfig and
                        // SetDefaultAlarmConfig.
                        if (gIO.useProtocol > 0)
                            txtLLimit[ch].Text = (LoLimit / Var.gMEnginSize[channelTypeCode[ch]]).ToString();
                        else
                            txtLLimit[ch].Text = LoLimit.ToString();
                    }
                    CMD = new CmdDebug("Get_High_AlarmLimit_" + ch.ToString());
                    Ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref CMD, (short)ch, 1, ref HiLimit);
                    if (Ret == 0)
                    {
                        if (gIO.useProtocol > 0)
                            txtHLimit[ch].Text = (HiLimit / Var.gMEnginSize[channelTypeCode[ch]]).ToString();
                        else
                            txtHLimit[ch].Text = HiLimit.ToString();
                    }

                    // Only the per-channel-mode IDs read a mode per channel; 7002, 2002 and 7003
                    // get their shared mode from GetAlarmDIOStatus.
                    if (ID == "7026" || ID == "87002" || ID == "tAD4P2C2" || ID == "XV308" || ID == "XV310")
                    {
                        CMD = new CmdDebug("GetAI_ChAlarmMode_" + ch.ToString());
                        Ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref CMD, (short)ch, ref AlarmMode);
                        if (Ret == 0)
                        {
                            // The mode is used directly as the combo index: -1 clears the
                            // selection, and any other value outside 0 to 2 makes the
                            // SelectedIndex assignment throw.
                            alarmArr[ch] = AlarmMode;
                            cboAlarmMode[ch].SelectedIndex = AlarmMode;
                        }
                    }
                }
            }
            else
            {
                CMD = new CmdDebug("Get_Low_AlarmLimit");
                Ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref CMD, (short)-1, 0, ref LoLimit);
                if (Ret == 0)
                {
                    // Single-channel scaling mirrors the write: divide by gMEnginSize[gIO.TT], or
                    // by 100 when gIO.TT is 0, so a stored 450 shows as 4.5.
                    if (gIO.useProtocol > 0)
                    {
                        if (gIO.TT != 0)
                            txtLLimit[0].Text = (LoLimit / Var.gMEnginSize[gIO.TT]).ToString();
                        else
                            txtLLimit[0].Text = (LoLimit / 100).ToString();
                    }
                    else
                        txtLLimit[0].Text = LoLimit.ToString();
                }

                CMD = new CmdDebug("Get_High_AlarmLimit");
                Ret = AIProtocol.GetSimpleAI_AlarmLimit(gIO, ref CMD, (short)-1, 1, ref HiLimit);
                if (Ret == 0)
                {
                    if (gIO.useProtocol > 0)
                    {
                        if (gIO.TT != 0)
                            txtHLimit[0].Text = (HiLimit / Var.gMEnginSize[gIO.TT]).ToString();
                        else
                            txtHLimit[0].Text = (HiLimit / 100).ToString();
                    }
                    else
                        txtHLimit[0].Text = HiLimit.ToString();
                }
            }
            return Ret;

        }
        /// <summary>
        /// Reads the module-wide alarm status and puts its mode in cboAlarmMode[0]; doValue and
        /// diValue are read but not shown. Nothing is sent when gIO.quit is set, and 0 is returned.
        /// Each call in this class is made only for shared-mode IDs, for which InitUI has created
        /// cboAlarmMode[0].
        /// </summary>
        public short GetAlarmDIOStatus()
        {
           
            short Ret = 0;
            short Mode = 0;
            short doValue = 0;
            short diValue = 0;
            CmdDebug CMD = new CmdDebug("GetAlarmStatus_DIO");
            if (!gIO.quit)
            {
                Ret = AIProtocol.GetSimpleAI_AlarmStatus_DIO (gIO, ref CMD, ref Mode, ref doValue, ref diValue);
                if (Ret == 0)
                {
                    // The mode doubles as the combo index, with the same 0 to 2 rule as in
                    // GetAlarmConfig.
                    cboAlarmMode[0].SelectedIndex = Mode;
                }
            }
            return Ret;
        }

        /// <summary>
        /// Records a name and trimmed caption for each captioned control through
        /// Document.AddUITextToIO, going into TabControl pages two levels deep. Text boxes, list
        /// boxes and numeric fields are skipped, and empty captions are not recorded. Of this
        /// panel's own children only the three labels and the button are recorded: the row text
        /// boxes are skipped, and the top-level combos fall into an empty branch.
        /// </summary>
        private void GetUIText()
        {
            string name = string.Empty;
            string val = string.Empty;
            string temp = string.Empty;
            try
            {
                foreach (Control ctrl in this.Controls)
                {

                    if (ctrl is ComboBox)
                    { }
                    else if (ctrl is TextBox) continue;
                    else if (ctrl is TabControl)
                    {
                        TabControl tabControl = (TabControl)ctrl;
                        for (int i = 0; i < tabControl.TabPages.Count; i++)
                        {
                            name = tabControl.TabPages[i].Name.Trim();
                            val = tabControl.TabPages[i].Text.Trim();
                            // Each tab page's own caption is recorded under the page name before
                            // its children are visited.
                            Document.AddUITextToIO(name, val, gIO);
                            foreach (Control item in tabControl.TabPages[i].Controls)
                            {
                                if (item is ComboBox)
                                { }
                                else if (item is TextBox) continue;
                                else if (item is NumericUpDown) continue;
                                else if (item is ListBox) continue;
                                else if (item is TabControl)
                                {
                                    TabControl tabControl1 = (TabControl)item;
                                    for (int j = 0; j < tabControl1.TabPages.Count; j++)
                                    {
                                        name = tabControl1.TabPages[j].Name.Trim();
                                        val = tabControl1.TabPages[j].Text.Trim();
                                        Document.AddUITextToIO(name, val, gIO);
                                        foreach (Control item1 in tabControl1.TabPages[j].Controls)
                                        {
                                            // At this depth the record step runs after the type
                                            // checks rather than in an else branch, so a ComboBox
                                            // with a caption is recorded here, unlike at the outer
                                            // levels.
                                            if (item1 is ComboBox)
                                            { }
                                            else if (item1 is TextBox) continue;
                                            else if (item1 is NumericUpDown) continue;
                                            else if (item1 is ListBox) continue;

                                            name = item1.Name.Trim();
                                            val = item1.Text.Trim();
                                            if (val != "" && val != null)
                                                Document.AddUITextToIO(name, val, gIO);

                                        }
                                    }
                                }
                                else
                                {
                                    name = item.Name.Trim();
                                    val = item.Text.Trim();
                                    if (val != "" && val != null)
                                        Document.AddUITextToIO(name, val, gIO);
                                }
                            }
                        }
                    }
                    else if (ctrl is ListBox) continue;
                    else
                    {
                        name = ctrl.Name.Trim();
                        val = ctrl.Text.Trim();
                        if (val != "" && val != null)
                            Document.AddUITextToIO(name, val, gIO);

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the walk early and is reported through EventCenter.Raise with
                // its message and a fixed title; captions recorded before it stay recorded.
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }

        /// <summary>
        /// Applies the configured font to each top-level control and replaces captions by lookup. A
        /// control whose trimmed text equals an entry of gIO.uiName gets the uiValue at the same
        /// position, so the key is the current caption, not the control's Name, and the two lists
        /// must run in parallel. Panels and tab pages are walked as in GetUIText, with panels
        /// nested one level deeper.
        /// </summary>
        private void LoadUIText()
        {
            Document.LoadSystemPara();
            FontStyle f = FontStyle.Regular;
            float s = 10;
            int i = 0;
            // gIO is passed by ref to Document.LoadUIText before any lookup below reads its uiName
            // and uiValue lists.
            Document.LoadUIText(ref gIO);
            try
            {
                foreach (Control ctrl in this.Controls)
                {
                    // The font goes on every top-level control, text boxes and combos included,
                    // before the type checks: Arial when Var.fontType is 0 and Tahoma otherwise,
                    // regular when Var.fontStype is 0 and bold otherwise, at size Var.fontSize.
                    // Nested controls keep the font they inherit.
                    if (Var.fontStype == 0) f = FontStyle.Regular;
                    else f = FontStyle.Bold;
                    s = Var.fontSize;
                    if (Var.fontType == 0)
                    {
                        ctrl.Font = new Font("Arial", s, f);
                    }
                    else
                    {

                        ctrl.Font = new Font("Tahoma", s, f);
                    }
                    if (ctrl is ComboBox)
                    {
                    }
                    else if (ctrl is Panel)
                    {
                        Panel pal = (Panel)ctrl;
                        foreach (Control ctrl1 in pal.Controls)
                        {
                            if (ctrl1 is ComboBox)
                            {
                            }
                            else if (ctrl1 is TextBox) continue;
                            else if (ctrl1 is NumericUpDown) continue;
                            else if (ctrl1 is ListBox) continue;
                            else
                            {
                                // Linear search in which i counts positions in uiName so the
                                // matching uiValue can be taken, and the first match wins. A
                                // matched label gets height 20, a button 26 and a check box 25.
                                i = 0;
                                foreach (string item in gIO.uiName)
                                {
                                    if (ctrl1.Text.Trim() == item)
                                    {
                                        ctrl1.Text = gIO.uiValue[i];
                                        if (ctrl1 is Label)
                                        {
                                            ctrl1.Height = 20;
                                        }
                                        else if (ctrl1 is Button)
                                        {
                                            ctrl1.Height = 26;
                                        }
                                        else if (ctrl1 is CheckBox)
                                        {
                                            ctrl1.Height = 25;
                                        }
                                        break;
                                    }
                                    i++;
                                }
                            }
                        }
                    }
                    else if (ctrl is TabControl)
                    {
                        TabControl tabControl = (TabControl)ctrl;
                        for (int j = 0; j < tabControl.TabPages.Count; j++)
                        {
                            // Tab page captions are looked up the same way before the page's
                            // controls are visited.
                            i = 0;
                            foreach (string item in gIO.uiName)
                            {
                                if (tabControl.TabPages[j].Text.Trim() == item)
                                {
                                    tabControl.TabPages[j].Text = gIO.uiValue[i];
                                    break;
                                }
                                i++;
                            }
                            foreach (Control ctrl1 in tabControl.TabPages[j].Controls)
                            {
                                if (ctrl1 is ComboBox)
                                {
                                }
                                else if (ctrl1 is TextBox) continue;
                                else if (ctrl1 is NumericUpDown) continue;
                                else if (ctrl1 is ListBox) continue;
                                else if (ctrl1 is Panel)
                                {
                                    Panel pal = (Panel)ctrl1;
                                    foreach (Control ctrl2 in pal.Controls)
                                    {
                                        if (ctrl2 is ComboBox)
                                        {
                                        }
                                        else if (ctrl2 is TextBox) continue;
                                        else if (ctrl2 is NumericUpDown) continue;
                                        else if (ctrl2 is ListBox) continue;
                                        else if (ctrl2 is Panel)
                                        {
                                            Panel pal1 = (Panel)ctrl2;
                                            foreach (Control ctrl3 in pal1.Controls)
                                            {
                                                if (ctrl3 is ComboBox)
                                                {
                                                }
                                                else if (ctrl3 is TextBox) continue;
                                                else if (ctrl3 is NumericUpDown) continue;
                                                else if (ctrl3 is ListBox) continue;
                                                else
                                                {
                                                    i = 0;
                                                    foreach (string item in gIO.uiName)
                                                    {
                                                        if (ctrl3.Text.Trim() == item)
                                                        {
                                                            ctrl3.Text = gIO.uiValue[i];
                                                            if (ctrl3 is Label)
                                                            {
                                                                ctrl3.Height = 20;
                                                            }
                                                            else if (ctrl3 is Button)
                                                            {
                                                                ctrl3.Height = 26;
                                                            }
                                                            else if (ctrl3 is CheckBox)
                                                            {
                                                                ctrl3.Height = 25;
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
                                            foreach (string item in gIO.uiName)
                                            {
                                                if (ctrl2.Text.Trim() == item)
                                                {
                                                    ctrl2.Text = gIO.uiValue[i];
                                                    if (ctrl2 is Label)
                                                    {
                                                        ctrl2.Height = 20;
                                                    }
                                                    else if (ctrl2 is Button)
                                                    {
                                                        ctrl2.Height = 26;
                                                    }
                                                    else if (ctrl2 is CheckBox)
                                                    {
                                                        ctrl2.Height = 25;
                                                    }
                                                    break;
                                                }
                                                i++;
                                            }
                                        }
                                    }
                                }
                                else if (ctrl1 is TabControl)
                                {
                                    TabControl tabControl1 = (TabControl)ctrl1;
                                    for (int k = 0; k < tabControl1.TabPages.Count; k++)
                                    {
                                        i = 0;
                                        foreach (string item in gIO.uiName)
                                        {
                                            if (tabControl1.TabPages[k].Text.Trim() == item)
                                            {
                                                tabControl1.TabPages[k].Text = gIO.uiValue[i];
                                                break;
                                            }
                                            i++;
                                        }
                                        foreach (Control ctrl2 in tabControl1.TabPages[k].Controls)
                                        {
                                            if (ctrl2 is ComboBox)
                                            {
                                            }
                                            else if (ctrl2 is TextBox) continue;
                                            else if (ctrl2 is NumericUpDown) continue;
                                            else if (ctrl2 is ListBox) continue;
                                            else if (ctrl2 is Panel)
                                            {
                                                Panel pal = (Panel)ctrl2;
                                                foreach (Control ctrl3 in pal.Controls)
                                                {
                                                    if (ctrl3 is ComboBox)
                                                    {
                                                    }
                                                    else if (ctrl3 is TextBox) continue;
                                                    else if (ctrl3 is NumericUpDown) continue;
                                                    else if (ctrl3 is ListBox) continue;
                                                    else
                                                    {
                                                        i = 0;
                                                        foreach (string item in gIO.uiName)
                                                        {
                                                            if (ctrl3.Text.Trim() == item)
                                                            {
                                                                ctrl3.Text = gIO.uiValue[i];
                                                                if (ctrl3 is Label)
                                                                {
                                                                    ctrl3.Height = 20;
                                                                }
                                                                else if (ctrl3 is Button)
                                                                {
                                                                    ctrl3.Height = 26;
                                                                }
                                                                else if (ctrl3 is CheckBox)
                                                                {
                                                                    ctrl3.Height = 26;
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
                                                foreach (string item in gIO.uiName)
                                                {
                                                    if (ctrl2.Text.Trim() == item)
                                                    {
                                                        ctrl2.Text = gIO.uiValue[i];
                                                        if (ctrl2 is Label)
                                                        {
                                                            ctrl2.Height = 20;
                                                        }
                                                        else if (ctrl2 is Button)
                                                        {
                                                            ctrl2.Height = 26;
                                                        }
                                                        else if (ctrl2 is CheckBox)
                                                        {
                                                            ctrl2.Height = 25;
                                                        }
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
                                    foreach (string item in gIO.uiName)
                                    {
                                        if (ctrl1.Text.Trim() == item)
                                        {
                                            ctrl1.Text = gIO.uiValue[i];
                                            if (ctrl1 is Label)
                                            {
                                                ctrl1.Height = 20;
                                            }
                                            else if (ctrl1 is Button)
                                            {
                                                ctrl1.Height = 26;
                                            }
                                            else if (ctrl1 is CheckBox)
                                            {
                                                ctrl1.Height = 25;
                                            }
                                            break;
                                        }
                                        i++;
                                    }
                                }
                            }
                        }
                    }
                    else if (ctrl is ListBox) continue;
                    else
                    {
                        // This branch translates this panel's own labels and button, since none of
                        // its children are panels or tab controls.
                        i = 0;
                        foreach (string item in gIO.uiName)
                        {
                            if (ctrl.Text.Trim() == item)
                            {
                                ctrl.Text = gIO.uiValue[i];
                                if (ctrl is Label)
                                {
                                    ctrl.Height = 20;
                                }
                                else if (ctrl is Button)
                                {
                                    ctrl.Height = 26;
                                }
                                else if (ctrl is CheckBox)
                                {
                                    ctrl.Height = 25;
                                }
                                break;
                            }
                            i++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }


        private void aiAlarmCtrl_Click(object sender, EventArgs e)
        {

        }








        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent creates no components container, so components stays null and
            // only base.Dispose runs. The base class also disposes the child controls, including
            // the rows InitUI added.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer layout of the header labels at y 4 and the Set button. InitUI later moves
        /// lbHighAlarm, lbLowAlarm and btnSetAlarm, resizes the whole control and, for 7026, the
        /// button, so these positions are only starting values. Scaling is per DPI from a 96 DPI
        /// design.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbAlarmMode = new System.Windows.Forms.Label();
            this.lbLowAlarm = new System.Windows.Forms.Label();
            this.lbHighAlarm = new System.Windows.Forms.Label();
            this.btnSetAlarm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbAlarmMode
            // 
            this.lbAlarmMode.Location = new System.Drawing.Point(10, 4);
            this.lbAlarmMode.Name = "lbAlarmMode";
            this.lbAlarmMode.Size = new System.Drawing.Size(100, 18);
            this.lbAlarmMode.Text = "Alarm Mode";
            // 
            // lbLowAlarm
            // 
            this.lbLowAlarm.Location = new System.Drawing.Point(303, 4);
            this.lbLowAlarm.Name = "lbLowAlarm";
            this.lbLowAlarm.Size = new System.Drawing.Size(130, 18);
            this.lbLowAlarm.Text = "Low Alarm Limit";
            // 
            // lbHighAlarm
            // 
            this.lbHighAlarm.Location = new System.Drawing.Point(131, 4);
            this.lbHighAlarm.Name = "lbHighAlarm";
            this.lbHighAlarm.Size = new System.Drawing.Size(130, 18);
            this.lbHighAlarm.Text = "High Alarm Limit";
            // 
            // btnSetAlarm
            // 
            this.btnSetAlarm.Location = new System.Drawing.Point(10, 131);
            this.btnSetAlarm.Name = "btnSetAlarm";
            this.btnSetAlarm.Size = new System.Drawing.Size(89, 28);
            this.btnSetAlarm.TabIndex = 66;
            this.btnSetAlarm.Text = "Set Alarm";
            this.btnSetAlarm.Click += new System.EventHandler(this.btnSetAlarm_Click);
            // 
            // aiAlarmCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbAlarmMode);
            this.Controls.Add(this.lbLowAlarm);
            this.Controls.Add(this.lbHighAlarm);
            this.Controls.Add(this.btnSetAlarm);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "aiAlarmCtrl";
            this.Size = new System.Drawing.Size(436, 185);
            this.Click += new System.EventHandler(this.aiAlarmCtrl_Click);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
