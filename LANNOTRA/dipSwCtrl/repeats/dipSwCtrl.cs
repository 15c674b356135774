/*
 * Draws a column of DIP switches, an optional rotary-switch picture, and an "ON" marker for one
 * I/O module, then moves each switch knob to show the values read from the device. A constructor
 * builds one bar, knob and number label per switch, placing row 0 just above the ON marker and
 * each later row higher. It also records two shared X positions for "on" and "off". UpdateDipSwich
 * reads the switches through Protocol, choosing the read call and the bit-to-knob mapping from the
 * module ID string. It slides knobs between those two positions, reports several settings through
 * ref parameters, and tracks earlier values so callers can tell when to refresh.
 */
namespace LANNOTRA {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
   
    /// <summary>
    /// A Windows Forms user control whose child labels are built at run time from the module ID and
    /// switch count. The module ID is read from the CIO object passed to the constructor.
    /// </summary>
    public class dipSwCtrl : System.Windows.Forms.UserControl {
        /// <summary>
        /// Set by each constructor to the executing assembly's simple name; assemVer below holds
        /// that assembly's version as text.
        /// </summary>
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        public string protoVer = String.Empty;

        /// <summary>
        /// Device handle passed to every Protocol read; its module ID and firmware drive layout and
        /// decoding.
        /// </summary>
        private CIO gIO;
        private bool OffLineFlag = false;
        private bool activated = false;
        /// <summary>
        /// When true, a knob at the bar's left end means ON and the ON marker sits at x 0; when
        /// false, both are mirrored to the right.
        /// </summary>
        private bool leftSide = false;

        /// <summary>
        /// Parallel arrays, one entry per switch, with index 0 as the row nearest the ON marker.
        /// lbBar is the track, lbSwitch the moving knob, and lbIndex the number shown beside it.
        /// </summary>
        private System.Windows.Forms.Label[] lbBar;
        private System.Windows.Forms.Label[] lbSwitch;
        private System.Windows.Forms.Label[] lbIndex;

        /// <summary>
        /// X coordinates for a knob in its ON or OFF position. Every bar starts at the same Left
        /// and has the same width, so each loop pass stores the same pair and one pair serves every
        /// row.
        /// </summary>
        private int ONPos = 0;
        private int OFFPos = 0;
        
        private int dipCount = 0;

        /// <summary>
        /// One entry per switch, holding 1 for on and 0 for off. Only the LC221/LC131 branch of
        /// UpdateDipSwich writes it, so other modules read back the array's default zeros through
        /// GetDipStatus.
        /// </summary>
        short[] dipStatus;

        /// <summary>
        /// Values from the previous successful ReadDipSW pass. UpdateDipSwich compares against them
        /// to set needUpdate, and firstUpdate forces true on the first pass.
        /// </summary>
        private bool preHardwareBit = false;
        private int preDataformat = 0;
        private int preTypeCode = 0;
        private bool firstUpdate = true;

