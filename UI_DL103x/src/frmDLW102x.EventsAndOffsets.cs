/*
 * Drives the configuration window for a connected or offline I/O module. On load it lays out the
 * settings button by mode, sizes the form, loads the UI text and reads the module's state through
 * UIRefresh. The first Activated event starts the monitor loop. Closing clears runFlag, then
 * either timer1 or the closing handler itself waits for gIO.updateFinished before the EventCenter
 * handlers are removed. Every sensor-offset button follows one path: raise Var.waitFlag, wait on
 * Var.waitReady, parse the textbox, add a step picked by a radio button, send the new absolute
 * value with AIProtocol.SetSensorOffset, and on success read it back into the box. The
 * digital-output handlers keep per-channel 0/1 arrays and pack them into bit words for the module.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmDLW102x : System.Windows.Forms.Form
    {
        #region Form Event  
        /// <summary>
        /// Runs once as the form loads. The About tab is dropped and the settings button is placed
        /// by mode before the form is sized, because the form size depends on the final button
        /// layout. The UI text is then loaded, UIRefresh reads the module, and the title is built
        /// from the connection and firmware.
        /// </summary>
        private void frmDLW102x_Load(object sender, EventArgs e)
        {
            // Removing the page from the tab control hides the About tab for the whole session.
            tabAI.Controls.Remove(tbAbout);

            if (!gIO.module.ru87K)
            {
                // remote mode
                if (gIO.isRemote)
                {
                    // In remote mode the settings button moves from the configuration tab onto the
                    // form, 10 pixels right of Exit. It stays visible whichever tab is selected,
                    // and its caption is replaced with a fixed English text.
                    tbConfiguration.Controls.Remove(btnSetting);
                    base.Controls.Add(btnSetting);
                    btnSetting.Location = new
                        Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";

                    // The iniComment control must be added after the button has moved, because its
                    // position comes from btnSetting.Left and Width. It sits 10 pixels to the
                    // right, is 10 pixels taller than the button, and AdjustUI is handed the
                    // button.
                    iniCtrl = new iniComment(gIO);
                    base.Controls.Add(iniCtrl);
                    iniCtrl.Location = new
                        Point(btnSetting.Left + btnSetting.Width + 10, btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    // When the button stays in the tab, it is placed 30 pixels in from the right
                    // and bottom. For example, with a tab width of 600 and a button width of 120,
                    // X = 600 - 120 - 30 = 450.
                    btnSetting.Location = new
                        Point(tbConfiguration.Width - btnSetting.Width - 30,
                        tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                // When gIO.module.ru87K is set, the remote layout is skipped and the button keeps
                // this in-tab position, whether or not the form is in remote mode.
                btnSetting.Location = new
                Point(tbConfiguration.Width - btnSetting.Width - 30,
                tbConfiguration.Bottom - btnSetting.Height - 30);
            }

            // The settings button takes Exit's height before the form height is computed, so both
            // buttons match in every layout.
            btnSetting.Height = btnExit.Height;
            // The form height ends 45 pixels below Exit plus the status bar. For example, Exit Top
            // 500 and Height 30 with a 22-pixel status bar gives 500 + 30 + 22 + 45 = 597.
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 45;
            this.Width = tbConfiguration.Left + tbConfiguration.Width + 35;

            uiCtrl.GetUIText();
            // gIO.LangSaved is set before the save, so only the first form to load with the flag
            // clear writes the English language entry.
            if (!gIO.LangSaved)
            {
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }

            // LoadUIText runs after the possible save and before UIRefresh, so the refreshed
            // controls and the title below start from the loaded text.
            uiCtrl.LoadUIText();
            UIRefresh();
            
            // The connection prefix is only filled for protocol 2, as IP then the TCP port in
            // brackets plus a space. For any other protocol the title starts directly with the
            // module ID.
            string connectString = String.Empty;

            if (gIO.useProtocol == 2)
            {
                connectString = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";
            }
           
            // Three title forms are built. Remote mode shows the ID, the firmware and an offline
            // tag. Offline shows only the ID and the offline tag. Online shows the prefix, the ID
            // and the firmware. Firmware uses four upper-case hex digits, so 0x1A2 is shown as
            // 01A2.
            if (gIO.isRemote)
            {
                // remote mode      
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }
            else
            {
                if (gIO.isOffline)
                {
                    this.Text = uiCtrl.ID + " [Offline Configuration]";
                }
                else
                {
                    this.Text = connectString + uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "]";
                }
            }

            // Presets the step radio buttons. Because rdo10 starts checked, the handlers that step
            // on rdo10 begin with their 10-unit step.
            rdo10.Checked = true;
            rdo1th.Checked = true;

            // The refresh timer is switched on, at a 2000 ms interval, only for doModel modules.
            // Otherwise it keeps whatever state the designer gave it.
            if (gIO.doModel)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Brings the form back to the normal state if it was minimized or maximized, then
        /// activates and focuses it. updateCount is never reset here. Once it reaches 5, every
        /// later call sets gotFocus, as does a pending key press or the global Var.ui_activated
        /// flag, which is cleared when consumed.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != FormWindowState.Normal)
            {
                base.Show();
                this.WindowState = FormWindowState.Normal;
            }

            base.Activate();
            base.Focus();

            updateCount++;

            if (updateCount >= 5 || keyPressed || Var.ui_activated)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// Polled by timer1 after Closing has enabled it. waitTicks counts each poll. Nothing
        /// happens until gIO.updateFinished is set. Then the stop and shutdown flags are set and
        /// the EventCenter handlers are removed; the doModel pair is removed only for doModel
        /// modules. The timer disables itself, so this teardown runs once.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            waitTicks++;

            if (gIO.updateFinished)
            {
                gIO.quit = true;
                runFlag = false;
                activated = false;
                updateFinished = true;
                canShutdown = true;

                EventCenter.ProtocolChangedEvent -= OnProtocolChanged;

                if (gIO.doModel)
                {
                    EventCenter.doConfigEvent -= OnConfigEvent;
                    EventCenter.ExceptionEvent -= OnExceptionMessage;
                }

                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Stops the monitor loop. On platform 0 the close is not blocked; timer1 polls every 10 ms
        /// for the worker to finish. On other platforms it waits 200 ms once and checks; if the
        /// worker is not finished by then, timer1 waits for it.
        /// </summary>
        private void frmDLW102x_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // runFlag is the flag that frmDLW102x_Activated sets before RunMonitor, and clearing
            // it here is the stop request. hasFinishFirstUpdate is cleared as well. e.Cancel is
            // never set, so the close goes ahead in both branches.
            runFlag = false;
            gIO.hasFinishFirstUpdate = false;

            // On platform 0 the handler returns at once and leaves the finish check to timer1 at a
            // 10 ms interval. The UI thread is never blocked on this path.
            if (Utility.OSPlatform == 0)
            {
                timer1.Interval = 10;
                timer1.Enabled = true;

                return;
            }
            else
            {
                // On other platforms the UI thread sleeps 200 ms once and then checks the finish
                // flag itself. waitTicks is bumped as if one timer tick had passed.
                System.Threading.Thread.Sleep(200);

                waitTicks++;

                // This is the same teardown as timer1_Tick, except that runFlag is already false
                // and the timer is left alone. If the worker has not finished yet, timer1 is
                // enabled at its current interval and takes over the wait.
                if (gIO.updateFinished)
                {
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
        /// Activated fires each time the window gains focus. frmActivated limits the activate
        /// event, the flag setup and RunMonitor to the first time, so switching back to the window
        /// never starts a second monitor.
        /// </summary>
        private void frmDLW102x_Activated(object sender, System.EventArgs e)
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

        // sensor humidity offfset up button
        private void btnHumidityUp_Click(object sender, System.EventArgs e)
        {
            // Var.waitFlag is raised before Var.waitReady and lowered on every exit, including the
            // early return after a failed parse. If waitReady is false, nothing is sent.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                // double.TryParse uses the current culture, so text like "1,5" depends on regional
                // settings. Text that does not parse sends nothing to the module.
                if (!double.TryParse(txtHumidityOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                // Step is 1 when rdo1 is checked, else 0.1. For example, "2.35" with the fine step
                // becomes about 2.45.
                if (rdo1.Checked == true)
                    dblData += 1;
                else
                    dblData += 0.1;

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetHumidityOffset");
                // The new absolute offset is sent, not the step. Only a zero error code triggers
                // the readback, so on failure the box keeps the user's text and does not show the
                // computed value.
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.Humidity);
                if (errorCode == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        // get humidity offset
        private void GetHumidityOffset()
        {
            // Reads the humidity offset from the module. On a non-zero error code the textbox
            // keeps its text. On success it shows the value formatted by Utility.Double2Str with
            // arguments 3 and 2.
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.Humidity);
            if (errorCode == 0)
            {
                txtHumidityOffset.Text = Utility.Double2Str(dblData, 3, 2);
            }
        }

        // sensor humidity offset down button
        private void btnHumidityDown_Click(object sender, System.EventArgs e)
        {
            // Mirror of the humidity up button. It subtracts 1 when rdo1 is checked, else 0.1,
            // with the same wait handshake, parse guard and readback on success.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtHumidityOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                if (rdo1.Checked == true)
                    dblData -= 1;
                else
                    dblData -= 0.1;

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetHumidityOffset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.Humidity);
                if (errorCode == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }
        
        // sensor temperature offset up buton
        private void btnTemperatureUp_Click(object sender, System.EventArgs e)
        {
            // Temperature up uses the same 1 or 0.1 step on rdo1 and the same wait handshake. The
            // result is sent as SensorType.Temperature and read back through GetTemperatureOffset.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtTemperatureOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                if (rdo1.Checked == true)
                    dblData += 1;
                else
                    dblData += 0.1;

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.Temperature);
                if (errorCode == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        // get temperature offset
        private void GetTemperatureOffset()
        {
            // Same readback pattern as the humidity getter, for the temperature sensor, into
            // txtTemperatureOffset.
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("GetTemperatureOffset");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.Temperature);
            if (errorCode == 0)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(dblData, 3, 2);
            }
        }

        // sensor temperature down button
        private void btnTemperatureDown_Click(object sender, System.EventArgs e)
        {
            // Temperature down subtracts 1 when rdo1 is checked, else 0.1, then sends and reads
            // back as the up button does.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtTemperatureOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                if (rdo1.Checked == true)
                    dblData -= 1;
                else
                    dblData -= 0.1;

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.Temperature);
                if (errorCode == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        // set sea level pressure
        private void btnSetSeaLevelPressure_Click(object sender, System.EventArgs e)
        {
            // Unlike the offset buttons, this handler uses no Var.waitFlag handshake. The typed
            // value is sent as is, with no step. The initial 15 is always overwritten by the
            // call's result, and unparsable text returns silently.
            short errorCode = 15;
            CmdDebug cmdDbg = new CmdDebug("");
            double dblData;
            if (!double.TryParse(txtSeaLevelPressure.Text, out dblData)) return;
            errorCode = AIProtocol.SetSeaLevelPressure(gIO, ref cmdDbg, dblData); 
            if (errorCode == 0)
            {
                GetSeaLevelPressure();
            }
        }

        // get sea level pressure
        private void GetSeaLevelPressure()
        {
            // Reads the sea-level pressure into its textbox only on a zero error code. It is
            // formatted by Utility.Double2Str with arguments 4 and 2, unlike the offset getters.
            short errorCode = 15;
            CmdDebug cmdDbg = new CmdDebug("");
            double dblData = 0;
            errorCode = AIProtocol.GetSeaLevelPressure(gIO, ref cmdDbg, ref dblData);
            if (errorCode == 0)
            {
                txtSeaLevelPressure.Text = Utility.Double2Str(dblData, 4, 2);
            }
        }

        // save sea level pressure to EEP
        private void btnSaveSeaLevelEEP_Click(object sender, System.EventArgs e)
        {
            // Sends only the save command. Its return code is not examined and nothing is read
            // back, so the textbox does not change.
            CmdDebug cmdDbg = new CmdDebug("");
            AIProtocol.SaveSeaLevelPressureToEEP(gIO, ref cmdDbg);
        }

        // set CO2 offset
        private void Set_CO2Offset(object sender, System.EventArgs e)
        {
            // Var.waitFlag is reset at the end of this handler, like the up/down handlers that
            // reset it.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtCO2Offset.Text, out dblData)) { Var.waitFlag = false; return; }
                // One handler serves both CO2 buttons. Tag "0" means up and any other tag means
                // down. The sender must be a Button with a non-null Tag, or the cast or ToString
                // throws.
                string tagORG = ((Button)sender).Tag.ToString();

                if (tagORG == "0")
                // up
                {
                    // Step is 1 when rdo1 is checked, else 10. For example, 400 stepped down
                    // coarsely gives 390.
                    if (rdo1.Checked == true) dblData += 1;
                    else dblData += 10;
                }
                else
                // down
                {
                    if (rdo1.Checked == true) dblData += -1;
                    else dblData += -10;
                }

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetAccuRainOffset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.CO2);

                if (errorCode == 0)
                {
                    GetCO2Offset();
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads the CO2 offset into txtCO2Offset on success. Double2Str gets 0 as its last
        /// argument here, while most other getters pass 2.
        /// </summary>
        private void GetCO2Offset()
        {
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.CO2);
            if (errorCode == 0)
            {
                txtCO2Offset.Text = Utility.Double2Str(dblData, 3, 0);
            }
        }


        // set CO offset
        private void Set_COOffset(object sender, System.EventArgs e)
        {
            // CO offset follows the same tag and rdo1 rules as Set_CO2Offset, with steps of 1 or
            // 10, and sends SensorType.CO.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtCOOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                string tagORG = ((Button)sender).Tag.ToString();

                if (tagORG == "0")
                // up
                {
                    if (rdo1.Checked == true) dblData += 1;
                    else dblData += 10;
                }
                else
                // down
                {
                    if (rdo1.Checked == true) dblData += -1;
                    else dblData += -10;
                }

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetCOOffset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.CO);

                if (errorCode == 0)
                {
                    GetCOOffset();
                }
            }
            Var.waitFlag = false;
        }
        private void GetCOOffset()
        {
            // Reads the CO offset into txtCOOffset on success, with the same Double2Str arguments
            // as the CO2 getter.
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.CO);
            if (errorCode == 0)
            {
                txtCOOffset.Text = Utility.Double2Str(dblData, 3, 0);
            }
        }

        // set Altitude Offset
        private void Set_AltitudeOffset(object sender, System.EventArgs e)
        {
            // Altitude offset uses the tag and rdo1 rules with steps of 1 or 10, then reads back
            // through GetAltitudeOffset.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtAltiOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                string tagORG = ((Button)sender).Tag.ToString();

                if (tagORG == "0")
                // up
                {
                    if (rdo1.Checked == true) dblData += 1;
                    else dblData += 10;
                }
                else
                // down
                {
                    if (rdo1.Checked == true) dblData += -1;
                    else dblData += -10;
                }

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetAltitudeOffset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.Altitude);

                if (errorCode == 0)
                {
                    GetAltitudeOffset();
                }
            }
            Var.waitFlag = false;
        }
        private void GetAltitudeOffset()
        {
            // Reads the altitude offset into txtAltiOffset on success, formatted with arguments 3
            // and 2.
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("GetLuxOffset");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.Altitude);
            if (errorCode == 0)
            {
                txtAltiOffset.Text = Utility.Double2Str(dblData, 3, 2);
            }
        }

        // set Lux Offset
        private void Set_LuxOffset(object sender, System.EventArgs e)
        {
            // Lux offset uses the same tag and rdo1 rules with steps of 1 or 10 and sends
            // SensorType.Lux.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtLuxOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                string tagORG = ((Button)sender).Tag.ToString();

                if (tagORG == "0")
                // up
                {
                    if (rdo1.Checked == true) dblData += 1;
                    else dblData += 10;
                }
                else
                // down
                {
                    if (rdo1.Checked == true) dblData += -1;
                    else dblData += -10;
                }

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetLuxOffset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.Lux);

                if (errorCode == 0)
                {
                    GetLuxOffset();
                }
            }
            Var.waitFlag = false;
        }
        private void GetLuxOffset()
        {
            // Reads the lux offset into txtLuxOffset on success. The box is left unchanged on
            // error.
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("GetLuxOffset");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.Lux);
            if (errorCode == 0)
            {
                txtLuxOffset.Text = Utility.Double2Str(dblData, 3, 2);
            }
        }

        

        // set Atm. Offset
        private void SetATMOffset(object sender, System.EventArgs e)
        {
            // Atmospheric offset uses the same tag and rdo1 rules with steps of 1 or 10 and sends
            // SensorType.ATM.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtATMOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                string tagORG = ((Button)sender).Tag.ToString();

                if (tagORG == "0")
                // up
                {
                    if (rdo1.Checked == true) dblData += 1;
                    else dblData += 10;
                }
                else
                // down
                {
                    if (rdo1.Checked == true) dblData += -1;
                    else dblData += -10;
                }

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetATMOffset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.ATM);

                if (errorCode == 0)
                {
                    GetATMOffset();
                }
            }
            Var.waitFlag = false;
        }
        private void GetATMOffset()
        {
            // Reads the ATM offset into txtATMOffset on success, formatted with arguments 3 and 2.
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("GetATMOffset");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.ATM);
            if (errorCode == 0)
            {
                txtATMOffset.Text = Utility.Double2Str(dblData, 3, 2);
            }
        }

        // set NH3 offset up
        private void btnNH3Up_Click(object sender, System.EventArgs e)
        {
            // The NH3 value is parsed from txtCO2Offset, and GetNH3Offset writes it back to that
            // same box, so both sensors share the field. Step is 1 when rdo1 is checked, else 10.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtCO2Offset.Text, out dblData)) { Var.waitFlag = false; return; }
               
                if (rdo1.Checked == true) dblData += 1;
                else dblData += 10;

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetNH3Offset");
                // The write happens only when the module ID contains "DLW1243". For any other ID
                // the step is computed and then dropped, with no call and no readback.
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.NH3);
                    if (errorCode == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }
            Var.waitFlag = false;
        }

        // set NH Offset down
        private void btnNH3Down_Click(object sender, System.EventArgs e)
        {
            // NH3 down subtracts 1 or 10 under the same rdo1 rule and the same DLW1243 ID check
            // before sending.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtCO2Offset.Text, out dblData)) { Var.waitFlag = false; return; }

                if (rdo1.Checked == true) dblData -= 1;
                else dblData -= 10;

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetNH3Offset");
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.NH3);
                    if (errorCode == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// This CO handler keys its step on rdo10 instead of rdo1: 10 when rdo10 is checked, else
        /// 1. Since rdo10 is checked at load, the first clicks step by 10. For example, 5 stepped
        /// down gives -5.
        /// </summary>
        private void SetCOOffset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtCOOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                string tagORG = ((Button)sender).Tag.ToString();

                if (tagORG == "0")
                // up
                {
                    if (rdo10.Checked == true) dblData += 10;
                    else dblData += 1;
                }
                else
                // down
                {
                    if (rdo10.Checked == true) dblData -= 10;
                    else dblData -= 1;
                }

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetCOOffset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.CO);

                if (errorCode == 0)
                {
                    GetCOOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// This CO2 handler uses the same rdo10 rule: 10 when checked, else 1. Tag "0" adds the
        /// step and any other tag subtracts it. The result is read back through GetCO2Offset.
        /// </summary>
        private void SetCO2Offset(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtCO2Offset.Text, out dblData)) { Var.waitFlag = false; return; }
                string tagORG = ((Button)sender).Tag.ToString();

                if (tagORG == "0")
                // up
                {
                    if (rdo10.Checked == true) dblData += 10;
                    else dblData += 1;
                }
                else
                // down
                {
                    if (rdo10.Checked == true) dblData -= 10;
                    else dblData -= 1;
                }

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetCO2Offset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.CO2);

                if (errorCode == 0)
                {
                    GetCO2Offset();
                }
            }
            Var.waitFlag = false;
        }

        // set WindSpeed Offset
        private void SetWindSpeedOffset(object sender, System.EventArgs e)
        {
            // Wind speed offset steps 10 when rdo10 is checked, else 1, and sends
            // SensorType.WinSpeed.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtWindSpOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                string tagORG = ((Button)sender).Tag.ToString();

                if (tagORG == "0")
                // up
                {
                    if (rdo10.Checked == true) dblData += 10;
                    else dblData += 1;
                }
                else
                // down
                {
                    if (rdo10.Checked == true) dblData -= 10;
                    else dblData -= 1;
                }

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetWindSpeedOffset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.WinSpeed);

                if (errorCode == 0)
                {
                    GetWindSpeedOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void GetWindSpeedOffset()
        {
            // Reads the wind speed offset into txtWindSpOffset on success, formatted with
            // arguments 3 and 2.
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("GetWindSpeedOffset");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.WinSpeed);
            if (errorCode == 0)
            {
                txtWindSpOffset.Text = Utility.Double2Str(dblData, 3, 2);
            }
        }

        // set WindDirect Offset
        private void SetWindDirectOffset(object sender, System.EventArgs e)
        {
            // Wind direction offset follows the wind speed rules but sends SensorType.WinDirect
            // and reads back through GetWindDirectOffset.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double dblData;
                if (!double.TryParse(txtWindDirOffset.Text, out dblData)) { Var.waitFlag = false; return; }
                string tagORG = ((Button)sender).Tag.ToString();

                if (tagORG == "0")
                // up
                {
                    if (rdo10.Checked == true) dblData += 10;
                    else dblData += 1;
                }
                else
                // down
                {
                    if (rdo10.Checked == true) dblData -= 10;
                    else dblData -= 1;
                }

                short errorCode = 0;
                CmdDebug cmdDbg = new CmdDebug("SetWindSpeedOffset");
                errorCode = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, dblData, SensorType.WinDirect);

                if (errorCode == 0)
                {
                    GetWindDirectOffset();
                }
            }
            Var.waitFlag = false;
        }

        private void GetWindDirectOffset()
        {
            // Reads the wind direction offset into txtWindDirOffset on success. The box is left
            // unchanged on error.
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("GetWindDirectOffset");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.WinDirect);
            if (errorCode == 0)
            {
                txtWindDirOffset.Text = Utility.Double2Str(dblData, 3, 2);
            }
        }

        // get NH3 offset
        private void GetNH3Offset()
        {
            // The NH3 offset is shown in txtCO2Offset, the same box the NH3 buttons parse. It is
            // formatted with arguments 3 and 2.
            short errorCode = 0;
            double dblData = 0;
            CmdDebug cmdDbg = new CmdDebug("GetNH3Offset");
            errorCode = AIProtocol.GetSensorOffset(gIO, ref cmdDbg, ref dblData, SensorType.NH3);
            if (errorCode == 0)
            {
                txtCO2Offset.Text = Utility.Double2Str(dblData, 3, 2);
            }
        }
        #endregion

        #region UI Refresh
        // Get Configuration
        public void UIRefresh()
        {
            // offline & remote mode
            if (gIO.isRemote)
            {
                // In remote mode the title is rebuilt on each refresh with the ID, the hex
                // firmware and the offline tag.
                this.Text = uiCtrl.ID + " Firmware[" + String.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }

            // The module configuration is fetched through ioConfig for every protocol except 2.
            // LoadConfig then runs in both cases with whatever gIO holds.
            if (gIO.useProtocol != 2)
            {
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            }

            LoadConfig(gIO);

            // Each getter updates its textbox only on success, so a failed read leaves the
            // previous or typed text in place.
            GetSeaLevelPressure();
            GetTemperatureOffset();
            GetHumidityOffset();
            GetWindSpeedOffset();
            GetWindDirectOffset();

            // The extra sensor offsets, including the three PM channels, are read only when the
            // module ID contains "DLW1023".
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                GetCO2Offset();
                GetCOOffset();
                GetATMOffset();
                GetLuxOffset();
                GetAltitudeOffset();
                GetPMOffset(SensorType.PM10);
                GetPMOffset(SensorType.PM25);
                GetPMOffset(SensorType.PM1);
            }

            // The digital-output power-on and safe bits, the watchdog, the alarms and the summary
            // are refreshed last, after the offsets.
            GetPowerOnSafeConfig();
            wdt.GetWDTConfig();
            GetAlarmConfig();
            summary.UpdateSummarize();
        }
        #endregion

        /// <summary>
        /// Writes one DO channel when its checkbox changes. It acts only while activated is true,
        /// which is set on first activation and cleared at close. The DO panel must be enabled and
        /// the direct-output mode rdo_DO selected. The checkbox Tag gives the channel, which
        /// indexes the four-entry checkbox array.
        /// </summary>
        private void WriteDOBit(object sender, System.EventArgs e)
        {
            CheckBox[] _cKDO = { cKDO0, cKDO1, cKDO2, cKDO3 };

            if (activated == true)
            {
                Var.waitFlag = true;
                if (Var.waitReady() == true)
                {
                    if (panelDO.Enabled == true)
                    {
                        if (rdo_DO.Checked == true)
                        {
                            Int16 channel = Convert.ToInt16( ((CheckBox)sender).Tag.ToString());
                            CmdDebug cmdDbg = new CmdDebug("");
                            cmdDbg = new CmdDebug("AI_DOOutput");

                            Int16 DOValue = 0;
                            // The clicked channel's state is stored in doBit. The other channels
                            // keep their last stored values, which go into the packed word.
                            if (_cKDO[channel].Checked == true)
                            {
                                doBit[channel] = 1;
                            }
                            else
                            {
                                doBit[channel] = 0;
                            }

                            // Packs doBit into a word with channel i at bit i. For example, doBit
                            // {1,0,1,0} with DOCh 4 gives 1 + 4 = 5.
                            for (int i = 0; i < uiCtrl.DOCh; i++)
                            {
                                DOValue += (Int16)(doBit[i] << i);
                            }

                            // Protocols above 0 send only the changed channel and its bit.
                            // Protocol 0 sends channel -1 with the whole packed word.
                            if (gIO.useProtocol > 0)
                            {
                                AIProtocol.SetAI_DOOutput(gIO, ref cmdDbg, channel, doBit[channel]);
                            }
                            else
                            {
                                AIProtocol.SetAI_DOOutput(gIO, ref cmdDbg, -1, DOValue);
                            }

                            // Offline, the packed word is also kept in OffLineDO.
                            if (gIO.isOffline == true)
                            {
                                OffLineDO = (UInt32)DOValue;
                            }
                        }
                    }
                }

                // waitFlag is lowered only inside the activated branch. When activated is false it
                // is never raised, so there is nothing to undo.
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Copies the checkbox states into doBit and powerOnBit. safeBit is left as is, so
        /// SetPowerOnSafeValue resends the current safe bits alongside the new power-on bits.
        /// uiCtrl.DOCh must not exceed 4, the checkbox array's length.
        /// </summary>
        private void btnPowerOn_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            CheckBox[] _cKDO = { cKDO0, cKDO1, cKDO2, cKDO3 };
            

            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (_cKDO[i].Checked == true)
                    {
                        doBit[i] = 1;
                    }
                    else
                    {
                        doBit[i] = 0;
                    }
                    powerOnBit[i] = doBit[i];
                }

                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Mirror of btnPowerOn_Click for the safe bits. powerOnBit is resent unchanged, and the
        /// same four-channel limit applies.
        /// </summary>
        private void btnSafeValue_Click(object sender, System.EventArgs e)
        {
            int i = 0;
            CheckBox[] _cKDO = { cKDO0, cKDO1, cKDO2, cKDO3 };

            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (_cKDO[i].Checked == true)
                    {
                        doBit[i] = 1;
                    }
                    else
                    {
                        doBit[i] = 0;
                    }
                    safeBit[i] = doBit[i];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
      
        /// <summary>
        /// Packs powerOnBit and safeBit into two words, channel i at bit i. For example, powerOnBit
        /// {0,1,1,0} gives 6. Both words go in one command. Only on success are they cached in the
        /// fields and reread, so the checkboxes show the module's values. The error code is
        /// returned.
        /// </summary>
        private Int16 SetPowerOnSafeValue()
        {
            Int16 errorCode = 0;
            CmdDebug cmdDbg = new CmdDebug("SetPower_Safe_AI");

            UInt16 powerONValue = 0;
            UInt16 safeValue = 0;

            for (int i = 0; i < uiCtrl.DOCh; i++)
            {
                powerONValue += (UInt16)(powerOnBit[i] << i);
            }

            for (int i = 0; i < uiCtrl.DOCh; i++)
            {
                safeValue += (UInt16)(safeBit[i] << i);
            }

            errorCode = AIProtocol.SetPower_Safe_AI(gIO, ref cmdDbg, powerONValue, safeValue);
            if (errorCode == 0)
            {
                this.powerONValue = powerONValue;
                this.safeValue = safeValue;

                GetPowerOnSafeConfig();
            }

            return errorCode;
        }

        /// <summary>
        /// Reads both words from the module, unpacks them into powerOnBit and safeBit over
        /// gIO.module.doCh bits, and ticks the checkboxes. rdo_PO shows the power-on bits, rdo_SA
        /// shows the safe bits, and with neither checked the checkboxes are left alone. The
        /// returned error code is not examined by the callers in this file.
        /// </summary>
        private Int16 GetPowerOnSafeConfig()
        {
            CheckBox[] _cKDO = { cKDO0, cKDO1, cKDO2, cKDO3 };
            Int16 errorCode = 0;
            UInt16 powerONValue = 0;
            UInt16 safeValue = 0;

            CmdDebug cmdDbg = new CmdDebug("GetPower_Safe_AI");
            // The cached words and bit arrays are overwritten only when the read succeeded.
            errorCode = AIProtocol.GetPower_Safe_AI(gIO, ref cmdDbg, ref powerONValue, ref safeValue);
            if (errorCode != 0)
                return errorCode;
            this.powerONValue = powerONValue;
            this.safeValue = safeValue;

            Var.toBinary((UInt32)powerONValue, gIO.module.doCh, powerOnBit);
            Var.toBinary((UInt32)safeValue, gIO.module.doCh, safeBit);

            for (Int16 i = 0; i < uiCtrl.DOCh; i++)
            {                
                if (rdo_PO.Checked == true)
                {
                    if (powerOnBit[i] == 1)
                    {
                        _cKDO[i].Checked = true;
                    }
                    else
                    {
                        _cKDO[i].Checked = false;
                    }
                }
                else if (rdo_SA.Checked == true)
                {
                    if (safeBit[i] == 1)
                    {
                        _cKDO[i].Checked = true;
                    }
                    else
                    {
                        _cKDO[i].Checked = false;
                    }
                }
            }

            return errorCode;
        }
    }
}
