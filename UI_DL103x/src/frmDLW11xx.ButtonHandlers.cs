/*
 * Event handlers for the weather-station form: they reload the device configuration into the UI,
 * drive the digital outputs, store the power-on and safe output masks, clear alarm latches, apply
 * settings, and run the periodic monitor poll. Most handlers set Var.waitFlag, return if
 * Var.waitReady() fails, make their protocol call, then clear the flag; the refresh timer skips
 * its poll while the flag is set. Output checkboxes are mirrored in the doBit, powerOnBit and
 * safeBit arrays and packed into masks where bit i is channel i. SetPowerOnSafeValue always sends
 * the power-on and safe masks together, and GetPowerOnSafeConfig reads them back and repaints the
 * checkboxes.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Timers;

namespace LANNOTRA
{
    public partial class frmDLW11xx : Form
    {

        /// <summary>
        /// Rebuilds every configuration panel from the device by calling each Get* reader in turn,
        /// then refreshes the summary; it reads the device afresh rather than reusing cached panel
        /// values.
        /// </summary>
        public void UIRefresh()
        {
            byte initValue = 0;
            byte IH = 0;

            // A remote device gets a title that shows its ID and its firmware as four hex digits,
            // marked as offline configuration.
            if (gIO.isRemote)
            {
                this.Text = uiCtrl.ID + " Firmware[" + string.Format("{0:X4}", uiCtrl.Firmware) + "] [Offline Configuration]";
            }

            // Protocol 2 skips the module configuration read; btnSetting_Click likewise routes
            // protocol 2 to the WiFi settings instead of the module settings.
            if (gIO.useProtocol != 2)
            {
                ioConfig.GetConfig(ref gIO, ref useTT, ref useFF);
            }

            LoadConfig(gIO);
            GetSeaLevelPressure();
            GetTemperatureOffset();
            GetHumidityOffset();
            GetWindSpeedOffset();
            GetWindDirectOffset();
            // IndexOf >= 0 matches "DLW1100" anywhere in the ID, so any variant ID containing it
            // also loads these five extra offsets.
            if (uiCtrl.ID.IndexOf("DLW1100") >= 0)
            {
                GetATMOffset();
                GetRainIntensityOffset();
                GetAccuRainOffset();
                GetLuxOffset();
                GetAltitudeOffset();
            }

            GetPowerOnSafeConfig();
            wdt.GetWDTConfig();
            GetAlarmConfig();
            summary.UpdateSummarize();
        }

        //----------------------------------------------------------------------

        private void WriteDOBit(object sender, EventArgs e)
        {
            short ch, dout;
            short ret;
            CmdDebug debug = new CmdDebug("");
            // The channel index taken from a checkbox Tag selects from this array, so Tags are
            // expected to be 0 to 3.
            CheckBox[] cKDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };

            // This return comes before waitFlag is set, so nothing has to be released here.
            if (activated == false)
            {
                return;
            }
            Var.waitFlag = true;
            if(!Var.waitReady())
            {
                Var.waitFlag = false;
                return;
            }

            // Checkbox changes reach the device only in direct output mode; in power-on or safe
            // mode the boxes are just edited, and the matching button stores them.
            if (panelDO.Enabled)
            {
                if (rdo_DO.Checked)
                {
                    // Convert.ToInt16 throws if the Tag is not numeric.
                    ch = Convert.ToInt16(((CheckBox)sender).Tag.ToString());
                    ret = 0;

                    debug = new CmdDebug("AI_DOOutput");

                    dout = 0;


                    // Only the clicked channel is refreshed in doBit; the other channels keep
                    // their last stored bits when the mask is packed.
                    if (cKDO[ch].Checked) doBit[ch] = 1;
                    else doBit[ch] = 0;

                    // Packing example: with DOCh 4 and doBit {1,0,1,0}, dout = 1 + 4 = 5.
                    for (int i = 0; i < uiCtrl.DOCh; i++) dout += (short)(doBit[i] << i);

                    // A nonzero protocol writes only the clicked channel and its bit, while
                    // protocol 0 writes the whole mask, with channel -1 standing for all channels.
                    if (gIO.useProtocol > 0)
                    {
                        ret = AIProtocol.SetAI_DOOutput(gIO, ref debug, ch, (short)doBit[ch]);
                    }
                    else
                    {
                        ret = AIProtocol.SetAI_DOOutput(gIO, ref debug, -1, dout);
                    }

                    // The offline copy keeps the full packed mask, not just the single channel.
                    if (gIO.isOffline) OffLineDO = (uint)dout;
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Copies every checkbox into powerOnBit, then sends both masks, so the safe mask is resent
        /// with whatever safeBit held from the last read or set.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            int i = 0;
            CheckBox[] cKDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
            Var.waitFlag = true;
            if(!Var.waitReady())
            {
                Var.waitFlag = false;
                return;
            }

            for (i = 0; i < uiCtrl.DOCh; i++)
            {
                if (cKDO[i].Checked)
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

            Var.waitFlag = false;
        }

        /// <summary>
        /// Mirror of btnPowerOn_Click: the checkboxes become the safe mask, and the power-on mask
        /// is resent unchanged.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int i = 0;
            CheckBox[] cKDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
            Var.waitFlag = true;
            if(!Var.waitReady())
            {
                Var.waitFlag = false;
                return;
            }

            for (i = 0; i < uiCtrl.DOCh; i++)
            {
                if (cKDO[i].Checked)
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

            Var.waitFlag = false;
        }

        /// <summary>
        /// Packs both bit arrays and writes them in one command; for example, powerOnBit {0,1,1,0}
        /// gives powerOn = 6. Only a zero result updates the cached values and triggers a
        /// read-back, which also repaints the checkboxes; a failure leaves the caches as they were.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short ret = 0;
            CmdDebug debug = new CmdDebug("SetPower_Safe_AI");
            ushort powerOn = 0, safeV = 0;

            for (int i = 0; i < uiCtrl.DOCh; i++) powerOn += (ushort)(powerOnBit[i] << i);
            for (int i = 0; i < uiCtrl.DOCh; i++) safeV += (ushort)(safeBit[i] << i);

            ret = AIProtocol.SetPower_Safe_AI(gIO, ref debug, powerOn, safeV);
            if (ret == 0)
            {
                powerONValue = powerOn;
                safeValue = safeV;

                GetPowerOnSafeConfig();
            }

            return ret;
        }

        /// <summary>
        /// Reads both masks and unpacks them into the bit arrays. On a nonzero result it returns
        /// early and leaves the caches, the arrays and the checkboxes untouched.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            CheckBox[] cKDO = new CheckBox[4] { cKDO0, cKDO1, cKDO2, cKDO3 };
            short ret = 0;
            ushort powerOn = 0, safeV = 0;
            CmdDebug debug = new CmdDebug("GetPower_Safe_AI");

            ret = AIProtocol.GetPower_Safe_AI(gIO, ref debug, ref powerOn, ref safeV);
            if (ret != 0)
                return ret;
            powerONValue = powerOn;
            safeValue = safeV;

            Protocol.toBinary(powerOn, gIO.module.doCh, powerOnBit);
            Protocol.toBinary(safeV, gIO.module.doCh, safeBit);

            // The checkboxes show the power-on or the safe mask, whichever radio is selected; in
            // direct output mode they are left as they are.
            for (int i = 0; i < uiCtrl.DOCh; i++)
            {
                if (rdo_PO.Checked)
                {
                    if (powerOnBit[i] == 1) cKDO[i].Checked = true;
                    else cKDO[i].Checked = false;     
                }
                else if (rdo_SA.Checked)
                {
                    if (safeBit[i] == 1) cKDO[i].Checked = true;
                    else cKDO[i].Checked = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// The button Tag picks the channel, and 1 as the second argument asks for the high latch
        /// (Clear_Low_Latch passes 0). A Tag that matches no case sends nothing.
        /// </summary>
        private void Clear_High_Latch(object sender, EventArgs e)
        {
            string tag = ((Button)sender).Tag.ToString();
            short ret = 0;

            Var.waitFlag = true;
            if(!Var.waitReady())
            {
                Var.waitFlag = false;
                return;
            }

            CmdDebug debug = new CmdDebug("");

            switch (tag)
            {
                case "SPeed":
                    debug = new CmdDebug("Clear_WindSpeed_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChWindSpeed);
                    break;
                case "Direct":
                    debug = new CmdDebug("Clear_WindDirect_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChWindDirect);
                    break;
                case "ATM":
                    debug = new CmdDebug("Clear_ATM_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChATM);
                    break;
                case "RainIntensity":
                    debug = new CmdDebug("Clear_NH3_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChRain);
                    break;
                case "AccuRain":
                    debug = new CmdDebug("Clear_CO_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChAccuRain);
                    break;
                case "Humidity":
                    debug = new CmdDebug("Clear_Humidity_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChHumid);
                    break;
                case "TemperatureC":
                    debug = new CmdDebug("Clear_Temperature_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChTempC);
                    break;
                case "TemperatureF":
                    debug = new CmdDebug("Clear_Temperature_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChTempF);
                    break;
                case "DewC":
                    debug = new CmdDebug("Clear_Dew_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChDewC);
                    break;
                case "DewF":
                    debug = new CmdDebug("Clear_Dew_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChDewF);
                    break;
                case "LUX":
                    debug = new CmdDebug("Clear_LUX_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChLux);
                    break;
                case "ALTI":
                    debug = new CmdDebug("Clear_Altitude_High_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 1, ChAlti);
                    break;
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// The tags "SPeed", "RainIntensity" and "AccuRain" have no case here, so a low-latch
        /// button with one of those tags sends nothing.
        /// </summary>
        private void Clear_Low_Latch(object sender, EventArgs e)
        {
            string tag = ((Button)sender).Tag.ToString();
            short ret = 0;

            Var.waitFlag = true;
            if(!Var.waitReady())
            {
                Var.waitFlag = false;
                return;
            }

            CmdDebug debug = new CmdDebug("");

            switch (tag)
            {
                case "Direct":
                    debug = new CmdDebug("Clear_WindDirect_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 0, ChWindDirect);
                    break;
                case "ATM":
                    debug = new CmdDebug("Clear_ATM_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 0, ChATM);
                    break;
                case "Humidity":
                    debug = new CmdDebug("Clear_Humidity_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 0, ChHumid);
                    break;
                case "TemperatureC":
                    debug = new CmdDebug("Clear_Temperature_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 0, ChTempC);
                    break;
                case "TemperatureF":
                    debug = new CmdDebug("Clear_Temperature_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 0, ChTempF);
                    break;
                case "DewC":
                    debug = new CmdDebug("Clear_Dew_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 0, ChDewC);
                    break;
                case "DewF":
                    debug = new CmdDebug("Clear_Dew_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 0, ChDewF);
                    break;
                case "LUX":
                    debug = new CmdDebug("Clear_LUX_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 0, ChLux);
                    break;
                case "ALTI":
                    debug = new CmdDebug("Clear_ALTITUDE_Low_Latch");
                    ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref debug, 0, ChAlti);
                    break;
            }
            Var.waitFlag = false;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // runFlag is cleared before Close so that code polling it sees the form is ending.
            runFlag = false;
            Close();
        }


        /// <summary>
        /// Applies the edited settings. Protocol 2 updates WiFi settings only for IDs containing
        /// "WF"; other protocols write the module configuration and, on success, reload the panels.
        /// Any exception is reported through EventCenter, and waitFlag is cleared in every path.
        /// </summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if(!Var.waitReady())
            {
                Var.waitFlag = false;
                return;
            }

            try
            {
                byte action1 = 0;
                short rCode = 0;

                if (gIO.useProtocol == 2)
                {
                    if (uiCtrl.ID.IndexOf("WF") >= 0)
                    {
                        rCode = wifiCtrl.UpdateWiFiConfig();
                    }
                }
                else
                {
                    // A nonzero result closes the whole form instead of reloading it.
                    rCode = ioConfig.UpdateModuleConfig(ref gIO, action1);
                    if (rCode != 0)
                    {
                        Var.waitFlag = false;
                        runFlag = false;
                        Close();
                    }
                    else
                    {
                        LoadConfig(gIO);
                    }
                }
            }
            catch (Exception pEx)
            {
                EventCenter.Raise(pEx.Message, "Show type code error");
            }
            Var.waitFlag = false;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            summary.UpdateSummarize();
        }

        private void btnCmdConfig_Click(object sender, EventArgs e)
        {
            gIO.SaveIOSummary();
        }

        private void btnWindSpUp_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Polls the device unless a handler holds waitFlag or gIO.stopUpdate is set. After each
        /// poll, the timer interval is set to the measured loop time plus 100 ms; for example,
        /// oneLoopTime 400 gives a 500 ms interval.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            if (Var.waitFlag) return;

            // canUpdate is cleared on every tick that gets past the waitFlag check, even when
            // stopUpdate skips the poll.
            Var.canUpdate = false;
            if (!gIO.stopUpdate)
            {
                RunMonitor();
                Var.maxLooptime = gIO.oneLoopTime + 100;
                tmrRefresh.Interval = (int)Var.maxLooptime;
            }
        }
    }
}