        private System.Windows.Forms.Label lbDipTitle;
        private System.Windows.Forms.Label lbON;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.PictureBox pRotary;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the layout and derives the ON side from the module ID. Here the modules matching
        /// the first test put ON on the right and all others on the left. dipCnt sets the size of
        /// every per-switch array.
        /// </summary>
        public dipSwCtrl(CIO io, bool ifOffline, int height, int dipCnt, Color bColor) {
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName AssemName = myAssembly.GetName();

            assemName = AssemName.Name;
            assemVer = AssemName.Version.ToString();
            
            InitializeComponent();

            gIO = io;
            OffLineFlag = ifOffline;
            dipStatus = new short[dipCnt];
            this.dipCount = dipCnt;
            
            this.Height = height;
            // ZT-2060, ZT-2052 and any ID containing "LC" get leftSide false; every other ID gets
            // the left-hand layout.
            if (io.module.ID == "ZT-2060" || io.module.ID == "ZT-2052" || gIO.module.ID.IndexOf("LC")>=0)
                leftSide = false;
            else
                leftSide = true;

            // The ON marker sits 23 px above the control's bottom edge. In the right-hand case it
            // is right-aligned with a 2 px margin: with the designer width 65 and marker width 26,
            // x = 65 - 26 - 2 = 37.
            if (leftSide)
                lbON.Location = new System.Drawing.Point(0, height - 23);
            else
                lbON.Location = new System.Drawing.Point(this.Width - lbON.Width - 2, height - 23);
            
            // For modules with a rotary switch, the 64 px picture is placed so its bottom edge
            // meets the control's bottom. With height 320: lbON.Top is 297, pRotary.Top becomes
            // 297 - 64 + 23 = 256, and lbON moves up to 234. The switch rows then have less room.
            if ((gIO.module.ID.IndexOf("LC")>=0) || 
                (gIO.module.ID == "SC4104") || (gIO.module.ID == "SC6104") || 
                (gIO.module.ID.IndexOf("PIR130")>=0) || (gIO.module.ID.IndexOf("PIR230")>=0) || (gIO.module.ID.IndexOf("PIR231")>=0) || 
                (gIO.module.ID.IndexOf("ZT-2005")>=0) || (gIO.module.ID.IndexOf("ZT-2018") >= 0)) {
                pRotary.Top = lbON.Top - pRotary.Height + 23;
                lbON.Top = pRotary.Top - 22;
                pRotary.Visible = true;
            }
            else
                this.pRotary.Visible = false;
            
            this.lbON.BackColor = bColor;
            this.BackColor = bColor;
            
            int space;
            
            lbBar = new System.Windows.Forms.Label[dipCnt];
            lbSwitch = new System.Windows.Forms.Label[dipCnt];
            lbIndex = new System.Windows.Forms.Label[dipCnt];

            // Splits the height between the title (bottom at 21, plus a 15 px gap) and the ON
            // marker evenly across the rows, using integer division. Without the rotary and with
            // height 320 and 4 switches: (297 - 36) / 4 = 65. With the rotary: (234 - 36) / 4 =
            // 49. A dipCnt of 0 throws DivideByZeroException here.
            space = ((lbON.Top - (lbDipTitle.Top+lbDipTitle.Height+15)) / dipCnt);

            for (int i = 0; i < dipCnt; i++) {
                lbIndex[i] = new System.Windows.Forms.Label();
                lbBar[i] = new System.Windows.Forms.Label();
                lbSwitch[i] = new System.Windows.Forms.Label();

                lbIndex[i].Size = new System.Drawing.Size(28 , 20);
                lbIndex[i].ForeColor = System.Drawing.Color.White;
                // Numbers the rows. For IDs containing "LC", the count runs downward, so 4
                // switches show 4 at the bottom and 1 at the top. For IDs containing "SC", the
                // count starts at 5, showing 5..8 from the bottom. All others show 1..n from the
                // bottom.
                if (gIO.module.ID.IndexOf("LC")>=0)
                    lbIndex[i].Text = (dipCnt - i).ToString();
                else if (gIO.module.ID.IndexOf("SC")>=0)
                    lbIndex[i].Text = (i + 1 + 4).ToString();
                else
                    lbIndex[i].Text = (i + 1).ToString();

                // The PIR130/PIR230/PIR231 modules get a thinner bar and a smaller knob; all other
                // modules use the larger pair.
                if ((gIO.module.ID.IndexOf("PIR130")>=0) || (gIO.module.ID.IndexOf("PIR230")>=0) || (gIO.module.ID.IndexOf("PIR231")>=0)) {
                    lbSwitch[i].Size = new System.Drawing.Size(8, 10);
                    lbSwitch[i].BackColor = System.Drawing.Color.White;
                    lbBar[i].Size = new System.Drawing.Size(18 , 3);
                    lbBar[i].BackColor = System.Drawing.Color.White;
                }
                else {
                    lbSwitch[i].Size = new System.Drawing.Size(15, 15);
                    lbSwitch[i].BackColor = System.Drawing.Color.White;
                    lbBar[i].Size = new System.Drawing.Size(30 , 8);
                    lbBar[i].BackColor = System.Drawing.Color.White;
                }

                this.Controls.Add(this.lbIndex[i]);
                this.Controls.Add(this.lbBar[i]);
                this.Controls.Add(this.lbSwitch[i]);

                // Row i sits (i+1)*space above the ON marker. With space 65 and ON at 297, row 0
                // is at y 232 and row 3 at y 37. The number label is 3 px higher so its text lines
                // up with the bar.
                lbBar[i].Location = new System.Drawing.Point(10, lbON.Top - (i+1)*space);
                lbIndex[i].Location = new System.Drawing.Point(50, lbON.Top - (i+1)*space - 3);


                // Places the knob initially at the ON end, then records both ends. On the left
                // side, ON is the bar's left edge and OFF is the bar's right end minus the knob
                // width (10 + 30 - 15 = 25). On the right side, the two are swapped.
                if (leftSide) {
                    lbSwitch[i].Location = new System.Drawing.Point(lbBar[i].Left, lbBar[i].Top - 5);
                    ONPos = lbSwitch[i].Left;
                    OFFPos = lbBar[i].Left + lbBar[i].Width - lbSwitch[i].Width;
                }
                else {
                    lbSwitch[i].Location = new System.Drawing.Point(lbBar[i].Left + lbBar[i].Width - lbSwitch[i].Width, lbBar[i].Top - 5);
                    ONPos = lbSwitch[i].Left;
                    OFFPos = lbBar[i].Left;
                }
            }
             
        }
        /// <summary>
        /// Same layout as the first constructor, but the caller picks the ON side through onSide
        /// instead of it being derived from the module ID. Index labels are 10 px wide. On the
        /// right side, the bars start at x 20 with their numbers at x 0, to the left of the bars.
        /// </summary>
        public dipSwCtrl(CIO io, bool ifOffline, int height, int dipCnt, Color bColor, bool onSide) {
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName AssemName = myAssembly.GetName();

            assemName = AssemName.Name;
            assemVer = AssemName.Version.ToString();

            InitializeComponent();

            gIO = io;
            OffLineFlag = ifOffline;
            dipCount = dipCnt;
            this.Height = height;
            dipStatus = new short[dipCnt];
            leftSide = onSide;

            if (leftSide)
                lbON.Location = new System.Drawing.Point(0, height - 23);
            else
                lbON.Location = new System.Drawing.Point(this.Width - lbON.Width - 2, height - 23);

            // This constructor shows the rotary picture for a broader set of IDs, including those
            // containing "iSN" or "CL". It does not show it for the SC4104/SC6104 IDs that the
            // first constructor includes.
            if (gIO.module.ID.IndexOf("iSN")>=0 || 
                gIO.module.ID.IndexOf("LC")>=0 || gIO.module.ID.IndexOf("CL")>=0 || 
                gIO.module.ID.IndexOf("PIR130") >= 0 || gIO.module.ID.IndexOf("PIR230") >= 0 || gIO.module.ID.IndexOf("PIR231") >= 0 || 
                gIO.module.ID.IndexOf("ZT-2005") >= 0 || gIO.module.ID.IndexOf("ZT-2018") >= 0) {
                pRotary.Top = lbON.Top - pRotary.Height + 23;
                lbON.Top = pRotary.Top - 22;
                pRotary.Visible = true;
            }
            else
                this.pRotary.Visible = false;

            this.lbON.BackColor = bColor;
            this.BackColor = bColor;

            int space;

            lbBar = new System.Windows.Forms.Label[dipCnt];
            lbSwitch = new System.Windows.Forms.Label[dipCnt];
            lbIndex = new System.Windows.Forms.Label[dipCnt];

            space = ((lbON.Top - (lbDipTitle.Top + lbDipTitle.Height + 15)) / dipCnt);

            for (int i = 0; i < dipCnt; i++) {
                lbIndex[i] = new System.Windows.Forms.Label();
                lbBar[i] = new System.Windows.Forms.Label();
                lbSwitch[i] = new System.Windows.Forms.Label();

                lbIndex[i].Size = new System.Drawing.Size(10, 20);
                lbIndex[i].ForeColor = System.Drawing.Color.White;
                // Among "LC", "iSN" and "CL" modules, only LC103, iSN and CL number upward from 1.
                // Every other LC module counts down from dipCnt, so the bottom row shows the
                // highest number.
                if ((gIO.module.ID.IndexOf("LC")>=0) || (gIO.module.ID.IndexOf("iSN")>=0) || (gIO.module.ID.IndexOf("CL")>=0)) {
                    if ((gIO.module.ID == "LC103") || (gIO.module.ID.IndexOf("iSN")>=0) || (gIO.module.ID.IndexOf("CL")>=0))
                        lbIndex[i].Text = (i + 1).ToString();
                    else
                        lbIndex[i].Text = (dipCnt - i).ToString();
                }
                else if (gIO.module.ID.IndexOf("SC")>=0)
                    lbIndex[i].Text = (i + 1 + 4).ToString();
                else
                    lbIndex[i].Text = (i + 1).ToString();

                if ((gIO.module.ID.IndexOf("PIR130")>=0) || (gIO.module.ID.IndexOf("PIR230")>=0) || (gIO.module.ID.IndexOf("PIR231")>=0)) {
                    lbSwitch[i].Size = new System.Drawing.Size(8, 10);
                    lbSwitch[i].BackColor = System.Drawing.Color.White;
                    lbBar[i].Size = new System.Drawing.Size(15, 3);
                    lbBar[i].BackColor = System.Drawing.Color.White;
                }
                else {
                    lbSwitch[i].Size = new System.Drawing.Size(12, 16);
                    lbSwitch[i].BackColor = System.Drawing.Color.White;
                    lbBar[i].Size = new System.Drawing.Size(30, 6);
                    lbBar[i].BackColor = System.Drawing.Color.White;
                }

                this.Controls.Add(this.lbIndex[i]);
                this.Controls.Add(this.lbBar[i]);
                this.Controls.Add(this.lbSwitch[i]);

                // Mirrors the first constructor's ON/OFF rule. The bar x and the label x change
                // with the side: the label goes right of the bar at x 50 for the left layout, and
                // left of it at x 0 otherwise.
                if (leftSide) {
                    lbBar[i].Location = new System.Drawing.Point(10, lbON.Top - (i + 1) * space);
                    lbSwitch[i].Location = new System.Drawing.Point(lbBar[i].Left, lbBar[i].Top - 5);
                    ONPos = lbSwitch[i].Left;
                    OFFPos = lbBar[i].Left + lbBar[i].Width - lbSwitch[i].Width;
                    lbIndex[i].Location = new System.Drawing.Point(50, lbON.Top - (i + 1) * space - 3);
                }
                else {
                    lbBar[i].Location = new System.Drawing.Point(20, lbON.Top - (i + 1) * space);
                    lbSwitch[i].Location = new System.Drawing.Point(lbBar[i].Left + lbBar[i].Width - lbSwitch[i].Width, lbBar[i].Top - 5);
                    ONPos = lbSwitch[i].Left;
                    OFFPos = lbBar[i].Left;
                    lbIndex[i].Location = new System.Drawing.Point(0, lbON.Top - (i + 1) * space - 3);
                }

            }
        }
        
