/*
 * Reads alarm settings, live alarm states, digital-output (DO) values and sensor offsets from a
 * device through AIProtocol calls on gIO, and shows them in this form's controls. User actions
 * send DO outputs, power-on and safe values, offsets and latch clears back to the device. Handlers
 * that talk to the device set Var.waitFlag, go ahead only when Var.waitReady() returns true, and
 * clear the flag afterwards. The activated field is false while code refreshes the DO status, so
 * cKDO_CheckStateChanged ignores checkbox changes made by the code itself. Power-on and safe
 * settings are kept both as packed words (powerONValue, safeValue) and as per-channel byte arrays
 * (powerOnBit, safeBit), which SetPowerOnSafeValue and GetPowerOnSafeConfig convert between.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmCL212 : Form
    {
        /// <summary>
        /// Loads every alarm setting into the form: the high limits for PM, CO and CO2, the high
        /// and low limits for humidity, temperature and dew point in both units, each channel's
        /// alarm mode, the buzzer enable bits and the buzzer interval. Each read updates its
        /// control only when that call returns 0, so a failed read leaves the control's earlier
        /// text. The value returned is the code from the last call, the buzzer interval read, so
        /// earlier failures do not reach the caller.
        /// </summary>
        public short GetAlarmConfig()
        {
            short err = 0;
            UInt32 hRegValue = 0;
            byte[] chStatus = new byte[7];     //reset the status to all disabled
            float nfLowAlarm = 0;
            float nfHighAlarm = 0;            
            short nAlarmMode = 0;
            CmdDebug cdTmp = new CmdDebug("");
            // Set when any successful mode read gives a nonzero mode; at the end it decides
            // whether the manual DO panel stays usable.
            bool isAlarmedOn = false;
            CheckBox[] ckChannel;
            // Default box order, one box per buzzer enable byte, kept when uiCtrl.ID matches none
            // of the cases below. Index ch in this array must line up with byte ch of the status
            // read near the end.
            CheckBox[] ckHDL210 = { ckHCO, ckHCO2, ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
            ckChannel = ckHDL210;
            // Models without a CO or CO2 sensor leave those boxes out, so the remaining boxes
            // shift down and the array index still equals the device's channel position; e.g. on a
            // CL210 index 0 is ckHPM, while on a CL211 index 0 is ckHCO and index 1 is ckHPM.
            switch (uiCtrl.ID)
            {
                case "CL210":
                case "CL210E":
                case "CL210WF":
                    CheckBox[] ckHDL211B = { ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    ckChannel = ckHDL211B;
                    break;
                case "CL211":
                case "CL211E":
                case "CL211WF":
                    CheckBox[] ckHDL212B = { ckHCO, ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    ckChannel = ckHDL212B;
                    break;
                case "CL212":
                case "CL212E":
                case "CL212WF":
                    CheckBox[] ckHDL212C = { ckHCO2, ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    ckChannel = ckHDL212C;
                    break;
                case "CL213":
                case "CL213E":
                case "CL213WF":
                case "CL223":
                case "CL223E":
                case "CL223WF":
                    CheckBox[] ckTemp = { ckHCO, ckHCO2, ckHPM, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
                    ckChannel = ckTemp;
                    break;
            }
            //PM
            cdTmp = new CmdDebug("Get_PM_High_AlarmLimit");
            // The argument 1 selects the high limit and 0 the low limit, as the paired humidity
            // and temperature reads below show; only high limits are read for PM, CO and CO2.
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChPM, 1, ref nfHighAlarm, SensorType.PMValue);
            if (err == 0)
                txtHLimitPM.Text = Utility.ToSensorStr(nfHighAlarm, SensorType.PMValue);
            cdTmp = new CmdDebug("Get_PM_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cdTmp, ChPM, ref nAlarmMode);
            if (err == 0)
            {
                // The mode number is used directly as the combo index, so the combo items must be
                // in the device's mode order.
                cboModePM.SelectedIndex = nAlarmMode;
                if (nAlarmMode != 0)
                    isAlarmedOn = true;
            }
            // IndexOf is a substring test, so the E and WF variants of each model match too; the
            // CO controls are filled only on these models.
            if (uiCtrl.ID.IndexOf("CL211") >= 0 || uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
            {
                //CO
                cdTmp = new CmdDebug("Get_CO_High_AlarmLimit");
                err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChCO, 1, ref nfHighAlarm, SensorType.CO);
                if (err == 0)
                    txtHLimitCO.Text = Utility.ToSensorStr(nfHighAlarm, SensorType.CO);
                cdTmp = new CmdDebug("Get_CO_ChAlarmMode");
                err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cdTmp, ChCO, ref nAlarmMode);
                if (err == 0)
                {
                    cboModeCO.SelectedIndex = nAlarmMode;
                    if (nAlarmMode != 0)
                        isAlarmedOn = true;
                }
            }            
            // Same substring test for the models with a CO2 sensor.
            if (uiCtrl.ID.IndexOf("CL212") >= 0 || uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
            {
                //CO2
                cdTmp = new CmdDebug("Get_CO2_High_AlarmLimit");
                err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChCO2, 1, ref nfHighAlarm, SensorType.CO2);
                if (err == 0)
                    txtHLimitCO2.Text = Utility.ToSensorStr(nfHighAlarm, SensorType.CO2);
                cdTmp = new CmdDebug("Get_CO2_ChAlarmMode");
                err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cdTmp, ChCO2, ref nAlarmMode);
                if (err == 0)
                {
                    cboModeCO2.SelectedIndex = nAlarmMode;
                    if (nAlarmMode != 0)
                        isAlarmedOn = true;
                }
            }
            //Humidity
            cdTmp = new CmdDebug("Get_Humidity_High_AlarmLimit");
            // Humidity and both temperature units have a low limit as well, read with argument 0
            // into nfLowAlarm.
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChHumid, 1, ref nfHighAlarm, SensorType.Humid);
            if (err == 0)
                txtHLimitHumid.Text = Utility.ToSensorStr(nfHighAlarm, SensorType.Humid);
            cdTmp = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChHumid, 0, ref nfLowAlarm, SensorType.Humid);
            if (err == 0)
                txtLLimitHumid.Text = Utility.ToSensorStr(nfLowAlarm, SensorType.Humid);
            cdTmp = new CmdDebug("Get_Humidity_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cdTmp, ChHumid, ref nAlarmMode);
            if (err == 0)
            {
                cboModeHumid.SelectedIndex = nAlarmMode;
                if (nAlarmMode != 0)
                    isAlarmedOn = true;
            }
            //TempC
            cdTmp = new CmdDebug("Get_Temperature_High_AlarmLimit");
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChTempC, 1, ref nfHighAlarm, SensorType.Temp);
            if (err == 0)
                txtHLimitTempC.Text = Utility.ToSensorStr(nfHighAlarm, SensorType.Temp);
            cdTmp = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChTempC, 0, ref nfLowAlarm, SensorType.Temp);
            if (err == 0)
                txtLLimitTempC.Text = Utility.ToSensorStr(nfLowAlarm, SensorType.Temp);
            cdTmp = new CmdDebug("Get_Temperature_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cdTmp, ChTempC, ref nAlarmMode);
            if (err == 0)
            {
                cboModeTempC.SelectedIndex = nAlarmMode;
                if (nAlarmMode != 0)
                    isAlarmedOn = true;
            }
            //TempF
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChTempF, 1, ref nfHighAlarm, SensorType.Temp);
            if (err == 0)
                txtHLimitTempF.Text = Utility.ToSensorStr(nfHighAlarm, SensorType.Temp);
            cdTmp = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChTempF, 0, ref nfLowAlarm, SensorType.Temp);
            if (err == 0)
                txtLLimitTempF.Text = Utility.ToSensorStr(nfLowAlarm, SensorType.Temp);
            cdTmp = new CmdDebug("Get_Temperature_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cdTmp, ChTempF, ref nAlarmMode);
            if (err == 0)
            {
                cboModeTempF.SelectedIndex = nAlarmMode;
                if (nAlarmMode != 0)
                    isAlarmedOn = true;
            }
            //DewC
            cdTmp = new CmdDebug("Get_Dew_High_AlarmLimit");
            // The dew point channels also use SensorType.Temp, both for the read and for
            // formatting.
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChDewC, 1, ref nfHighAlarm, SensorType.Temp);
            if (err == 0)
                txtHLimitDewC.Text = Utility.ToSensorStr(nfHighAlarm, SensorType.Temp);
            cdTmp = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChDewC, 0, ref nfLowAlarm, SensorType.Temp);
            if (err == 0)
                txtLLimitDewC.Text = Utility.ToSensorStr(nfLowAlarm, SensorType.Temp);
            cdTmp = new CmdDebug("Get_Temperature_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cdTmp, ChDewC, ref nAlarmMode);
            if (err == 0)
            {
                cboModeDewC.SelectedIndex = nAlarmMode;
                if (nAlarmMode != 0)
                    isAlarmedOn = true;
            }
            //DewF
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChDewF, 1, ref nfHighAlarm, SensorType.Temp);
            if (err == 0)
                txtHLimitDewF.Text = Utility.ToSensorStr(nfHighAlarm, SensorType.Temp);
            cdTmp = new CmdDebug("Get_Dew_Low_AlarmLimit");
            err = AIProtocol.GetSensorAlarmLimit(gIO, ref cdTmp, ChDewF, 0, ref nfLowAlarm, SensorType.Temp);
            if (err == 0)
                txtLLimitDewF.Text = Utility.ToSensorStr(nfLowAlarm, SensorType.Temp);
            cdTmp = new CmdDebug("Get_Dew_ChAlarmMode");
            err = AIProtocol.GetAI_ChAlarmMode(gIO, ref cdTmp, ChDewF, ref nAlarmMode);
            if (err == 0)
            {
                cboModeDewF.SelectedIndex = nAlarmMode;
                if (nAlarmMode != 0)
                    isAlarmedOn = true;
            }

            // One status byte per analog channel. The loop below indexes ckChannel with the same
            // channel number, so the model's box array must hold at least uiCtrl.AICh boxes.
            chStatus = new byte[uiCtrl.AICh];
            cdTmp = new CmdDebug("GetBuzzerEnStatus");
            err = AIProtocol.GetDLBuzzerEnStatus(gIO, ref cdTmp, ref hRegValue, chStatus);
            for (short ch = 0; ch < uiCtrl.AICh; ch++)
            {
                // A byte of 1 checks the box; any other value, 0 included, clears it.
                if (chStatus[ch] == 1)
                    ckChannel[ch].Checked = true;
                else
                    ckChannel[ch].Checked = false;
            }

            short buzzerTime = 0;
            cdTmp = new CmdDebug("GetBuzzerInterval");
            err = AIProtocol.GetDL30xBuzzer(gIO, ref cdTmp, ref buzzerTime);
            // An interval above 250 is shown as buzzer mode 1 with the seconds box hidden.
            // Otherwise it is shown as mode 0 with the number in the box; e.g. 30 gives mode 0 and
            // the text 30, and 251 gives mode 1.
            if (buzzerTime > 250)
            {
                txtBuzzerTime.Visible = false;
                lbTimeSec.Visible = false;
                cboBuzzerMode.SelectedIndex = 1;
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbTimeSec.Visible = true;
                cboBuzzerMode.SelectedIndex = 0;
                txtBuzzerTime.Text = buzzerTime.ToString();
            }

            // Manual DO control is locked while any channel has an alarm mode set. It is enabled
            // only when every successful mode read gave 0.
            if (isAlarmedOn)
                panelDO.Enabled = false;
            else
                panelDO.Enabled = true;
            return err;
        }
        /// <summary>
        /// Refreshes cKDO from the current DO state. In offline mode it takes the word last stored
        /// in OffLineDO; otherwise it asks the device. Any status above 0 checks the box.
        /// </summary>
        public short GetAlarmDIOStatus()
        {
            short err = 0;
            
            short chStart = 0;
            short doStatus = 0;
            short diStatus = 0;
            CmdDebug cdTmp = new CmdDebug("GetAlarmStatus_DIO");
            // Cleared so that setting cKDO below is not sent back to the device as a new output
            // command by its change handler.
            activated = false;
            if (gIO.isOffline)
            {
                // Offline there is no device to query, so the last output word written by
                // cKDO_CheckStateChanged stands in as the current state.
                doStatus = (short)OffLineDO;
                err = 0;
            }
            else
            {
                err = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cdTmp, ref chStart, ref doStatus, ref diStatus);
            }
            if (err == 0)
            {
                if (doStatus > 0)
                    cKDO.Checked = true;
                else
                    cKDO.Checked = false;
            }
            // Set again even when the read failed, so later user clicks are handled.
            activated = true;
            return err;
        }
        /// <summary>
        /// Fills an ellipse across the whole picture box in the configured alarm-on or alarm-off
        /// colour. It draws straight onto the control through CreateGraphics rather than in a Paint
        /// handler, so a repaint of the box is not redrawn by this method; the next status poll has
        /// to draw it again.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            SolidBrush newBrush;
            if (onStatus)
            {
                newBrush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                Graphics graphics = pBox.CreateGraphics();
                graphics.FillEllipse(newBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                SolidBrush newBrushOff = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                Graphics graphics = pBox.CreateGraphics();
                graphics.FillEllipse(newBrushOff, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
        }
        /// <summary>
        /// Reads the high and low alarm-active flags in one call (channel argument -1) and paints
        /// each sensor's indicator on or off. A channel number becomes an array index by
        /// subtracting gIO.hiAlmStartCh or gIO.lowAlmStartCh; e.g. with ChHumid 3 and hiAlmStartCh
        /// 0 the humidity high flag is hiStatus[3]. If the call fails, no indicator changes.
        /// activated is false during the call, as in GetAlarmDIOStatus.
        /// </summary>
        private void getDOAlarmON()
        {
            UInt32 hiAlarmOn = 0;
            UInt32 lowAlarmOn = 0;
            byte[] hiStatus = new byte[uiCtrl.AICh];
            byte[] lowStatus = new byte[uiCtrl.AICh];            
            Int16 err = 0;
            CmdDebug cdTmp = new CmdDebug("GetAIAlarmON_HiLo");
            activated = false;
            err = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cdTmp, -1, ref hiAlarmOn, ref lowAlarmOn, hiStatus, lowStatus);
            if (err == 0)
            {
                if (hiStatus[ChPM - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmPM, true);
                else
                    SetAlarmColor(lbHAlarmPM, false);

                // The CO and CO2 indicators are touched only on models with those sensors, using
                // the same substring checks as GetAlarmConfig.
                if (uiCtrl.ID.IndexOf("CL211") >= 0 || uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
                {
                    if (hiStatus[ChCO - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCO, true);
                    else
                        SetAlarmColor(lbHAlarmCO, false);
                }

                if (uiCtrl.ID.IndexOf("CL212") >= 0 || uiCtrl.ID.IndexOf("CL213") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0)
                {
                    if (hiStatus[ChCO2 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCO2, true);
                    else
                        SetAlarmColor(lbHAlarmCO2, false);
                }                
                if (hiStatus[ChHumid - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmHumid, true);
                else
                    SetAlarmColor(lbHAlarmHumid, false);
                // Low flags are offset by their own start channel, so one channel can sit at a
                // different index in lowStatus than in hiStatus.
                if (lowStatus[ChHumid - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmHumid, true);
                else
                    SetAlarmColor(lbLAlarmHumid, false);
                if (hiStatus[ChTempC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempC, true);
                else
                    SetAlarmColor(lbHAlarmTempC, false);
                if (lowStatus[ChTempC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempC, true);
                else
                    SetAlarmColor(lbLAlarmTempC, false);

                if (hiStatus[ChTempF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempF, true);
                else
                    SetAlarmColor(lbHAlarmTempF, false);
                if (lowStatus[ChTempF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempF, true);
                else
                    SetAlarmColor(lbLAlarmTempF, false);

                if (hiStatus[ChDewC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewC, true);
                else
                    SetAlarmColor(lbHAlarmDewC, false);
                if (lowStatus[ChDewC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewC, true);
                else
                    SetAlarmColor(lbLAlarmDewC, false);

                if (hiStatus[ChDewF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewF, true);
                else
                    SetAlarmColor(lbHAlarmDewF, false);
                if (lowStatus[ChDewF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewF, true);
                else
                    SetAlarmColor(lbLAlarmDewF, false);

            }
            activated = true;
        }
        private bool UpdateSystem()
        {
            bool bRet = false;
            Int16 err=0;
            if (err == 0)
                bRet = true;
            return bRet;
        }
        /// <summary>
        /// Reads the buzzer interval and shows it on the second set of buzzer controls (cboBuzzer,
        /// txtBuzzer, lbSec). It uses the same above-250 rule as GetAlarmConfig, and its error code
        /// is not looked at.
        /// </summary>
        private void LoadSystem()
        {
            short err = 0;
            CmdDebug cdTmp = new CmdDebug("GetBuzzerInterval");
            short buzzerTime = 0;
            err = AIProtocol.GetDL30xBuzzer(gIO, ref cdTmp, ref buzzerTime);
            if (buzzerTime > 250)
            {
                txtBuzzer.Visible = false;
                lbSec.Visible = false;
                cboBuzzer.SelectedIndex = 1;
            }
            else
            {
                txtBuzzer.Visible = true;
                lbSec.Visible = true;
                cboBuzzer.SelectedIndex = 0;
                txtBuzzer.Text = buzzerTime.ToString();
            }

        }
        /// <summary>
        /// Records the current cKDO state as the power-on bit of each DO channel, then writes the
        /// power-on and safe words to the device. ckbox has one entry, so the loop expects
        /// uiCtrl.DOCh to be at most 1.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            CheckBox[] ckbox = {cKDO};
            int idxCKBox = 0;
            // doBit is replaced with a fresh array sized to the DO count. It is the same shared
            // field that cKDO_CheckStateChanged fills and packs.
            doBit = new byte[uiCtrl.DOCh];
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (idxCKBox = 0; idxCKBox < uiCtrl.DOCh; idxCKBox++)
                {
                    if (ckbox[idxCKBox].Checked)
                        doBit[idxCKBox] = 1;
                    else
                        doBit[idxCKBox] = 0;
                    // Only powerOnBit changes; safeBit keeps its last loaded value, so
                    // SetPowerOnSafeValue sends it again unchanged.
                    powerOnBit[idxCKBox] = doBit[idxCKBox];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Mirror of btnPowerOn_Click that records the checkbox state into safeBit and leaves
        /// powerOnBit as last loaded.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int idxCKBox = 0;
            CheckBox[] ckbox = { cKDO };
            doBit = new byte[uiCtrl.DOCh];
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (idxCKBox = 0; idxCKBox < uiCtrl.DOCh; idxCKBox++)
                {
                    if (ckbox[idxCKBox].Checked)
                        doBit[idxCKBox] = 1;
                    else
                        doBit[idxCKBox] = 0;
                    safeBit[idxCKBox] = doBit[idxCKBox];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Packs powerOnBit and safeBit into words, with element idx becoming bit idx; e.g. for two
        /// channels, powerOnBit {1,0} gives powerValue 1 and {0,1} gives 2. The shifted values are
        /// added rather than ORed, so each element must be 0 or 1. On success both words are
        /// cached, and GetPowerOnSafeConfig reads them back so the arrays and cKDO show what the
        /// device stored.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short err = 0;
            CmdDebug cdTmp = new CmdDebug("SetPower_Safe_AI");
            UInt16 powerValue = 0;
            UInt16 safeValue = 0;
            for (int idx = 0; idx < uiCtrl.DOCh; idx++)
            {
                powerValue = (UInt16)(powerValue + (powerOnBit[idx] << idx));
            }
            for (int idx = 0; idx < uiCtrl.DOCh; idx++)
            {
                safeValue = (UInt16)(safeValue + (safeBit[idx] << idx));
            }

            // The device takes both words in one call, which is why each button handler sends the
            // word it did not change as well.
            err = AIProtocol.SetPower_Safe_AI(gIO, ref cdTmp,
                powerValue,
                safeValue);
            if (err == 0)
            {
                powerONValue = powerValue;
                this.safeValue = safeValue;
                GetPowerOnSafeConfig();
            }
            return err;
        }
        /// <summary>
        /// Reads the power-on and safe words from the device, caches them, fills powerOnBit and
        /// safeBit from them, and shows in cKDO the setting picked by rdo_PO or rdo_SA. The cached
        /// fields and the arrays are overwritten even when the read returns an error.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short err = 0;
            UInt16 powerValue = 0;
            UInt16 safeValue = 0;
            CmdDebug cdTmp = new CmdDebug("GetPower_Safe_AI");
            err = AIProtocol.GetPower_Safe_AI(gIO, ref cdTmp,
                ref powerValue,
                ref safeValue);
            powerONValue = powerValue;
            this.safeValue = safeValue;

            //transfer to byte array
            Var.toBinary((uint)powerValue, gIO.module.doCh, powerOnBit);
            Var.toBinary((uint)safeValue, gIO.module.doCh, safeBit);
            //show the status
            for(short idx=0; idx<uiCtrl.DOCh; idx++)
                if (rdo_PO.Checked)
                {
                    // Each pass writes the single cKDO box, so the bit of the last channel is the
                    // one left showing.
                    if(powerOnBit[idx]==1)
                        cKDO.Checked = true;
                    else
                        cKDO.Checked = false;
                }
                else if (rdo_SA.Checked)
                {
                    if (safeBit[idx] == 1)
                        cKDO.Checked = true;
                    else
                        cKDO.Checked = false;
                }
                
            
            return err;
        }
        /// <summary>
        /// Sends the checkbox state to the device as a live DO output. It does so only when the
        /// change came from the user (activated), the manual panel is enabled and the DO radio
        /// button is selected. Devices with useProtocol above 0 get channel 0 and its single bit;
        /// others get channel -1 and the whole packed word. Offline, the packed word is also kept
        /// in OffLineDO so GetAlarmDIOStatus can show it again.
        /// </summary>
        private void cKDO_CheckStateChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady() && panelDO.Enabled == true && rdo_DO.Checked == true)
                {
                    Int16 err = 0;
                    Int16 ch = 0;
                    CmdDebug cdTmp = new CmdDebug("");
                    cdTmp = new CmdDebug("AI_DOOutput");
                    Int16 outValue = 0;
                    // Only element 0 comes from the checkbox; any other doBit elements keep what
                    // the power-on or safe button last put there.
                    if (cKDO.Checked)
                        doBit[0] = 1;
                    else
                        doBit[0] = 0;
                    for (int idx = 0; idx < uiCtrl.DOCh; idx++)
                    {
                        // Packed the same way as in SetPowerOnSafeValue, so a single checked
                        // channel gives 1.
                        outValue = (Int16)(outValue + (doBit[idx] << idx));
                    }
                    if (gIO.useProtocol > 0)
                        AIProtocol.SetAI_DOOutput(gIO, ref cdTmp, ch, doBit[ch]);                    
                    else
                        AIProtocol.SetAI_DOOutput(gIO, ref cdTmp, -1, outValue);                    
                    if (gIO.isOffline)
                        OffLineDO = (uint)outValue;
                }
                Var.waitFlag = false;
            }
        }
        /// <summary>
        /// Switches the DO section between views. Live output (rdo_DO) enables the power-on and
        /// safe buttons and reads the current output. The power-on or safe view disables those
        /// buttons and shows the stored setting. With no radio button checked it only reads the
        /// current output.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (rdo_DO.Checked)
            {
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;
                GetAlarmDIOStatus();
            }
            else if (rdo_PO.Checked || rdo_SA.Checked)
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
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double nfOffset = Convert.ToDouble(txtHumidityOffset.Text);
                if (rdo1th.Checked)
                    nfOffset = nfOffset + 1;
                else
                    nfOffset = nfOffset + 0.1;
                Int16 err = 0;
                CmdDebug cdTmp = new CmdDebug("SetHumidityOffset");
                err = AIProtocol.SetSensorOffset(gIO, ref cdTmp, nfOffset, SensorType.Humid);
                if (err == 0)
                    GetHumidityOffset();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Formats the offset with Utility.Double2Str(…, 3, 2), the same format as the temperature
        /// offset. A failed read leaves the box text as it was.
        /// </summary>
        private void GetHumidityOffset()
        {
            double nfOffset = 0;
            Int16 err = 0;
            CmdDebug cdTmp = new CmdDebug("");
            err = AIProtocol.GetSensorOffset(gIO,ref cdTmp,ref nfOffset,SensorType.Humid);
            if (err == 0)
                txtHumidityOffset.Text = Utility.Double2Str(nfOffset, 3, 2);
        }
        /// <summary>
        /// Mirror of btnHumidityUp_Click that subtracts 1 or 0.1.
        /// </summary>
        private void btnHumidityDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double nfOffset = Convert.ToDouble(txtHumidityOffset.Text);
                if (rdo1th.Checked)
                    nfOffset = nfOffset - 1;
                else
                    nfOffset = nfOffset - 0.1;
                Int16 err = 0;
                CmdDebug cdTmp = new CmdDebug("SetHumidityOffset");
                err = AIProtocol.SetSensorOffset(gIO, ref cdTmp, nfOffset, SensorType.Humid);
                if (err == 0)
                    GetHumidityOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Uses the same step rule as the humidity buttons on txtTemperatureOffset, then reads the
        /// stored value back through GetTemperatureOffset.
        /// </summary>
        private void btnTemperatureUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double nfOffset = Convert.ToDouble(txtTemperatureOffset.Text);
                if (rdo1th.Checked)
                    nfOffset = nfOffset + 1;
                else
                    nfOffset = nfOffset + 0.1;
                Int16 err = 0;
                CmdDebug cdTmp = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cdTmp, nfOffset, SensorType.Temp);
                if (err == 0)
                    GetTemperatureOffset();
            }
            Var.waitFlag = false;
        }
        private void GetTemperatureOffset()
        {
            double nfOffset = 0;
            Int16 err = 0;
            CmdDebug cdTmp = new CmdDebug("GetTemperatureOffset");
            err = AIProtocol.GetSensorOffset(gIO, ref cdTmp, ref nfOffset, SensorType.Temp);
            if (err == 0)
                txtTemperatureOffset.Text = Utility.Double2Str(nfOffset,3,2);
        }
        /// <summary>
        /// Mirror of btnTemperatureUp_Click that subtracts the step.
        /// </summary>
        private void btnTemperatureDown_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double nfOffset = Convert.ToDouble(txtTemperatureOffset.Text);
                if (rdo1th.Checked)
                    nfOffset = nfOffset - 1;
                else
                    nfOffset = nfOffset - 0.1;
                Int16 err = 0;
                CmdDebug cdTmp = new CmdDebug("SetHumidityOffset");
                AIProtocol.SetSensorOffset(gIO, ref cdTmp, nfOffset, SensorType.Temp);
                if (err == 0)
                    GetTemperatureOffset();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Shared click handler for the high-latch clear buttons. The Tag text of the button picks
        /// the channel, and the argument 1 selects the high latch. A Tag not listed here sends
        /// nothing. The sender must be a Button with a non-null Tag, or the cast or ToString
        /// throws.
        /// </summary>
        private void Clear_High_Latch(object sender, EventArgs e)
        {
            string strSensor = ((Button)sender).Tag.ToString();
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cdTmp = new CmdDebug("");
                switch (strSensor)
                {
                    case "PM":
                        cdTmp = new CmdDebug("Clear_PM_High_Latch");
                        AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 1, ChPM);
                        break;
                    case "CO":
                        cdTmp = new CmdDebug("Clear_CO_High_Latch");
                        AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 1, ChCO);
                        break;
                    case "CO2":
                        cdTmp = new CmdDebug("Clear_CO2_High_Latch");
                        AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 1, ChCO2);
                        break;
                    case "Humidity":
                        cdTmp = new CmdDebug("Clear_Humidity_High_Latch");
                        AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 1, ChHumid);
                        break;
                    case "TemperatureC":
                        cdTmp = new CmdDebug("Clear_Temperature_High_Latch");
                        AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 1, ChTempC);
                        break;
                    case "TemperatureF":
                        cdTmp = new CmdDebug("Clear_Temperature_High_Latch");
                        AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 1, ChTempF);
                        break;
                    case "DewC":
                        cdTmp = new CmdDebug("Clear_Dew_High_Latch");
                        AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 1, ChDewC);
                        break;
                    case "DewF":
                        cdTmp = new CmdDebug("Clear_Dew_High_Latch");
                        AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 1, ChDewF);
                        break;

                }
            }
                Var.waitFlag = false;
        }

        /// <summary>
        /// Same as Clear_High_Latch, but with argument 0 for the low latch. It handles the Tags PM,
        /// CO2, Humidity, TemperatureC, TemperatureF, DewC and DewF; any other Tag sends nothing.
        /// </summary>
        private void Clear_Low_Latch(object sender, EventArgs e)
        {
            string strSensor = ((Button)sender).Tag.ToString();
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                CmdDebug cdTmp = new CmdDebug("");
                switch (strSensor)
                {
                    case "PM":
                    cdTmp = new CmdDebug("Clear_PM_Low_Latch");
                    AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 0, ChPM);
                        break;
                    case "CO2":
                    cdTmp = new CmdDebug("Clear_CO2_Low_Latch");
                    AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 0, ChCO2);
                    break;
                case "Humidity":
                    cdTmp = new CmdDebug("Clear_Humidity_Low_Latch");
                    AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 0, ChHumid);
                        break;
                    case "TemperatureC":
                    cdTmp = new CmdDebug("Clear_Temperature_Low_Latch");
                    AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 0, ChTempC);
                        break;
                    case "TemperatureF":
                    cdTmp = new CmdDebug("Clear_Temperature_Low_Latch");
                    AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 0, ChTempF);
                        break;
                    case "DewC":
                    cdTmp = new CmdDebug("Clear_Dew_Low_Latch");
                    AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 0, ChDewC);
                        break;
                    case "DewF":
                    cdTmp = new CmdDebug("Clear_Dew_Low_Latch");
                    AIProtocol.ClearAI_AlarmLatch(gIO, ref cdTmp, 0, ChDewF);
                        break;

                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Index 1 hides the seconds entry, matching how LoadSystem shows intervals above 250; any
        /// other index shows it.
        /// </summary>
        private void cboBuzzer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboBuzzer.SelectedIndex == 1)
            {
                txtBuzzer.Visible = false;
                lbSec.Visible = false;
            }
            else
            {
                txtBuzzer.Visible = true;
                lbSec.Visible = true;
            }
        }
    }
}
