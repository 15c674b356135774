/*
 * Drives a Windows Forms dialog for one I/O module: on load it lays out the setting controls by
 * remote or offline mode, loads the UI text, reads configuration and sensor offsets from the
 * device and builds the window title. The first activation starts the monitor, and closing stops
 * it and waits for gIO.updateFinished, either by timer1 polling or by one blocking sleep before
 * handing over to timer1. The offset handlers share one sequence: set Var.waitFlag, wait on
 * Var.waitReady, parse the textbox, add a step picked by radio buttons, send through AIProtocol,
 * and re-read the value so the textbox shows what the device holds. The DO check boxes and the
 * power-on/safe buttons pack per-channel bits into a mask where bit i is channel i before sending.
 */
namespace LANNOTRA
{
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public partial class frmDLW112x : Form
    {
        /// <summary>
        /// Layout happens first and the device reads come last, because UIRefresh fills textboxes
        /// and check boxes that must already be placed. Window size comes from btnExit and
        /// tbConfiguration, so those must be positioned before this runs.
        /// </summary>
        private void frmDLW112x_Load(object sender, System.EventArgs e)
        {
            // Removing tbAbout from tabAI hides that page on every model and in every mode, before
            // any layout is done.
            tabAI.Controls.Remove(tbAbout);
            // When ru87K is false and the module is remote, btnSetting leaves the configuration
            // tab and sits on the form next to btnExit, followed by an iniComment control. In
            // every other case btnSetting stays in the tab at its bottom-right corner.
            if (!gIO.module.ru87K)
            {
                if (gIO.isRemote)
                {
                    tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(btnSetting);
                    // Example: btnExit at Left 20 with Width 100 puts btnSetting at x = 130, on
                    // the same Top, so the two buttons share one row with a 10 px gap.
                    btnSetting.Location = new Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";
                    // The iniComment control is only created on this path. It is placed 10 px to
                    // the right of btnSetting and made 10 px taller than the button, and AdjustUI
                    // is then given the button.
                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new Point(btnSetting.Left + btnSetting.Width + 10,
                        btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    // Example: tbConfiguration Width 600 and Bottom 500 with a 150 x 30 btnSetting
                    // gives the point (420, 440), which keeps 30 px of margin on the right and at
                    // the bottom.
                    btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30
                        , tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                btnSetting.Location = new Point(tbConfiguration.Width - btnSetting.Width - 30
                    , tbConfiguration.Bottom - btnSetting.Height - 30);
            }
            // The height is copied after placement, so the bottom-corner position above was
            // computed from btnSetting's previous height.
            btnSetting.Height = btnExit.Height;
            // The form height reaches the bottom of btnExit, then the status bar, then 45 px of
            // padding. The width reaches the right edge of tbConfiguration plus 35 px.
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 45;
            this.Width = tbConfiguration.Left + tbConfiguration.Width + 35;

            // Get UI string
            uiCtrl.GetUIText();
            // The LangSaved guard makes the English UI text get saved once per gIO, not on every
            // load. It runs between GetUIText and LoadUIText and passes gIO.uiName and
            // gIO.uiValue.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
            // UIRefresh talks to the device, so the form does not finish loading until every read
            // in it has returned.
            UIRefresh();

            // Update form title
            string addr = string.Empty;
            // Only protocol 2 adds a prefix: the IP, the TCP port in square brackets, and a
            // trailing space. The prefix appears only in the online title below.
            if (gIO.useProtocol == 2)
            {
                addr = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
            }
            // The remote check wins over the offline check. A remote module shows the firmware and
            // an offline tag. An offline, non-remote module shows only the ID and the tag.
            // Otherwise the title is the address prefix, the ID and the firmware, written as four
            // uppercase hex digits, so 419 becomes "01A3".
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}",
                    uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            else
                if (gIO.isOffline && !gIO.isRemote)
                {
                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                }
                else
                {
                    this.Text = addr + uiCtrl.ID + " Firmware["
                        + string.Format("{0:X4}", uiCtrl.Firmware) + "]";
                }
            // Show humidity/temperature offset
            rdo10.Checked = true;
            rdo1th.Checked = true;

            // The refresh timer runs every 2000 ms, and only for modules with doModel set.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Brings the window back to the front and decides when gotFocus is raised. That happens on
        /// the fifth or any later call, after a key press, or when Var.ui_activated is set.
        /// Example: calls one to four with no key and no flag only raise the count, and the fifth
        /// sets gotFocus. updateCount is never reset here, so every call after that sets gotFocus
        /// as well.
        /// </summary>
        public void UI_Activated()
        {
            // A minimized or maximized window is shown and then restored to Normal before Activate
            // and Focus, so activation acts on a visible window.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();

            updateCount++;
            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                // Var.ui_activated is cleared when it is used, so a later call needs a new trigger
                // or the count to set gotFocus again.
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// After closing starts this polls (every 10 ms on Windows) until the monitor thread reports
        /// it has finished. Only then are the handlers unhooked and the shutdown flags set.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // waitTicks counts polls of the wait and is also raised once by the non-timer path in
            // frmDLW112x_Closing.
            waitTicks++;
            // gIO.updateFinished is the monitor thread's signal that it has stopped. Until it is
            // set, each tick only adds to waitTicks and leaves every flag and handler as it was.
            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                activated = false;
                updateFinished = true;
                canShutdown = true;

                // The doConfig and exception handlers are removed only when doModel is true. The
                // protocol-changed handler is removed in every case.
                EventCenter.ProtocolChangedEvent -= OnProtocolChanged;
                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent -= OnConfigEvent;
                    EventCenter.ExceptionEvent -= OnExceptionMessage;
                }
                // Turning timer1 off ends the polling, so the shutdown steps above run once.
                this.timer1.Enabled = false;
            }
        }

        /// <summary>
        /// e.Cancel is never set, so the form closes at once while the monitor wait goes on through
        /// timer1 or the short sleep. Setting runFlag to false is the signal the monitor thread is
        /// waiting for.
        /// </summary>
        private void frmDLW112x_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            // Clearing hasFinishFirstUpdate resets the first-update state on gIO for the next time
            // it is used.
            gIO.hasFinishFirstUpdate = false;
            // OSPlatform 0 waits asynchronously through timer1. Other platforms take one blocking
            // 200 ms wait and check once, and leave a wait that has not ended to timer1.
            if (Utility.OSPlatform == 0)
            {
                timer1.Interval = 10;// ms, to wait another thread.
                timer1.Enabled = true;
            }
            else
            {
                Thread.Sleep(200);// ms, to wait another thread.
                // This counts the blocking wait as one poll, the same way a timer1 tick would.
                waitTicks++;
                // If the thread has not finished within the single wait, timer1 finishes the
                // shutdown when it ends.
                if (gIO.updateFinished)
                {
                    // These are the same shutdown steps as in timer1_Tick, minus runFlag, which is
                    // already false from the top of this method, and minus the timer switch-off.
                    gIO.quit = true;
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;

                    EventCenter.ProtocolChangedEvent -= OnProtocolChanged;
                    if (gIO.doModel)
                    {
                        EventCenter.doConfigEvent -= OnConfigEvent;
                        EventCenter.ExceptionEvent -= OnExceptionMessage;
                    }
                }
                else
                    timer1.Enabled = true;
            }
        }