        //---------------------------------------------------------------------------
        public int SwitchLocation(int bitIndex) {
            // Returns the Y of the number label for a row, letting a caller line other controls up
            // with a switch. An index outside 0..dipCnt-1 throws IndexOutOfRangeException.
            return lbIndex[bitIndex].Top;
        }

        /// <summary>
        /// Reads the switches from the device and moves the knobs. dipArr is filled by the Protocol
        /// call and can be rewritten in place, so the caller sees those changes. The ref parameters
        /// hand back decoded settings. needUpdate, aa, dataformat and typeCode are assigned only on
        /// the ReadDipSW path after a zero return code.
        /// </summary>
        public void UpdateDipSwich(byte[] dipArr, ref int aa, ref bool hardwareConfig, ref int dataformat, ref int typeCode, ref bool needUpdate) {
            short rtnCode = 0;
            CmdDebug cmdErr = new CmdDebug("ReadDipSwitch");
            
            short ass = 0, ass1 = 0;
            int i; 
            byte swIndex = 0;
            short rotarySW = 0;
            short rotarySW1 = 0;
            
            // IDs containing these strings are read with ReadLCDipSW, which also returns two
            // rotary values. Every other ID goes through ReadDipSW below, where the rotary
            // position is packed into one short.
            if ((gIO.module.ID.IndexOf("LC")>=0) || (gIO.module.ID.IndexOf("CL") >= 0 ) || (gIO.module.ID.IndexOf("SC") >= 0) || 
                (gIO.module.ID.IndexOf("PIR130")>=0) || (gIO.module.ID.IndexOf("PIR230")>=0) || (gIO.module.ID.IndexOf("PIR231")>=0) || 
                (gIO.module.ID.IndexOf("iSN")>=0)) {
                rtnCode = Protocol.ReadLCDipSW(gIO, ref cmdErr, ref rotarySW, ref rotarySW1, dipArr);

                // This block is a plain if, so after it runs the LC103 test and the else-if chain
                // below are still evaluated.
                if ((gIO.module.ID.IndexOf("LC101") >= 0 || gIO.module.ID.IndexOf("LC102") >= 0)) {
                    // The raw rotary value is used directly as the picture index. The image list
                    // holds 16 pictures, indices 0 to 15.
                    swIndex = (byte)rotarySW;
                    this.pRotary.Image = imgList.Images[swIndex];
                    
                    // From firmware value 0xA100 upward, the four bytes arrive in reverse order,
                    // so they are reversed in place before the mapping below. For example,
                    // {1,0,0,0} becomes {0,0,0,1}.
                    if (Utility.ToFirmware(gIO.module.Firmware) >= 0xA100) {
                        // Swap low/high part.
                        byte[] dipArr1 = new byte[4];
                        dipArr1[0] = dipArr[3];
                        dipArr1[1] = dipArr[2];
                        dipArr1[2] = dipArr[1];
                        dipArr1[3] = dipArr[0];
                        dipArr[0] = dipArr1[0];
                        dipArr[1] = dipArr1[1];
                        dipArr[2] = dipArr1[2];
                        dipArr[3] = dipArr1[3];
                    }

                    // Byte 0 drives the top knob (index 3) and byte 3 the bottom one (index 0), so
                    // the four rows show the bytes in reverse order.
                    if (dipArr[0] == 1)
                        lbSwitch[3].Left = ONPos;
                    else
                        lbSwitch[3].Left = OFFPos;

                    if (dipArr[1] == 1)
                        lbSwitch[2].Left = ONPos;
                    else
                        lbSwitch[2].Left = OFFPos;

                    if (dipArr[2] == 1)
                        lbSwitch[1].Left = ONPos;
                    else
                        lbSwitch[1].Left = OFFPos;

                    if (dipArr[3] == 1)
                        lbSwitch[0].Left = ONPos;
                    else
                        lbSwitch[0].Left = OFFPos;

                    // For this group, switch byte 1 being ON reports hardwareConfig false, and OFF
                    // reports true. Most branches below reuse this inverted rule on whichever byte
                    // they treat as that switch.
                    if (dipArr[1] == 1)
                        hardwareConfig = false;
                    else
                        hardwareConfig = true;

                }
                // LC103 maps bytes 0,1,2,3 onto knobs 2,3,1,0.
                if (gIO.module.ID == "LC103") {
                    swIndex = (byte)rotarySW;
                    this.pRotary.Image = imgList.Images[swIndex];

                    if (dipArr[0] == 1)
                        lbSwitch[2].Left = ONPos;
                    else
                        lbSwitch[2].Left = OFFPos;

                    if (dipArr[1] == 1)
                        lbSwitch[3].Left = ONPos;
                    else
                        lbSwitch[3].Left = OFFPos;

                    if (dipArr[2] == 1)
                        lbSwitch[1].Left = ONPos;
                    else
                        lbSwitch[1].Left = OFFPos;

                    if (dipArr[3] == 1)
                        lbSwitch[0].Left = ONPos;
                    else
                        lbSwitch[0].Left = OFFPos;

                    if (dipArr[1] == 1)
                        hardwareConfig = false;
                    else
                        hardwareConfig = true;
                }
                else if (gIO.module.ID == "LC221" ||gIO.module.ID == "LC131") {
                    // The rotary value packs two things. The low nibble picks the picture, and any
                    // bit in the high nibble turns knob 1 on. For example, 0x23 shows picture 3
                    // with knob 1 ON; 0x03 shows picture 3 with knob 1 OFF.
                    int asds = 0;
                    asds = rotarySW & 0xf0;
                    swIndex = (byte)(rotarySW & 0x0f);
                    this.pRotary.Image = imgList.Images[swIndex];

                    // Bytes 0,1,2 drive knobs 0,2,3, and the result is also stored in dipStatus
                    // for GetDipStatus. Byte 1 sets hardwareConfig.
                    if (dipArr[0] == 1) {
                        lbSwitch[0].Left = ONPos;
                        dipStatus[0] = 1;
                    }
                    else {
                        lbSwitch[0].Left = OFFPos;
                        dipStatus[0] = 0;
                    }

                    if (dipArr[1] == 1) {
                        lbSwitch[2].Left = ONPos;
                        hardwareConfig = false;
                        dipStatus[2] = 1;
                    }
                    else {
                        hardwareConfig = true;
                        lbSwitch[2].Left = OFFPos;
                        dipStatus[2] = 0;
                    }

                    if (dipArr[2] == 1) {
                        dipStatus[3] = 1;
                        lbSwitch[3].Left = ONPos;
                    }
                    else {
                        dipStatus[3] = 0;
                        lbSwitch[3].Left = OFFPos;
                    }

                    // Knob 1 comes from the rotary's high nibble, and that result is written back
                    // into dipArr[3], overwriting whatever the read put there.
                    if (asds != 0) {
                        dipArr[3] = 1;
                        lbSwitch[1].Left = ONPos;
                        dipStatus[1] = 1;
                    }
                    else {
                        dipArr[3] = 0;
                        lbSwitch[1].Left = OFFPos;
                        dipStatus[1] = 0;
                    }
                }
                else if (gIO.module.ID == "LC223") {
                    // Same decoding as LC221/LC131, without recording dipStatus.
                    int asds = 0;
                    asds = rotarySW & 0xf0;
                    swIndex = (byte)(rotarySW & 0x0f);
                    this.pRotary.Image = imgList.Images[swIndex];

                    if (dipArr[0] == 1)
                        lbSwitch[0].Left = ONPos;
                    else
                        lbSwitch[0].Left = OFFPos;

                    if (dipArr[1] == 1) {
                        lbSwitch[2].Left = ONPos;
                        hardwareConfig = false;
                    }
                    else {
                        hardwareConfig = true;
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[2] == 1)
                        lbSwitch[3].Left = ONPos;
                    else
                        lbSwitch[3].Left = OFFPos;

                    if (asds != 0) {
                        dipArr[3] = 1;
                        lbSwitch[1].Left = ONPos;
                    }
                    else {
                        dipArr[3] = 0;
                        lbSwitch[1].Left = OFFPos;
                    }
                }
                else if (gIO.module.ID.IndexOf("iSN101") >= 0 || (gIO.module.ID.IndexOf("iSN104")>=0)) {
                    // Masking to the low nibble keeps the picture index within 0..15.
                    swIndex = (byte)(rotarySW&0x0f);
                    this.pRotary.Image = imgList.Images[swIndex];

                    // Bytes 0..3 map straight onto knobs 0..3; byte 1 sets hardwareConfig.
                    if (dipArr[0] == 1)
                        lbSwitch[0].Left = ONPos;
                    else
                        lbSwitch[0].Left = OFFPos;

                    if (dipArr[1] == 1) {
                        hardwareConfig = false;
                        lbSwitch[1].Left = ONPos;
                    }
                    else {
                        hardwareConfig = true;
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[2] == 1) {
                        lbSwitch[2].Left = ONPos;
                    }
                    else {
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[3] == 1)
                        lbSwitch[3].Left = ONPos;
                    else
                        lbSwitch[3].Left = OFFPos;
                }
                else if (gIO.module.ID.IndexOf("CL")>=0) {
                    // Any remaining ID containing "CL" lands here and uses the same direct mapping
                    // as iSN101/iSN104.
                    swIndex = (byte)(rotarySW & 0x0f);
                    this.pRotary.Image = imgList.Images[swIndex];

                    if (dipArr[0] == 1)
                        lbSwitch[0].Left = ONPos;
                    else
                        lbSwitch[0].Left = OFFPos;

                    if (dipArr[1] == 1) {
                        hardwareConfig = false;
                        lbSwitch[1].Left = ONPos;
                    }
                    else {
                        hardwareConfig = true;
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[2] == 1) {
                        lbSwitch[2].Left = ONPos;
                    }
                    else {
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[3] == 1)
                        lbSwitch[3].Left = ONPos;
                    else
                        lbSwitch[3].Left = OFFPos;
                }
                else if (gIO.module.ID.IndexOf("iSN201")>=0 || gIO.module.ID.IndexOf("CL") >= 0) {
                    // For iSN201, bytes 5,4,3,2 drive knobs 0,1,2,3. Byte 4, the one on knob 1,
                    // sets hardwareConfig.
                    swIndex = (byte)(rotarySW & 0x0f);
                    this.pRotary.Image = imgList.Images[swIndex];

                    if (dipArr[5] == 1)
                        lbSwitch[0].Left = ONPos;
                    else
                        lbSwitch[0].Left = OFFPos;

                    if (dipArr[4] == 1) {
                        hardwareConfig = false;
                        lbSwitch[1].Left = ONPos;
                    }
                    else {
                        hardwareConfig = true;
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[3] == 1) {
                        lbSwitch[2].Left = ONPos;
                    }
                    else {
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[2] == 1)
                        lbSwitch[3].Left = ONPos;
                    else
                        lbSwitch[3].Left = OFFPos;
                }
                else if ( gIO.module.ID == "LC305") {
                    // LC305 maps bytes 0..3 directly, but here byte 2 rather than byte 1 sets
                    // hardwareConfig.
                    swIndex = (byte)(rotarySW & 0x0f);
                    this.pRotary.Image = imgList.Images[swIndex];

                    if (dipArr[0] == 1)
                        lbSwitch[0].Left = ONPos;
                    else
                        lbSwitch[0].Left = OFFPos;

                    if (dipArr[1] == 1) {
                        lbSwitch[1].Left = ONPos;
                    }
                    else {
                        lbSwitch[1].Left = OFFPos;
                    }

                    if (dipArr[2] == 1) {
                        lbSwitch[2].Left = ONPos;
                        hardwareConfig = false;
                    }
                    else {
                        hardwareConfig = true;
                        lbSwitch[2].Left = OFFPos;
                    }

                    if (dipArr[3] == 1)
                        lbSwitch[3].Left = ONPos;
                    else
                        lbSwitch[3].Left = OFFPos;
                    
                }
                else if (gIO.module.ID == "LC104" || gIO.module.ID == "SC4104" || gIO.module.ID == "SC6104" || (gIO.module.ID.IndexOf("CL")>=0)) {
                    // These modules map bytes 0..3 straight onto knobs 0..3, and byte 1 sets
                    // hardwareConfig. The unmasked rotary value is the picture index.
                    swIndex = (byte)rotarySW;
                    this.pRotary.Image = imgList.Images[swIndex];

                    for (i = 0; i < 4; i++) {
                        if (dipArr[i] == 1)
                            lbSwitch[i].Left = ONPos;
                        else
                            lbSwitch[i].Left = OFFPos;
                    }

                    if (dipArr[1] == 1)
                        hardwareConfig = false;
                    else
                        hardwareConfig = true;
                }
                else if (gIO.module.ID == "PIR130") {
                    // For PIR130, the picture index is the raw rotary value.
                    this.pRotary.Image = imgList.Images[rotarySW];
                    // Above firmware value 0x106, every switch byte maps to its own knob. At or
                    // below it, byte 7 is skipped, so bytes 0..6 fill knobs 0..6 and bytes 8 and 9
                    // fill knobs 7 and 8.
                    if (Utility.ToFirmware(gIO.module.Firmware) > 0x106) {
                        for (i = 0; i < dipCount; i++) {
                            if (dipArr[i] == 1)
                                lbSwitch[i].Left = ONPos;
                            else
                                lbSwitch[i].Left = OFFPos;
                        } // for
                    }
                    else {
                        for (i = 0; i < 7; i++) {
                            if (dipArr[i] == 1)
                                lbSwitch[i].Left = ONPos;
                            else
                                lbSwitch[i].Left = OFFPos;
                        } // for
                        if (dipArr[8] == 1)
                            lbSwitch[7].Left = ONPos;
                        else
                            lbSwitch[7].Left = OFFPos;
                        if (dipArr[9] == 1)
                            lbSwitch[8].Left = ONPos;
                        else
                            lbSwitch[8].Left = OFFPos;
                    }
                    if (dipArr[1] == 1)
                        hardwareConfig = false;
                    else
                        hardwareConfig = true;
                }
                else if (gIO.module.ID.IndexOf("PIR230")>=0 || (gIO.module.ID.IndexOf("PIR231")>=0)) {
                    this.pRotary.Image = imgList.Images[rotarySW];
                    // PIR230/PIR231 map every byte 0..dipCount-1 onto its knob, and byte 1 sets
                    // hardwareConfig.
                    for (i = 0; i < dipCount; i++) {
                        if (dipArr[i] == 1)
                            lbSwitch[i].Left = ONPos;
                        else
                            lbSwitch[i].Left = OFFPos;
                    } // for
                    if (dipArr[1] == 1)
                        hardwareConfig = false;
                    else
                        hardwareConfig = true;
                }

            }
            else {
                // Only a zero return code leads to decoding. Otherwise the knobs, the ref outputs
                // and the previous-value fields keep what they had.
                rtnCode = Protocol.ReadDipSW(gIO, ref cmdErr, ref ass, dipArr);
               
                if (rtnCode == 0) {
                    if ((gIO.module.ID.IndexOf("ZT-2005") >= 0)) {
                        // The rotary position is the top four bits of the returned short. For
                        // example, 0x7000 gives (0x7000 >> 12) = 7, picture 7.
                        swIndex = (byte)((ass & 0xf000) >> 12);
                        this.pRotary.Image = imgList.Images[swIndex];
                        
                        // Packs bytes 0..4 into a 5-bit value, with byte i as bit i. For example,
                        // bytes 1,0,1,0,0 give 1 | 4 = 5. Any nonzero result reports
                        // hardwareConfig true, the reverse of the LC-style rule above.
                        aa = 0x00;
                        for (i = 0; i < 5; i++)
                            aa = aa | (dipArr[i] << i);

                        if (aa == 0)
                            hardwareConfig = false;
                        else
                            hardwareConfig = true;

                        // Byte 12 picks dataformat: 0x02 when it is set, otherwise 0x00.
                        if (dipArr[12] == 1)
                            dataformat = 0x02;
                        else
                            dataformat = 0x00;

                        // The visible knobs start at byte 4, so knob k shows dipArr[k+4]. For
                        // ZT-2005, typeCode is not assigned.
                        for (i = 4; i < dipCount + 4; i++) {
                            if (dipArr[i] == 1)
                                lbSwitch[i - 4].Left = ONPos;
                            else
                                lbSwitch[i - 4].Left = OFFPos;
                        }
                    }
                    else {
                        // Decoding for other ReadDipSW modules is the same as ZT-2005, except that
                        // a 12-switch module also yields a type code.
                        swIndex = (byte)((ass & 0xf000) >> 12);
                        this.pRotary.Image = imgList.Images[swIndex];

                        // HardwareConfig
                        aa = 0x00;
                        for (i = 0; i < 5; i++)
                            aa = aa | (dipArr[i] << i);

                        if (aa == 0)
                            hardwareConfig = false;
                        else
                            hardwareConfig = true;

                        if (dipArr[12] == 1)
                            dataformat = 0x02;
                        else
                            dataformat = 0x00;

                        // Bytes 13, 14 and 15 form a 3-bit value, with byte 13 as the high bit.
                        // For example, 1,0,1 gives 4 + 0 + 1 = 5, which ZBTypeCodeConvert turns
                        // into a module-specific byte. With any other count, typeCode keeps
                        // whatever the caller passed in.
                        if (dipCount == 12) {
                            ass1 = (short)((dipArr[13] << 2) + (dipArr[14] << 1) + (dipArr[15]));
                            typeCode = ZBTypeCodeConvert(ass1);
                        }

                        for (i = 4; i < dipCount + 4; i++) {
                            if (dipArr[i] == 1)
                                lbSwitch[i - 4].Left = ONPos;
                            else
                                lbSwitch[i - 4].Left = OFFPos;
                        }
                    }

                    // The first successful read always asks the caller to update. After that,
                    // needUpdate is true only when typeCode, hardwareConfig or dataformat differs
                    // from the previous successful read.
                    if (firstUpdate) {
                        needUpdate = true;
                        firstUpdate = false;
                    }
                    else {
                        if ((preTypeCode != typeCode) ||
                            (preHardwareBit != hardwareConfig) ||
                            (preDataformat != dataformat)) {
                            needUpdate = true;
                        }
                        else {
                            needUpdate = false;
                        }
                    }
                    // Stores this read's values so the next call compares against them. This runs
                    // after the comparison so the comparison sees the older values.
                    preDataformat = dataformat;
                    preHardwareBit = hardwareConfig;
                    preTypeCode = typeCode;
                }
            }
        }

