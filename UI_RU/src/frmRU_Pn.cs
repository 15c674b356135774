/*
 * Lays out the module's front-panel picture on the form according to the ID in gIO.module.ID. An
 * RU, USB or seven-character ET prefix picks which panel image, channel LEDs, status LEDs and
 * switch markers are shown, and where they go. For RU modules the current network address,
 * checksum flag, baud setting and address mode become the positions of hex-digit and DIP-switch
 * markers. For ET modules, when online, the IP, mask and gateway are read from the device.
 * DrawButton paints each LED box as a rectangle or a circle depending on the form's own ID, and
 * the error combo handler shows the chosen message colour-coded by severity.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LANNOTRA
{
    public partial class frmRU : Form
    {
        /// <summary>
        /// Any exception raised while laying out, such as Substring on an ID shorter than the
        /// prefix being tested or a hex digit index past 15, is caught at the end and reported,
        /// leaving whatever was already moved or shown in place.
        /// </summary>
        private void ConfigID()
        {
            try
            {
                int tmp = 0;
                string id = gIO.module.ID;
                // h and l hold the sixteen high- and low-nibble digit markers for the P4/P8 panel,
                // and hETReady and lETReady hold those for the P1/P2 panel. Each array is ordered
                // by digit value, so indexing with a nibble selects the marker for that digit. LED
                // holds the eight channel LEDs.
                PictureBox[] h, l, hETReady, lETReady, LED;
                h = new PictureBox[16] { p48H0, p48H1, p48H2, p48H3, p48H4, p48H5, p48H6, p48H7, p48H8, p48H9, p48H10, p48H11, p48H12, p48H13, p48H14, p48H15 };
                l = new PictureBox[16] { p48L0, p48L1, p48L2, p48L3, p48L4, p48L5, p48L6, p48L7, p48L8, p48L9, p48L10, p48L11, p48L12, p48L13, p48L14, p48L15 };
                hETReady = new PictureBox[16] { p12H0, p12H1, p12H2, p12H3, p12H4, p12H5, p12H6, p12H7, p12H8, p12H9, p12H10, p12H11, p12H12, p12H13, p12H14, p12H15 };
                lETReady = new PictureBox[16] { p12L0, p12L1, p12L2, p12L3, p12L4, p12L5, p12L6, p12L7, p12L8, p12L9, p12L10, p12L11, p12L12, p12L13, p12L14, p12L15 };
                LED = new PictureBox[] { L0, L1, L2, L3, L4, L5, L6, L7 };

                int n = Firmware;

                // Raises the three status LEDs in z-order so they draw over the panel pictures
                // made visible below.
                ledConfig.BringToFront();
                ledPWD.BringToFront();
                ledRdy.BringToFront();

                if (id.Substring(0, 2) == "RU")
                {
                    // Each pair gives the two horizontal positions of a switch marker: the first
                    // value is used when the switch is set and the Auto value when it is not. The
                    // x2 pair is reassigned for P1/P2 before use.
                    int x1 = 118, x1Auto = 104;
                    int x2 = 104, x2Auto = 118;
                    // In address mode the 128 switch carries the top bit, so 0x80 is taken off.
                    // For example, netAddress 0x93 gives tmp 0x13, Hex 1 and Lex 3, while without
                    // address mode 0x25 gives Hex 2 and Lex 5. A tmp outside 0..255 gives a Hex
                    // that indexes past the 16-entry arrays and throws, which is caught below.
                    if (addressMode) tmp = gIO.netAddress - 0x80;
                    else tmp = gIO.netAddress;
                    byte Hex = (byte)(tmp >> 4);
                    byte Lex = (byte)(tmp & 0x0F);
                    // All six switch markers are shown here; only their positions differ per model
                    // below.
                    dip128.Visible = true;
                    dip128.BringToFront();
                    dipBaud0.Visible = true;
                    dipBaud0.BringToFront();
                    dipBaud1.Visible = true;
                    dipBaud1.BringToFront();
                    dipBaud2.Visible = true;
                    dipBaud2.BringToFront();
                    dipChecksum.Visible = true;
                    dipChecksum.BringToFront();
                    dipConfig.Visible = true;
                    dipConfig.BringToFront();

                    // Records the module family in CPUType for the rest of the form.
                    CPUType = (int)RUType.RU;
                    if (id == "RU-87P1")
                    {
                        // Each model shows its own panel picture at the top-left and moves the
                        // auto-config tab 2 px to the right of it. The progress bar and result
                        // list follow the tab.
                        pRUP1.Location = new Point(3, 4);
                        pRUP1.Visible = true;
                        // The single-channel panel has its one LED at a fixed point rather than
                        // the designer position.
                        LED[0].Visible = true; LED[0].Location = new Point(69, 343); LED[0].BringToFront();
                        DrawButton(LED[0], Color.Black, Color.Maroon);
                        tabAutoConfig.Left = pRUP1.Left + pRUP1.Width + 2;
                        pbConfig.Left = tabAutoConfig.Left;
                        lstConfigResult.Left = tabAutoConfig.Left;
                    }
                    else if (id == "RU-87P2")
                    {
                        pRUP2.Location = new Point(3, 4);
                        pRUP2.Visible = true;
                        LED[0].Visible = true; LED[1].Visible = true;
                        LED[0].Location = new Point(69, 343); LED[1].Location = new Point(98, 343);
                        LED[0].BringToFront();
                        LED[1].BringToFront();
                        DrawButton(LED[0], Color.Black, Color.Maroon);
                        DrawButton(LED[1], Color.Black, Color.Maroon);
                        tabAutoConfig.Left = pRUP2.Left + pRUP2.Width + 2;
                        pbConfig.Left = tabAutoConfig.Left;
                        lstConfigResult.Left = tabAutoConfig.Left;
                    }
                    else if (id == "RU-87P4")
                    {
                        pRUP4.Location = new Point(3, 4);
                        pRUP4.Visible = true;
                        tabAutoConfig.Left = pRUP4.Left + pRUP4.Width + 2;
                        pbConfig.Left = tabAutoConfig.Left;
                        lstConfigResult.Left = tabAutoConfig.Left;
                        // On P4 and P8 the channel LEDs keep their designer positions and are only
                        // shown and painted.
                        for (int i = 0; i < 4; i++)
                        {
                            LED[i].Visible = true;
                            LED[i].BringToFront();
                            DrawButton(LED[i], Color.Black, Color.Maroon);
                        }
                    }
                    else if (id == "RU-87P8")
                    {
                        pRUP8.Location = new Point(3, 4);
                        pRUP8.Visible = true;
                        tabAutoConfig.Left = pRUP8.Left + pRUP8.Width + 2;
                        pbConfig.Left = tabAutoConfig.Left;
                        lstConfigResult.Left = tabAutoConfig.Left;
                        for (int i = 0; i < 8; i++)
                        {
                            LED[i].Visible = true;
                            LED[i].BringToFront();
                            DrawButton(LED[i], Color.Black, Color.Maroon);
                        }
                    }

                    // The smaller P1/P2 panel needs explicit status LED points. Its digit markers
                    // are nudged 8 px up and left, and because that shift is relative to the
                    // current position, it assumes the markers still sit where the designer put
                    // them.
                    if (id == "RU-87P1" || id == "RU-87P2")
                    {
                        ledConfig.Location = new Point(70, 43);
                        ledRdy.Location = new Point(97, 43);
                        ledPWD.Location = new Point(127, 43);
                        hETReady[Hex].Visible = true;
                        hETReady[Hex].BringToFront();
                        hETReady[Hex].Left = hETReady[Hex].Left - 8;
                        hETReady[Hex].Top = hETReady[Hex].Top - 8;
                        lETReady[Lex].Visible = true;
                        lETReady[Lex].BringToFront();
                        lETReady[Lex].Left = lETReady[Lex].Left - 8;
                        lETReady[Lex].Top = lETReady[Lex].Top - 8;
                        // 63 is the set column and 75 the unset column on this panel, following
                        // the same convention as the x1 pair.
                        x2 = 63; x2Auto = 75;
                        dipConfig.Location = new Point(x2, 204);
                        if (gIO.useChecksum == 0)
                            dipChecksum.Location = new Point(x2Auto, 232);
                        else
                            dipChecksum.Location = new Point(x2, 232);
                        // The baud setting, less 3, is split into three bits, and each bit places
                        // one baud switch marker. For example, useBaudrate 3 gives 0, so all three
                        // markers sit at x2Auto.
                        byte[] bit = Utility.ToBitArray((ushort)(gIO.useBaudrate - 3), 3);
                        if (bit[0] == 1) dipBaud0.Location = new Point(x2, 247);
                        else dipBaud0.Location = new Point(x2Auto, 247);
                        if (bit[1] == 1) dipBaud1.Location = new Point(x2, 261);
                        else dipBaud1.Location = new Point(x2Auto, 261);
                        if (bit[2] == 1) dipBaud2.Location = new Point(x2, 275);
                        else dipBaud2.Location = new Point(x2Auto, 275);
                        // dip128 is shown in both cases; only its column tells whether address
                        // mode is on.
                        if (addressMode)
                        {
                            dip128.Visible = true;
                            dip128.Location = new Point(x2, 303);
                        }
                        else
                        {
                            dip128.Visible = true;
                            dip128.Location = new Point(x2Auto, 303);
                        }
                    }
                    else
                    {
                        // On P4/P8 only the Left of each marker changes, and the vertical
                        // positions come from the designer.
                        h[Hex].Visible = true;
                        l[Lex].Visible = true;                                               
                        h[Hex].BringToFront();
                        l[Lex].BringToFront();
                        dipConfig.Left = x1;
                        if (gIO.useChecksum == 0)
                            dipChecksum.Left = x1Auto;
                        else
                            dipChecksum.Left = x1;
                        byte[] bit = Utility.ToBitArray((ushort)(gIO.useBaudrate - 3), 3);
                        if (bit[0] == 1) dipBaud0.Left = x1;
                        else dipBaud0.Left = x1Auto;
                        if (bit[1] == 1) dipBaud1.Left = x1;
                        else dipBaud1.Left = x1Auto;
                        if (bit[2] == 1) dipBaud2.Left = x1;
                        else dipBaud2.Left = x1Auto;
                        dip128.Visible = true;
                        if (addressMode)
                        {
                            dip128.Left = x1;
                        }
                        else
                        {
                            dip128.Left = x1Auto;
                        }                      
                    }
                    // RU status LED colours; the common repaint after the family branches paints
                    // these three again.
                    DrawButton(ledConfig, Color.Black, Color.DarkSlateGray);
                    DrawButton(ledRdy, Color.Black, Color.DarkSlateGray);
                    DrawButton(ledPWD, Color.Black, Color.Maroon);
                }
                else if (id.Substring(0, 3) == "USB")
                {
                    // offsetY moves the P1/P2 USB LEDs and status LEDs 6 px down from their base
                    // coordinates.
                    int offsetY = 6;
                    lbUSBConfig.Visible = true;
                    lbUSBConfig.BringToFront();

                    // USB panels show the lbUSBConfig label instead of switch markers, and its
                    // position depends on panel size.
                    CPUType = (int)RUType.USB;
                    if (id == "USB-87P1")
                    {
                        lbUSBConfig.Location = new Point(61, 73);
                        pUSBP1.Location = new Point(3, 4);
                        pUSBP1.Visible = true;
                        tabAutoConfig.Left = pUSBP1.Left + pUSBP1.Width + 2;
                        pbConfig.Left = tabAutoConfig.Left;
                        lstConfigResult.Left = tabAutoConfig.Left;
                        // A loop of one, so P1 paints only LED[0].
                        for (int i = 0; i < 1; i++)
                        {
                            LED[i].Visible = true;
                            LED[i].BringToFront();
                            DrawButton(LED[i], Color.Black, Color.Maroon);
                        }
                        LED[0].Location = new Point(69, 283 + offsetY);
                        ledConfig.Location = new Point(70, 36 + offsetY);
                        ledRdy.Location = new Point(97, 36 + offsetY);
                        ledPWD.Location = new Point(127, 36 + offsetY);
                    }
                    else if (id == "USB-87P2")
                    {
                        lbUSBConfig.Location = new Point(61, 73);
                        pUSBP2.Location = new Point(3, 4);
                        pUSBP2.Visible = true;
                        tabAutoConfig.Left = pUSBP2.Left + pUSBP2.Width + 2;
                        pbConfig.Left = tabAutoConfig.Left;
                        lstConfigResult.Left = tabAutoConfig.Left;
                        for (int i = 0; i < 2; i++)
                        {
                            LED[i].Visible = true;
                            LED[i].BringToFront();
                            DrawButton(LED[i], Color.Black, Color.Maroon);
                        }
                        LED[0].Location = new Point(69, 286 + offsetY);
                        LED[1].Location = new Point(98, 283 + offsetY);
                        ledConfig.Location = new Point(70, 36 + offsetY);
                        ledRdy.Location = new Point(97, 36 + offsetY);
                        ledPWD.Location = new Point(127, 36 + offsetY);
                    }
                    else if (id == "USB-87P4")
                    {
                        lbUSBConfig.Location = new Point(105, 63);
                        pUSBP4.Location = new Point(3, 4);
                        pUSBP4.Visible = true;
                        tabAutoConfig.Left = pUSBP4.Left + pUSBP4.Width + 2;
                        pbConfig.Left = tabAutoConfig.Left;
                        lstConfigResult.Left = tabAutoConfig.Left;
                        for (int i = 0; i < 4; i++)
                        {
                            LED[i].Visible = true;
                            // Moves each LED 6 px down and 1 px right of its current position, so
                            // the result assumes the designer positions are still in place.
                            LED[i].Top = LED[i].Top + 6;
                            LED[i].Left = LED[i].Left + 1;
                            LED[i].BringToFront();
                            DrawButton(LED[i], Color.Black, Color.Maroon);
                        }
                    }
                    else if (id == "USB-87P8")
                    {
                        lbUSBConfig.Location = new Point(105, 63);
                        pUSBP8.Location = new Point(3, 4);
                        pUSBP8.Visible = true;
                        tabAutoConfig.Left = pUSBP8.Left + pUSBP8.Width + 2;
                        pbConfig.Left = tabAutoConfig.Left;
                        lstConfigResult.Left = tabAutoConfig.Left;
                        for (int i = 0; i < 8; i++)
                        {
                            LED[i].Visible = true;
                            LED[i].Top = LED[i].Top + 6;
                            LED[i].Left = LED[i].Left + 1;
                            LED[i].BringToFront();
                            DrawButton(LED[i], Color.Black, Color.Maroon);
                        }
                    }
                    DrawButton(ledConfig, Color.Black, Color.DarkSlateGray);
                    DrawButton(ledRdy, Color.Black, Color.DarkSlateGray);
                    DrawButton(ledPWD, Color.Black, Color.Maroon);
                }
                else if (id.Substring(0, 2) == "ET" && id.Length == 7)
                {
                    //Get ET IP config
                    if (gIO.isOffline == false)
                    {
                        // Only when online: indexes 0, 1 and 2 ask the device for IP, mask and
                        // gateway in turn. Each text box is filled only if its own call returns 0,
                        // so a failed call leaves that box's previous text. cmd and ETConfig are
                        // reused across the three calls.
                        CmdDebug cmd = new CmdDebug("GetETConfig");
                        string ETConfig = string.Empty;
                        short err;
                        err = RU87Protocol.GetETConfig(gIO, ref cmd, 0, ref ETConfig);
                        if (err == 0) txtIP.Text = ETConfig;
                        err = RU87Protocol.GetETConfig(gIO, ref cmd, 1, ref ETConfig);
                        if (err == 0) txtMask.Text = ETConfig;
                        err = RU87Protocol.GetETConfig(gIO, ref cmd, 2, ref ETConfig);
                        if (err == 0) txtGateway.Text = ETConfig;
                    }

                    // The ET panel is added to the form's controls and placed at the top-left, and
                    // the TCP settings panel is shown.
                    pETPn.Visible = true;
                    pETPn.BringToFront();
                    pETPn.Location = new Point(2, 2);
                    this.Controls.Add(pETPn);
                    panelTCP.Visible = true;
                    ledConfig.Location = new Point(53, 177);
                    ledRdy.Location = new Point(143, 177);
                    ledPWD.Location = new Point(187, 177);
                    CPUType = (int)RUType.ET;
                    // Widens the form by 128 px relative to its current width, making room for the
                    // TCP panel.
                    this.Width += 128;
                    //Init the status of ING
                    for (int i = 0; i < 4; i++)
                    {
                        LED[i].Visible = true;
                        // The ET inputs form a row of four 17x6 boxes, 34 px apart from x 60 at y
                        // 65. For example, i = 3 lands at x 162. ET-87P8 adds a second row at y 98
                        // using the same x values.
                        LED[i].Size = new Size(17, 6);
                        LED[i].Location = new Point(60 + i * 34, 65);
                        LED[i].BringToFront();
                        DrawButton(LED[i], Color.Black, Color.Maroon);
                    }
                    if (id == "ET-87P8")
                    {
                        for (int i = 4; i < 8; i++)
                        {
                            LED[i].Visible = true;
                            LED[i].Size = new Size(17, 6);
                            LED[i].Location = new Point(60 + (i - 4) * 34, 98);
                            LED[i].BringToFront();
                            DrawButton(LED[i], Color.Black, Color.Maroon);
                        }
                    }
                    // Places the auto-config tab just right of the ET panel; the bar and list are
                    // aligned to it below.
                    tabAutoConfig.Left = pETPn.Left + pETPn.Width + 2;
                }
                // Runs for every family, including IDs that matched no branch. It repaints the
                // three status LEDs, so ledConfig ends Maroon and ledRdy and ledPWD end
                // DarkSlateGray whatever colours the family branch painted.
                DrawButton(ledConfig, Color.Black, Color.Maroon);
                DrawButton(ledRdy, Color.Black, Color.DarkSlateGray);
                DrawButton(ledPWD, Color.Black, Color.DarkSlateGray);
                // Keeps the progress bar and result list lined up with the tab for every branch.
                pbConfig.Left = tabAutoConfig.Left;
                lstConfigResult.Left = tabAutoConfig.Left;
            }
            catch (Exception Ex)
            {
                // Reports the exception message with a fixed caption through EventCenter instead
                // of letting it escape the form.
                EventCenter.Raise(Ex.Message, "ConfigID failed ");
            }
        }
        /// <summary>
        /// Builds a fresh bitmap, assigns it to p.Image and resizes p to the bitmap. The family
        /// test uses the form's ID rather than gIO.module.ID. On ET, status LEDs become 18x8 and
        /// every other box 17x6, both as filled rectangles. Otherwise a 16x16 foreColor circle is
        /// drawn on a backColor square.
        /// </summary>
        private void DrawButton(PictureBox p, Color backColor, Color foreColor)
        {
            if (this.ID.Substring(0, 2) == "ET")
            {
                // A box is treated as a status LED when its Name equals one of the three status
                // LEDs' names.
                if (p.Name == ledRdy.Name || p.Name == ledConfig.Name || p.Name == ledPWD.Name)
                {
                    Bitmap tmpImage = new Bitmap(18, 8);
                    Graphics G = Graphics.FromImage(tmpImage);
                    Brush B = new SolidBrush(backColor);
                    G.FillRectangle(B, new Rectangle(0, 0, tmpImage.Width, tmpImage.Height));
                    Brush FB = new SolidBrush(foreColor);
                    // The foreground rectangle covers the whole bitmap, so on ET boxes backColor
                    // does not show.
                    G.FillRectangle(FB, new Rectangle(0, 0, 18, 8));
                    p.Image = tmpImage;
                    p.Size = tmpImage.Size;
                }
                else
                {
                    Bitmap tmpImage = new Bitmap(17, 6);
                    Graphics G = Graphics.FromImage(tmpImage);
                    Brush B = new SolidBrush(backColor);
                    G.FillRectangle(B, new Rectangle(0, 0, tmpImage.Width, tmpImage.Height));
                    Brush FB = new SolidBrush(foreColor);
                    G.FillRectangle(FB, new Rectangle(0, 0, 17, 6));
                    p.Image = tmpImage;
                    p.Size = tmpImage.Size;
                }
            }
            else
            {
                // The square is first filled with backColor, so its corners remain visible around
                // the round LED.
                Bitmap tmpImage = new Bitmap(16, 16);
                Graphics G = Graphics.FromImage(tmpImage);
                Brush B = new SolidBrush(backColor);
                G.FillRectangle(B, new Rectangle(0, 0, tmpImage.Width, tmpImage.Height));
                Brush FB = new SolidBrush(foreColor);
                G.FillEllipse(FB, new Rectangle(0, 0, 16, 16));
                p.Image = tmpImage;
                p.Size = tmpImage.Size;
            }
        }
        /// <summary>
        /// Combo positions 0 to 12 index msg directly, and positions 13, 14 and 15 map to msg
        /// entries 128, 129 and 130. For example, choosing item 14 shows msg[129].
        /// </summary>
        private void cboError_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = 0;
            if (cboError.SelectedIndex == 13) index = 128;
            else if (cboError.SelectedIndex == 14) index = 129;
            else if (cboError.SelectedIndex == 15) index = 130;
            else index = cboError.SelectedIndex;
            lbDes.Text = msg[index].des;
            lbLevel.Text = msg[index].level;
            lbS.Text = msg[index].doWith;
            // Indexes 0 and 128 get black on white and indexes 1 and 2 black on wheat. Every other
            // index, including 129 and 130, gets yellow on red. Only the description and level
            // labels are recoloured; lbS keeps its colours.
            switch (index)
            {
                case 0:
                case 128:
                    lbDes.BackColor = Color.White;
                    lbDes.ForeColor = Color.Black;
                    lbLevel.BackColor = Color.White;
                    lbLevel.ForeColor = Color.Black;
                    break;
                case 1:
                case 2:
                    lbDes.BackColor = Color.Wheat;
                    lbDes.ForeColor = Color.Black;
                    lbLevel.BackColor = Color.Wheat;
                    lbLevel.ForeColor = Color.Black;
                    break;
                default:
                    lbDes.BackColor = Color.Red;
                    lbDes.ForeColor = Color.Yellow;
                    lbLevel.BackColor = Color.Red;
                    lbLevel.ForeColor = Color.Yellow;
                    break;
            }
        }
    }
}
