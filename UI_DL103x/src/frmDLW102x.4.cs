/*
 * Reads the alarm set-up and alarm state of a sensor data logger over the `gIO` connection through
 * `AIProtocol`, and shows it on the form. `GetAlarmConfig` fills the limit text boxes and mode
 * combo boxes channel by channel, then locks the digital-output panel when any alarm mode is
 * non-zero. `GetAlarmDIOStatus` and `getDOAlarmON` turn device bit data into check boxes and
 * painted indicator circles, and both clear the shared `activated` flag while they change
 * controls. `UpdateAlarmDO` picks which output view to refresh from the radio buttons, and
 * `SaveOffCmd` writes the recorded offline command list to an INI-style file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmDLW102x : Form
    {
        /// <summary>
        /// Queries the device once per limit and once per mode for every channel this model shows,
        /// always in the same fixed channel order, and copies each successful answer into its
        /// control. The result returns `LANNOTRAErrorCode.NO_ERR` or an error code from only the
        /// last query made. Earlier failures are not reported in the return value; they only leave
        /// their controls unchanged.
        /// </summary>
        public short GetAlarmConfig()
        {
            // Each call below overwrites this value. On a model without "DLW1023" in its ID, the
            // value returned is the dew-point (F) mode read. On a "DLW1023" model, it is the mode
            // read for particle count channel 5.
            short errCode = 0;
            UInt32 secCode = 0;
            byte[] IsEnabled = new byte[7];
            CmdDebug dbgCmd = new CmdDebug("");
            float fLimitW = 0;
            float fLimitU = 0;
            short status = 0;

            float fLimitL = 0;

            // Becomes true as soon as any successfully read channel reports a non-zero alarm mode,
            // and nothing in this method sets it back to false. It decides whether `panelDO` is
            // enabled at the end.
            bool dis_setting = false;

            // Every device query follows the same pattern: a fresh `CmdDebug` labelled for the
            // command is passed by reference, then the protocol call fills an out value and
            // returns an error code.
            dbgCmd = new CmdDebug("Get_WindSpeed_High_AlarmLimit");
            // The fifth argument selects which limit is read: 1 feeds the `txtHLimit*` boxes and 0
            // feeds the `txtLLimit*` boxes throughout this method. The `SensorType` passed here is
            // also passed to `ToSensorStr`, so the value is formatted for the same kind of sensor.
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChWindSpeed, 1, out fLimitW, SensorType.WindSpeed);
            // On any error code the text box keeps whatever it showed before, so stale values can
            // remain visible without any message.
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtHLimitWindSp.Text = Utility.ToSensorStr(fLimitW, SensorType.WindSpeed);
            }
            dbgCmd = new CmdDebug("Get_WindSpeed_ChAlarmMode");
            // The mode comes back as a short and is used directly as a list position.
            errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChWindSpeed, out status);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                // The combo box items must be in the same order as the device's mode codes. A
                // status outside the item range makes WinForms throw `ArgumentOutOfRangeException`
                // here, which aborts the rest of the method.
                cboModeWindSp.SelectedIndex = status;

                // A failed mode read skips this check, so that channel cannot lock the output
                // panel.
                if (status != 0)
                    dis_setting = true;
            }


            // For wind direction, both the low and the high limit are read, unlike wind speed, for
            // which only the high limit is read.
            dbgCmd = new CmdDebug("Get_WindDirect_Low_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChWindDirect, 0, out fLimitW, SensorType.WindDirection);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtLLimitWindDir.Text = Utility.ToSensorStr(fLimitW, SensorType.WindDirection);
            }


            dbgCmd = new CmdDebug("Get_WindDirect_High_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChWindDirect, 1, out fLimitU, SensorType.WindDirection);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtHLimitWindDir.Text = Utility.ToSensorStr(fLimitU, SensorType.WindDirection);
            }
            dbgCmd = new CmdDebug("Get_WindDirect_ChAlarmMode");
            errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChWindDirect, out status);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                cboModeWindDir.SelectedIndex = status;

                if (status != 0)
                    dis_setting = true;
            }
            // The atmospheric-pressure channel exists on the form only for model IDs that contain
            // "DLW1023" anywhere in the string. Other models skip these queries entirely, and
            // their controls are never touched.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbgCmd = new CmdDebug("Get_ATM_Low_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChATM, 0, out fLimitL, SensorType.ATM);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtLLimitATM.Text = Utility.ToSensorStr(fLimitL, SensorType.ATM);
                }
                dbgCmd = new CmdDebug("Get_ATM_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChATM, 1, out fLimitU, SensorType.ATM);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitATM.Text = Utility.ToSensorStr(fLimitU, SensorType.ATM);
                }
                dbgCmd = new CmdDebug("Get_ATM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChATM, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModeATM.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
            }

            // For CO, only a high limit and a mode are read; this form shows no low limit for it.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbgCmd = new CmdDebug("Get_CO_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChCO, 1, out fLimitU, SensorType.CO);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitCO.Text = Utility.ToSensorStr(fLimitU, SensorType.CO);
                }
                dbgCmd = new CmdDebug("Get_CO_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChCO, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModeCO.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
            }
            // CO2 mirrors the CO block: one high limit and one mode, again only on "DLW1023"
            // models.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbgCmd = new CmdDebug("Get_CO2_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChCO2, 1, out fLimitU, SensorType.CO2);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitCO2.Text = Utility.ToSensorStr(fLimitU, SensorType.CO2);
                }
                dbgCmd = new CmdDebug("Get_CO2_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChCO2, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModeCO2.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
            }

            // Humidity is read for every model, high limit first and then low limit.
            dbgCmd = new CmdDebug("Get_Humidity_High_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChHumid, 1, out fLimitU, SensorType.RH);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtHLimitHumid.Text = Utility.ToSensorStr(fLimitU, SensorType.RH);
            }
            dbgCmd = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChHumid, 0, out fLimitL, SensorType.RH);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtLLimitHumid.Text = Utility.ToSensorStr(fLimitL, SensorType.RH);
            }
            dbgCmd = new CmdDebug("Get_Humidity_ChAlarmMode");
            errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChHumid, out status);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                cboModeHumid.SelectedIndex = status;

                if (status != 0)
                    dis_setting = true;
            }


            // The temperature and dew-point channels that follow all pass
            // `SensorType.Temperature`. `ToSensorStr` therefore formats them alike, and only the
            // channel number decides which reading is fetched.
            dbgCmd = new CmdDebug("Get_Temperature_High_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChTempC, 1, out fLimitU, SensorType.Temperature);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtHLimitTempC.Text = Utility.ToSensorStr(fLimitU, SensorType.Temperature);
            }
            dbgCmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChTempC, 0, out fLimitL, SensorType.Temperature);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtLLimitTempC.Text = Utility.ToSensorStr(fLimitL, SensorType.Temperature);
            }
            dbgCmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChTempC, out status);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                cboModeTempC.SelectedIndex = status;

                if (status != 0)
                    dis_setting = true;
            }

            // The Fahrenheit channel has its own limit boxes and mode combo, filled from `ChTempF`
            // in the same high, low, mode order.
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChTempF, 1, out fLimitU, SensorType.Temperature);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtHLimitTempF.Text = Utility.ToSensorStr(fLimitU, SensorType.Temperature);
            }
            dbgCmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChTempF, 0, out fLimitL, SensorType.Temperature);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtLLimitTempF.Text = Utility.ToSensorStr(fLimitL, SensorType.Temperature);
            }
            dbgCmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChTempF, out status);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                cboModeTempF.SelectedIndex = status;

                if (status != 0)
                    dis_setting = true;
            }

            // Dew point in Celsius uses the temperature sensor type for formatting, with its own
            // channel `ChDewC`.
            dbgCmd = new CmdDebug("Get_Dew_High_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChDewC, 1, out fLimitU, SensorType.Temperature);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtHLimitDewC.Text = Utility.ToSensorStr(fLimitU, SensorType.Temperature);
            }
            dbgCmd = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChDewC, 0, out fLimitL, SensorType.Temperature);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtLLimitDewC.Text = Utility.ToSensorStr(fLimitL, SensorType.Temperature);
            }
            dbgCmd = new CmdDebug("Get_Temperature_ChAlarmMode");
            errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChDewC, out status);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                cboModeDewC.SelectedIndex = status;

                if (status != 0)
                    dis_setting = true;
            }

            // The dew point in Fahrenheit is the last block read for models without "DLW1023" in
            // their ID.
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChDewF, 1, out fLimitU, SensorType.Temperature);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtHLimitDewF.Text = Utility.ToSensorStr(fLimitU, SensorType.Temperature);
            }
            dbgCmd = new CmdDebug("Get_Dew_Low_AlarmLimit");
            errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChDewF, 0, out fLimitL, SensorType.Temperature);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                txtLLimitDewF.Text = Utility.ToSensorStr(fLimitL, SensorType.Temperature);
            }
            dbgCmd = new CmdDebug("Get_Dew_ChAlarmMode");
            errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChDewF, out status);
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                cboModeDewF.SelectedIndex = status;

                if (status != 0)
                    dis_setting = true;
            }
            // Light level (`ChLux`) has both limits read, and its mode goes into `cboLux`.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbgCmd = new CmdDebug("Get_LUX_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChLux, 1, out fLimitU, SensorType.Lux);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitLux.Text = Utility.ToSensorStr(fLimitU, SensorType.Lux);
                }

                dbgCmd = new CmdDebug("Get_ATM_Low_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChLux, 0, out fLimitL, SensorType.Lux);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtLLimitLux.Text = Utility.ToSensorStr(fLimitL, SensorType.Lux);
                }
                dbgCmd = new CmdDebug("Get_ATM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChLux, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboLux.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
            }

            // Altitude also has both limits and a mode read; its mode goes into `cboAlti`.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbgCmd = new CmdDebug("Get_ALTITUDE_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChAlti, 1, out fLimitU, SensorType.Altitude);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitAlti.Text = Utility.ToSensorStr(fLimitU, SensorType.Altitude);
                }

                dbgCmd = new CmdDebug("Get_ALTITUDE_Low_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChAlti, 0, out fLimitL, SensorType.Altitude);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtLLimitAlti.Text = Utility.ToSensorStr(fLimitL, SensorType.Altitude);
                }
                dbgCmd = new CmdDebug("Get_ALTITUDE_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChAlti, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboAlti.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
            }

            // The PM2.5, PM1 and PM10 channels and the six particle-count channels each get one
            // high limit and one mode, nine channels in all, read in a fixed order.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                dbgCmd = new CmdDebug("Get_PM_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChPM25, 1, out fLimitU, SensorType.PM2dot5);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitPM25.Text = Utility.ToSensorStr(fLimitU, SensorType.PM2dot5);
                }
                dbgCmd = new CmdDebug("Get_PM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChPM25, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModePM25.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
                dbgCmd = new CmdDebug("Get_PM_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChPM1, 1, out fLimitU, SensorType.PM1);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitPM1.Text = Utility.ToSensorStr(fLimitU, SensorType.PM1);
                }
                dbgCmd = new CmdDebug("Get_PM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChPM1, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModePM1.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
                dbgCmd = new CmdDebug("Get_PM_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChPM10, 1, out fLimitU, SensorType.PM10);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitPM10.Text = Utility.ToSensorStr(fLimitU, SensorType.PM10);
                }
                dbgCmd = new CmdDebug("Get_PM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChPM10, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModePM10.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
                dbgCmd = new CmdDebug("Get_PM_High_AlarmLimit");
                // All six particle-count channels share `SensorType.ParticleCount` for formatting
                // and differ only by channel constant and target controls.
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChPCnt0, 1, out fLimitU, SensorType.ParticleCount);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitPMCnt0.Text = Utility.ToSensorStr(fLimitU, SensorType.ParticleCount);
                }
                dbgCmd = new CmdDebug("Get_PM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChPCnt0, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModePMCnt0.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
                dbgCmd = new CmdDebug("Get_PM_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChPCnt1, 1, out fLimitU, SensorType.ParticleCount);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitPMCnt1.Text = Utility.ToSensorStr(fLimitU, SensorType.ParticleCount);
                }
                dbgCmd = new CmdDebug("Get_PM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChPCnt1, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModePMCnt1.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
                dbgCmd = new CmdDebug("Get_PM_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChPCnt2, 1, out fLimitU, SensorType.ParticleCount);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitPMCnt2.Text = Utility.ToSensorStr(fLimitU, SensorType.ParticleCount);
                }
                dbgCmd = new CmdDebug("Get_PM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChPCnt2, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModePMCnt2.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
                dbgCmd = new CmdDebug("Get_PM_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChPCnt3, 1, out fLimitU, SensorType.ParticleCount);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitPMCnt3.Text = Utility.ToSensorStr(fLimitU, SensorType.ParticleCount);
                }
                dbgCmd = new CmdDebug("Get_PM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChPCnt3, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModePMCnt3.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
                dbgCmd = new CmdDebug("Get_PM_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChPCnt4, 1, out fLimitU, SensorType.ParticleCount);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitPMCnt4.Text = Utility.ToSensorStr(fLimitU, SensorType.ParticleCount);
                }
                dbgCmd = new CmdDebug("Get_PM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChPCnt4, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModePMCnt4.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
                dbgCmd = new CmdDebug("Get_PM_High_AlarmLimit");
                errCode = AIProtocol.GetSensorAlarmLimit(gIO, ref dbgCmd, ChPCnt5, 1, out fLimitU, SensorType.ParticleCount);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    txtHLimitPMCnt5.Text = Utility.ToSensorStr(fLimitU, SensorType.ParticleCount);
                }
                dbgCmd = new CmdDebug("Get_PM_ChAlarmMode");
                errCode = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbgCmd, ChPCnt5, out status);
                if (errCode == LANNOTRAErrorCode.NO_ERR)
                {
                    cboModePMCnt5.SelectedIndex = status;

                    if (status != 0)
                        dis_setting = true;
                }
            }

            // The output controls are usable only while every successfully read channel has mode
            // 0. For example, if humidity reports mode 2, the panel is disabled even when all
            // other modes are 0.
            if (dis_setting) panelDO.Enabled = false;
            else panelDO.Enabled = true;

            // The caller sees success when the final query succeeded, even if earlier ones failed.
            return errCode;
        }


        /// <summary>
        /// Shows the current state of the digital outputs as check boxes. When the connection is
        /// online the state comes from the device; when offline it comes from the locally kept
        /// `OffLineDO` value. Returns the error code of the device read, or `NO_ERR` when offline.
        /// </summary>
        public short GetAlarmDIOStatus()
        {
            // There are exactly four boxes, so the loop below needs `gIO.module.doCh` to be at
            // most 4. A larger count would index past this array and throw.
            CheckBox[] cDO = { this.cKDO0, this.cKDO1, this.cKDO2, this.cKDO3 };
            short errCode = 0;
            short tmp1 = 0, tmp2 = 0;
            short almDO = 0;
            CmdDebug dbgCmd = new CmdDebug("GetAlarmStatus_DIO");

            // Stays false while the check boxes are changed from code, and is set back to true at
            // the end on both the success and error paths. An exception in between would leave it
            // false.
            activated = false;

            // Offline mode fabricates success and takes the output bits from `OffLineDO`. Online,
            // the device call returns three values, but only the middle one (`almDO`) is used
            // here.
            if (gIO.isOffline)
            {
                almDO = (short)OffLineDO;
                errCode = LANNOTRAErrorCode.NO_ERR;
            }
            else
                errCode = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref dbgCmd, out tmp1, out almDO, out tmp2);
            // On a failed read no box is changed, so the boxes keep their last shown state.
            if (errCode == LANNOTRAErrorCode.NO_ERR)
            {
                // Splits the 16-bit output word into `doCh` entries of the shared `doBit` buffer.
                // The buffer must already hold at least `doCh` elements.
                Protocol.toBinary((ushort)almDO, gIO.module.doCh, doBit);

                // Any positive entry checks its box, and zero clears it. Outputs beyond `doCh` are
                // left as they were.
                for (int i = 0; i < gIO.module.doCh; i++)
                {
                    if (doBit[i] > 0)
                    {
                        cDO[i].Checked = true;
                    }
                    else
                    {
                        cDO[i].Checked = false;
                    }
                }
            }

            // Restored here on every path that returns normally.
            activated = true;
            return errCode;
        }

        /// <summary>
        /// Paints a filled circle that covers the whole picture box. Its colour comes from the
        /// global on or off RGB triple in `Var`, drawn fully opaque.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            SolidBrush brush;
            Graphics graph;

            if (onStatus)
            {
                brush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                // Drawing goes straight to the control's surface through `CreateGraphics`, so it
                // is not kept. When the PictureBox repaints for any reason, the circle disappears
                // unless this method runs again.
                graph = pBox.CreateGraphics();
                graph.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                brush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                graph = pBox.CreateGraphics();
                graph.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            // Both GDI objects are created on every call, so both are released here to avoid
            // leaking handles when the alarm display refreshes repeatedly.
            graph.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Fetches the high-alarm and low-alarm flags for all analog channels in one call, then
        /// colours each channel's high and low indicator: on colour when its flag byte is positive,
        /// off colour otherwise. Indicators for channels present only on "DLW1023" models are
        /// touched only for those models.
        /// </summary>
        private void getDOAlarmON()
        {
            short errCode = 0;
            short commError = 0;
            UInt32 OrLevelMask = 0, AndLevelMask = 0;
            // One flag byte per analog channel. The protocol call fills these caller-owned arrays
            // in place.
            byte[] hiMask = new byte[uiCtrl.AICh];
            byte[] loMask = new byte[uiCtrl.AICh];
            short Vaules = 0;

            CmdDebug dbgCmd = new CmdDebug("GetAIAlarmON_HiLo");

            // The same flag convention as in `GetAlarmDIOStatus`: false while the indicators are
            // updated, true afterwards.
            activated = false;

            // If this call fails, the whole block is skipped, and every indicator keeps its
            // previous colour.
            Vaules = AIProtocol.GetAIAlarmON_HiLo(gIO, ref dbgCmd, -1, out OrLevelMask, out AndLevelMask, hiMask, loMask);
            if (Vaules == LANNOTRAErrorCode.NO_ERR)
            {
                // Channel numbers are turned into array positions by subtracting the device's
                // first high-alarm channel. For example, with `hiAlmStartCh` equal to 2 and a
                // channel constant of 5, the flag is read from `hiMask[3]`. Low alarms use
                // `lowAlmStartCh` in the same way. A channel below the start value would give a
                // negative index and throw.
                if (hiMask[ChWindSpeed - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmWindSp, true);
                else
                    SetAlarmColor(lbHAlarmWindSp, false);

                //--->  WindDirect
                if (hiMask[ChWindDirect - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmWindDir, true);
                else
                    SetAlarmColor(lbHAlarmWindDir, false);

                // Atmospheric pressure shows both a low and a high indicator, but only on
                // "DLW1023" models, matching the limits read in `GetAlarmConfig`.
                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    //--->  ATM
                    if (loMask[ChATM - gIO.lowAlmStartCh] > 0)
                        SetAlarmColor(lbLAlarmATM, true);
                    else
                        SetAlarmColor(lbLAlarmATM, false);

                    if (hiMask[ChATM - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmATM, true);
                    else
                        SetAlarmColor(lbHAlarmATM, false);
                }

                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    //--->  CO
                    if (hiMask[ChCO - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCO, true);
                    else
                        SetAlarmColor(lbHAlarmCO, false);
                }

                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    //--->  CO2
                    if (hiMask[ChCO2 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCO2, true);
                    else
                        SetAlarmColor(lbHAlarmCO2, false);
                }

                //--->  Humid
                if (hiMask[ChHumid - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmHumid, true);
                else
                    SetAlarmColor(lbHAlarmHumid, false);

                //--->  WindDirect
                if (loMask[ChWindDirect - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmWindDir, true);
                else
                    SetAlarmColor(lbLAlarmWindDir, false);

                // The low indicators for humidity, temperature and dew point are updated for every
                // model, next to their high indicators.
                if (loMask[ChHumid - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmHumid, true);
                else
                    SetAlarmColor(lbLAlarmHumid, false);

                //--->  TempC
                if (hiMask[ChTempC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempC, true);
                else
                    SetAlarmColor(lbHAlarmTempC, false);

                if (loMask[ChTempC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempC, true);
                else
                    SetAlarmColor(lbLAlarmTempC, false);

                //--->  TempF
                if (hiMask[ChTempF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempF, true);
                else
                    SetAlarmColor(lbHAlarmTempF, false);

                if (loMask[ChTempF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempF, true);
                else
                    SetAlarmColor(lbLAlarmTempF, false);

                //--->  DewC
                if (hiMask[ChDewC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewC, true);
                else
                    SetAlarmColor(lbHAlarmDewC, false);

                if (loMask[ChDewC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewC, true);
                else
                    SetAlarmColor(lbLAlarmDewC, false);

                //--->  DewF
                if (hiMask[ChDewF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewF, true);
                else
                    SetAlarmColor(lbHAlarmDewF, false);

                if (loMask[ChDewF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewF, true);
                else
                    SetAlarmColor(lbLAlarmDewF, false);

                // Light level and altitude each have both low and high indicators, gated by the
                // model ID.
                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    //--->  LUX
                    if (loMask[ChLux - gIO.lowAlmStartCh] > 0)
                        SetAlarmColor(lbLAlarmLux, true);
                    else
                        SetAlarmColor(lbLAlarmLux, false);

                    if (hiMask[ChLux - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmLux, true);
                    else
                        SetAlarmColor(lbHAlarmLux, false);
                }

                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    //--->  Alti
                    if (loMask[ChAlti - gIO.lowAlmStartCh] > 0)
                        SetAlarmColor(lbLAlarmAlti, true);
                    else
                        SetAlarmColor(lbLAlarmAlti, false);

                    if (hiMask[ChAlti - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmAlti, true);
                    else
                        SetAlarmColor(lbHAlarmAlti, false);
                }

                // The PM and particle-count channels have only high indicators, matching the
                // high-only limits read for them in `GetAlarmConfig`.
                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    //--->  PM2.5
                    if (hiMask[ChPM25 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmPM25, true);
                    else
                        SetAlarmColor(lbHAlarmPM25, false);

                    //--->  PM1
                    if (hiMask[ChPM1 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmPM1, true);
                    else
                        SetAlarmColor(lbHAlarmPM1, false);

                    //--->  PM10
                    if (hiMask[ChPM10 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmPM10, true);
                    else
                        SetAlarmColor(lbHAlarmPM10, false);

                    //--->  Particle count 0
                    if (hiMask[ChPCnt0 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCnt0, true);
                    else
                        SetAlarmColor(lbHAlarmCnt0, false);

                    //--->  Particle count 1
                    if (hiMask[ChPCnt1 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCnt1, true);
                    else
                        SetAlarmColor(lbHAlarmCnt1, false);

                    //--->  Particle count 2
                    if (hiMask[ChPCnt2 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCnt2, true);
                    else
                        SetAlarmColor(lbHAlarmCnt2, false);

                    //--->  Particle count 3
                    if (hiMask[ChPCnt3 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCnt3, true);
                    else
                        SetAlarmColor(lbHAlarmCnt3, false);

                    //--->  Particle count 4
                    if (hiMask[ChPCnt4 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCnt4, true);
                    else
                        SetAlarmColor(lbHAlarmCnt4, false);

                    //--->  Particle count 5
                    if (hiMask[ChPCnt5 - gIO.hiAlmStartCh] > 0)
                        SetAlarmColor(lbHAlarmCnt5, true);
                    else
                        SetAlarmColor(lbHAlarmCnt5, false);
                }
            }
            // Set back to true even when the mask read failed.
            activated = true;
        }

        /// <summary>
        /// Refreshes the output area according to which radio button is selected. Direct output
        /// mode enables the power-on and safe-value buttons and reads the live output state.
        /// Power-on or safe-value mode disables those buttons and loads that configuration instead.
        /// With no radio button checked, it falls back to reading the live output state and leaves
        /// the button states alone.
        /// </summary>
        public void UpdateAlarmDO()
        {
            // `rdo_DO` is tested first, so if more than one radio button were checked, direct
            // output mode would win.
            if (rdo_DO.Checked)
            {
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;
                GetAlarmDIOStatus();
            }
            else if (rdo_PO.Checked || rdo_SA.Checked)
            {
                // The buttons are disabled before `GetPowerOnSafeConfig` runs, so they stay
                // disabled even if that read fails.
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                GetPowerOnSafeConfig();
            }
            else
            {
                // Same read as the first branch, but the enabled state of the two buttons is not
                // changed here.
                GetAlarmDIOStatus();
            }
        }

        /// <summary>
        /// Writes the commands recorded for offline use to an INI-style file named after the
        /// connection's I/O parameters. It does this only when `gIO.useProtocol` is below 1;
        /// otherwise nothing is written. Each call replaces the file's previous contents rather
        /// than appending to it.
        /// </summary>
        public void SaveOffCmd()
        {
            // For any `useProtocol` value of 1 or more, the method returns without touching the
            // file system.
            if (gIO.useProtocol < 1)
            {
                // The target folder is the shared `Document.searchResultPath`, and the file name
                // is the `ToIOParameter` string plus ".ini". Two connections that produce the same
                // parameter string therefore write to the same file.
                string inPath = Document.searchResultPath;
                string fileName = Utility.ToIOParameter(gIO) + ".ini";
                Log offlog = new Log(inPath, fileName);
                // The file is opened in overwrite mode with "[SYSTEM]" passed as the opening text,
                // before the lines collected below are written.
                offlog.OpenOverwrite("[SYSTEM]");

                List<string> list = new List<string>();
                list.Add("[COMMENTS]");
                foreach (string s in OffLineIO.INIComment)
                    list.Add(s);

                int idx = 0;
                string tmpCmd;

                // The count is written in hexadecimal without a prefix. For example, 26 recorded
                // commands give "TOTAL=1A", so any reader of this file must parse the count as
                // hex.
                list.Add("TOTAL=" + String.Format("{0:X}", gIO.offlineCmdList.Count));
                foreach (string mCmd in gIO.offlineCmdList)
                {
                    // Titles are matched to commands by position. `offlineTitleList` must hold at
                    // least as many entries as `offlineCmdList`, or indexing throws partway
                    // through, before anything from the list has been written.
                    tmpCmd = String.Format("{0}={1}", gIO.offlineTitleList[idx], mCmd);
                    list.Add(tmpCmd);
                    idx++;
                }
                // All collected lines (the comments section, the count, and one title=command line
                // per entry) are handed over in a single call, in the order they were added.
                offlog.Overwrite(list);
            }
        }

        /// <summary>
        /// Shows the given text in the form's status bar, replacing whatever was shown before.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        private void InitRange()
        {
        }
    }
}
