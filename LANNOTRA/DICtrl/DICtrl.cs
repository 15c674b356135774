/*
 * Shows a device module's digital input channels as a row or grid of lamps, and adds an optional
 * checkbox that reads and writes the module's reverse-DI flag. The constructor builds the designer
 * controls and then creates one ledPic lamp per channel in InitDI. GetUIText then records each
 * control's name and default text into gIO, and LoadUIText swaps in translated texts. UpdateDI and
 * UpdateAlarmDIO poll the device, or paint every lamp off when offline, and recolor the lamps
 * through SetCorlor. GetDIReverse and the checkbox handler share the activated flag, so that a
 * value loaded from the device is not written straight back.
 */
#define _print
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

#region Import Modul




#endregion

namespace LANNOTRA
{
    public class DICtrl : UserControl
    {
        #region Global declaration
        /// <summary>
        /// Shared IO descriptor supplied by the caller; module.diCh, module.hasDIActive, module.ID
        /// and the parallel uiName/uiValue lists are all read from it.
        /// </summary>
        private CIO gIO;
        private Color offColor = new Color();
        private Color onColor = new Color();
        private Color offForeColor = new Color();
        private Color onForeColor = new Color();
        /// <summary>
        /// One lamp per DI channel, created in InitDI. The update methods index it from 0 to
        /// gIO.module.diCh-1, so its length must match that count.
        /// </summary>
        private ledPic[] lbDI;//UI Lamp
        /// <summary>
        /// Filled in the constructor from the executing assembly's name and version.
        /// </summary>
        public string assemName = String.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;
        /// <summary>
        /// When true, the update methods never contact the device and paint every lamp in the off
        /// color.
        /// </summary>
        private bool OffLineFlag = false;
        /// <summary>
        /// Stays false until GetDIReverse has loaded the flag from the device. While it is false,
        /// checkbox changes are not sent back to the module.
        /// </summary>
        private bool activated = false;
        #endregion

