/*
 * Button and timer handlers for a form that talks to a device through gIO: clearing per-channel
 * high or low alarm latches, applying settings, stepping PM offsets, and polling on a timer. Each
 * device command first sets Var.waitFlag and only talks to the device if Var.waitReady() returns
 * true. It clears the flag at the end on every path, including the early return in
 * btnSetting_Click. While the flag is set, tmrRefresh_Tick skips its RunMonitor poll, so commands
 * and polling don't overlap. Offset changes write a value, then read it back into the matching
 * text box.
 */
namespace LANNOTRA
{
    using System;
    using System.Windows.Forms;

    public partial class frmDLW112x : Form
    {
        /// <summary>
        /// Sends a high-latch clear (third argument 1) for the channel named by the clicked
        /// button's Tag. Tag matching is exact and case-sensitive ("SPeed", not "Speed"), and a tag
        /// with no case sends nothing. A null Tag or a sender that is not a Button throws before
        /// waitFlag is set.
        /// </summary>
        private void Clear_High_Latch(object sender, EventArgs e)
        {
            string tag = ((Button) sender).Tag.ToString();
            short errCode = 0;
            // Set before waitReady so the refresh timer stops starting new polls while this
            // handler waits for the device.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Only a placeholder; each case replaces it with a named CmdDebug before it is
                // passed by ref.
                CmdDebug debug = new CmdDebug("");
                switch (tag)
                {
                    case "SPeed":
                    {
                        debug = new CmdDebug("Clear_WindSpeed_High_Latch");
                        // The 1 selects the high latch; Clear_Low_Latch passes 0 for the same
                        // call.
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChWindSpeed);
                        break;
                    }
                    case "Direct":
                    {
                        debug = new CmdDebug("Clear_WindDirect_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChWindDirect);
                        break;
                    }
                    case "ATM":
                    {
                        debug = new CmdDebug("Clear_ATM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChATM);
                        break;
                    }
                    case "RainIntensity":
                    {
                        debug = new CmdDebug("Clear_NH3_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChRain);
                        break;
                    }
                    case "AccuRain":
                    {
                        debug = new CmdDebug("Clear_CO_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChAccuRain);
                        break;
                    }
                    case "PM":
                    {
                        debug = new CmdDebug("Clear_PM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChPM25);
                        break;
                    }
                    case "PM1":
                    {
                        // PM, PM1, PM10 and Cnt0 to Cnt5 all share this debug label, so only the
                        // channel argument tells them apart.
                        debug = new CmdDebug("Clear_PM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChPM1);
                        break;
                    }
                    case "PM10":
                    {
                        debug = new CmdDebug("Clear_PM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChPM10);
                        break;
                    }
                    case "Cnt0":
                    {
                        debug = new CmdDebug("Clear_PM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChPCnt0);
                        break;
                    }
                    case "Cnt1":
                    {
                        debug = new CmdDebug("Clear_PM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChPCnt1);
                        break;
                    }
                    case "Cnt2":
                    {
                        debug = new CmdDebug("Clear_PM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChPCnt2);
                        break;
                    }
                    case "Cnt3":
                    {
                        debug = new CmdDebug("Clear_PM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChPCnt3);
                        break;
                    }
                    case "Cnt4":
                    {
                        debug = new CmdDebug("Clear_PM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChPCnt4);
                        break;
                    }
                    case "Cnt5":
                    {
                        debug = new CmdDebug("Clear_PM_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChPCnt5);
                        break;
                    }
                    case "Humidity":
                    {
                        debug = new CmdDebug("Clear_Humidity_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChHumid);
                        break;
                    }
                    case "TemperatureC":
                    {
                        // Celsius and Fahrenheit readings sit on separate channels (ChTempC,
                        // ChTempF), so each has its own button tag and clear. The dew point cases
                        // below follow the same split.
                        debug = new CmdDebug("Clear_Temperature_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChTempC);
                        break;
                    }
                    case "TemperatureF":
                    {
                        debug = new CmdDebug("Clear_Temperature_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChTempF);
                        break;
                    }
                    case "DewC":
                    {
                        debug = new CmdDebug("Clear_Dew_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChDewC);
                        break;
                    }
                    case "DewF":
                    {
                        debug = new CmdDebug("Clear_Dew_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChDewF);
                        break;
                    }
                    case "LUX":
                    {
                        debug = new CmdDebug("Clear_LUX_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChLux);
                        break;
                    }
                    case "ALTI":
                    {
                        debug = new CmdDebug("Clear_Altitude_High_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 1, this.ChAlti);
                        break;
                    }
                }
            }
            // Reached whether or not waitReady succeeded or a tag matched, so polling always
            // resumes.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Same pattern as Clear_High_Latch, but only the channels listed here have a low latch to
        /// clear. Tags such as "SPeed" or the PM and count tags do nothing here.
        /// </summary>
        private void Clear_Low_Latch(object sender, EventArgs e)
        {
            string tag = ((Button) sender).Tag.ToString();
            short errCode = 0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug debug = new CmdDebug("");
                switch (tag)
                {
                    case "Direct":
                    {
                        debug = new CmdDebug("Clear_WindDirect_Low_Latch");
                        // The 0 selects the low latch on the same channel field the high-latch
                        // handler uses.
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 0, this.ChWindDirect);
                        break;
                    }
                    case "ATM":
                    {
                        debug = new CmdDebug("Clear_ATM_Low_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 0, this.ChATM);
                        break;
                    }
                    case "Humidity":
                    {
                        debug = new CmdDebug("Clear_Humidity_Low_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 0, this.ChHumid);
                        break;
                    }
                    case "TemperatureC":
                    {
                        debug = new CmdDebug("Clear_Temperature_Low_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 0, this.ChTempC);
                        break;
                    }
                    case "TemperatureF":
                    {
                        debug = new CmdDebug("Clear_Temperature_Low_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 0, this.ChTempF);
                        break;
                    }
                    case "DewC":
                    {
                        debug = new CmdDebug("Clear_Dew_Low_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 0, this.ChDewC);
                        break;
                    }
                    case "DewF":
                    {
                        debug = new CmdDebug("Clear_Dew_Low_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 0, this.ChDewF);
                        break;
                    }
                    case "LUX":
                    {
                        debug = new CmdDebug("Clear_LUX_Low_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 0, this.ChLux);
                        break;
                    }
                    case "ALTI":
                    {
                        debug = new CmdDebug("Clear_ALTITUDE_Low_Latch");
                        errCode = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref debug, 0, this.ChAlti);
                        break;
                    }
                }
            }
            // Cleared unconditionally, as in Clear_High_Latch, so the timer resumes polling after
            // any outcome.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Clears runFlag before closing, the same order btnSetting_Click uses when a config update
        /// fails.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.runFlag = false;
            base.Close();
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {
                    // Module id 0 is always passed to UpdateModuleConfig here.
                    byte mdid = 0;
                    short errCode = 0;
                    if (this.gIO.useProtocol == 2)
                    {
                        if (this.uiCtrl.ID.IndexOf("WF") >= 0)
                        {
                            errCode = this.wifiCtrl.UpdateWiFiConfig();
                        }
                    }
                    else
                    {
                        errCode = this.ioConfig.UpdateModuleConfig(ref this.gIO, mdid);
                        if (errCode != 0)
                        {
                            Var.waitFlag = false;
                            this.runFlag = false;
                            base.Close();
                            return;
                        }
                        // Runs only after a successful module update, so the form shows the
                        // configuration now in gIO; the WiFi path does not reload.
                        this.LoadConfig(this.gIO);
                    }
                }
                catch (Exception exception)
                {
                    EventCenter.Raise(exception.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Not gated by waitFlag, so it can run while a device command is in progress.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            // Also ungated; it only asks gIO to save its summary.
            this.gIO.SaveIOSummary();
        }

        /// <summary>
        /// Writes one PM sensor offset and, only when the write returns 0, reads it back so the
        /// text box shows the device's value. On a failed write the box keeps its old text, and the
        /// next click steps from that same base.
        /// </summary>
        private void SetPMOffset(SensorType type, double offset)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short errCode = 0;
                CmdDebug debug = new CmdDebug("SetHumidityOffset");
                // The offset is sent as given; nothing here clamps it to a range.
                errCode = AIProtocol.SetSensorOffset(this.gIO, ref debug, offset, type);
                if (errCode == 0)
                {
                    // Called while waitFlag is still held, so the read-back cannot be interleaved
                    // with a timer poll.
                    this.GetPMOffset(type);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads one sensor offset and formats it into the text box for that PM type. A nonzero
        /// error code leaves the box unchanged. Other SensorType values are read but shown nowhere.
        /// The method does not set waitFlag itself, so callers that need polling paused must hold
        /// it, as SetPMOffset does.
        /// </summary>
        private void GetPMOffset(SensorType type)
        {
            short errCode = 0;
            double offset = 0.0;
            CmdDebug debug = new CmdDebug("");
            errCode = AIProtocol.GetSensorOffset(this.gIO, ref debug, ref offset, type);
            if (errCode == 0)
            {
                switch (type)
                {
                    case SensorType.PM25:
                    {
                        // Double2Str with the same arguments is used for all three PM boxes, so
                        // they share one display format.
                        this.txtPMOffset.Text = Utility.Double2Str(offset, 3, 0);
                        return;
                    }
                    case SensorType.PM1:
                    {
                        this.txtPM1Offset.Text = Utility.Double2Str(offset, 3, 0);
                        return;
                    }
                    case SensorType.PM10:
                    {
                        this.txtPM10Offset.Text = Utility.Double2Str(offset, 3, 0);
                        return;
                    }
                    default:
                    {
                        return;
                    }
                }
            }
        }

        private void btnPM_Up_Offset_Click(object sender, EventArgs e)
        {
            // The step comes from the text box, not the device. Non-numeric text sends nothing.
            // The parse uses the current culture.
            double result;
            if (!double.TryParse(this.txtPMOffset.Text, out result)) return;
            // rdo10 is shared by all six offset buttons. Checked means a step of 10, otherwise 1.
            // Example: text "12.5" with rdo10 checked sends 22.5.
            if (this.rdo10.Checked)
            {
                result += 10.0;
            }
            else
            {
                result += 1.0;
            }
            this.SetPMOffset(SensorType.PM25, result);
        }

        private void btnPM_Down_Offset_Click(object sender, EventArgs e)
        {
            double result;
            // Same as the up button but subtracting. No lower bound is applied here, so text "3"
            // with a step of 10 sends -7.
            if (!double.TryParse(this.txtPMOffset.Text, out result)) return;
            if (this.rdo10.Checked)
            {
                result -= 10.0;
            }
            else
            {
                result -= 1.0;
            }
            this.SetPMOffset(SensorType.PM25, result);
        }

        private void btnPM1_Up_Offset_Click(object sender, EventArgs e)
        {
            double result;
            // Same flow as the PM2.5 buttons, but reads txtPM1Offset and writes SensorType.PM1, so
            // the read-back lands in txtPM1Offset.
            if (!double.TryParse(this.txtPM1Offset.Text, out result)) return;
            if (this.rdo10.Checked)
            {
                result += 10.0;
            }
            else
            {
                result += 1.0;
            }
            this.SetPMOffset(SensorType.PM1, result);
        }

        private void btnPM1_Down_Offset_Click(object sender, EventArgs e)
        {
            double result;
            if (!double.TryParse(this.txtPM1Offset.Text, out result)) return;
            if (this.rdo10.Checked)
            {
                result -= 10.0;
            }
            else
            {
                result -= 1.0;
            }
            this.SetPMOffset(SensorType.PM1, result);
        }

        private void btnPM10_Up_Offset_Click(object sender, EventArgs e)
        {
            double result;
            // PM10 counterpart: reads txtPM10Offset and writes SensorType.PM10.
            if (!double.TryParse(this.txtPM10Offset.Text, out result)) return;
            if (this.rdo10.Checked)
            {
                result += 10.0;
            }
            else
            {
                result += 1.0;
            }
            this.SetPMOffset(SensorType.PM10, result);
        }

        private void btnPM10_Down_Offset_Click(object sender, EventArgs e)
        {
            double result;
            if (!double.TryParse(this.txtPM10Offset.Text, out result)) return;
            if (this.rdo10.Checked)
            {
                result -= 10.0;
            }
            else
            {
                result -= 1.0;
            }
            this.SetPMOffset(SensorType.PM10, result);
        }

        /// <summary>
        /// Polls the device unless a command holds waitFlag or gIO.stopUpdate is set. In either
        /// case the tick does nothing else and the interval is left as it was.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (!Var.waitFlag)
            {
                // Set on every tick that is not blocked by waitFlag, even when stopUpdate then
                // skips the poll.
                Var.canUpdate = false;
                if (!this.gIO.stopUpdate)
                {
                    this.RunMonitor();
                    // Resizes the timer to the last loop time plus 100 ms, so the next tick comes
                    // after a full monitor loop. Example: oneLoopTime 250.4 gives maxLooptime
                    // 350.4, and the int cast truncates the interval to 350.
                    Var.maxLooptime = this.gIO.oneLoopTime + 100.0;
                    this.tmrRefresh.Interval = (int) Var.maxLooptime;
                }
            }
        }
    }
}
