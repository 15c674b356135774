/*
 * Handles the form's button and timer events: it clears alarm latches per channel, saves settings
 * to the module, refreshes the summary, steps PM offsets and drives the periodic monitor. Each
 * handler that sends a device command sets Var.waitFlag first and clears it when done. The refresh
 * timer tick checks that flag and skips RunMonitor while it is set, so a command and a monitor
 * pass never start in the same tick. Offset buttons read the shown value, step it by 1 or 10,
 * write it through SetPMOffset and then read it back into the text box.
 */
using System;
using System.Windows.Forms;
using System.Media;

namespace LANNOTRA
{
    public partial class frmDLW102x : Form
    {
        #region Clear Latch
        /// <summary>
        /// Shared Click handler for every high-latch clear button. The clicked button's Tag string
        /// picks the channel field, and each case passes 1 as the third argument of
        /// ClearAI_AlarmLatch, where Clear_Low_Latch passes 0. A Tag that matches no case sends
        /// nothing.
        /// </summary>
        private void Clear_High_Latch(object sender, EventArgs e)
        {
            // The sender must be a Button with a non-null Tag, or this line throws before waitFlag
            // is raised.
            string index = ((Button)sender).Tag.ToString();
            // Raised before waitReady so that tmrRefresh_Tick stops starting monitor passes while
            // the clear command is sent.
            Var.waitFlag = true;
            short nRtn = 0;
            // If waitReady returns false, no command is sent, and the flag is still lowered after
            // the if.
            if (Var.waitReady())
            {
                // Placeholder only; each case replaces it with an object named for its command,
                // passed by ref so ClearAI_AlarmLatch may replace it.
                CmdDebug cmdDebug = new CmdDebug("");
                // The match is exact and case-sensitive, so a Tag must be spelled as in these
                // cases, for example "SPeed" with a capital P.
                switch (index)
                {

                    case "SPeed":
                        cmdDebug = new CmdDebug("Clear_WindSpeed_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChWindSpeed);
                        break;
                    case "Direct":
                        cmdDebug = new CmdDebug("Clear_WindDirect_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChWindDirect);
                        break;
                    case "ATM":
                        cmdDebug = new CmdDebug("Clear_ATM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChATM);
                        break;
                    case "CO":
                        cmdDebug = new CmdDebug("Clear_CO_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChCO);
                        break;
                    case "CO2":
                        cmdDebug = new CmdDebug("Clear_CO2_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChCO2);
                        break;
                    case "PM":
                        cmdDebug = new CmdDebug("Clear_PM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChPM25);
                        break;
                    // PM1, PM10 and the six count channels reuse the PM debug name; only the
                    // channel argument tells them apart.
                    case "PM1":
                        cmdDebug = new CmdDebug("Clear_PM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChPM1);
                        break;
                    case "PM10":
                        cmdDebug = new CmdDebug("Clear_PM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChPM10);
                        break;
                    case "Cnt0":
                        cmdDebug = new CmdDebug("Clear_PM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChPCnt0);
                        break;
                    case "Cnt1":
                        cmdDebug = new CmdDebug("Clear_PM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChPCnt1);
                        break;
                    case "Cnt2":
                        cmdDebug = new CmdDebug("Clear_PM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChPCnt2);
                        break;
                    case "Cnt3":
                        cmdDebug = new CmdDebug("Clear_PM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChPCnt3);
                        break;
                    case "Cnt4":
                        cmdDebug = new CmdDebug("Clear_PM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChPCnt4);
                        break;
                    case "Cnt5":
                        cmdDebug = new CmdDebug("Clear_PM_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChPCnt5);
                        break;
                    case "Humidity":
                        cmdDebug = new CmdDebug("Clear_Humidity_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChHumid);
                        break;
                    // Celsius and Fahrenheit readings are separate channels, so each unit needs
                    // its own button Tag and its own latch clear.
                    case "TemperatureC":
                        cmdDebug = new CmdDebug("Clear_Temperature_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChTempC);
                        break;
                    case "TemperatureF":
                        cmdDebug = new CmdDebug("Clear_Temperature_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChTempF);
                        break;
                    case "DewC":
                        cmdDebug = new CmdDebug("Clear_Dew_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChDewC);
                        break;
                    case "DewF":
                        cmdDebug = new CmdDebug("Clear_Dew_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChDewF);
                        break;
                    case "LUX":
                        cmdDebug = new CmdDebug("Clear_LUX_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChLux);
                        break;
                    case "ALTI":
                        cmdDebug = new CmdDebug("Clear_Altitude_High_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 1,this.ChAlti);
                        break;

                }

            }
            // Lowered outside the if, so the timer resumes monitoring whether or not waitReady
            // allowed the command.
            Var.waitFlag = false;
        }

        /// <summary>
        /// Low-latch counterpart of Clear_High_Latch. Only the tags listed here have a low latch. A
        /// Speed, CO, CO2, PM or count button routed to this handler sends nothing.
        /// </summary>
        private void Clear_Low_Latch(object sender, EventArgs e)
        {
            string index = ((Button)sender).Tag.ToString();
            // Same waitFlag window as Clear_High_Latch, keeping the timer from polling during the
            // clear.
            Var.waitFlag = true;
            short nRtn = 0;
            if (Var.waitReady())
            {
                CmdDebug cmdDebug = new CmdDebug("");
                switch (index)
                {
                    case "Direct":
                        cmdDebug = new CmdDebug("Clear_WindDirect_Low_Latch");
                        // 0 as the third argument is the only difference from the matching
                        // high-latch call, which passes 1.
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 0,this.ChWindDirect);
                        break;
                    case "ATM":
                        cmdDebug = new CmdDebug("Clear_ATM_Low_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 0,this.ChATM);
                        break;
                    case "Humidity":
                        cmdDebug = new CmdDebug("Clear_Humidity_Low_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 0,this.ChHumid);
                        break;
                    case "TemperatureC":
                        cmdDebug = new CmdDebug("Clear_Temperature_Low_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 0,this.ChTempC);
                        break;
                    case "TemperatureF":
                        cmdDebug = new CmdDebug("Clear_Temperature_Low_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 0,this.ChTempF);
                        break;
                    case "DewC":
                        cmdDebug = new CmdDebug("Clear_Dew_Low_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 0,this.ChDewC);
                        break;
                    case "DewF":
                        cmdDebug = new CmdDebug("Clear_Dew_Low_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 0,this.ChDewF);
                        break;
                    case "LUX":
                        cmdDebug = new CmdDebug("Clear_LUX_Low_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 0,this.ChLux);
                        break;
                    case "ALTI":
                        cmdDebug = new CmdDebug("Clear_ALTITUDE_Low_Latch");
                        nRtn = AIProtocol.ClearAI_AlarmLatch(this.gIO, ref cmdDebug, 0,this.ChAlti);
                        break;

                }

            }
            // Cleared on every path that returns normally, including a Tag with no low latch.
            Var.waitFlag = false;
        }
        #endregion

        #region 離開設定工具 400
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // runFlag is set to false before Close, so it already reads false while the form is
            // closing.
            runFlag = false;
            Close();
        }
        #endregion

        #region UI setting

        /// <summary>
        /// Writes the edited configuration to the module. With useProtocol 2, only an ID containing
        /// "WF" is saved, through wifiCtrl. Any other protocol writes through
        /// ioConfig.UpdateModuleConfig. There a non-zero result closes the form, and zero reloads
        /// the settings from gIO with LoadConfig.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {
                    byte WatchDog = 0;
                    short nRtn = 0;
                    if (this.gIO.useProtocol == 2)
                    {
                        // Save parameter from WiFi cipport
                        if (uiCtrl.ID.IndexOf("WF") >=0)
                        {
                            // With protocol 2 and an ID without "WF", nothing is saved and nRtn
                            // stays 0.
                            nRtn = this.wifiCtrl.UpdateWiFiConfig();
                        }

                    }
                    else
                    {
                        // Save parameter from tcp or com port
                        // Update setting to module and FRAM, that should update at once.
                        nRtn = this.ioConfig.UpdateModuleConfig(ref this.gIO, WatchDog);
                        if (nRtn != 0)
                        {
                            // A failed module write ends the tool. The flag is lowered and runFlag
                            // is cleared before Close, and the flag is lowered once more after the
                            // try.
                            Var.waitFlag = false;
                            this.runFlag = false;
                            Close();
                        }
                        else
                        {
                            // Only runs after a zero return, so the controls are refilled only
                            // after a successful write.
                            this.LoadConfig(this.gIO);
                        }
                    }
                }
                catch (System.Exception err)
                {
                    // Any exception in the save path is reported through EventCenter.Raise rather
                    // than propagated, so execution reaches the final flag reset.
                    EventCenter.Raise(err.Message, "Show type code error");
                }
            }
            Var.waitFlag = false;
        }
        #endregion
        #region 狀態更新 500

        private static int waitTicks = 0;

        /// <summary>
        /// Does not touch waitFlag, unlike the handlers that send module commands.
        /// </summary>
        private void btnRefresh_Click(object sender, System.EventArgs e)
        {
            this.summary.UpdateSummarize();
        }
         #endregion
        #region 指令碼輸入/輸出設置 600

        private void btnCmdConfig_Click(object sender, System.EventArgs e)
        {
            this.gIO.SaveIOSummary();
        }
        #endregion
         #region 工具內自動更新狀態
        /// <summary>
        /// Sends an absolute offset for one PM sensor. On a zero return it calls GetPMOffset, so
        /// the text box shows the value read back rather than the one computed. Example: the box
        /// shows 5, Up with rdo10 checked sends 15, and on success the box is refilled from the
        /// read.
        /// </summary>
        private void SetPMOffset(SensorType type, double offset)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short nRtn = 0;
                CmdDebug cmdDebug = new CmdDebug("SetHumidityOffset");
                nRtn = AIProtocol.SetSensorOffset(this.gIO, ref cmdDebug, offset,type);
                if (nRtn == 0)
                {
                    // The read-back runs inside the same waitFlag window as the write, so no
                    // monitor pass can start between them.
                    GetPMOffset(type);
                }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Reads one sensor's offset and writes it, formatted by Utility.Double2Str with arguments
        /// 3 and 0, into that sensor's text box. On a non-zero return, or a type other than PM25,
        /// PM1 or PM10, no box changes. It sets no waitFlag itself and relies on its caller.
        /// </summary>
        private void GetPMOffset(SensorType type)
        {
            short nRtn = 0;
            double val = 0.0;
            CmdDebug cmdDebug = new CmdDebug("");
            nRtn = AIProtocol.GetSensorOffset(this.gIO, ref cmdDebug, ref val, type);
            if (nRtn == 0)
            {
                switch (type)
                {
                    case SensorType.PM25:
                        this.txtPMOffset.Text = Utility.Double2Str(val, 3, 0);
                        break;
                    case SensorType.PM1:
                        this.txtPM1Offset.Text = Utility.Double2Str(val, 3, 0);
                        break;
                    case SensorType.PM10:
                        this.txtPM10Offset.Text = Utility.Double2Str(val, 3, 0);
                        break;
                }
                
            }
        }
        private void btnPM_Up_Offset_Click(object sender, System.EventArgs e)
        {
            double val;
            // Text that does not parse as a double makes the click do nothing, and no command is
            // sent.
            if (!double.TryParse(this.txtPMOffset.Text, out val)) return;
            // The step is 10 when rdo10 is checked and 1 otherwise; for example, 2.5 becomes 12.5
            // or 3.5.
            if(rdo10.Checked) val +=10;
            else val ++;
            
            SetPMOffset(SensorType.PM25, val);
        }

        private void btnPM_Down_Offset_Click(object sender, System.EventArgs e)
        {
            double val;
            if (!double.TryParse(this.txtPMOffset.Text, out val)) return;
            // The step is subtracted with no lower bound, so 3 with rdo10 checked sends -7.
            if(rdo10.Checked) val -=10;
            else val --;
            SetPMOffset(SensorType.PM25, val);
        }
        /// <summary>
        /// PM1 counterpart of the PM2.5 Up handler: it reads txtPM1Offset and sends SensorType.PM1,
        /// so the read-back refills the same box.
        /// </summary>
        private void btnPM1_Up_Offset_Click(object sender, System.EventArgs e)
        {
            double val;
            if (!double.TryParse(this.txtPM1Offset.Text, out val)) return;
            if(rdo10.Checked) val +=10;
            else val ++;
            SetPMOffset(SensorType.PM1, val);
        }

        private void btnPM1_Down_Offset_Click(object sender, System.EventArgs e)
        {
            double val;
            if (!double.TryParse(this.txtPM1Offset.Text, out val)) return;
            if(rdo10.Checked) val -=10;
            else val --;
            SetPMOffset(SensorType.PM1, val);
        }
        /// <summary>
        /// PM10 counterpart: it reads txtPM10Offset and sends SensorType.PM10, so the read-back
        /// refills the same box.
        /// </summary>
        private void btnPM10_Up_Offset_Click(object sender, System.EventArgs e)
        {
            double val;
            if (!double.TryParse(this.txtPM10Offset.Text, out val)) return;
            if(rdo10.Checked) val +=10;
            else val ++;
            SetPMOffset(SensorType.PM10, val);
        }

        private void btnPM10_Down_Offset_Click(object sender, System.EventArgs e)
        {
            double val;
            if (!double.TryParse(this.txtPM10Offset.Text, out val)) return;
            if(rdo10.Checked) val -=10;
            else val --;
            SetPMOffset(SensorType.PM10, val);
        }
        private void tbAlarm_Click(object sender, System.EventArgs e)
        {

        }
        private void tmrRefresh_Tick(object sender, System.EventArgs e)
        {
            // Skips the whole tick while any handler holds waitFlag, so monitoring waits for the
            // command to finish.
            if (!Var.waitFlag)
            {
                // canUpdate is cleared on every tick that finds waitFlag down, even when
                // stopUpdate skips the monitor pass.
                Var.canUpdate = false;
                if (!this.gIO.stopUpdate)
                {
                    this.RunMonitor();
                    // The next tick comes 100 ms after the last loop's duration; for example, a
                    // oneLoopTime of 250 gives an interval of 350. A slower module is therefore
                    // polled less often.
                    Var.maxLooptime = this.gIO.oneLoopTime + 100;
                    tmrRefresh.Interval = (int)Var.maxLooptime;
                }
            }
        }
        #endregion
    }
}