        /// <summary>
        /// Re-reads the reverse flag from the device, only for modules whose hasDIActive is true.
        /// </summary>
        public void updateRefresh()
        {
            if (gIO.module.hasDIActive == true) { GetDIReverse(); }
        }
        public DICtrl(CIO io, bool ifOffline)
        {
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName an = assem.GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();
            gIO = io;
            OffLineFlag = ifOffline;

            // Colors are rebuilt from Var settings here and again on every update, so a changed
            // Var.diOnColor shows up on the next refresh.
            onColor = Color.FromArgb(Var.diOnColor._R, Var.diOnColor._G, Var.diOnColor._B);
            offColor = Color.FromArgb(Var.diOffColor._R, Var.diOffColor._G, Var.diOffColor._B);
            // Must run before InitDI, which positions the lamps relative to lbDIBitStatus and
            // ckDIReverse.
            InitializeComponent();
            InitDI(gIO.module.diCh);
            // Records the default texts keyed by control name before any translation replaces
            // them. This includes any hint text that InitDI appended to the checkbox.
            GetUIText();
            // If the language has not been saved yet, the texts just collected are saved as the
            // English set.
            if (gIO.LangSaved == false)
            {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            // Runs last, so every control already exists and has its default text when translation
            // starts.
            LoadUIText();
        }
        /// <summary>
        /// Walks the control tree down to tab pages, panels inside tab pages, panels nested in
        /// those, and one inner TabControl with its panels. For each visited control whose trimmed
        /// Text equals an entry of gIO.uiName, it sets Text to uiValue at the same index and fixes
        /// the height of labels, buttons and checkboxes.
        /// </summary>
        private void LoadUIText()
        {
            Document.LoadSystemPara();
            FontStyle fStyle = new FontStyle();
            float size = 10;
            int index = 0;
            // Loaded before the walk, so every lookup below uses the uiName/uiValue lists this
            // call leaves in gIO.
            Document.LoadUIText(ref gIO);

            try
            {
                #region Control UI layout
                // The font is set only on top-level controls; their children pick it up through
                // WinForms ambient Font unless they set their own.
                foreach (Control c in Controls)
                {
                    // A fontStype of 0 gives regular, anything else bold. A fontType of 0 gives
                    // Arial, anything else Tahoma.
                    if (Var.fontStype == 0) fStyle = FontStyle.Regular;
                    else fStyle = FontStyle.Bold;
                    size = Var.fontSize;
                    
                    if (Var.fontType == 0)
                    {
                        c.Font = new Font("Arial", size, fStyle);
                    }
                    else
                    {
                        c.Font = new Font("Tahoma", size, fStyle);
                    }

                    #region Setting label's height
                    // Combo boxes keep their text, because it holds a selection rather than a
                    // caption.
                    if (c is ComboBox) { }
                    else if (c is Panel)
                    {
                        Panel c1 = (Panel)c;
                        foreach (Control cc in c1.Controls)
                        {
                            if (cc is ComboBox) { }
                            else if (cc is TextBox || cc is NumericUpDown || cc is ListBox)
                            {
                                continue;
                            }
                            else
                            {
                                index = 0;
                                // index walks in step with uiName so the matching uiValue entry
                                // can be read. The break means that if names repeat, the first
                                // match wins. uiValue must hold at least as many entries as the
                                // position of the match.
                                foreach (string uiName in gIO.uiName)
                                {
                                    if (cc.Text.Trim() == uiName)
                                    {
                                        cc.Text = gIO.uiValue[index];

                                        // Heights are fixed per type: label 20, button 26,
                                        // checkbox 25.
                                        if (cc is Label) { cc.Height = 20; }
                                        else if (cc is Button) { cc.Height = 26; }
                                        else if (cc is CheckBox) { cc.Height = 25; }
                                        break;
                                    }
                                    index++;
                                }
                            }
                        }
                    }
                    else if (c is TabControl)//Language Case by Case
                    {
                        // Tab page titles are translated by the same name lookup before their
                        // child controls are visited.
                        TabControl tc = (TabControl)c;
                        for (int t = 0; t < tc.TabPages.Count; t++)
                        {
                            index = 0;
                            foreach (string uiName in gIO.uiName)
                            {
                                if (tc.TabPages[t].Text.Trim() == uiName)
                                {
                                    tc.TabPages[t].Text = gIO.uiValue[index];
                                    break;
                                }
                                index++;
                            }

                            foreach (Control tcc in tc.TabPages[t].Controls)
                            {
                                if (tcc is ComboBox) { } //Not Set Control Height
                                else if (tcc is TextBox || tcc is NumericUpDown || tcc is ListBox) //Auto Control Height
                                {
                                    continue;
                                }
                                else if (tcc is Panel)
                                {
                                    Panel c1 = (Panel)tcc;
                                    foreach (Control cc in c1.Controls)
                                    {
                                        if (cc is ComboBox) { }
                                        else if (cc is TextBox || cc is NumericUpDown || cc is ListBox)
                                        {
                                            continue;
                                        }
                                        else if (cc is Panel)
                                        {
                                            Panel c2 = (Panel)cc;
                                            foreach (Control ccc in c2.Controls)
                                            {
                                                if (ccc is ComboBox) { }
                                                else if (ccc is TextBox || ccc is NumericUpDown || ccc is ListBox)
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    index = 0;
                                                    foreach (string uiName in gIO.uiName)
                                                    {
                                                        if (ccc.Text.Trim() == uiName)
                                                        {
                                                            ccc.Text = gIO.uiValue[index];

                                                            if (ccc is Label) { ccc.Height = 20; }
                                                            else if (ccc is Button) { ccc.Height = 26; }
                                                            else if (ccc is CheckBox) { ccc.Height = 25; }
                                                            break;
                                                        }
                                                        index++;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            index = 0;
                                            foreach (string uiName in gIO.uiName)
                                            {
                                                if (cc.Text.Trim() == uiName)
                                                {
                                                    cc.Text = gIO.uiValue[index];

                                                    if (cc is Label) { cc.Height = 20; }
                                                    else if (cc is Button) { cc.Height = 26; }
                                                    else if (cc is CheckBox) { cc.Height = 25; }
                                                    break;
                                                }
                                                index++;
                                            }
                                        }
                                    }

                                }
                                else if (tcc is TabControl)//Language Case by Case
                                {
                                    // A TabControl inside a tab page is walked one level further.
                                    // Any deeper TabControl reached from here falls to the
                                    // plain-control branch, and only its own Text is matched.
                                    TabControl tc2 = (TabControl)tcc;//TabPage.TabPagescontain TabConrol
                                    for (int t2 = 0; t2 < tc2.TabPages.Count; t2++)
                                    {
                                        index = 0;
                                        foreach (string uiName in gIO.uiName)
                                        {
                                            if (tc2.TabPages[t2].Text.Trim() == uiName)
                                            {
                                                tc2.TabPages[t2].Text = gIO.uiValue[index];
                                                break;
                                            }
                                            index++;
                                        }

                                        foreach (Control tcc2 in tc2.TabPages[t2].Controls)
                                        {
                                            if (tcc2 is ComboBox) { } //Not Set Control Height
                                            else if (tcc2 is TextBox || tcc2 is NumericUpDown || tcc2 is ListBox) //Auto Control Height
                                            {
                                                continue;
                                            }
                                            else if (tcc2 is Panel)
                                            {
                                                Panel c1 = (Panel)tcc2;
                                                foreach (Control cc in c1.Controls)
                                                {
                                                    if (cc is ComboBox) { }
                                                    else if (cc is TextBox || cc is NumericUpDown || cc is ListBox)
                                                    {
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        index = 0;
                                                        foreach (string uiName in gIO.uiName)
                                                        {
                                                            if (cc.Text.Trim() == uiName)
                                                            {
                                                                cc.Text = gIO.uiValue[index];

                                                                if (cc is Label) { cc.Height = 20; }
                                                                else if (cc is Button) { cc.Height = 26; }
                                                                else if (cc is CheckBox) { cc.Height = 26; }
                                                                break;
                                                            }
                                                            index++;
                                                        }
                                                    }
                                                }

                                            }
                                            else
                                            {
                                                index = 0;
                                                foreach (string uiName in gIO.uiName)
                                                {
                                                    if (tcc2.Text.Trim() == uiName)
                                                    {
                                                        tcc2.Text = gIO.uiValue[index];

                                                        if (tcc2 is Label) { tcc2.Height = 20; }
                                                        else if (tcc2 is Button) { tcc2.Height = 26; }
                                                        else if (tcc2 is CheckBox) { tcc2.Height = 25; }
                                                        break;
                                                    }
                                                    index++;
                                                }
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    index = 0;
                                    foreach (string uiName in gIO.uiName)
                                    {
                                        if (tcc.Text.Trim() == uiName)
                                        {
                                            tcc.Text = gIO.uiValue[index];

                                            if (tcc is Label) { tcc.Height = 20; }
                                            else if (tcc is Button) { tcc.Height = 26; }
                                            else if (tcc is CheckBox) { tcc.Height = 25; }
                                            break;
                                        }
                                        index++;
                                    }
                                }


                            }
                        }
                    }
                    else if (c is ListBox) { }//Case by Case
                    else
                    {
                        index = 0;
                        foreach (string uiName in gIO.uiName)
                        {
                            if (c.Text.Trim() == uiName)
                            {
                                c.Text = gIO.uiValue[index];

                                if (c is Label) { c.Height = 20; }
                                else if (c is Button) { c.Height = 26; }
                                else if (c is CheckBox) { c.Height = 25; }
                                break;
                            }
                            index++;
                        }

                    }
                    #endregion
                }
                #endregion
            }
            catch (Exception message)
            {
                // Any exception ends the whole walk, so controls after the failing one keep their
                // default text. The error goes to EventCenter.
                EventCenter.Raise(message.Message, "Exception at LoadUILanguage");
            }
        }
        /// <summary>
        /// Collects name/text pairs through Document.AddUITextToIO. It covers top-level controls,
        /// tab page titles, controls on tab pages, and one nested TabControl level. A top-level
        /// Panel is not descended: it falls to the final branch and records only its own name and
        /// text.
        /// </summary>
        private void GetUIText()
        {
            string uiName = String.Empty;
            string uiValue = String.Empty;
            string strGroup = string.Empty;
            try
            {
                #region Control UI layout
                foreach (Control c in Controls)
                {
                    // Combo boxes and text boxes at top level are skipped. A top-level
                    // NumericUpDown is not in this list, so it reaches the final branch.
                    if (c is ComboBox)//Not save this UI
                    {

                    }
                    else if (c is TextBox)//Not translate
                    {

                    }
                    else if (c is TabControl)
                    {
                        TabControl tc = (TabControl)c;
                        for (int t = 0; t < tc.TabPages.Count; t++)
                        {
                            // Tab page titles are recorded even when empty, unlike ordinary
                            // controls below.
                            uiName = tc.TabPages[t].Name.Trim();
                            uiValue = tc.TabPages[t].Text.Trim();
                            Document.AddUITextToIO(uiName, uiValue, gIO);
                            foreach (Control tcc in tc.TabPages[t].Controls)
                            {
                                if (tcc is ComboBox)//Not save this UI
                                {

                                }
                                else if (tcc is TextBox || tcc is NumericUpDown)//Not translate
                                {

                                }
                                else if (tcc is ListBox) { }
                                else if (tcc is TabControl)
                                {
                                    TabControl tc2 = (TabControl)tcc;
                                    for (int t2 = 0; t2 < tc2.TabPages.Count; t2++)
                                    {
                                        uiName = tc2.TabPages[t2].Name.Trim();
                                        uiValue = tc2.TabPages[t2].Text.Trim();
                                        Document.AddUITextToIO(uiName, uiValue, gIO);
                                        foreach (Control tcc2 in tc2.TabPages[t2].Controls)
                                        {
                                            if (tcc2 is ComboBox)//Not save this UI
                                            {

                                            }
                                            else if (tcc2 is TextBox || tcc2 is NumericUpDown)//Not translate
                                            {

                                            }
                                            else if (tcc2 is ListBox) { }
                                            else
                                            {
                                                uiName = tcc2.Name.Trim();
                                                uiValue = tcc2.Text.Trim();
                                                // Trim never returns null, so only the empty-text
                                                // test decides whether a pair is recorded.
                                                if (uiValue != "" && uiValue != null)
                                                {
                                                    Document.AddUITextToIO(uiName, uiValue, gIO);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    uiName = tcc.Name.Trim();
                                    uiValue = tcc.Text.Trim();
                                    if (uiValue != "" && uiValue != null)
                                    {
                                        Document.AddUITextToIO(uiName, uiValue, gIO);
                                    }
                                }
                            }
                        }
                    }
                    else if (c is ListBox) { }
                    else
                    {
                        uiName = c.Name.Trim();
                        uiValue = c.Text.Trim();
                        if (uiValue != "" && uiValue != null)
                        {
                            Document.AddUITextToIO(uiName, uiValue, gIO);
                        }

                    }
                #endregion
                }
            }
            catch (Exception message)
            {
                // A failure stops collection partway, and any pairs already added stay in gIO.
                EventCenter.Raise(message.Message, "Exception at SaveUILanguage");
            }
        }

        /// <summary>
        /// Lays out diCh lamps and sizes the control around them. The first lamp column sits at
        /// x=127 with a 15-pixel gap between lamps. Channels beyond eight wrap into rows 20 pixels
        /// apart (piDotHeight-5).
        /// </summary>
        private void InitDI(int diCh)
        {
            try
            {
                int diDotRight = 127;
                int topOffset = 10;
                int diXlocation;
                int dotRightMargin = 15;
                int piDotHeight = 25;
                int diDotStartTop = topOffset;

                #region Reverse Digital Input Visibility
                // Only the reverse checkbox can become visible here; the value readout labels are
                // always hidden.
                ckDIReverse.Visible = gIO.module.hasDIActive;
                lbReadDI.Visible = false;
                lbDIHex.Visible = false;
                lbDIDeci.Visible = false;
                #endregion

                if (gIO.module.hasDIActive == true)
                {
                    // Module IDs containing "ZT" or starting with "20" hide the checkbox, but
                    // their flag is still read below. An ID shorter than two characters that lacks
                    // "ZT" makes Substring throw, and the catch at the end of the method handles
                    // it.
                    if (gIO.module.ID.IndexOf("ZT") >= 0 || gIO.module.ID.Substring(0, 2) == "20") { ckDIReverse.Visible = false; }
                    else
                    {
                        // For useProtocol values below 1, a wiring hint is appended to the
                        // checkbox text.
                        if (gIO.useProtocol < 1) //prototype is modbus(master/slave)
                        { ckDIReverse.Text = ckDIReverse.Text + "(Need INIT* to GND)"; }
                        else { }
                    }
                    // Loads the device flag into the checkbox and sets activated, so later user
                    // clicks are written to the device.
                    GetDIReverse();
                    // Lamps are meant to start below the checkbox. Only the single-channel branch
                    // uses this value; the multi-channel branches keep lbDIBitStatus at its
                    // designer position.
                    diDotStartTop = ckDIReverse.Top + ckDIReverse.Height + topOffset;
                }

                #region Digital Input 
                // With diCh 0 no lamp is made. The final sizing step then indexes position -1 and
                // throws into the catch.
                lbDI = new ledPic[diCh];

                // Single channel: the status label moves to diDotStartTop and one lamp sits just
                // right of it on the same line.
                if (diCh == 1)
                {
                    int xx;
                    // in this branch lbDI.Length==1,location definition is excute one time
                    lbDIBitStatus.Top = diDotStartTop;
                    for (xx = 0; xx < lbDI.Length; xx++)
                    {
                        lbDI[xx] = new ledPic(0, xx, Var.led_w, Var.led_h, Var.led_s);
                        lbDI[xx].Name = "DI_" + xx.ToString();
                        // The PIR caption is set on lbReadDI, which stays hidden.
                        if (gIO.module.ID.IndexOf("PIR") >= 0)
                        {
                            lbReadDI.Text = "PIR Status";
                        }
                        lbDI[xx].Location = new Point((lbDIBitStatus.Left + lbDIBitStatus.Width), lbDIBitStatus.Top);
                        lbReadDI.Visible=false;
                        lbDIHex.Visible = false;
                        Controls.Add(lbDI[xx]);
                    }
                }
                else if (diCh > 1 && diCh <= 8)
                {
                    for (int i = 0; i < lbDI.Length; i++)
                    {
                        lbDI[i] = new ledPic(0, i, Var.led_w, Var.led_h, Var.led_s);
                        // Single row: x = 127 + i*(width+15). For example, with a lamp width of
                        // 20, channel 3 sits at x = 127 + 3*35 = 232.
                        diXlocation = diDotRight + i * (lbDI[i].Width + dotRightMargin);
                        lbDI[i].Name = "DI_" + i.ToString();
                        lbDI[i].Location = new Point(diXlocation, lbDIBitStatus.Top);
                        Controls.Add(lbDI[i]);
                    }
                    lbDIBitStatus.Top = lbDI[0].Top;
                    // Computed again by the sizing step below with the same formula.
                    Height = lbDI[gIO.module.diCh - 1].Top + lbDI[gIO.module.diCh - 1].Height + 10;
                }
                else
                {
                    for (int i = 0; i < lbDI.Length; i++)
                    {
                        lbDI[i] = new ledPic(0, i, Var.led_w, Var.led_h, Var.led_s);
                        // Column is i%8 and row is i/8. For example, channel 10 is column 2, row
                        // 1, placed 20 pixels below the first row.
                        diXlocation = diDotRight + (i % 8) * (lbDI[i].Width + dotRightMargin);
                        lbDI[i].Name = "DI_" + i.ToString();
                        lbDI[i].Location = new Point(diXlocation, (lbDIBitStatus.Top + (i / 8) * (piDotHeight - 5)));
                        Controls.Add(lbDI[i]);
                    }
                }

                // Final size. One channel takes its width from the lamp. Two to four channels use
                // a fixed width of 430. Five or more use the last lamp's Left plus lbDIHex's width
                // (116) plus 80.
                if (diCh == 1)
                {
                    int i = 0;
                    Height = lbDI[i].Top + lbDI[i].Height + 10;
                    Width = lbDI[i].Left + lbDI[i].Width + 20;
                }
                else
                {
                    // Uses gIO.module.diCh rather than the diCh parameter; the two agree when
                    // called from the constructor.
                    Height = lbDI[gIO.module.diCh - 1].Top + lbDI[gIO.module.diCh - 1].Height + 10;
                    if (diCh <= 4)
                        Width = 430;
                    else
                        Width = lbDI[diCh - 1].Left + lbDIHex.Width + 80;
                }
                #endregion
            }
            catch (Exception ex) { EventCenter.Raise(ex.Message, "InitDI failed "); }
        }

        /// <summary>
        /// Reads all DI channels via DIOProtocol.ReadDI into diList, one byte per channel, and
        /// paints each lamp. It returns the protocol result code. The lamps are repainted whatever
        /// that code is.
        /// </summary>
        public short UpdateDI()//Only refresh Lamp-display interface
        {
            onColor = Color.FromArgb(Var.diOnColor._R, Var.diOnColor._G, Var.diOnColor._B);
            offColor = Color.FromArgb(Var.diOffColor._R, Var.diOffColor._G, Var.diOffColor._B);
            short result = 0;
            uint DiVal = 0;
            // A fresh array starts all zeros, so any channel the read leaves untouched shows off.
            byte[] diList = new byte[gIO.module.diCh];
            CmdDebug cmd = new CmdDebug("ReadDI");

            if (!OffLineFlag)
            {//online
                result = DIOProtocol.ReadDI(gIO, ref cmd, ref DiVal, diList);
                for (int indexDI = 0; indexDI < gIO.module.diCh; indexDI++)
                {
                    SetCorlor(lbDI[indexDI], diList[indexDI]);
                }
            }
            else
            {//offline
                // Offline mode shows every channel off without any device traffic.
                DiVal = 0;
                for (int indexDI = 0; indexDI < gIO.module.diCh; indexDI++)
                {
                    diList[indexDI] = 0;
                    SetCorlor(lbDI[indexDI], diList[indexDI]);
                }
            }
            return result;
        }
        /// <summary>
        /// Reads the reverse flag and checks the box when the value is nonzero. activated is
        /// cleared first because setting Checked raises CheckStateChanged immediately, and the
        /// handler must not write the value straight back. switchValue starts at 0, so if the call
        /// leaves it unchanged the box ends up unchecked. The result code is not checked.
        /// </summary>
        private void GetDIReverse()
        {
            CmdDebug cmd = new CmdDebug("");
            short result = -1;
            short switchValue = 0;

            if (gIO.module.hasDIActive == true)
            {
                #region Get DI Reverse Flag

                activated = false;
                cmd = new CmdDebug("GetDIReverseFlag");
                result = DIOProtocol.GetDIReverseFlag(gIO, ref cmd, ref switchValue);
                if (switchValue == 0)
                {
                    ckDIReverse.Checked = false;
                }
                else
                {
                    ckDIReverse.Checked = true;
                }
                activated = true;
                #endregion
            }
        }
        #region 7033 sends DI when over alarm limit
        /// <summary>
        /// Reads alarm mode, DO and DI in one call and returns them through the ref parameters.
        /// Only when the result is 0 is the packed diVal expanded into one byte per channel and
        /// painted. On failure the lamps keep their previous colors.
        /// </summary>
        public short UpdateAlarmDIO(ref short alarmMode, ref short doVal, ref short diVal)//Lamp Only
        {
            onColor = Color.FromArgb(Var.diOnColor._R, Var.diOnColor._G, Var.diOnColor._B);
            offColor = Color.FromArgb(Var.diOffColor._R, Var.diOffColor._G, Var.diOffColor._B);
            byte[] doList = new byte[gIO.module.doCh];
            byte[] diList = new byte[gIO.module.diCh];
            short result = 0;
            CmdDebug cmd = new CmdDebug("GetAlarmStatus_DIO");

            if (!OffLineFlag)
            {
                result = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmd, ref alarmMode, ref doVal, ref diVal);
                if (result == 0)
                {
                    // The cast to ushort keeps the short's bit pattern, so a diVal of -1 becomes
                    // 65535 before it is split into diCh entries.
                    Protocol.toBinary((ushort)diVal, gIO.module.diCh, diList);
                    for (int indexDI = 0; indexDI < gIO.module.diCh; indexDI++)
                    {
                        SetCorlor(lbDI[indexDI], diList[indexDI]);
                    }
                }
            }
            else//OffLine
            {
                for (int indexDI = 0; indexDI < gIO.module.diCh; indexDI++)
                { SetCorlor(lbDI[indexDI], 0); }
            }
            return result;
        }
        #endregion
        /// <summary>
        /// A byte of exactly 1 shows the on color; any other value, such as 2 or 255, shows off.
        /// </summary>
        private void SetCorlor(ledPic di, byte on)
        {
            onColor = Color.FromArgb(Var.diOnColor._R, Var.diOnColor._G, Var.diOnColor._B);
            offColor = Color.FromArgb(Var.diOffColor._R, Var.diOffColor._G, Var.diOffColor._B);

            if (on == 1)
            {
                di.SetColor(onColor);
            }
            else
            {
                di.SetColor(offColor);
            }
        }

        /// <summary>
        /// Writes the checkbox state to the device as 1 or 0. It runs only after GetDIReverse has
        /// set activated and only for modules with hasDIActive.
        /// </summary>
        private void ckDIReverse_CheckStateChanged(object sender, EventArgs e)
        {
            short result = -1;
            CmdDebug cmd = new CmdDebug("");

            if (activated)
            {
                if (gIO.module.hasDIActive == true)
                {
                    // waitFlag is set before the wait check and cleared at the end whether or not
                    // the write happened. If waitReady returns false, nothing is sent and the
                    // checkbox keeps the user's state.
                    Var.waitFlag = true;
                    if (Var.waitReady())
                    {
                        #region Set DI Reverse Flag
                        cmd = new CmdDebug("SetDIReverseFlag");
                        cmd.cmdType = 1;

                        if (ckDIReverse.Checked == true)
                            result = DIOProtocol.SetDIReverseFlag(gIO, ref cmd, 1);
                        else
                            result = DIOProtocol.SetDIReverseFlag(gIO, ref cmd, 0);

                        // After a successful write, IDs starting with "Z" or "tZT" are not
                        // re-read, and "tZT" modules show a power-reset notice. Other modules
                        // re-read the flag to confirm it. After a failed write, the re-read puts
                        // the checkbox back to the device's value. GetDIReverse clears activated
                        // first, so the re-read does not re-enter this handler.
                        if (result == 0)
                        {
                            if (gIO.module.ID.Substring(0, 1) == "Z" || gIO.module.ID.Substring(0, 3) == "tZT")
                            {
                                if (gIO.module.ID.Substring(0, 3) == "tZT")
                                {
                                    System.Windows.Forms.MessageBox.Show("Please reset the power to make DI Reverse settings effective");
                                }
                                
                            }
                            else
                            {
                                GetDIReverse();
                            }
                        }
                        else
                        {
                            GetDIReverse();

                        }
                        #endregion

                    }
                    Var.waitFlag = false;
                }
            }
        }

        private void DICtrl_Click(object sender, EventArgs e)
        {

        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbReadDI = new System.Windows.Forms.Label();
            this.lbDIHex = new System.Windows.Forms.Label();
            this.lbDIDeci = new System.Windows.Forms.Label();
            this.lbDIBitStatus = new System.Windows.Forms.Label();
            this.ckDIReverse = new System.Windows.Forms.CheckBox();
            this.lbpulseMs = new System.Windows.Forms.Label();
            this.cboPulseWidth = new System.Windows.Forms.ComboBox();
            this.lbHalfWidth = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbReadDI
            // 
            this.lbReadDI.Location = new System.Drawing.Point(20, 90);
            this.lbReadDI.Name = "lbReadDI";
            this.lbReadDI.Size = new System.Drawing.Size(94, 20);
            this.lbReadDI.Text = "DI Value";
            // 
            // lbDIHex
            // 
            this.lbDIHex.BackColor = System.Drawing.Color.DimGray;
            this.lbDIHex.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbDIHex.ForeColor = System.Drawing.Color.White;
            this.lbDIHex.Location = new System.Drawing.Point(120, 90);
            this.lbDIHex.Name = "lbDIHex";
            this.lbDIHex.Size = new System.Drawing.Size(116, 20);
            this.lbDIHex.Text = "0";
            this.lbDIHex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbDIDeci
            // 
            this.lbDIDeci.BackColor = System.Drawing.Color.DimGray;
            this.lbDIDeci.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lbDIDeci.ForeColor = System.Drawing.Color.White;
            this.lbDIDeci.Location = new System.Drawing.Point(287, 90);
            this.lbDIDeci.Name = "lbDIDeci";
            this.lbDIDeci.Size = new System.Drawing.Size(116, 20);
            this.lbDIDeci.Text = "0";
            this.lbDIDeci.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbDIDeci.Visible = false;
            // 
            // lbDIBitStatus
            // 
            this.lbDIBitStatus.Location = new System.Drawing.Point(20, 40);
            this.lbDIBitStatus.Name = "lbDIBitStatus";
            this.lbDIBitStatus.Size = new System.Drawing.Size(94, 20);
            this.lbDIBitStatus.Text = "DI Bit Status";
            // 
            // ckDIReverse
            // 
            this.ckDIReverse.Checked = true;
            this.ckDIReverse.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckDIReverse.Location = new System.Drawing.Point(3, 10);
            this.ckDIReverse.Name = "ckDIReverse";
            this.ckDIReverse.Size = new System.Drawing.Size(394, 19);
            this.ckDIReverse.TabIndex = 119;
            this.ckDIReverse.Text = "Reverse DI State ";
            this.ckDIReverse.Visible = false;
            this.ckDIReverse.CheckStateChanged += new System.EventHandler(this.ckDIReverse_CheckStateChanged);
            // 
            // lbpulseMs
            // 
            this.lbpulseMs.Location = new System.Drawing.Point(604, 9);
            this.lbpulseMs.Name = "lbpulseMs";
            this.lbpulseMs.Size = new System.Drawing.Size(23, 20);
            this.lbpulseMs.Text = "ms";
            this.lbpulseMs.Visible = false;
            // 
            // cboPulseWidth
            // 
            this.cboPulseWidth.Location = new System.Drawing.Point(477, 6);
            this.cboPulseWidth.Name = "cboPulseWidth";
            this.cboPulseWidth.Size = new System.Drawing.Size(117, 23);
            this.cboPulseWidth.TabIndex = 160;
            this.cboPulseWidth.Visible = false;
            // 
            // lbHalfWidth
            // 
            this.lbHalfWidth.Location = new System.Drawing.Point(403, 9);
            this.lbHalfWidth.Name = "lbHalfWidth";
            this.lbHalfWidth.Size = new System.Drawing.Size(64, 20);
            this.lbHalfWidth.Text = "DI Filter";
            this.lbHalfWidth.Visible = false;
            // 
            // DICtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lbpulseMs);
            this.Controls.Add(this.cboPulseWidth);
            this.Controls.Add(this.lbHalfWidth);
            this.Controls.Add(this.ckDIReverse);
            this.Controls.Add(this.lbDIBitStatus);
            this.Controls.Add(this.lbDIDeci);
            this.Controls.Add(this.lbReadDI);
            this.Controls.Add(this.lbDIHex);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "DICtrl";
            this.Size = new System.Drawing.Size(647, 242);
            this.Click += new System.EventHandler(this.DICtrl_Click);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lbReadDI;
        private System.Windows.Forms.Label lbDIHex;
        private System.Windows.Forms.Label lbDIDeci;
        /// <summary>
        /// Layout anchor for the lamps: lamps are placed on its Top line, and for a single channel
        /// just right of its right edge.
        /// </summary>
        private System.Windows.Forms.Label lbDIBitStatus;
        /// <summary>
        /// Its visibility and checked state are set at run time by InitDI and GetDIReverse.
        /// </summary>
        private System.Windows.Forms.CheckBox ckDIReverse;
        private System.Windows.Forms.Label lbpulseMs;
        private System.Windows.Forms.ComboBox cboPulseWidth;
        private System.Windows.Forms.Label lbHalfWidth;
        #endregion
    }
}
