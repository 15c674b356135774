/*
 * Keeps the form's status message table, runs the form's first-activation setup and its closing
 * steps, and swaps control captions for localized text. InitMsg gives every msg slot a
 * description, severity and guidance, and picks one entry by addressMode, so msg must already hold
 * 256 slots and addressMode must be set before it runs. The first Activated event raises the UI
 * activation event, starts timer1 and, when gIO is online, the monitor. The Closing handler stops
 * both timers, writes and verifies the hot-swap reset time while Var.waitFlag is raised, then
 * clears the run flags so a later activation sets up again. LoadUIText applies the Var font
 * settings and replaces captions found in gIO.uiName with the gIO.uiValue entry at the same
 * position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

namespace LANNOTRA
{
    public partial class frmRU : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills msg so that any index from 0 to 255 finds an entry. All 256 slots first get an EM
        /// with empty des, level and doWith, and then codes 0 to 12 and 128 to 130 get their text.
        /// Codes 13 to 127 and 131 to 255 keep empty strings. The array must hold at least 256
        /// elements, or the loop throws IndexOutOfRangeException.
        /// </summary>
        private void InitMsg()
        {
            int a = 0;
            for (a = 0; a < 256; a++)
            {
                // Each slot gets its own new EM, so the assignments below change only that code's
                // entry.
                msg[a] = new EM();
                msg[a].des = string.Empty;
                msg[a].level = string.Empty;
                msg[a].doWith = string.Empty;
            }
            
            // Among codes 0 to 12, only code 0 has level Normal and doWith "None". Codes 1 and 2
            // are warnings and codes 3 to 12 are errors.
            msg[0].des = " OK";
            msg[0].level = "Normal";
            msg[0].doWith = "None";

            msg[1].des = "Module scanned in Empty slot";
            msg[1].level = "Warning";
            // The doWith texts use \r\n breaks, so each one appears as several lines when shown.
            msg[1].doWith = "There is a module scanned in this empty setting slot.\r\nIf this module is not needed,please remove it, or reconfigure it with DCON Utility.\r\n\r\nReconfiguration steps:\r\n1. Click 'Set As Scanned' button and configure module again\r\n2. Click 'Write To 87Pn' button to write settings to 87Pn.";

            msg[2].des = "Commands not compatible";
            msg[2].level = "Warning";
            msg[2].doWith = "This is a 87K I/O module firmware compatibility problem.\r\nSome commands at this slot might be too new for this old firmware of 87K I/O module,\r\nbut it is not serious for system operation.\r\nIf concerned with this problem,please follow the steps: \r\n     1. Check the 87K I/O module//s firmware.\r\n     2. Update the 87K I/O module with a new firmware version.";

            msg[3].des = "Configuration failed";
            msg[3].level = "Error";
            msg[3].doWith = "Some commands are not supported by this 87K I/O module\r\nand this error will be serious for system operation.\r\n\r\nCheck the 87K I/O module firmware\r\nUpdate the 87K I/O module with a new firmware version.";

            msg[4].des = "Wrong configuration format";
            msg[4].level = "Error";
            msg[4].doWith = "The format of configured commands are wrong for DCON Protocol.\r\n\r\nPlease configure this 87K I/O module with DCON Utility,\r\nand click the 'Write To 87Pn' button to write the configuration to 87Pn CPU again.";

            msg[5].des = "Set configuration failed";
            msg[5].level = "Error";
            msg[5].doWith = "The configured commands are wrong for DCON Protocol.\r\n\r\nPlease configure this 87K I/O module with DCON Utility,\r\nand click the 'Write To 87Pn' button to write the configuration to 87Pn CPU again.";

            msg[6].des = "Can not find module";
            msg[6].level = "Error";
            msg[6].doWith = "The configured module at this slot has been removed.\r\nIt is empty now. There are two suggestions for this error code.\r\n 1. Please insert a correct module as previous configured one.\r\n 2. Or configure with DCON Utility as 'Empty'\r\n     and click the 'Write To 87Pn' button to write the configuration to 87Pn CPU.";

            msg[7].des = "Incorrect module name";
            msg[7].level = "Error";
            msg[7].doWith = "The module inserted in this slot is not the same as previous configured.\r\nThere are two suggestions for this error code.\r\n 1. Please insert a correct module as previous configured one or\r\n 2. Or configure the new 87K I/O module as 'Scanned I/O on slot'\r\n     and click the 'Write To 87Pn' button to write the configuration to 87Pn CPU.";

            msg[8].des = "Internal INIT* pin failed";
            msg[8].level = "Error";
            msg[8].doWith = "The INIT Pin is failed to connect with the GND and module failed to initialize.\r\nPlease restart the power to initialize to I/O module,\r\nif it still failed to initialize, send it back to factory to check.\r\n\r\nNote:87Pn only supports 87K high profile I/O modules,\r\nif this failure is caused by using 87K low profile I/O module,\r\nplease change low profile modules to high profile modules.\r\n\r\nFor 87K high profile and low profile I/O module, please refer to \r\nhttp://www.vendor.example/products/PAC/i-8000/8000_IO_modules.htm";

            // Code 9's text depends on the value of addressMode at the moment InitMsg runs: true
            // gives the 127 [7Fh] wording and false gives the 255 [FFh] wording. If addressMode
            // changes later, msg[9] keeps the old text until InitMsg runs again.
            if (addressMode == true)
            {
                msg[9].des = "Module address over 127 [7Fh]";
                msg[9].level = "Error";
                msg[9].doWith = "The Addr.Mode is at ON position, module address is over 127 [7Fh].\r\nPlease adjust the 87Pn//s address as below:\r\nThe maximum address of 87P1 Rotary Switch is 127 [FEh]\r\nThe maximum address of 87P2 is 126 [FDh]\r\nThe maximum address of 87P4 is 124 [FBh]\r\nThe maximum address of 87P8 is 120 [F7h]\r\n";
            }
            else
            {
                msg[9].des = "Module address over 255 [FFh]";
                msg[9].level = "Error";
                msg[9].doWith = "The module address is over 255 [FFh].\r\nPlease adjust the 87Pn//s address as below:\r\nThe maximum address of 87P1 is 254 [FEh]\r\nThe maximum address of 87P2 is 253 [FDh]\r\nThe maximum address of 87P4 is 251 [FBh]\r\nThe maximum address of 87P8 is 247 [F7h]\r\n";
            }

            msg[10].des = "The command count saved to 87Pn is not the same as DCON Utility defined.";
            msg[10].level = "Error";
            msg[10].doWith = "This error might be caused by following reasons.\r\n1. Command length error.\r\n2. Command checksum error.\r\n3. Communicaton error during the process of writing commands to 87Pn.\r\nPlease configure this 87K I/O module with DCON Utility,\r\nand click the 'Write To 87Pn' button to write the configuration to 87Pn CPU again.";

            msg[11].des = "Module response failed";
            msg[11].level = "Error";
            msg[11].doWith = "This error might be caused by following reasons.\r\nModule response failed above 5 times.\r\nPlease restart the power to initialize the I/O module,\r\nor re-configure this 87K I/O module .\r\nThis error only support at 87Pn firmware A300 or above .";

            msg[12].des = "Module name invalid";
            msg[12].level = "Error";
            msg[12].doWith = "This error might be caused by following reasons.\r\nModule is not 87K high profile I/O modules\r\nNote:87Pn only supports 87K high profile I/O modules,\r\nPlease replace it as 87K I/O module,you could refer\r\nhttp://www.vendor.example/products/PAC/i-8000/8000_IO_modules.htm.\r\nThis error only support at 87Pn firmware A300 or above .";

            // Codes 128 to 130 pair the "Auto Config. Disabled" wording with the outcomes of codes
            // 0, 8 and 9. Code 128 is Normal like code 0, code 129 carries nearly the same
            // guidance as code 8, and code 130 carries the address text of code 9.
            msg[128].des = "Auto Config. Disabled and initialize ok";
            msg[128].level = "Normal";
            msg[128].doWith = "None";

            msg[129].des = "Auto Config. Disabled and internal INIT* pin failed";
            msg[129].level = "Error";
            msg[129].doWith = "The INIT Pin is failed to connect with the GND and module failed to initialize.\r\nPlease restart the power to initialize to I/O module, \r\nif it still failed to initialize, send it back to factory to check.\r\n\r\nNote:87Pn only supports 87K high profile I/O modules,\r\nif this failure is caused by using low profile 87K I/O module,\r\nplease change low profile modules to high profile modules.\r\n\r\nFor 87K high profile and low profile I/O module, please refer to \r\nhttp://www.vendor.example/products/PAC/i-8000/8000_IO_modules.htm";

            // msg[130] always gets the 255 [FFh] wording, whatever addressMode is, whereas msg[9]
            // switches on it.
            msg[130].des = "Auto Config. Disabled and module address over 255 [FFh]";
            msg[130].level = "Error";
            msg[130].doWith = "The module address is over 255 [FFh].\r\nPlease adjust the 87Pn//s address as below:\r\nThe maximum address of 87P1 is 254 [FEh]\r\nThe maximum address of 87P2 is 253 [FDh]\r\nThe maximum address of 87P4 is 251 [FBh]\r\nThe maximum address of 87P8 is 247 [F7h]\r\n";
        }

        /// <summary>
        /// Runs when the form is closing. It first stops the timers, then, if Var.waitReady()
        /// returns true, writes resetTime to the device and reads it back. Finally it resets the
        /// state flags, including frmActivated, which frmRU_Activated checks. e.Cancel is never
        /// set, so the close goes ahead even after an error box.
        /// </summary>
        private void frmRU_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ret holds only the set call's status; nothing here checks the result of the
            // read-back call.
            short ret = 0;
            // readBackTime starts at 0. If GetHotSwapIOResetTime does not write it, the comparison
            // below sees 0 and reports a mismatch unless resetTime is also 0.
            short readBackTime = 0;
            timer1.Enabled = false;
            timer2.Enabled = false;
            timerActived = false;

            // Var.waitFlag is raised before the device exchange and lowered after it, whichever
            // way waitReady answers.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // Convert.ToInt32("A302", 16) reads the string as hexadecimal: 0xA302 = 41730. The
                // reset-time write and check therefore run only when Firmware is 41730 or more.
                // With a lower value, the handler goes straight on to clearing the flags.
                if (Firmware >= Convert.ToInt32("A302", 16))
                {
                    // Each protocol call gets a fresh CmdDebug, named after that call and passed
                    // by ref.
                    CmdDebug debug = new CmdDebug("SetHotSwapIOResetTime");
                    ret = RU87Protocol.SetHotSwapIOResetTime(gIO, ref debug, resetTime);
                    // A nonzero return from the set call counts as failure. The read-back is then
                    // skipped, so at most one error box appears.
                    if (ret != 0)
                        System.Windows.Forms.MessageBox.Show("Set HotSwap IOResetTime failed", "Error");
                    else
                    {
                        // The value is read back to confirm the write. For example, resetTime 5
                        // with readBackTime 3 shows "IOResetTime 3sec is not the same as previous
                        // value 5sec".
                        debug = new CmdDebug("GetHotSwapIOResetTime");
                        RU87Protocol.GetHotSwapIOResetTime(gIO, ref debug, ref readBackTime);
                        if (resetTime != readBackTime)
                            System.Windows.Forms.MessageBox.Show("IOResetTime " + readBackTime.ToString() + "sec is not the same as previous value " + resetTime.ToString() + "sec", "Error");
                    }
                }
            }
            Var.waitFlag = false;            
            
            // Clears the run and activation state. With frmActivated false, frmRU_Activated does
            // its full setup again if the form is activated later. canShutdown and gIO.stopUpdate
            // are set last.
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;
            activated=false;
            updateFinished=true;
            runFlag=false;
            activated=false;
            frmActivated=false;
            canShutdown = true;
            gIO.stopUpdate = true;
            
        }

        /// <summary>
        /// Brings the form to the front on request. A minimized or maximized window is shown and
        /// restored to Normal before Activate and Focus. The call is then counted in updateCount,
        /// and gotFocus is set, with Var.ui_activated cleared, only once the early-return check
        /// below lets the call through.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            Activate();
            Focus();

            // The method returns early while all three conditions hold: fewer than five calls so
            // far, keyPressed false and Var.ui_activated false. With updateCount at 0 before the
            // first call, calls one to four return early unless keyPressed or Var.ui_activated is
            // true, and the fifth call reaches gotFocus. The counter is not reset here, so every
            // later call also passes.
            updateCount++;
            if (updateCount < 5 && keyPressed == false && Var.ui_activated == false)
                return;

            // Var.ui_activated is consumed here, so one such request lets only this call through
            // while the count is still below five.
            Var.ui_activated = false;
            gotFocus = true;

        }

        /// <summary>
        /// Does its setup only on the first Activated event after the form opens, or after
        /// frmRU_Closing has cleared frmActivated; later activations do nothing. In order, it
        /// raises the UI activation event with gIO, starts timer1 and sets the run flags, then
        /// starts the monitor.
        /// </summary>
        private void frmRU_Activated(object sender, System.EventArgs e)
        {
            if (frmActivated == false)
            {
                EventCenter.OnActivateUIEvent(gIO);

                frmActivated = true;
                // timer1 ticks every 1000 ms, once a second, until frmRU_Closing disables it.
                timer1.Enabled = true;
                timer1.Interval = 1000;
                activated = true;
                runFlag = true;
                // When gIO.isOffline is true, RunMonitor is skipped, but the flags and timer1 are
                // still set.
                if (gIO.isOffline == false)
                    RunMonitor();
            }
        }

        private void statusBar_ParentChanged(object sender, System.EventArgs e)
        {
        }
       
        #region Internal Functions
        /// <summary>
        /// Any mouse movement over the form sets keyPressed, which lets UI_Activated pass its
        /// early-return check before its fifth call.
        /// </summary>
        private void frmRU_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            keyPressed = true;
        }

        /// <summary>
        /// Applies the Var font settings to each top-level control and replaces captions with
        /// localized text. A caption is replaced when its trimmed Text equals an entry in
        /// gIO.uiName, and that entry's position selects the text from gIO.uiValue. The two lists
        /// must therefore line up, and uiValue must reach every index used. Any exception stops the
        /// walk and is passed to EventCenter.Raise; controls handled before it keep their new text
        /// and fonts.
        /// </summary>
        private void LoadUIText()
        {
            // Document.LoadSystemPara and Document.LoadUIText(ref gIO) are called before the loop
            // reads the Var font fields and gIO.uiName.
            Document.LoadSystemPara();
            // style, size and index are all assigned inside the loop before they are used, so
            // these starting values are overwritten.
            System.Drawing.FontStyle style = new System.Drawing.FontStyle();
            float size = 10f;
            int index = 0;
            Document.LoadUIText(ref gIO);
            // Read Language Content
            try
            {
                //**************update the page font************
                foreach (Control f_Control in Controls)
                {

                    // fontStype 0 gives Regular and any other value gives Bold; fontType 0 gives
                    // Arial and any other value gives Tahoma; the size comes from Var.fontSize.
                    // Only top-level controls get a new Font here. Controls inside them take it
                    // through Windows Forms font inheritance unless they set their own.
                    if (Var.fontStype == 0)
                        style = FontStyle.Regular;
                    else
                        style = FontStyle.Bold;
                    size = Var.fontSize;
                    if (Var.fontType == 0)
                    {
                        f_Control.Font = new System.Drawing.Font("Arial", size, style);
                    }
                    else
                    {
                        f_Control.Font = new System.Drawing.Font("Tahoma", size, style);
                    }
                    // A top-level ComboBox keeps its new font, but its text is not looked up. At
                    // this level only ComboBox and ListBox are excluded from lookup; other types
                    // go through the Panel branch, the TabControl branch or the final branch.
                    if (f_Control is ComboBox) continue;
                    if (f_Control is Panel)
                    {
                        Panel f_Panel = (Panel)f_Control;
                        // Only the panel's direct children are examined. A panel nested in this
                        // one has its own Text looked up, but its children are not visited.
                        foreach (Control m_Control in f_Panel.Controls)
                        {
                            if (m_Control is ComboBox) continue;
                            if (m_Control is TextBox) continue;
                            if (m_Control is NumericUpDown) continue;
                            if (m_Control is ListBox) continue;
                            // index is reset before each search so that it tracks the position in
                            // gIO.uiName from the start.
                            index = 0;
                            // This is a linear search in which the first matching name wins. For
                            // example, if uiName holds "Start" at position 3 and a button reads "
                            // Start ", Trim gives "Start", the button's text becomes uiValue[3]
                            // and its height becomes 26.
                            foreach (string str in gIO.uiName)
                            {
                                if (m_Control.Text.Trim() == str)
                                {
                                    m_Control.Text = gIO.uiValue[index];

                                    // After a match, the height is set by type: Label 20, Button
                                    // 26, CheckBox 25. Other types keep their height, and so do
                                    // controls whose text has no match.
                                    if (m_Control is Label)
                                    {
                                        m_Control.Height = 20;
                                    }
                                    else if (m_Control is Button)
                                    {
                                        m_Control.Height = 26;
                                    }
                                    else if (m_Control is CheckBox)
                                    {
                                        m_Control.Height = 25;
                                    }
                                    // The search stops at the first match, so a caption listed
                                    // twice in uiName takes the first value.
                                    break;
                                }
                                index++;
                            }
                        }
                    }
                    else if (f_Control is TabControl)
                    {
                        // On each tab page, the tab title is looked up first and then the page's
                        // controls are walked. Panels on a page are followed two levels deep. A
                        // TabControl on a page has its own page titles and controls handled, with
                        // panels on those pages followed one level.
                        TabControl tabControl = (TabControl)f_Control;
                        for (int i = 0; i < tabControl.TabPages.Count; i++)
                        {
                            index = 0;
                            foreach (string str in gIO.uiName)
                            {
                                if (tabControl.TabPages[i].Text.Trim() == str)
                                {
                                    tabControl.TabPages[i].Text = gIO.uiValue[index];
                                    break;
                                }
                                index++;
                            }
                            // At this level all four input types are skipped before the type
                            // branches, so they get no lookup and no height change.
                            foreach (Control f_Control2 in tabControl.TabPages[i].Controls)
                            {
                                if (f_Control2 is ComboBox) continue;
                                if (f_Control2 is TextBox) continue;
                                if (f_Control2 is NumericUpDown) continue;
                                if (f_Control2 is ListBox) continue;
                                if (f_Control2 is Panel)
                                {
                                    Panel f_Panel = (Panel)f_Control2;
                                    foreach (Control m_Control in f_Panel.Controls)
                                    {
                                        if (m_Control is ComboBox) continue;
                                        if (m_Control is TextBox) continue;
                                        if (m_Control is NumericUpDown) continue;
                                        if (m_Control is ListBox) continue;
                                        // For a panel inside a panel on a tab page, its children
                                        // are looked up, but the inner panel's own Text is not,
                                        // and panels below it are not opened.
                                        if (m_Control is Panel)
                                        {
                                            Panel f_Panel1 = (Panel)m_Control;
                                            foreach (Control m_Control1 in f_Panel1.Controls)
                                            {
                                                if (m_Control1 is ComboBox) continue;
                                                if (m_Control1 is TextBox) continue;
                                                if (m_Control1 is NumericUpDown) continue;
                                                if (m_Control1 is ListBox) continue;
                                                index = 0;
                                                foreach (string str in gIO.uiName)
                                                {
                                                    if (m_Control1.Text.Trim() == str)
                                                    {
                                                        m_Control1.Text = gIO.uiValue[index];
                                                        if (m_Control1 is Label)
                                                        {
                                                            m_Control1.Height = 20;
                                                        }
                                                        else if (m_Control1 is Button)
                                                        {
                                                            m_Control1.Height = 26;
                                                        }
                                                        else if (m_Control1 is CheckBox)
                                                        {
                                                            m_Control1.Height = 25;
                                                        }
                                                        break;
                                                    }
                                                    index++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            index = 0;
                                            foreach (string str in gIO.uiName)
                                            {
                                                if (m_Control.Text.Trim() == str)
                                                {
                                                    m_Control.Text = gIO.uiValue[index];
                                                    if (m_Control is Label)
                                                    {
                                                        m_Control.Height = 20;
                                                    }
                                                    else if (m_Control is Button)
                                                    {
                                                        m_Control.Height = 26;
                                                    }
                                                    else if (m_Control is CheckBox)
                                                    {
                                                        m_Control.Height = 25;
                                                    }
                                                    break;
                                                }
                                                index++;
                                            }
                                        }
                                    }
                                }
                                else if (f_Control2 is TabControl)
                                {
                                    // A nested TabControl gets the same title-then-controls walk
                                    // as the outer one, but panels on its pages are followed only
                                    // one level.
                                    TabControl f_TabControl = (TabControl)f_Control2;
                                    for (int j = 0; j < f_TabControl.TabPages.Count; j++)
                                    {
                                        index = 0;
                                        foreach (string str in gIO.uiName)
                                        {
                                            if (f_TabControl.TabPages[j].Text.Trim() == str)
                                            {
                                                f_TabControl.TabPages[j].Text = gIO.uiValue[index];
                                                break;
                                            }
                                            index++;
                                        }
                                        foreach (Control m_Control in f_TabControl.TabPages[j].Controls)
                                        {
                                            if (m_Control is ComboBox) continue;
                                            if (m_Control is TextBox) continue;
                                            if (m_Control is NumericUpDown) continue;
                                            if (m_Control is ListBox) continue;
                                            if (m_Control is Panel)
                                            {
                                                Panel f_Panel = (Panel)m_Control;
                                                foreach (Control f_Control1 in f_Panel.Controls)
                                                {
                                                    if (f_Control1 is ComboBox) continue;
                                                    if (f_Control1 is TextBox) continue;
                                                    if (f_Control1 is NumericUpDown) continue;
                                                    if (f_Control1 is ListBox) continue;
                                                    index = 0;
                                                    foreach (string str in gIO.uiName)
                                                    {
                                                        if (f_Control1.Text.Trim() == str)
                                                        {
                                                            f_Control1.Text = gIO.uiValue[index];
                                                            if (f_Control1 is Label)
                                                            {
                                                                f_Control1.Height = 20;
                                                            }
                                                            else if (f_Control1 is Button)
                                                            {
                                                                f_Control1.Height = 26;
                                                            }
                                                            else if (f_Control1 is CheckBox)
                                                            {
                                                                f_Control1.Height = 26;
                                                            }
                                                            break;
                                                        }
                                                        index++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                index = 0;
                                                foreach (string str in gIO.uiName)
                                                {
                                                    if (m_Control.Text.Trim() == str)
                                                    {
                                                        m_Control.Text = gIO.uiValue[index];
                                                        if (m_Control is Label)
                                                        {
                                                            m_Control.Height = 20;
                                                        }
                                                        else if (m_Control is Button)
                                                        {
                                                            m_Control.Height = 26;
                                                        }
                                                        else if (m_Control is CheckBox)
                                                        {
                                                            m_Control.Height = 25;
                                                        }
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
                                    // Any other control on a tab page gets the same first-match
                                    // lookup and height rule.
                                    index = 0;
                                    foreach (string str in gIO.uiName)
                                    {
                                        if (f_Control2.Text.Trim() == str)
                                        {
                                            f_Control2.Text = gIO.uiValue[index];
                                            if (f_Control2 is Label)
                                            {
                                                f_Control2.Height = 20;
                                            }
                                            else if (f_Control2 is Button)
                                            {
                                                f_Control2.Height = 26;
                                            }
                                            else if (f_Control2 is CheckBox)
                                            {
                                                f_Control2.Height = 25;
                                            }
                                            break;
                                        }
                                        index++;
                                    }
                                }
                            }
                        }
                    }
                    else if (f_Control is ListBox) continue;
                    else
                    {
                        // This branch handles top-level controls outside the Panel, TabControl,
                        // ComboBox and ListBox cases, such as labels and buttons placed directly
                        // on the form. A top-level TextBox or NumericUpDown also reaches it.
                        index = 0;
                        foreach (string str in gIO.uiName)
                        {
                            if (f_Control.Text.Trim() == str)
                            {
                                f_Control.Text = gIO.uiValue[index];

                                if (f_Control is Label)
                                {
                                    f_Control.Height = 20;
                                }
                                else if (f_Control is Button)
                                {
                                    f_Control.Height = 26;
                                }
                                else if (f_Control is CheckBox)
                                {
                                    f_Control.Height = 25;
                                }
                                break;
                            }
                            index++;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception message is raised with a constant caption, and the controls not
                // yet reached are left as they were.
                EventCenter.Raise(e.Message, "Exception at LoadUILanguage");
            }
        }
        #endregion
    }
}
