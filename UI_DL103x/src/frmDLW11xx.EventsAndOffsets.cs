/*
 * Reads sensor alarm flags, offsets and sea-level pressure from a data-logger module through
 * AIProtocol and shows them on this form, and sends offset and pressure changes back to the
 * module. It also handles the form's load, activation and close. Loading lays out the form and
 * titles it, and the first activation starts the monitor through RunMonitor. Closing and timer1
 * wait for gIO.updateFinished before unsubscribing from EventCenter and setting the shutdown
 * flags. The offset handlers share a pattern: claim Var.waitFlag, step the value shown in a text
 * box, write it, and read it back into the same box.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;

using System.Media;

namespace LANNOTRA
{
    public partial class frmDLW11xx : Form
    {
        /// <summary>
        /// Reads the high and low alarm flags of every analog channel in one call and colours each
        /// alarm label to match. The protocol call fills two byte arrays sized uiCtrl.AICh. A
        /// channel's entry sits at its channel number minus the start channel for that array. For
        /// example, with hiAlmStartCh 3 and a channel of 5, the high flag is read from index 2.
        /// Each channel constant must therefore be no lower than the start channel and less than
        /// start plus AICh, or the index falls outside the array.
        /// </summary>
        private void getDOAlarmON()
        {
            short retVal = 0;
            short almStartCh = 0;
            UInt32 hiAlmStatus = 0;
            UInt32 lowAlmStatus = 0;
            byte[] hiALmAIStatus = new byte[uiCtrl.AICh];
            byte[] lowAlmAIStatus = new byte[uiCtrl.AICh];

            short ch = 0;
            CmdDebug cmdDebug = new CmdDebug("GetAIAlarmON_HiLo");
            // activated stays false while the module is being queried and goes back to true at the
            // end, even when the query fails and no label is touched.
            activated = false;
            retVal = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmdDebug, -1, ref hiAlmStatus, ref lowAlmStatus, hiALmAIStatus, lowAlmAIStatus);
            // A nonzero return leaves every label with the colour it already had.
            if (retVal == 0)
            {
                // Any nonzero byte counts as an active alarm. Zero clears the highlight, so a
                // label always shows the latest reading rather than staying latched.
                if (hiALmAIStatus[ChWindSpeed - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmWindSp, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmWindSp, false);
                }

                if (hiALmAIStatus[ChWindDirect - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmWindDir, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmWindDir, false);
                }

                // The ATM, rain, accumulated rain, lux and altitude labels are updated only when
                // the module ID contains "DLW1100". For other models those entries are not read at
                // all.
                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                {
                    if (lowAlmAIStatus[ChATM - gIO.lowAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbLAlarmATM, true);
                    }
                    else
                    {
                        SetAlarmColor(lbLAlarmATM, false);
                    }

                    if (hiALmAIStatus[ChATM - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmATM, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmATM, false);
                    }
                }

                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                {
                    if (hiALmAIStatus[ChRain - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmRain, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmRain, false);
                    }
                }

                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                {
                    if (hiALmAIStatus[ChAccuRain - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmAccuRain, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmAccuRain, false);
                    }
                }

                // Humidity, temperature and dew point in both scales, and wind, are updated for
                // every model.
                if (hiALmAIStatus[ChHumid - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmHumid, false);
                }

                if (lowAlmAIStatus[ChWindDirect - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmWindDir, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmWindDir, false);
                }

                if (lowAlmAIStatus[ChHumid - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmHumid, false);
                }

                if (hiALmAIStatus[ChTempC - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempC, false);
                }

                if (lowAlmAIStatus[ChTempC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempC, false);
                }

                if (hiALmAIStatus[ChTempF - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempF, false);
                }

                if (lowAlmAIStatus[ChTempF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempF, false);
                }

                if (hiALmAIStatus[ChDewC - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewC, false);
                }

                if (lowAlmAIStatus[ChDewC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewC, false);
                }

                if (hiALmAIStatus[ChDewF - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewF, false);
                }

                if (lowAlmAIStatus[ChDewF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewF, false);
                }

                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                {
                    if (lowAlmAIStatus[ChLux - gIO.lowAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbLAlarmLux, true);
                    }
                    else
                    {
                        SetAlarmColor(lbLAlarmLux, false);
                    }

                    if (hiALmAIStatus[ChLux - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmLux, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmLux, false);
                    }
                }

                if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
                {
                    if (lowAlmAIStatus[ChAlti - gIO.lowAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbLAlarmAlti, true);
                    }
                    else
                    {
                        SetAlarmColor(lbLAlarmAlti, false);
                    }

                    if (hiALmAIStatus[ChAlti - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmAlti, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmAlti, false);
                    }
                }
            }
            activated = true;
        }

        /// <summary>
        /// Chooses which status to load from the module, based on the radio button selected in the
        /// DO area. The plain DO view enables the power-on and safe-value buttons and reads the
        /// alarm DIO status. The power-on and safe-value views disable those buttons and read their
        /// configuration instead. With none of the three selected, only the DIO status is read and
        /// the buttons keep their current state.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (rdo_DO.Checked == true)
            {
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;
                GetAlarmDIOStatus();
            }
            else if (rdo_PO.Checked == true || rdo_SA.Checked == true)
            {
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                GetPowerOnSafeConfig();
            }
            else
            {
                GetAlarmDIOStatus();
            }
        }

        /// <summary>
        /// Writes the offline command list to an .ini file under Document.searchResultPath. This
        /// happens only when gIO.useProtocol is below 1; other protocol settings write nothing. The
        /// file name comes from Utility.ToIOParameter(gIO).
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                string fileName = string.Format("{0}.ini", Utility.ToIOParameter(gIO));
                Log log = new Log(path, fileName);
                // The log is opened with the "[SYSTEM]" header before the body lines are handed to
                // Overwrite in one call.
                log.OpenOverwrite("[SYSTEM]");

                List<string> lines = new List<string>();
                lines.Add("[COMMENTS]");
                foreach (string com in OffLineIO.INIComment)
                    lines.Add(com);
                // The command count is written in hexadecimal, so 26 commands give "TOTAL=1A".
                lines.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int cmdID = 0;
                // Each command is paired with the title at the same index in offlineTitleList.
                // That list must hold at least as many entries as offlineCmdList, or the indexer
                // throws.
                foreach (string cmd in gIO.offlineCmdList)
                {
                    lines.Add(string.Format("{0}={1}", gIO.offlineTitleList[cmdID], cmd));
                    cmdID++;
                }
                log.Overwrite(lines);
            }
        }

        #region public function
        /// <summary>
        /// Shows the given message in the status bar, replacing the previous text.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }
        #endregion

        /// <summary>
        /// Fills the range labels from Var.GetSensorRange, one fixed key per sensor. Labels for
        /// sensors without a key here keep their designer text.
        /// </summary>
        private void InitRange()
        {
            lbRangeWinSpeed.Text = Var.GetSensorRange("WINSPEED");
            lbRangeWinDirect.Text = Var.GetSensorRange("WINDIRECT");
            lbRangeATM.Text = Var.GetSensorRange("ATM");
            lbRangeRain.Text = Var.GetSensorRange("RAININTENSITY");
            lbRangeAccuRain.Text = Var.GetSensorRange("ACCURAIN");
            lbRangeLux.Text = Var.GetSensorRange("LUX");
            lbRangeAltitude.Text = Var.GetSensorRange("ALTITUDE");
        }

        /// <summary>
        /// Prepares the form when it first loads. It lays out the buttons and sizes the form around
        /// them, loads the UI text, refreshes the controls, sets the title and the default step
        /// buttons, and starts the refresh timer for DO models.
        /// </summary>
        private void frmDLW11xx_Load(object sender, EventArgs e)
        {
            // The About tab is removed from the tab control on every load.
            tabAI.Controls.Remove(tbAbout);

            if (gIO.module.ru87K == false)
            {
                // For remote (offline-file) sessions on non-ru87K modules, the settings button
                // moves off the configuration tab onto the form, to the right of Exit, and is
                // relabelled. An iniComment control is added to its right, 10 pixels taller than
                // the button.
                if (gIO.isRemote == true)
                {
                    tbConfiguration.Controls.Remove(btnSetting);
                    this.Controls.Add(btnSetting);
                    btnSetting.Location = new System.Drawing.Point(btnExit.Left + btnExit.Width + 10, btnExit.Top);
                    btnSetting.Text = "Write Configurations to I/O Module";

                    iniCtrl = new iniComment(gIO);
                    this.Controls.Add(iniCtrl);
                    iniCtrl.Location = new System.Drawing.Point(btnSetting.Left + btnSetting.Width + 10 , btnSetting.Top);
                    iniCtrl.Height = btnSetting.Height + 10;
                    iniCtrl.AdjustUI(btnSetting);
                }
                else
                {
                    // Otherwise the button stays on the configuration tab, 30 pixels in from its
                    // right edge and bottom.
                    btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
                }
            }
            else
            {
                btnSetting.Location = new System.Drawing.Point(tbConfiguration.Width - btnSetting.Width - 30, tbConfiguration.Bottom - btnSetting.Height - 30);
            }

            btnSetting.Height = btnExit.Height;

            // The form is sized from the Exit button and the configuration tab. Because of this,
            // the button moves above must be done first.
            this.Height = btnExit.Top + btnExit.Height + statusBar.Height + 45;
            this.Width = tbConfiguration.Left + tbConfiguration.Width + 35;

            // GetUIText runs before the save so that gIO.uiName and gIO.uiValue hold the current
            // texts. LoadUIText then applies the stored language.
            uiCtrl.GetUIText();

            if (gIO.LangSaved == false)
            {
                // The flag is set before the save so that the English text is saved only once per
                // gIO, even when the form is loaded again.
                gIO.LangSaved = true;
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();

            UIRefresh();

            string title = string.Empty;
            // Only TCP sessions (useProtocol 2) add the "IP[port] " prefix to the title. Firmware
            // is shown as four hex digits, so 0x105 appears as "0105".
            if (gIO.useProtocol == 2)
                title = gIO.IP + "[" + gIO.tcpPort.ToString() + "] ";

            if (gIO.isRemote == true)
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            else if (gIO.isOffline == true && gIO.isRemote == false)
                this.Text = uiCtrl.ID + " [Offline Configuration]";
            else
                this.Text = title + uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "]";

            // Default step selections: rdo10 for the CO, CO2 and wind handlers, and rdo1th for the
            // others, which test rdo1.
            rdo10.Checked = true;
            rdo1th.Checked = true;

            // Only DO models start the periodic refresh timer, with a 2000 ms interval.
            if (gIO.doModel == true)
            {
                tmrRefresh.Enabled = true;
                tmrRefresh.Interval = 2000;
            }
        }

        /// <summary>
        /// Restores a minimised or maximised window to normal and brings it to the front.
        /// updateCount grows on each call. After the fifth call, or once a key has been pressed or
        /// Var.ui_activated is set, gotFocus becomes true and the global flag is cleared so that it
        /// fires once.
        /// </summary>
        public void UI_Activated()
        {
            if (this.WindowState != System.Windows.Forms.FormWindowState.Normal)
            {
                this.Show();
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            this.Activate();
            this.Focus();

            updateCount++;
            if (updateCount >= 5 || keyPressed == true || Var.ui_activated == true)
            {
                Var.ui_activated = false;
                gotFocus = true;
            }
        }

        /// <summary>
        /// Polled after closing has begun while the update loop was still running. Each tick counts
        /// in waitTicks. Once gIO.updateFinished is true, it finishes the shutdown that
        /// frmDLW11xx_Closing could not complete.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            waitTicks++;
            if (gIO.updateFinished == true)
            {
                // gIO.quit and runFlag both stop the monitor. Protocol pools are saved only when
                // Utility.Debug is on: Modbus when useProtocol is 1 or more, DCON below 1.
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug == true)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable == false)
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                        else
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                    }

                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }
                activated = false;
                updateFinished = true;
                // canShutdown and updateFinished tell the rest of the program the form is done
                // with the module. Handlers are removed with new delegate instances, which C#
                // matches by target and method, so the same subscriptions are removed.
                canShutdown = true;
                EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                // The config and exception handlers are removed only for DO models, so they must
                // have been added under the same condition.
                if (gIO.doModel == true)
                {
                    EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                    EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                }
                // The timer disables itself so that the cleanup runs only once.
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Stops the monitor loop, then waits 100 ms before checking whether the module update has
        /// finished. If it has, the pools are saved and the handlers removed at once, as in
        /// timer1_Tick. If not, timer1 is enabled so that the cleanup runs later, when
        /// updateFinished turns true. Either way, the close itself goes ahead.
        /// </summary>
        private void frmDLW11xx_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            runFlag = false;
            // The first-update flag is cleared so that a later session on the same gIO starts a
            // fresh first update.
            gIO.hasFinishFirstUpdate = false;

            Thread.Sleep(100);
            waitTicks++;
            if (gIO.updateFinished == true)
            {
                gIO.quit = true;
                runFlag = false;
                if (Utility.Debug == true)
                {
                    if (gIO.useProtocol >= 1)
                    {
                        if (gIO.hasModbusTable == false)
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                        else
                        {
                            gIO.SaveModbusPool(true, false);
                        }
                    }

                    if (gIO.useProtocol < 1)
                    {
                        gIO.SaveDCONPool(true, false);
                    }
                }

                if (gIO.updateFinished == true)
                {
                    activated = false;
                    updateFinished = true;
                    canShutdown = true;
                    EventCenter.ProtocolChangedEvent -= new EventCenter.ProtocolChangedHandler(OnProtocolChanged);
                    if (gIO.doModel == true)
                    {
                        EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                        EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                    }
                }
            }
            else
                timer1.Enabled = true;
        }

        /// <summary>
        /// The Activated event fires every time the form gains focus. frmActivated limits the work
        /// to the first time: it announces the form through EventCenter, sets runFlag and starts
        /// RunMonitor once.
        /// </summary>
        private void frmDLW11xx_Activated(object sender, EventArgs e)
        {
            if (frmActivated == false)
            {
                EventCenter.OnActivateUIEvent(gIO);
                frmActivated = true;
                activated = true;

                runFlag = true;
                RunMonitor();
            }
        }

        /// <summary>
        /// Raises the humidity offset by 1 when rdo1 is checked, otherwise by 0.1, starting from
        /// the value shown in txtHumidityOffset. For example, 2.35 becomes 2.45 with the fine step.
        /// On success, the module's value is read back into the box.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            // Var.waitFlag is raised before waitReady is checked and lowered on every exit,
            // including the parse-failure return. Other code that waits on it is therefore not
            // left blocked.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                // Text that will not parse as a double cancels the step without contacting the
                // module.
                if (!double.TryParse(txtHumidityOffset.Text, out offVal))
                {
                    Var.waitFlag = false;
                    return;
                }
                if (rdo1.Checked)
                    offVal += 1;
                else
                    offVal += 0.1;
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.Humidity);
                if (retVal == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the humidity offset from the module and shows it through Utility.Double2Str(…, 3,
        /// 2). On a nonzero return, the box keeps its previous text.
        /// </summary>
        private void GetHumidityOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.Humidity);
            if (retVal == 0)
            {
                txtHumidityOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }

        /// <summary>
        /// Lowers the humidity offset by 1 with rdo1 or 0.1 otherwise, for example 0.05 to -0.05,
        /// then reads the stored value back on success.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtHumidityOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    offVal -= 1;
                else
                    offVal -= 0.1;
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.Humidity);
                if (retVal == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Raises the temperature offset by 1 with rdo1 or 0.1 otherwise, starting from
        /// txtTemperatureOffset, then reads the module's value back into the box.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtTemperatureOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    offVal += 1;
                else
                    offVal += 0.1;
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.Temperature);
                if (retVal == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the temperature offset and shows it with the same formatting as the humidity
        /// offset. A failed read leaves the box unchanged.
        /// </summary>
        private void GetTemperatureOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetTemperatureOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.Temperature);
            if (retVal == 0)
            {
                txtTemperatureOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }

        /// <summary>
        /// Lowers the temperature offset by 1 with rdo1 or 0.1 otherwise, then reads the module's
        /// value back.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtTemperatureOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                if (rdo1.Checked) offVal -= 1;
                else offVal -= 0.1;
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.Temperature);

                if (retVal == 0)
                {
                    GetTemperatureOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Sends the sea-level pressure typed in txtSeaLevelPressure and re-reads it on success.
        /// Unparsable text returns before anything is sent. This handler does not use Var.waitFlag.
        /// </summary>
        private void btnSetSeaLevelPressure_Click(object sender, EventArgs e)
        {
            // The starting value of 15 is always replaced by the protocol result before it is
            // tested.
            short retVal = 15;
            CmdDebug cmdDebug = new CmdDebug("");
            double value;
            if (!double.TryParse(txtSeaLevelPressure.Text, out value)) return;
            retVal = AIProtocol.SetSeaLevelPressure(gIO, ref cmdDebug, value);
            if (retVal == 0)
                GetSeaLevelPressure();
        }

        /// <summary>
        /// Reads the module's sea-level pressure into the text box, formatted with Double2Str(…, 4,
        /// 2). A nonzero return leaves the box as it was.
        /// </summary>
        private void GetSeaLevelPressure()
        {
            short retVal = 15;
            CmdDebug cmdDebug = new CmdDebug("");
            double value = 0;
            retVal = AIProtocol.GetSeaLevelPressure(gIO, ref cmdDebug, ref value);
            if (retVal == 0)
                txtSeaLevelPressure.Text = Utility.Double2Str(value, 4, 2);
        }

        /// <summary>
        /// Asks the module to store its current sea-level pressure in EEPROM. The result is not
        /// shown or checked, so a value sent with the set button but not saved here is not kept in
        /// EEPROM.
        /// </summary>
        private void btnSaveSeaLevelEEP_Click(object sender, EventArgs e)
        {
            short retVal = 15;
            CmdDebug cmdDebug = new CmdDebug("");
            retVal = AIProtocol.SaveSeaLevelPressureToEEP(gIO, ref cmdDebug);
        }

        #region Set_LuxOffset
        /// <summary>
        /// Shared click handler for the lux up and down buttons. A Tag of "0" means up; any other
        /// Tag means down. The step is 1 with rdo1 checked, otherwise 10, so 25 down with the
        /// coarse step gives 15. The sender must be a Button with a non-null Tag, or the cast or
        /// ToString throws.
        /// </summary>
        private void Set_LuxOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtLuxOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                string key = ((Button)sender).Tag.ToString();
                if (key == "0")
                {
                    if (rdo1.Checked)
                        offVal += 1;
                    else
                        offVal += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offVal += -1;
                    else
                        offVal += -10;
                }
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetLuxOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.Lux);
                if (retVal == 0)
                {
                    GetLuxOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the lux offset into txtLuxOffset. The box is left as it was on failure.
        /// </summary>
        private void GetLuxOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetLuxOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.Lux);
            if (retVal == 0)
            {
                txtLuxOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }
        #endregion

        #region Set_AccuRainOffset
        /// <summary>
        /// Up and down handler for the accumulated rain offset: Tag "0" adds, anything else
        /// subtracts, by 1 with rdo1 or 10 otherwise. The module's value is read back on success.
        /// </summary>
        private void Set_AccuRainOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtAccuRainOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                string key = ((Button)sender).Tag.ToString();
                if (key == "0")
                {
                    if (rdo1.Checked)
                        offVal += 1;
                    else
                        offVal += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offVal += -1;
                    else
                        offVal += -10;
                }
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetAccuRainOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.RainAmount);
                if (retVal == 0)
                {
                    GetAccuRainOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the accumulated rain offset into txtAccuRainOffset. The NH3 handlers also read and
        /// write this box.
        /// </summary>
        private void GetAccuRainOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetAccuRainOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.RainAmount);
            if (retVal == 0)
            {
                txtAccuRainOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }
        #endregion

        #region Set_RainIntensityOffset
        /// <summary>
        /// Up and down handler for the rain intensity offset, keyed by the button Tag as for lux.
        /// The step is 1 with rdo1 checked, otherwise 10.
        /// </summary>
        private void Set_RainIntensityOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtRainOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                string key = ((Button)sender).Tag.ToString();
                if (key == "0")
                {
                    if (rdo1.Checked)
                        offVal += 1;
                    else
                        offVal += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offVal += -1;
                    else
                        offVal += -10;
                }
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("RainInsensity");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.RainInsensity);
                if (retVal == 0)
                {
                    GetRainIntensityOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the rain intensity offset into txtRainOffset. GetCO2Offset writes the same box.
        /// </summary>
        private void GetRainIntensityOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetLuxOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.RainInsensity);
            if (retVal == 0)
            {
                txtRainOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }
        #endregion

        #region Set_AltitudeOffset
        /// <summary>
        /// Up and down handler for the altitude offset: Tag "0" raises it, any other Tag lowers it,
        /// by 1 with rdo1 or 10 otherwise.
        /// </summary>
        private void Set_AltitudeOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtAltiOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                string key = ((Button)sender).Tag.ToString();
                if (key == "0")
                {
                    if (rdo1.Checked)
                        offVal += 1;
                    else
                        offVal += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offVal += -1;
                    else
                        offVal += -10;
                }
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetAltitudeOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.Altitude);
                if (retVal == 0)
                {
                    GetAltitudeOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the altitude offset into txtAltiOffset. A failed read keeps the old text.
        /// </summary>
        private void GetAltitudeOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetLuxOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.Altitude);
            if (retVal == 0)
            {
                txtAltiOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }

        #endregion

        #region SetATMOffset
        /// <summary>
        /// Up and down handler for the atmospheric pressure offset. It uses the same Tag convention
        /// and 1-or-10 step as the other sensor handlers.
        /// </summary>
        private void SetATMOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtATMOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                string key = ((Button)sender).Tag.ToString();
                if (key == "0")
                {
                    if (rdo1.Checked)
                        offVal += 1;
                    else
                        offVal += 10;
                }
                else
                {
                    if (rdo1.Checked)
                        offVal += -1;
                    else
                        offVal += -10;
                }
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetLuxOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.ATM);
                if (retVal == 0)
                {
                    GetATMOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the ATM offset into txtATMOffset. GetCOOffset writes the same box, with no
        /// decimals.
        /// </summary>
        private void GetATMOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetATMOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.ATM);
            if (retVal == 0)
            {
                txtATMOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }
        #endregion

        /// <summary>
        /// Raises the NH3 offset by 1 with rdo1 or 10 otherwise, starting from the value in
        /// txtAccuRainOffset. The write is sent only when the module ID contains "DLW1243"; for
        /// other models, the click only claims and releases Var.waitFlag.
        /// </summary>
        private void btnNH3Up_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtAccuRainOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    offVal += 1;
                else
                    offVal += 10;
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetNH3Offset");
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.NH3);
                    if (retVal == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Lowers the NH3 offset by 1 with rdo1 or 10 otherwise, starting from txtAccuRainOffset.
        /// It is sent only to "DLW1243" modules, and the value is read back into the same box on
        /// success.
        /// </summary>
        private void btnNH3Down_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtAccuRainOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                if (rdo1.Checked)
                    offVal -= 1;
                else
                    offVal -= 10;
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetNH3Offset");
                if (uiCtrl.ID.IndexOf("DLW1243") >= 0)
                {
                    retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.NH3);
                    if (retVal == 0)
                    {
                        GetNH3Offset();
                    }
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Up and down handler for the CO offset, keyed by the button Tag. Unlike the handlers
        /// above, it steps by 10 when rdo10 is checked and by 1 otherwise. It starts from
        /// txtATMOffset, the box GetCOOffset fills, so 40 up with the coarse step sends 50.
        /// </summary>
        private void SetCOOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtATMOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                string key = ((Button)sender).Tag.ToString();
                if (key == "0")
                {
                    if (rdo10.Checked)
                        offVal += 10;
                    else
                        offVal += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offVal -= 10;
                    else
                        offVal -= 1;
                }
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetCOOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.CO);
                if (retVal == 0)
                {
                    GetCOOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Up and down handler for the CO2 offset. It steps by 10 with rdo10 or 1 otherwise,
        /// starting from txtRainOffset, which GetCO2Offset fills.
        /// </summary>
        private void SetCO2Offset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtRainOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                string key = ((Button)sender).Tag.ToString();
                if (key == "0")
                {
                    if (rdo10.Checked)
                        offVal += 10;
                    else
                        offVal += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offVal -= 10;
                    else
                        offVal -= 1;
                }
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetCO2Offset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.CO2);
                if (retVal == 0)
                {
                    GetCO2Offset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Up and down handler for the wind speed offset. Tag "0" adds and any other Tag subtracts,
        /// by 10 with rdo10 or 1 otherwise; for example, 3 down with the fine step sends 2.
        /// </summary>
        private void SetWindSpeedOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtWindSpOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                string key = ((Button)sender).Tag.ToString();
                if (key == "0")
                {
                    if (rdo10.Checked)
                        offVal += 10;
                    else
                        offVal += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offVal -= 10;
                    else
                        offVal -= 1;
                }
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetWindSpeedOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.WinSpeed);
                if (retVal == 0)
                {
                    GetWindSpeedOffset();
                }
            }

            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the wind speed offset into txtWindSpOffset with Double2Str(…, 3, 2).
        /// </summary>
        private void GetWindSpeedOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetWindSpeedOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.WinSpeed);
            if (retVal == 0)
            {
                txtWindSpOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }

        /// <summary>
        /// Up and down handler for the wind direction offset. It uses the same rdo10-based step of
        /// 10 or 1 as wind speed, and reads the value back on success.
        /// </summary>
        private void SetWindDirectOffset(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                double offVal;
                if (!double.TryParse(txtWindDirOffset.Text, out offVal)) { Var.waitFlag = false; return; }
                string key = ((Button)sender).Tag.ToString();
                if (key == "0")
                {
                    if (rdo10.Checked)
                        offVal += 10;
                    else
                        offVal += 1;
                }
                else
                {
                    if (rdo10.Checked)
                        offVal -= 10;
                    else
                        offVal -= 1;
                }
                short retVal = 0;
                CmdDebug cmdDebug = new CmdDebug("SetWindSpeedOffset");
                retVal = AIProtocol.SetSensorOffset(gIO, ref cmdDebug, offVal, SensorType.WinDirect);
                if (retVal == 0)
                {
                    GetWindDirectOffset();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads the wind direction offset into txtWindDirOffset. A failed read leaves the previous
        /// text in place.
        /// </summary>
        private void GetWindDirectOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetWindDirectOffset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.WinDirect);
            if (retVal == 0)
            {
                txtWindDirOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }

        /// <summary>
        /// Reads the CO offset into txtATMOffset. It passes 0 as the last Double2Str argument,
        /// where the ATM reader passes 2.
        /// </summary>
        private void GetCOOffset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.CO);
            if (retVal == 0)
            {
                txtATMOffset.Text = Utility.Double2Str(offVal, 3, 0);
            }
        }

        /// <summary>
        /// Reads the CO2 offset into txtRainOffset. Like the CO reader, it passes 0 as the last
        /// formatting argument.
        /// </summary>
        private void GetCO2Offset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.CO2);
            if (retVal == 0)
            {
                txtRainOffset.Text = Utility.Double2Str(offVal, 3, 0);
            }
        }

        /// <summary>
        /// Reads the NH3 offset into txtAccuRainOffset. The NH3 up and down handlers parse their
        /// next step from this box.
        /// </summary>
        private void GetNH3Offset()
        {
            short retVal = 0;
            double offVal = 0;
            CmdDebug cmdDebug = new CmdDebug("GetNH3Offset");
            retVal = AIProtocol.GetSensorOffset(gIO, ref cmdDebug, ref offVal, SensorType.NH3);
            if (retVal == 0)
            {
                txtAccuRainOffset.Text = Utility.Double2Str(offVal, 3, 2);
            }
        }
    }
}