        /// <summary>
        /// Returns the stored on/off value for a row, or -1 when index is at or above dipCount.
        /// Only the LC221/LC131 decoding writes nonzero values here.
        /// </summary>
        public short GetDipStatus(int index) {
            if (index < dipCount)
                return dipStatus[index];
            else
                return -1;
        }

        /// <summary>
        /// Turns the 3-bit value from bytes 13..15 into a type byte chosen by the exact module ID.
        /// IDs without a case, and values outside 0..7, fall through and return 0x00.
        /// </summary>
        private byte ZBTypeCodeConvert(int dipVal) {
            byte tempByte = 0x00;

            switch (gIO.module.ID) {
                case "Z2026":
                case "ZT-2026":
                case "Z2017":
                case "ZT-2017":
                    // Values 0 to 5 map to 0x08 through 0x0d in order; 6 and 7 map to 0x07 and
                    // 0x1a.
                    switch (dipVal) {
                        case 0:
                            tempByte = 0x08;
                            break;
                        case 1:
                            tempByte = 0x09;
                            break;
                        case 2:
                            tempByte = 0x0a;
                            break;
                        case 3:
                            tempByte = 0x0b;
                            break;
                        case 4:
                            tempByte = 0x0c;
                            break;
                        case 5:
                            tempByte = 0x0d;
                            break;
                        case 6:
                            tempByte = 0x07;
                            break;
                        case 7:
                            tempByte = 0x1a;
                            break;
                    }
                    break;
                case "ZT-2017C":
                case "Z2017C":
                    // Every value 0 to 5 gives 0x0d, leaving only 6 and 7 distinct.
                    switch (dipVal) {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            tempByte = 0x0d;
                            break;
                        case 6:
                            tempByte = 0x07;
                            break;
                        case 7:
                            tempByte = 0x1a;
                            break;
                    }
                    break;
                case "Z2018":
                case "ZT-2018":
                    // For these IDs the switch value is passed through unchanged, so 5 yields
                    // 0x05.
                    tempByte = (byte)dipVal;
                    break;
                case "Z2015":
                case "ZT-2015":
                    // Each of the eight values has its own entry. For example, 5 yields 0x2a.
                    switch (dipVal) {
                        case 0:
                            tempByte = 0x20;
                            break;
                        case 1:
                            tempByte = 0x28;
                            break;
                        case 2:
                            tempByte = 0x24;
                            break;
                        case 3:
                            tempByte = 0x80;
                            break;
                        case 4:
                            tempByte = 0x23;
                            break;
                        case 5:
                            tempByte = 0x2a;
                            break;
                        case 6:
                            tempByte = 0x27;
                            break;
                        case 7:
                            tempByte = 0x81;
                            break;
                    }
                    break;
                case "Z2024":
                case "ZT-2024":
                    // Values 0 to 4 pass through, and 5, 6 and 7 all give 0x05.
                    switch (dipVal) {
                        case 0:
                            tempByte = 0x00;
                            break;
                        case 1:
                            tempByte = 0x01;
                            break;
                        case 2:
                            tempByte = 0x02;
                            break;
                        case 3:
                            tempByte = 0x03;
                            break;
                        case 4:
                            tempByte = 0x04;
                            break;
                        case 5:
                            tempByte = 0x05;
                            break;
                        case 6:
                            tempByte = 0x05;
                            break;
                        case 7:
                            tempByte = 0x05;
                            break;
                    }
                    break;
            }

            return tempByte;
        }

        /// <summary>
        /// Attached to Click in InitializeComponent; its body is empty, so clicking the control
        /// triggers no action here.
        /// </summary>
        private void dipSwCtrl_Click(object sender, System.EventArgs e) {

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Disposes the designer's component container only on an explicit dispose, then lets
            // the base class release the control and its children.
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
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
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "dipSwCtrl";
            this.Size = new System.Drawing.Size(65, 320);
            this.Click += new System.EventHandler(this.dipSwCtrl_Click);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
