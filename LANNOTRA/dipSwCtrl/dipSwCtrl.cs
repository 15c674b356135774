/*
 * Draws a panel of DIP switches for one I/O module, with an optional rotary-switch picture, and
 * refreshes it from values read off the device. A constructor sizes the control and builds a bar,
 * a sliding knob and a number label for each switch. It chooses side, numbering and sizes from
 * substrings of gIO.module.ID and stores the shared ON and OFF x positions. UpdateDipSwich then
 * reads the switches through Protocol, moves each knob to ONPos or OFFPos, picks the rotary image
 * and passes decoded settings back through its ref parameters. GetDipStatus and SwitchLocation
 * expose per-switch state and label positions built by the constructor.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;


namespace LANNOTRA
{
    public class dipSwCtrl : System.Windows.Forms.UserControl
    {
        #region member variables
        /// <summary>
        /// Module connection from the constructor. Its module.ID selects layout and decoding in
        /// every method, and it is handed to the Protocol reads, so it and its module ID must be
        /// non-null.
        /// </summary>
        private CIO gIO;
        private bool OffLineFlag;
        private bool activated;
        /// <summary>
        /// Per-switch labels are indexed from the bottom of the panel: index 0 sits one gap above
        /// lbON and higher indexes stack upward.
        /// </summary>
        private Label[] lbBar;
        /// <summary>
        /// Sliding knob for each switch; after construction only its Left changes, toggling between
        /// ONPos and OFFPos.
        /// </summary>
        private Label[] lbSwitch;
        private Label[] lbIndex;
        /// <summary>
        /// True when ON is at the left edge; decides where lbON goes and which end of each bar
        /// counts as ON.
        /// </summary>
        private bool leftSide;
        /// <summary>
        /// Knob x positions shared by all switches. Every bar in a panel has the same Left and
        /// size, so the values written on the last constructor loop pass hold for every switch.
        /// </summary>
        private int ONPos;
        private int OFFPos;
        /// <summary>
        /// Number of switches built; bounds the display loops for some modules and the range
        /// GetDipStatus accepts.
        /// </summary>
        private int dipCount;
        /// <summary>
        /// Forces needUpdate true on the first successful ReadDipSW pass, before the pre* fields
        /// hold values from a real read.
        /// </summary>
        private bool firstUpdate = true;
        /// <summary>
        /// Values from the previous successful ReadDipSW pass, compared with the new ones to decide
        /// needUpdate.
        /// </summary>
        private bool preHardwareBit = false;
        private int preDataformat = 0;
        private int preTypeCode = 0;
        /// <summary>
        /// Last seen state of each switch as 0 or 1. Only the branch that splits typeCodeOriVal
        /// into a low rotary nibble and a high-nibble flag writes it, so for other modules it stays
        /// all zero.
        /// </summary>
        private short[] dipStatus;
        #endregion

        #region Component Designer Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbDipTitle;
        private System.Windows.Forms.Label lbON;
        /// <summary>
        /// Holds the sixteen rotary pictures added in InitializeComponent; every rotary value used
        /// as an index must be 0–15 or the image lookup throws ArgumentOutOfRangeException.
        /// </summary>
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.PictureBox pRotary;
        /// <summary>
        /// Name and version strings of the executing assembly, filled in by both constructors.
        /// </summary>
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        public string protoVer = String.Empty;
        #endregion

        /// <summary>
        /// Picks the side from the module ID. dipCnt must be at least 1, because the free height is
        /// divided by it to get the spacing between switches.
        /// </summary>
        public dipSwCtrl(CIO io, bool ifOffline, int height, int dipCnt, Color bColor)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            AssemblyName asmName = asm.GetName();
            this.assemName = asmName.Name;
            this.assemVer = asmName.Version.ToString();

            // Must run before any layout below, since it creates lbON, lbDipTitle, pRotary and
            // imgList, which the following lines read and move.
            InitializeComponent();
            this.gIO = io;
            this.OffLineFlag = ifOffline;
            // One status slot per switch, all zero until an update writes them.
            this.dipStatus = new short[dipCnt];
            this.dipCount = dipCnt;
            // Height is set before lbON is placed because lbON is anchored 23 pixels above the
            // given height: with height 320 it lands at y 297.
            this.Height = height;

            // IDs that pass any of these three tests put ON on the right; every other module puts
            // it on the left.
            if ((io.module.ID == "ZT-2060") || (io.module.ID == "ZT-2052") || (gIO.module.ID.IndexOf("LC") >= 0))
            {
                this.leftSide = false;
            }
            else
            {
                this.leftSide = true;
            }

            if (this.leftSide)
            {
                this.lbON.Location = new Point(0, height - 23);
            }
            else
            {
                // Right-aligns lbON with a 2 pixel margin; at the designer width 65 and lbON width
                // 26 this gives x 37.
                this.lbON.Location = new Point(this.Width - this.lbON.Width - 2, height - 23);
            }

            // For modules with a rotary switch, the picture is slid to the bottom and lbON is
            // moved above it. With height 320, lbON starts at 297, pRotary.Top becomes 297 - 64 +
            // 23 = 256 and lbON.Top becomes 234, which leaves the switches less room.
            if ((gIO.module.ID.IndexOf("LC") >= 0) || (gIO.module.ID == "SC4104") || (gIO.module.ID == "SC6104")
                || (gIO.module.ID.IndexOf("PIR130") >= 0) || (gIO.module.ID.IndexOf("PIR230") >= 0) || (gIO.module.ID.IndexOf("PIR231") >= 0)
                || (gIO.module.ID.IndexOf("ZT-2005") >= 0) || (gIO.module.ID.IndexOf("ZT-2018") >= 0))
            {
                this.pRotary.Top = this.lbON.Top - this.pRotary.Height + 23;
                this.lbON.Top = this.pRotary.Top - 22;
                this.pRotary.Visible = true;
            }
            else
            {
                this.pRotary.Visible = false;
            }

            this.lbON.BackColor = bColor;
            this.BackColor = bColor;

            lbBar = new Label[dipCnt];
            lbSwitch = new Label[dipCnt];
            lbIndex = new Label[dipCnt];
            // Free vertical space between lbON and the title's bottom plus 15 pixels, shared
            // evenly by the switches. With lbON.Top 234, title Top 0 and Height 21, the space is
            // 234 - 36 = 198, and 4 switches give a gap of 49 by integer division.
            int tHeight = this.lbON.Top - (this.lbDipTitle.Top + this.lbDipTitle.Height + 15);
            int gap = tHeight / dipCnt;

            // Builds switch i from the bottom up. Row i's bar sits (i + 1) * gap above lbON, so
            // with gap 49 and lbON.Top 234, row 0 is at y 185 and row 3 at y 38.
            for (int i = 0; i < dipCnt; i++)
            {
                this.lbIndex[i] = new Label();
                this.lbBar[i] = new Label();
                this.lbSwitch[i] = new Label();

                this.lbIndex[i].Size = new System.Drawing.Size(28, 20);
                this.lbIndex[i].ForeColor = System.Drawing.Color.White;

                // IDs containing "LC" count down, for example 4, 3, 2, 1 from the bottom for four
                // switches. IDs containing "SC" start at 5 and all others start at 1. The "LC"
                // test runs first, so an ID containing both substrings counts down.
                if (this.gIO.module.ID.IndexOf("LC") >= 0)
                {
                    this.lbIndex[i].Text = (dipCnt - i).ToString();
                }

                else if (this.gIO.module.ID.IndexOf("SC") >= 0)
                {
                    this.lbIndex[i].Text = (i + 1 + 4).ToString();
                }
                else
                {
                    this.lbIndex[i].Text = (i + 1).ToString();
                }

                // The matched modules get a small 8 by 10 knob on an 18 by 3 bar; all others use a
                // 15 by 15 knob on a 30 by 8 bar.
                if ((this.gIO.module.ID.IndexOf("PIR130") >= 0) || (this.gIO.module.ID.IndexOf("PIR230") >= 0) || (this.gIO.module.ID.IndexOf("PIR231") >= 0))
                {
                    this.lbSwitch[i].Size = new System.Drawing.Size(8, 10);
                    this.lbSwitch[i].BackColor = System.Drawing.Color.White;

                    this.lbBar[i].Size = new System.Drawing.Size(18, 3);
                    this.lbBar[i].BackColor = System.Drawing.Color.White;
                }
                else
                {
                    this.lbSwitch[i].Size = new System.Drawing.Size(15, 15);
                    this.lbSwitch[i].BackColor = System.Drawing.Color.White;

                    this.lbBar[i].Size = new System.Drawing.Size(30, 8);
                    this.lbBar[i].BackColor = System.Drawing.Color.White;
                }

                this.Controls.Add(this.lbIndex[i]);
                this.Controls.Add(this.lbBar[i]);
                this.Controls.Add(this.lbSwitch[i]);

                // The index label sits at x 50, 3 pixels above its bar's top.
                this.lbBar[i].Location = new Point(10, (this.lbON.Top - (i + 1) * gap));
                this.lbIndex[i].Location = new Point(50, (this.lbON.Top - (i + 1) * gap) - 3);

                // On the left side the knob starts at the bar's left end, which is ON, and the
                // right end is OFF: with bar Left 10, width 30 and knob width 15, ONPos is 10 and
                // OFFPos is 25. The right side swaps them, giving ONPos 25 and OFFPos 10.
                if (this.leftSide)
                {
                    // The knob is raised 5 pixels above the bar top so that it straddles the bar.
                    this.lbSwitch[i].Location = new Point(lbBar[i].Left, this.lbBar[i].Top - 5);

                    this.ONPos = this.lbSwitch[i].Left;
                    this.OFFPos = this.lbBar[i].Left + this.lbBar[i].Width - this.lbSwitch[i].Width;
                }
                else
                {
                    this.lbSwitch[i].Location = new Point(this.lbBar[i].Left + this.lbBar[i].Width - this.lbSwitch[i].Width, this.lbBar[i].Top - 5);

                    this.ONPos = this.lbSwitch[i].Left;
                    this.OFFPos = this.lbBar[i].Left;
                }
            }

        }

        // Lets the caller decide which side the dip switch is on
        public dipSwCtrl(CIO io, bool ifOffline, int height, int dipCnt, Color bColor, bool onSide)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            AssemblyName asmName = asm.GetName();
            this.assemName = asmName.Name;
            this.assemVer = asmName.Version.ToString();

            InitializeComponent();
            this.gIO = io;
            this.OffLineFlag = ifOffline;
            this.dipCount = dipCnt;
            this.Height = height;
            this.dipStatus = new short[dipCnt];

            // onSide replaces the module-ID test of the other constructor; true puts lbON and the
            // ON end of each bar on the left.
            this.leftSide = onSide;

            if (this.leftSide)
            {
                this.lbON.Location = new Point(0, height - 23);
            }
            else
            {
                this.lbON.Location = new Point(this.Width - this.lbON.Width - 2, height - 23);
            }

            // This rotary test differs from the other constructor's. It adds IDs containing "iSN"
            // and "CL" and leaves out the two exact-match "SC" IDs, so those modules show no
            // rotary picture when built through this constructor.
            if ((gIO.module.ID.IndexOf("iSN") >= 0) || (gIO.module.ID.IndexOf("LC") >= 0) || (gIO.module.ID.IndexOf("CL") >= 0)
                || (gIO.module.ID.IndexOf("PIR130") >= 0) || (gIO.module.ID.IndexOf("PIR230") >= 0) || (gIO.module.ID.IndexOf("PIR231") >= 0)
                || (gIO.module.ID.IndexOf("ZT-2005") >= 0) || (gIO.module.ID.IndexOf("ZT-2018") >= 0))
            {
                this.pRotary.Top = this.lbON.Top - this.pRotary.Height + 23;
                this.lbON.Top = this.pRotary.Top - 22;
                this.pRotary.Visible = true;
            }
            else
            {
                this.pRotary.Visible = false;
            }

            this.lbON.BackColor = bColor;
            this.BackColor = bColor;

            lbBar = new Label[dipCnt];
            lbSwitch = new Label[dipCnt];
            lbIndex = new Label[dipCnt];

            // Same spacing rule as the other constructor: the free height is divided by dipCnt, so
            // dipCnt must be at least 1.
            int tHeight = this.lbON.Top - (this.lbDipTitle.Top + this.lbDipTitle.Height + 15);
            int gap = tHeight / dipCnt;

            for (int i = 0; i < dipCnt; i++)
            {
                this.lbIndex[i] = new Label();
                this.lbBar[i] = new Label();
                this.lbSwitch[i] = new Label();

                // The index label is narrower (10 wide) so it fits at x 0, left of the bar, when
                // ON is on the right.
                this.lbIndex[i].Size = new System.Drawing.Size(10, 20);
                this.lbIndex[i].ForeColor = System.Drawing.Color.White;

                // Within the "LC", "iSN101", "iSN201" and "CL" group, one exact ID and IDs
                // containing "iSN201" or "CL" count up from 1, while the rest count down from
                // dipCnt. Otherwise "SC" IDs start at 5, and everything else counts up from 1.
                if ((this.gIO.module.ID.IndexOf("LC") >= 0) || (this.gIO.module.ID.IndexOf("iSN101") >= 0) || (this.gIO.module.ID.IndexOf("iSN201") >= 0) || (this.gIO.module.ID.IndexOf("CL") >= 0))
                {
                    if ((this.gIO.module.ID == "LC103")
                        || (this.gIO.module.ID.IndexOf("iSN201") >= 0) || (this.gIO.module.ID.IndexOf("CL") >= 0))
                    {
                        this.lbIndex[i].Text = (i + 1).ToString();
                    }
                    else
                    {
                        this.lbIndex[i].Text = (dipCnt - i).ToString();
                    }
                }

                else if (this.gIO.module.ID.IndexOf("SC") >= 0)
                {
                    this.lbIndex[i].Text = (i + 1 + 4).ToString();
                }
                else
                {
                    this.lbIndex[i].Text = (i + 1).ToString();
                }

                // The matched modules get an 8 by 10 knob on a 15 by 3 bar; the others get a 12 by
                // 16 knob on a 30 by 6 bar.
                if ((this.gIO.module.ID.IndexOf("PIR130") >= 0) || (this.gIO.module.ID.IndexOf("PIR230") >= 0) || (this.gIO.module.ID.IndexOf("PIR231") >= 0))
                {
                    this.lbSwitch[i].Size = new System.Drawing.Size(8, 10);
                    this.lbSwitch[i].BackColor = System.Drawing.Color.White;

                    this.lbBar[i].Size = new System.Drawing.Size(15, 3);
                    this.lbBar[i].BackColor = System.Drawing.Color.White;
                }
                else
                {
                    this.lbSwitch[i].Size = new System.Drawing.Size(12, 16);
                    this.lbSwitch[i].BackColor = System.Drawing.Color.White;

                    this.lbBar[i].Size = new System.Drawing.Size(30, 6);
                    this.lbBar[i].BackColor = System.Drawing.Color.White;
                }

                this.Controls.Add(this.lbIndex[i]);
                this.Controls.Add(this.lbBar[i]);
                this.Controls.Add(this.lbSwitch[i]);

                // Left side: the bar is at x 10 and the index at x 50. With the 30-wide bar and
                // 12-wide knob, ONPos is 10 and OFFPos is 28.
                if (this.leftSide)
                {
                    this.lbBar[i].Location = new Point(10, (this.lbON.Top - (i + 1) * gap));
                    this.lbSwitch[i].Location = new Point(lbBar[i].Left, this.lbBar[i].Top - 5);

                    this.ONPos = this.lbSwitch[i].Left;
                    this.OFFPos = this.lbBar[i].Left + this.lbBar[i].Width - this.lbSwitch[i].Width;
                    this.lbIndex[i].Location = new Point(50, (this.lbON.Top - (i + 1) * gap) - 3);
                }
                else
                {
                    // Right side: the bar moves to x 20 to leave room for the index at x 0, so
                    // ONPos is 20 + 30 - 12 = 38 and OFFPos is 20.
                    this.lbBar[i].Location = new Point(20, (this.lbON.Top - (i + 1) * gap));
                    this.lbSwitch[i].Location = new Point(this.lbBar[i].Left + this.lbBar[i].Width - this.lbSwitch[i].Width, this.lbBar[i].Top - 5);

                    this.ONPos = this.lbSwitch[i].Left;
                    this.OFFPos = this.lbBar[i].Left;
                    this.lbIndex[i].Location = new Point(0, (this.lbON.Top - (i + 1) * gap) - 3);
                }
            }
        }

        /// <summary>
        /// 回傳資料：取得Dip Switch依照index位置的座標
        /// date：2010/04/12
        /// </summary>
        public int SwitchLocation(int bitIndex)
        {
            // Returns lbON.Top - (bitIndex + 1) * gap - 3, the Top of that switch's index label.
            // bitIndex must be 0 to dipCount - 1, or the array access throws
            // IndexOutOfRangeException.
            return lbIndex[bitIndex].Top;
        }

        /// <summary>
        /// Reads the switches and redraws the knobs and rotary picture. IDs in the first list go
        /// through ReadLCDipSW and per-model mapping, which sets hardwareConfig in most branches.
        /// Other IDs use ReadDipSW, which also fills aa, dataformat, typeCode and needUpdate, but
        /// only when the read returns 0. dipArr comes from the caller, is filled by the read and is
        /// rewritten here for some models. It must be long enough for the highest index a branch
        /// touches.
        /// </summary>
        public void UpdateDipSwich(byte[] dipArr, ref int aa, ref bool hardwareConfig, ref int dataformat,
                                                              ref int typeCode, ref bool needUpdate)
        {
            short ret;
            CmdDebug errorCommand = new CmdDebug("ReadDipSwitch");
            // These locals are passed by reference to the Protocol reads. dipValue is used on the
            // ReadDipSW path and typeCodeOriVal on both paths. rotaryVal selects one of the 16
            // rotary images.
            short dipValue = 0;
            short typeCodeOriVal = 0;
            byte rotaryVal = 0;
            short lcDipValue = 0;

            // These modules use another function to read the dip switch
            if ((gIO.module.ID.IndexOf("LC") >= 0) || (gIO.module.ID.IndexOf("CL") >= 0) || (gIO.module.ID.IndexOf("SC") >= 0)
                || (gIO.module.ID.IndexOf("PIR130") >= 0) || (gIO.module.ID.IndexOf("PIR230") >= 0) || (gIO.module.ID.IndexOf("PIR231") >= 0) || (gIO.module.ID.IndexOf("PIR234") >= 0)
                || (gIO.module.ID.IndexOf("iSN") >= 0))
            {
                ret = Protocol.ReadLCDipSW(gIO, ref errorCommand, ref typeCodeOriVal, ref lcDipValue, dipArr);

                // The if blocks below have no else. IDs that match none of them leave the knobs
                // unchanged, and some blocks return early so that later blocks are skipped. Here
                // the whole typeCodeOriVal is the rotary index, so it must be 0–15.
                if ((gIO.module.ID.IndexOf("LC101") >= 0) || (gIO.module.ID.IndexOf("LC102") >= 0))
                {
                    rotaryVal = (byte)typeCodeOriVal;
                    pRotary.Image = imgList.Images[rotaryVal];

                    // Because Remote Memory Mapping(RMM) changes byte order, newer module firmware should reverse rotary value again 
                    if (Utility.ToFirmware(gIO.module.Firmware) >= 41216)
                    {
                        // Reverses the first four bytes in place, so [1,0,0,0] becomes [0,0,0,1];
                        // the caller's array sees the reordered bytes afterwards.
                        byte[] tmp = new byte[4];

                        tmp[0] = dipArr[3];
                        tmp[1] = dipArr[2];
                        tmp[2] = dipArr[1];
                        tmp[3] = dipArr[0];

                        dipArr[0] = tmp[0];
                        dipArr[1] = tmp[1];
                        dipArr[2] = tmp[2];
                        dipArr[3] = tmp[3];
                    }

                    // dipArr[0..3] drive switches 3..0 in reverse order; with dipArr [0,1,0,0],
                    // only knob 2 moves to ONPos.
                    if (dipArr[0] == 1)
                    {
                        lbSwitch[3].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[3].Left = OFFPos;
                    }

                    if (dipArr[1] == 1)
                    {
                        lbSwitch[2].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[2] == 1)
                    {
                        lbSwitch[1].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[3] == 1)
                    {
                        lbSwitch[0].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[0].Left = OFFPos;
                    }

                    // hardwareConfig is the inverse of dipArr[1]: a value of 1 gives false and
                    // anything else gives true.
                    if (dipArr[1] == 1)
                    {
                        hardwareConfig = false;
                    }
                    else
                    {
                        hardwareConfig = true;
                    }
                }

                // I/P-5000M modules
                if (gIO.module.ID == "LC103")
                {
                    rotaryVal = (byte)typeCodeOriVal;
                    pRotary.Image = imgList.Images[rotaryVal];

                    // This model's mapping is irregular: dipArr[0] drives switch 2, dipArr[1]
                    // drives switch 3, dipArr[2] drives switch 1 and dipArr[3] drives switch 0.
                    if (dipArr[0] == 1)
                    {
                        lbSwitch[2].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[1] == 1)
                    {
                        lbSwitch[3].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[3].Left = OFFPos;
                    }

                    if (dipArr[2] == 1)
                    {
                        lbSwitch[1].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[3] == 1)
                    {
                        lbSwitch[0].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[0].Left = OFFPos;
                    }

                    if (dipArr[1] == 1)
                    {
                        hardwareConfig = false;
                    }
                    else
                    {
                        hardwareConfig = true;
                    }
                }

                // LC-22000R and LC-13000R modules
                if (gIO.module.ID == "LC221" || gIO.module.ID == "LC131")
                {
                    // typeCodeOriVal carries two values here. The low nibble is the rotary
                    // position, and any bit in the high nibble turns switch 1 on. For example,
                    // 0x25 gives rotary 5 and, because 0x20 is nonzero, switch 1 ON.
                    int tmpValue = (typeCodeOriVal & 0x00F0);
                    rotaryVal = (byte)(typeCodeOriVal & 0x000F);

                    pRotary.Image = imgList.Images[rotaryVal];

                    // Each switch here also records 0 or 1 in dipStatus, which is what
                    // GetDipStatus later returns.
                    if (dipArr[0] == 1)
                    {
                        lbSwitch[0].Left = ONPos;
                        dipStatus[0] = 1;
                    }
                    else
                    {
                        lbSwitch[0].Left = OFFPos;
                        dipStatus[0] = 0;
                    }

                    if (dipArr[1] == 1)
                    {
                        lbSwitch[2].Left = ONPos;
                        hardwareConfig = false;
                        dipStatus[2] = 1;
                    }
                    else
                    {
                        hardwareConfig = true;
                        lbSwitch[2].Left = OFFPos;
                        dipStatus[2] = 0;
                    }

                    if (dipArr[2] == 1)
                    {
                        dipStatus[3] = 1;
                        lbSwitch[3].Left = ONPos;
                    }
                    else
                    {
                        dipStatus[3] = 0;
                        lbSwitch[3].Left = OFFPos;
                    }

                    // dipArr[3] is overwritten with the high-nibble flag, so the caller's array
                    // reports it like a read switch.
                    if (tmpValue != 0)
                    {
                        dipArr[3] = 1;
                        lbSwitch[1].Left = ONPos;
                        dipStatus[1] = 1;
                    }
                    else
                    {
                        dipArr[3] = 0;
                        lbSwitch[1].Left = OFFPos;
                        dipStatus[1] = 0;
                    }
                }

                // LC-22300R modules
                if (gIO.module.ID == "LC223")
                {
                    // Same decoding as the previous block, but without dipStatus writes.
                    int tmpValue = (typeCodeOriVal & 0x00F0);
                    rotaryVal = (byte)(typeCodeOriVal & 0x000F);

                    pRotary.Image = imgList.Images[rotaryVal];

                    if (dipArr[0] == 1)
                    {
                        lbSwitch[0].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[0].Left = OFFPos;
                    }

                    if (dipArr[1] == 1)
                    {
                        lbSwitch[2].Left = ONPos;
                        hardwareConfig = false;
                    }
                    else
                    {
                        hardwareConfig = true;
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[2] == 1)
                    {
                        lbSwitch[3].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[3].Left = OFFPos;
                    }

                    if (tmpValue != 0)
                    {
                        dipArr[3] = 1;
                        lbSwitch[1].Left = ONPos;
                    }
                    else
                    {
                        dipArr[3] = 0;
                        lbSwitch[1].Left = OFFPos;
                    }
                }

                // Straight mapping where dipArr[i] drives switch i and dipArr[2] decides
                // hardwareConfig. It returns, so no later block runs for these IDs.
                if ((gIO.module.ID == "LC291") || (gIO.module.ID.IndexOf("iSN101") >= 0))
                {
                    rotaryVal = (byte)(typeCodeOriVal & 0x000F);
                    pRotary.Image = imgList.Images[rotaryVal];

                    if (dipArr[0] == 1)
                    {
                        lbSwitch[0].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[0].Left = OFFPos;
                    }

                    if (dipArr[1] == 1)
                    {
                        lbSwitch[1].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[2] == 1)
                    {
                        lbSwitch[2].Left = ONPos;
                        hardwareConfig = false;
                    }
                    else
                    {
                        hardwareConfig = true;
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[3] == 1)
                    {
                        lbSwitch[3].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[3].Left = OFFPos;
                    }

                    return;
                }

                // Returns after drawing, so IDs containing "CL" are handled only by this block;
                // dipArr[1] decides hardwareConfig, inverted.
                if ((gIO.module.ID.IndexOf("CL") >= 0))
                {
                    rotaryVal = (byte)(typeCodeOriVal & 0x000F);
                    pRotary.Image = imgList.Images[rotaryVal];

                    if (dipArr[0] == 1)
                    {
                        lbSwitch[0].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[0].Left = OFFPos;
                    }

                    if (dipArr[1] == 1)
                    {
                        hardwareConfig = false;
                        lbSwitch[1].Left = ONPos;
                    }
                    else
                    {
                        hardwareConfig = true;
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[2] == 1)
                    {
                        lbSwitch[2].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[3] == 1)
                    {
                        lbSwitch[3].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[3].Left = OFFPos;
                    }

                    return;
                }

                // Reads bytes 2–5 in reverse order: dipArr[5] drives switch 0 and so on down to
                // dipArr[2] driving switch 3. dipArr[4] sets hardwareConfig.
                if ((gIO.module.ID.IndexOf("iSN201") >= 0) || (gIO.module.ID.IndexOf("CL") >= 0))
                {
                    rotaryVal = (byte)(typeCodeOriVal & 0x000F);
                    pRotary.Image = imgList.Images[rotaryVal];

                    if (dipArr[5] == 1)
                    {
                        lbSwitch[0].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[0].Left = OFFPos;
                    }

                    if (dipArr[4] == 1)
                    {
                        hardwareConfig = false;
                        lbSwitch[1].Left = ONPos;
                    }
                    else
                    {
                        hardwareConfig = true;
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[3] == 1)
                    {
                        lbSwitch[2].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[2] == 1)
                    {
                        lbSwitch[3].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[3].Left = OFFPos;
                    }

                    return;
                }

                // Straight mapping where dipArr[i] drives switch i and dipArr[2] decides
                // hardwareConfig, then returns.
                if (gIO.module.ID == "LC305")
                {
                    rotaryVal = (byte)(typeCodeOriVal & 0x000F);
                    pRotary.Image = imgList.Images[rotaryVal];

                    if (dipArr[0] == 1)
                    {
                        lbSwitch[0].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[0].Left = OFFPos;
                    }

                    if (dipArr[1] == 1)
                    {
                        lbSwitch[1].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[2] == 1)
                    {
                        lbSwitch[2].Left = ONPos;
                        hardwareConfig = false;
                    }
                    else
                    {
                        hardwareConfig = true;
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[3] == 1)
                    {
                        lbSwitch[3].Left = ONPos;
                    }
                    else
                    {
                        lbSwitch[3].Left = OFFPos;
                    }

                    return;
                }

                // Straight four-switch mapping with dipArr[1] deciding hardwareConfig. There is no
                // return, so the remaining tests still run.
                if ((gIO.module.ID == "LC104") || (gIO.module.ID == "SC4104") || (gIO.module.ID == "SC6104") || (gIO.module.ID.IndexOf("CL") >= 0))
                {
                    rotaryVal = (byte)typeCodeOriVal;

                    pRotary.Image = imgList.Images[rotaryVal];

                    // Assumes the panel was built with at least four switches.
                    for (int i = 0; i < 4; i++)
                    {
                        if (dipArr[i] == 1)
                        {
                            lbSwitch[i].Left = ONPos;
                        }
                        else
                        {
                            lbSwitch[i].Left = OFFPos;
                        }
                    }

                    if (dipArr[1] == 1)
                    {
                        hardwareConfig = false;
                    }
                    else
                    {
                        hardwareConfig = true;
                    }
                }

                if (gIO.module.ID == "PIR130")
                {
                    // typeCodeOriVal is used directly as the image index, so it must be 0–15.
                    pRotary.Image = imgList.Images[typeCodeOriVal];

                    // Newer firmware maps dipArr[i] to switch i for every built switch. Older
                    // firmware skips dipArr[7], so switches 7 and 8 come from dipArr[8] and
                    // dipArr[9], and the panel needs at least nine switches.
                    if (Utility.ToFirmware(gIO.module.Firmware) > 262)
                    {
                        for (int i = 0; i < dipCount; i++)
                        {
                            if (dipArr[i] == 1)
                            {
                                lbSwitch[i].Left = ONPos;
                            }
                            else
                            {
                                lbSwitch[i].Left = OFFPos;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 7; ++i)
                        {
                            if (dipArr[i] == 1)
                            {
                                lbSwitch[i].Left = ONPos;
                            }
                            else
                            {
                                lbSwitch[i].Left = OFFPos;
                            }
                        }

                        if (dipArr[8] == 1)
                        {
                            lbSwitch[7].Left = ONPos;
                        }
                        else
                        {
                            lbSwitch[7].Left = OFFPos;
                        }

                        if (dipArr[9] == 1)
                        {
                            lbSwitch[8].Left = ONPos;
                        }
                        else
                        {
                            lbSwitch[8].Left = OFFPos;
                        }
                    }

                    if (dipArr[1] == 1)
                    {
                        hardwareConfig = false;
                    }
                    else
                    {
                        hardwareConfig = true;
                    }
                }

                if ((gIO.module.ID.IndexOf("PIR230") >= 0) || (gIO.module.ID.IndexOf("PIR231") >= 0) || (gIO.module.ID.IndexOf("PIR234") >= 0))
                {
                    // The byte cast keeps only the low 8 bits, and the result must still be 0–15
                    // to index the image list.
                    pRotary.Image = imgList.Images[(byte)typeCodeOriVal];

                    for (int i = 0; i < dipCount; i++)
                    {
                        if (dipArr[i] == 1)
                        {
                            lbSwitch[i].Left = ONPos;
                        }
                        else
                        {
                            lbSwitch[i].Left = OFFPos;
                        }
                    }


                    if (dipArr[1] == 1)
                    {
                        hardwareConfig = false;
                    }
                    else
                    {
                        hardwareConfig = true;
                    }
                }
            }
            else
            {
                // Other modules use ReadDipSW. Nothing below runs unless it returns 0, so after a
                // failed read the knobs and all ref outputs keep their previous values.
                ret = Protocol.ReadDipSW(gIO, ref errorCommand, ref dipValue, dipArr);

                if (ret == 0)
                {
                    // To solve the problem that ZT-2005's dip switch will change interval between now position
                    // and next position.
                    if (gIO.module.ID.IndexOf("ZT-2005") >= 0)
                    {
                        // The rotary position is the top 4 bits of dipValue: 0xA123 & 0xF000 is
                        // 0xA000, which shifted right by 12 gives 10.
                        rotaryVal = (byte)((dipValue & 0xF000) >> 12);
                        pRotary.Image = imgList.Images[rotaryVal];

                        aa = 0;

                        // Packs dipArr[0..4] into aa as bits 0..4. With dipArr[0] and dipArr[2]
                        // set, aa is 1 | 4 = 5. Any set bit makes hardwareConfig true.
                        for (int i = 0; i < 5; i++)
                        {
                            aa = aa | (dipArr[i] << i);
                        }

                        if (aa == 0)
                        {
                            hardwareConfig = false;
                        }
                        else
                        {
                            hardwareConfig = true;
                        }

                        // dipArr[12] set selects dataformat 0x02, otherwise 0x00, so dipArr must
                        // hold at least 13 entries.
                        if (dipArr[12] == 1)
                        {
                            dataformat = 0x02;
                        }
                        else
                        {
                            dataformat = 0x00;
                        }

                        // Displayed switches start at dipArr[4], so switch k shows dipArr[k + 4]
                        // and dipArr needs dipCount + 4 entries; dipArr[4] counts both in aa and
                        // as switch 0.
                        for (int i = 4; i < (dipCount + 4); i++)
                        {
                            if (dipArr[i] == 1)
                            {
                                lbSwitch[i - 4].Left = ONPos;
                            }
                            else
                            {
                                lbSwitch[i - 4].Left = OFFPos;
                            }
                        }                                       
                    }
                    else
                    {
                        // Same rotary, aa and dataformat decoding as the block above; the only
                        // extra step is the type code for twelve-switch panels.
                        rotaryVal = (byte)((dipValue & 0xF000) >> 12);
                        pRotary.Image = imgList.Images[rotaryVal];

                        aa = 0;

                        for (int i = 0; i < 5; i++)
                        {
                            aa = aa | (dipArr[i] << i);
                        }

                        if (aa == 0)
                        {
                            hardwareConfig = false;
                        }
                        else
                        {
                            hardwareConfig = true;
                        }

                        if (dipArr[12] == 1)
                        {
                            dataformat = 0x02;
                        }
                        else
                        {
                            dataformat = 0x00;
                        }

                        // Only twelve-switch panels decode a type code. dipArr[13..15] form a
                        // 3-bit number with the most significant bit first, so 1,0,1 gives 5,
                        // which ZBTypeCodeConvert then maps by module ID. Otherwise typeCode keeps
                        // the caller's value.
                        if (dipCount == 12)
                        {
                            typeCodeOriVal = (short)((dipArr[13] << 2) + (dipArr[14] << 1) + dipArr[15]);
                            typeCode = ZBTypeCodeConvert(typeCodeOriVal);
                        }

                        for (int i = 4; i < (dipCount + 4); i++)
                        {
                            if (dipArr[i] == 1)
                            {
                                lbSwitch[i - 4].Left = ONPos;
                            }
                            else
                            {
                                lbSwitch[i - 4].Left = OFFPos;
                            }
                        }                
                    }

                    // needUpdate is true on the first successful read. After that it is true only
                    // when typeCode, hardwareConfig or dataformat differs from the last successful
                    // read; aa is not compared.
                    if (firstUpdate)
                    {
                        needUpdate = true;
                        firstUpdate = false;
                    }
                    else if ((preTypeCode != typeCode) || (preHardwareBit != hardwareConfig) || (preDataformat != dataformat))
                    {
                        needUpdate = true;
                    }
                    else
                    {
                        needUpdate = false;
                    }

                    // Stores this read's values for the next call's comparison.
                    preDataformat = dataformat;
                    preHardwareBit = hardwareConfig;
                    preTypeCode = typeCode;
                }
            }
            
        }

        /// <summary>
        /// Returns the stored 0 or 1 for a switch, or -1 when index is dipCount or more; a negative
        /// index throws. Only the high-nibble branch of UpdateDipSwich writes these values, so for
        /// other modules it returns 0.
        /// </summary>
        public short GetDipStatus(int index)
        {
            if (index < dipCount)
            {
                return dipStatus[index];
            }
            else
            {
                return -1;

            }
        }

        /// <summary>
        /// Convert dipswitch value to typeCode value prescribed by P.46 of Z-5000 user manual
        /// </summary>
        private byte ZBTypeCodeConvert(int dipVal)
        {
            // The result stays 0 for any module ID not listed below and for any dipVal outside the
            // listed cases.
            byte retVal = 0;

            // Uses an exact string match on the module ID. Each group lists two ID spellings, and
            // any other spelling returns 0.
            switch (gIO.module.ID)
            {
                case "Z2026":
                case "ZT-2026":
                case "Z2017":
                case "ZT-2017":
                    // Fixed lookup for the 3-bit inputs 0–7 built in UpdateDipSwich; for example,
                    // 6 maps to 0x07.
                    switch (dipVal)
                    {
                        case 0:
                            retVal = 0x08;
                            break;
                        case 1:
                            retVal = 0x09;
                            break;
                        case 2:
                            retVal = 0x0A;
                            break;
                        case 3:
                            retVal = 0x0B;
                            break;
                        case 4:
                            retVal = 0x0C;
                            break;
                        case 5:
                            retVal = 0x0D;
                            break;
                        case 6:
                            retVal = 0x07;
                            break;
                        case 7:
                            retVal = 0x1A;
                            break;
                        default:
                            break;
                    }
                    break;

                case "ZT-2017C":
                case "Z2017C":
                    // Inputs 0–5 all share one code here; only 6 and 7 give different codes.
                    switch (dipVal)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            retVal = 0x0D;
                            break;
                        case 6:
                            retVal = 0x07;
                            break;
                        case 7:
                            retVal = 0x1A;
                            break;
                        default:
                            break;
                    }
                    break;

                case "Z2018":
                case "ZT-2018":
                    // Passes the 3-bit value through unchanged, so 5 stays 5.
                    retVal = (byte)dipVal;
                    break;

                case "Z2015":
                case "ZT-2015":
                    switch (dipVal)
                    {
                        case 0:
                            retVal = 0x20;
                            break;
                        case 1:
                            retVal = 0x28;
                            break;
                        case 2:
                            retVal = 0x24;
                            break;
                        case 3:
                            retVal = 0x80;
                            break;
                        case 4:
                            retVal = 0x23;
                            break;
                        case 5:
                            retVal = 0x2A;
                            break;
                        case 6:
                            retVal = 0x27;
                            break;
                        case 7:
                            retVal = 0x81;
                            break;
                        default:
                            break;
                    }
                    break;

                case "Z2024":
                case "ZT-2024":
                    // Inputs 0–5 map to themselves, and 6 and 7 both give 0x05.
                    switch (dipVal)
                    {
                        case 0:
                            retVal = 0x00;
                            break;
                        case 1:
                            retVal = 0x01;
                            break;
                        case 2:
                            retVal = 0x02;
                            break;
                        case 3:
                            retVal = 0x03;
                            break;
                        case 4:
                            retVal = 0x04;
                            break;
                        case 5:
                            retVal = 0x05;
                            break;
                        case 6:
                            retVal = 0x05;
                            break;
                        case 7:
                            retVal = 0x05;
                            break;
                        default:
                            break;
                    }
                    break;
            }

            return retVal;
        }

        #region Windows Form Designer generated code
        private void dipSwCtrl_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-owned components only on explicit disposal. The base call then
            // disposes the child controls, including the per-switch labels added to Controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dipSwCtrl));
            this.lbDipTitle = new System.Windows.Forms.Label();
            this.lbON = new System.Windows.Forms.Label();
            this.imgList = new System.Windows.Forms.ImageList();
            this.pRotary = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // lbDipTitle
            // 
            this.lbDipTitle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbDipTitle.Location = new System.Drawing.Point(0, 0);
            this.lbDipTitle.Name = "lbDipTitle";
            this.lbDipTitle.Size = new System.Drawing.Size(69, 21);
            this.lbDipTitle.Text = "Dip Switch";
            // 
            // lbON
            // 
            this.lbON.BackColor = System.Drawing.Color.Red;
            this.lbON.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lbON.ForeColor = System.Drawing.Color.White;
            this.lbON.Location = new System.Drawing.Point(3, 233);
            this.lbON.Name = "lbON";
            this.lbON.Size = new System.Drawing.Size(26, 18);
            this.lbON.Text = "ON";
            // 
            // imgList
            // 
            this.imgList.ImageSize = new System.Drawing.Size(64, 64);
            this.imgList.Images.Clear();
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
            this.imgList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
            // 
            // pRotary
            // 
            this.pRotary.BackColor = System.Drawing.Color.Black;
            this.pRotary.Image = ((System.Drawing.Image)(resources.GetObject("pRotary.Image")));
            this.pRotary.Location = new System.Drawing.Point(0, 254);
            this.pRotary.Name = "pRotary";
            this.pRotary.Size = new System.Drawing.Size(64, 64);
            this.pRotary.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // dipSwCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Red;
            this.Controls.Add(this.pRotary);
            this.Controls.Add(this.lbON);
            this.Controls.Add(this.lbDipTitle);
            this.Name = "dipSwCtrl";
            this.Size = new System.Drawing.Size(65, 320);
            this.Click += new System.EventHandler(this.dipSwCtrl_Click);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