        /// <summary>
        /// Activated fires every time the window gains focus. The frmActivated guard makes the
        /// activate event and RunMonitor happen only on the first one. runFlag and activated are
        /// set before RunMonitor is called, so the monitor starts with them true.
        /// </summary>
        private void frmDLW112x_Activated(object sender, System.EventArgs e)
        {
            if (!frmActivated)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;
                runFlag = true;
                RunMonitor();
            }
        }

        #region GUI

        /// <summary>
        /// Raises the humidity offset by 1 when rdo1 is checked, and by 0.1 otherwise. Example:
        /// text "2.5" with rdo1 unchecked sends 2.6. Var.waitFlag is cleared on every exit,
        /// including the early return when the text does not parse. If waitReady returns false,
        /// nothing is sent.
        /// </summary>
        private void btnHumidityUp_Click(object sender, System.EventArgs e)
        {
            // Add Monitor
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtHumidityOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    newOffset += 1;
                else
                    newOffset += 0.1;

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.Humidity);
                // The textbox is only rewritten by the read-back. If the write fails, the box
                // keeps the old text and not the value that was tried.
                if (ret == 0)
                    GetHumidityOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the humidity offset from the device. If the read fails, the textbox keeps its
        /// current text. The value is formatted by Utility.Double2Str with arguments 3 and 2, like
        /// most of the offset readers here.
        /// </summary>
        private void GetHumidityOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.Humidity);
            if (ret == 0)
                txtHumidityOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Mirrors the up handler with a step of 1 or 0.1. No range is checked here, so "0.05" with
        /// the small step sends about -0.05 as a floating-point result.
        /// </summary>
        private void btnHumidityDown_Click(object sender, System.EventArgs e)
        {
            // Add Monitor
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtHumidityOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    newOffset -= 1;
                else
                    newOffset -= 0.1;

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.Humidity);
                if (ret == 0)
                    GetHumidityOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Uses the same step rule as humidity (1 with rdo1 checked, else 0.1), but writes the
        /// temperature offset and reads it back through GetTemperatureOffset.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, System.EventArgs e)
        {
            // Add Monitor
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtTemperatureOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    newOffset += 1;
                else
                    newOffset += 0.1;

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.Temperature);
                if (ret == 0)
                    GetTemperatureOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the temperature offset into txtTemperatureOffset using the same formatting as
        /// humidity. On a nonzero return the textbox is left as it was.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("GetTemperatureOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.Temperature);
            if (ret == 0)
                txtTemperatureOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Lowers the temperature offset by 1 or 0.1 and then reads it back. The parse-failure path
        /// clears Var.waitFlag before returning.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, System.EventArgs e)
        {
            // Add Monitor
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtTemperatureOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    newOffset -= 1;
                else
                    newOffset -= 0.1;

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.Temperature);
                if (ret == 0)
                    GetTemperatureOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Unlike the offset handlers, this neither sets nor waits on Var.waitFlag. Text that does
        /// not parse returns quietly with nothing sent. The starting ret of 15 is always replaced
        /// by the protocol call's result before it is checked.
        /// </summary>
        private void btnSetSeaLevelPressure_Click(object sender, System.EventArgs e)
        {
            // Send command to device
            short ret = 15;
            CmdDebug cmd = new CmdDebug("");
            double seaLevelPressureHpa;
            if (!double.TryParse(txtSeaLevelPressure.Text, out seaLevelPressureHpa)) return;
            ret = AIProtocol.SetSeaLevelPressure(gIO, ref cmd, seaLevelPressureHpa);
            if (ret == 0)
                this.GetSeaLevelPressure();    // update UI
        }

        /// <summary>
        /// Fills the sea-level pressure box only when the read returns 0, formatted with Double2Str
        /// arguments 4 and 2. On failure the box is left as it was.
        /// </summary>
        private void GetSeaLevelPressure()
        {
            // Send command to device
            short ret = 15;
            CmdDebug cmd = new CmdDebug("");
            double seaLevelPressureHpa = 0;
            ret = AIProtocol.GetSeaLevelPressure(gIO, ref cmd, ref seaLevelPressureHpa);
            if (ret == 0)
                this.txtSeaLevelPressure.Text = Utility.Double2Str(seaLevelPressureHpa, 4, 2);    // update UI
        }

        /// <summary>
        /// Takes no value from the form. It sends only the save command, and nothing on the form
        /// changes afterwards.
        /// </summary>
        private void btnSaveSeaLevelEEP_Click(object sender, System.EventArgs e)
        {
            // Send command to device
            CmdDebug cmd = new CmdDebug("");
            AIProtocol.SaveSeaLevelPressureToEEP(gIO, ref cmd);
        }

        /// <summary>
        /// One handler serves both buttons. A Tag of "0" raises the value, and any other Tag lowers
        /// it. The step is 1 with rdo1 checked, else 10. Example: "25" with rdo1 unchecked and Tag
        /// "1" sends 15. The sender must be a Button with a non-null Tag, or the cast or ToString
        /// throws.
        /// </summary>
        private void Set_AccuRainOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtAccuRainOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                string tag = (((Button)sender).Tag).ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                        newOffset += 1;
                    else
                        newOffset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        newOffset += -1;
                    else
                        newOffset += -10;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetAccuRainOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.AccuRainFall);
                if (ret == 0)
                    GetAccuRainOffset();
            }
            Var.waitFlag = false;
        }

        private void GetAccuRainOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("GetAccuRainOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.AccuRainFall);
            if (ret == 0)
                txtAccuRainOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Uses the same Tag and step rules as the accumulated-rain handler, applied to
        /// txtRainOffset and the RainInsensity sensor type.
        /// </summary>
        private void Set_RainIntensityOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtRainOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                string tag = (((Button)sender).Tag).ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                        newOffset += 1;
                    else
                        newOffset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        newOffset += -1;
                    else
                        newOffset += -10;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("RainInsensity");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.RainInsensity);
                if (ret == 0)
                    GetRainIntensityOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the rain-intensity offset back into txtRainOffset. A failed read leaves the box
        /// unchanged.
        /// </summary>
        private void GetRainIntensityOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("GetLuxOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.RainInsensity);
            if (ret == 0)
                txtRainOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Altitude uses the same up/down rule: Tag "0" adds, anything else subtracts, by 1 or 10
        /// depending on rdo1.
        /// </summary>
        private void Set_AltitudeOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtAltiOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                string tag = (((Button)sender).Tag).ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                        newOffset += 1;
                    else
                        newOffset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        newOffset += -1;
                    else
                        newOffset += -10;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetAltitudeOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.Altitude);
                if (ret == 0)
                    GetAltitudeOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the altitude offset into txtAltiOffset when the call returns 0.
        /// </summary>
        private void GetAltitudeOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("GetLuxOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.Altitude);
            if (ret == 0)
                txtAltiOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Lux offsets use the same Tag and step rules. Example: "100" with rdo1 checked and Tag
        /// "0" sends 101.
        /// </summary>
        private void Set_LuxOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtLuxOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                string tag = (((Button)sender).Tag).ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                        newOffset += 1;
                    else
                        newOffset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        newOffset += -1;
                    else
                        newOffset += -10;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetLuxOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.Lux);
                if (ret == 0)
                    GetLuxOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the lux offset into txtLuxOffset. On a nonzero return the box keeps its current
        /// text.
        /// </summary>
        private void GetLuxOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("GetLuxOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.Lux);
            if (ret == 0)
                txtLuxOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Uses the Tag and step rules shared with rain, altitude and lux, and writes the
        /// ATMPressure sensor type.
        /// </summary>
        private void SetATMOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtATMOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                string tag = (((Button)sender).Tag).ToString();
                if (tag == "0")
                {
                    if (rdo1.Checked)
                        newOffset += 1;
                    else
                        newOffset += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        newOffset += -1;
                    else
                        newOffset += -10;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetLuxOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.ATMPressure);
                if (ret == 0)
                    GetATMOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the atmospheric pressure offset into txtATMOffset. UIRefresh calls this, so after
        /// a refresh the box shows the ATM value.
        /// </summary>
        private void GetATMOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("GetATMOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.ATMPressure);
            if (ret == 0)
                txtATMOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// NH3 shares txtAccuRainOffset with the accumulated-rain offset and steps by 1 or 10. A
        /// write is sent only when uiCtrl.ID contains the model string checked below. For any other
        /// ID the handler only sets and clears Var.waitFlag.
        /// </summary>
        private void btnNH3Up_Click(object sender, System.EventArgs e)
        {
            // Add Monitor
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtAccuRainOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    newOffset += 1;
                else
                    newOffset += 10;

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetNH3Offset");
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.NH3);
                    if (ret == 0)
                        GetNH3Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Lowers the NH3 offset with the same model check and shared textbox as the up handler. A
        /// successful write refreshes the box through GetNH3Offset.
        /// </summary>
        private void btnNH3Down_Click(object sender, System.EventArgs e)
        {
            // Add Monitor
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtAccuRainOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    newOffset -= 1;
                else
                    newOffset -= 10;

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetNH3Offset");
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.NH3);
                    if (ret == 0)
                        GetNH3Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// CO reuses txtATMOffset, and its step comes from rdo10: 10 when checked, otherwise 1.
        /// Since load checks rdo10, the default step is 10. Example: "40" with Tag "0" sends 50.
        /// </summary>
        private void SetCOOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtATMOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                string tag = (((Button)sender).Tag).ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                        newOffset += 10;
                    else
                        newOffset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        newOffset -= 10;
                    else
                        newOffset -= 1;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetCOOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.CO);
                if (ret == 0)
                    GetCOOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// CO2 reuses txtRainOffset, with the same rdo10-based step as CO. Tag "0" adds, and any
        /// other Tag subtracts.
        /// </summary>
        private void SetCO2Offset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtRainOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                string tag = (((Button)sender).Tag).ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                        newOffset += 10;
                    else
                        newOffset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        newOffset -= 10;
                    else
                        newOffset -= 1;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetCO2Offset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.CO2);
                if (ret == 0)
                    GetCO2Offset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Wind speed uses the rdo10 step rule: 10 or 1, added for Tag "0" and subtracted
        /// otherwise.
        /// </summary>
        private void SetWindSpeedOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtWindSpOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                string tag = (((Button)sender).Tag).ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                        newOffset += 10;
                    else
                        newOffset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        newOffset -= 10;
                    else
                        newOffset -= 1;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetWindSpeedOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.WindSpeed);
                if (ret == 0)
                    GetWindSpeedOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the wind-speed offset into txtWindSpOffset when the read returns 0.
        /// </summary>
        private void GetWindSpeedOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("GetWindSpeedOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.WindSpeed);
            if (ret == 0)
                txtWindSpOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Wind direction uses the same rdo10 step rule. Example: "355" with rdo10 checked and Tag
        /// "0" sends 365. No wrap or range is applied here.
        /// </summary>
        private void SetWindDirectOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double newOffset;
                if (!double.TryParse(txtWindDirOffset.Text, out newOffset)) { Var.waitFlag = false; return; }
                string tag = (((Button)sender).Tag).ToString();
                if (tag == "0")
                {
                    if (rdo10.Checked)
                        newOffset += 10;
                    else
                        newOffset += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        newOffset -= 10;
                    else
                        newOffset -= 1;
                }

                short ret = 0;
                CmdDebug cmd = new CmdDebug("SetWindSpeedOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmd, newOffset, SensorType.WindDirection);
                if (ret == 0)
                    GetWindDirectOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the wind-direction offset into txtWindDirOffset when the read returns 0.
        /// </summary>
        private void GetWindDirectOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("GetWindDirectOffset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.WindDirection);
            if (ret == 0)
                txtWindDirOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Writes the CO offset into the shared txtATMOffset with Double2Str arguments 3 and 0.
        /// UIRefresh calls GetATMOffset but none of the CO, CO2 or NH3 readers, so after a refresh
        /// the shared boxes show the ATM, rain and accumulated-rain values. The CO, CO2 and NH3
        /// values appear only after one of their buttons succeeds.
        /// </summary>
        private void GetCOOffset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.CO);
            if (ret == 0)
                txtATMOffset.Text = Utility.Double2Str(offset, 3, 0);
        }

        /// <summary>
        /// Writes the CO2 offset into the shared txtRainOffset, formatted with arguments 3 and 0
        /// like CO.
        /// </summary>
        private void GetCO2Offset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.CO2);
            if (ret == 0)
                txtRainOffset.Text = Utility.Double2Str(offset, 3, 0);
        }

        /// <summary>
        /// Writes the NH3 offset into the shared txtAccuRainOffset, formatted with arguments 3 and
        /// 2.
        /// </summary>
        private void GetNH3Offset()
        {
            short ret = 0;
            double offset = 0;
            CmdDebug cmd = new CmdDebug("GetNH3Offset");
            ret = AIProtocol.GetSensorOffset(gIO, ref cmd, ref offset, SensorType.NH3);
            if (ret == 0)
                txtAccuRainOffset.Text = Utility.Double2Str(offset, 3, 2);
        }

        /// <summary>
        /// Rebuilds the form from the device in a fixed order: title, I/O configuration, sea-level
        /// pressure, offsets, power-on/safe, WDT, alarms, and finally the summary, which comes last
        /// after all the other reads. Each reader leaves its control as it was when its call fails.
        /// </summary>
        public void UIRefresh()
        {
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}",
                    uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            // Update IO configurations
            if (gIO.useProtocol != 2)
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            this.LoadConfig(gIO);

            // Update sea level pressure
            GetSeaLevelPressure();

            // Update humidty/temperature offset configuration editbox
            GetTemperatureOffset();
            GetHumidityOffset();
            GetWindSpeedOffset();
            GetWindDirectOffset();
            // Update Offset
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                GetATMOffset();
                GetRainIntensityOffset();
                GetAccuRainOffset();
                GetLuxOffset();
                GetAltitudeOffset();
                GetPMOffset(SensorType.PM_1);
                GetPMOffset(SensorType.PM_25);
                GetPMOffset(SensorType.PM_10);
            }
            // Update Power On value
            this.GetPowerOnSafeConfig();
            // Update WDT status
            wdt.GetWDTConfig();
            // Update Alarm Configuration
            GetAlarmConfig();
            // Update I/O Summary Information
            summary.UpdateSummarize();
        }

        #endregion GUI

        #region DO function UI

        /// <summary>
        /// Runs when a DO check box changes. It sends only when activated is true, panelDO is
        /// enabled and rdo_DO is checked, so redrawing the boxes for power-on or safe values sends
        /// nothing. The box's Tag must hold a channel number from 0 to 3 to index the four-box
        /// array.
        /// </summary>
        private void WriteDOBit(object sender, System.EventArgs e)
        {
            CheckBox[] DO = { cKDO0, cKDO1, cKDO2, cKDO3 };

            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    if (panelDO.Enabled &&
                        rdo_DO.Checked == true)
                    {
                        short ch = System.Convert.ToInt16((((CheckBox)sender).Tag).ToString());
                        CmdDebug cmd = new CmdDebug("");

                        cmd = new CmdDebug("AI_DOOutput");
                        short val = 0;
                        if (DO[ch].Checked)
                            doBit[ch] = 1;
                        else
                            doBit[ch] = 0;
                        // Packs the first DOCh bits into a mask. Example: DOCh 4 with doBit
                        // {1,0,1,1} gives 1 + 4 + 8 = 13.
                        for (int i = 0; i < uiCtrl.DOCh; i++)
                        {
                            val += (short)(doBit[i] << i);
                        }

                        // A protocol above 0 writes only the changed channel and its bit. Protocol
                        // 0 sends the whole mask with a channel of -1.
                        if (gIO.useProtocol > 0)
                            AIProtocol.SetAI_DOOutput(gIO, ref cmd, ch, (short)doBit[ch]);
                        else
                            AIProtocol.SetAI_DOOutput(gIO, ref cmd, -1, val);
                        // Offline, the mask is also kept in OffLineDO.
                        if (gIO.isOffline)
                            OffLineDO = (uint)val;
                    }
                }
                // This clear sits inside the activated block, which is also the only place the
                // flag is set.
                Var.waitFlag = false;
            }
        }
        #endregion

        #region Power On/Safe Function

        /// <summary>
        /// Copies the first DOCh check boxes into doBit and powerOnBit. safeBit is left as it was
        /// last read, so SetPowerOnSafeValue sends the new power-on bits with the stored safe bits.
        /// </summary>
        private void btnPowerOn_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            CheckBox[] DO = { cKDO0, cKDO1, cKDO2, cKDO3 };
            // Add Monitor
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (DO[i].Checked)
                        doBit[i] = 1;
                    else
                        doBit[i] = 0;
                    powerOnBit[i] = doBit[i];
                }

                this.SetPowerOnSafeValue();
            }
            // Quit Monitor
            Var.waitFlag = false;
        }

        /// <summary>
        /// Copies the check boxes into doBit and safeBit and keeps the current powerOnBit. The
        /// device always receives both masks together.
        /// </summary>
        private void btnSafeValue_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            CheckBox[] DO = { cKDO0, cKDO1, cKDO2, cKDO3 };

            // Add Monitor
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (DO[i].Checked)
                        doBit[i] = 1;
                    else
                        doBit[i] = 0;
                    safeBit[i] = doBit[i];
                }

                this.SetPowerOnSafeValue();
            }
            // Quit Monitor
            Var.waitFlag = false;
        }

        /// <summary>
        /// Builds both masks by shifting each channel bit into place. Example: powerOnBit {1,1,0,0}
        /// gives 3, and safeBit {0,0,0,1} gives 8. Only when the write returns 0 are powerONValue
        /// and safeValue updated and the device read back, which redraws the boxes.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short ret = 0;
            CmdDebug cmd = new CmdDebug("SetPower_Safe_AI");
            ushort powerON = 0;
            ushort safe = 0;

            for (int i = 0; i < uiCtrl.DOCh; i++)
            {
                powerON += (ushort)(powerOnBit[i] << i);
            }
            for (int i = 0; i < uiCtrl.DOCh; i++)
            {
                safe += (ushort)(safeBit[i] << i);
            }
            ret = AIProtocol.SetPower_Safe_AI(gIO, ref cmd, powerON, safe);
            if (ret == 0)
            {
                powerONValue = powerON;
                safeValue = safe;
                this.GetPowerOnSafeConfig();
            }
            return ret;
        }

        /// <summary>
        /// Returns the protocol result, but assigns powerONValue, safeValue and the bit arrays
        /// whatever the result. The locals start at 0 and hold what the call left in them.
        /// Var.toBinary gets gIO.module.doCh, while the loop uses uiCtrl.DOCh.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            CheckBox[] DO = { cKDO0, cKDO1, cKDO2, cKDO3 };
            short ret = 0;
            ushort powerON = 0;
            ushort safe = 0;

            CmdDebug cmd = new CmdDebug("GetPower_Safe_AI");
            ret = AIProtocol.GetPower_Safe_AI(gIO, ref cmd, ref powerON, ref safe);
            powerONValue = powerON;
            safeValue = safe;
            Var.toBinary(powerON, gIO.module.doCh, powerOnBit);
            Var.toBinary(safe, gIO.module.doCh, safeBit);
            // rdo_PO shows the power-on bits and rdo_SA shows the safe bits. With neither
            // selected, the check boxes keep their state.
            for (short i = 0; i < uiCtrl.DOCh; i++)
            {
                if (rdo_PO.Checked)
                {
                    if (powerOnBit[i] == 1)
                        DO[i].Checked = true;
                    else
                        DO[i].Checked = false;
                }
                else
                    if (rdo_SA.Checked)
                    {
                        if (safeBit[i] == 1)
                            DO[i].Checked = true;
                        else
                            DO[i].Checked = false;
                    }
            }
            return ret;
        }

        #endregion Power On/Safe Function

    }
}
