/*
 * Sends the alarm settings typed into the form to the device, one sensor channel at a time,
 * through AIProtocol calls that all share the gIO connection. For each channel it reads the mode
 * combo box, disables the channel's alarm when index 0 is selected and otherwise enables it with a
 * letter taken from the mode table, then parses the limit text boxes, adjusts the numbers and
 * sends them as low (0) or high (1) limits tagged with a SensorType. The wind, humidity,
 * temperature and dew point blocks run unconditionally, while pressure, rain, accumulated rain,
 * lux, altitude and the PM and particle-count blocks run only when uiCtrl.ID contains "DLW1120".
 * Several blocks write the adjusted number back into their text box so the form shows what was
 * sent, and the method ends by calling GetAlarmConfig after every channel has been handled.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmDLW112x : Form
    {
        #region "Alarm"
        /// <summary>
        /// Runs straight through with no early return, so every applicable channel block executes
        /// in the fixed order below whatever earlier AIProtocol calls return; within each block the
        /// mode call always comes before the limit calls.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            // fLimitValue carries high limits and fLimitValue2 low limits; both are reused by
            // every channel, but each block assigns them from its own text box before use, so no
            // value leaks from one channel into the next.
            float fLimitValue = 0.0f;
            float fLimitValue2 = 0.0f;

            // Holds the combo box SelectedIndex, cast to short; it is reassigned at the start of
            // every channel block.
            short alMode = 0;
            // Indexed directly by alMode: index 1 sends "M" and index 2 sends "L". Entry 0 is
            // never reached through the enable path because index 0 takes the disable branch
            // instead.
            string[] mode = { "D", "M", "L" };

            //Call DLL fun.
            short errCode = -1;
            // Every protocol call below gets a fresh CmdDebug labelled with the operation name and
            // passed by ref, so whatever the callee records in it belongs to that one call.
            CmdDebug cmdDebug = new CmdDebug("");

            #region WindSpeed
            //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
            alMode = (short)cboModeWindSp.SelectedIndex;
            // Combo index 0 turns the channel's alarm off; any other index enables it using the
            // matching mode letter.
            if (alMode == 0)
            {
                cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChWindSpeed);
            }
            else
            {
                cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChWindSpeed, mode[alMode]);
            }

            // Wind speed gets only a high limit; a negative entry is raised to 0 and the text box
            // is rewritten, e.g. "-5" is sent as 0 and the box then shows "0".
            fLimitValue = Utility.Str2Float(txtHLimitWindSp.Text);
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            if (fLimitValue < 0.0) fLimitValue = 0.0f;
            txtHLimitWindSp.Text = fLimitValue.ToString();
            // The fourth argument selects the limit, 1 for high and 0 for low, matching the
            // Set_High_AlarmLimit and Set_Low_AlarmLimit labels used throughout.
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChWindSpeed, 1, fLimitValue, SensorType.WinSpeed);
            #endregion WindSpeed

            #region WindDirect
            //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
            alMode = (short)cboModeWindDir.SelectedIndex;
            // Same disable/enable choice as for wind speed, applied to the wind direction channel.
            if (alMode == 0)
            {
                cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChWindDirect);
            }
            else
            {
                cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChWindDirect, mode[alMode]);
            }

            // Low Limit:
            fLimitValue2 = Utility.Str2Float(txtLLimitWindDir.Text);
            // Wind direction sends its low limit before its high limit; both are only floored at
            // 0, with no upper bound applied here.
            if (fLimitValue2 < 0.0) fLimitValue2 = 0.0f;
            txtLLimitWindDir.Text = fLimitValue2.ToString();
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChWindDirect, 0, fLimitValue2, SensorType.WinDirect);

            // High Limit:
            fLimitValue = Utility.Str2Float(txtHLimitWindDir.Text);
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            // The high limit gets the same floor at 0 and write-back as the low limit above.
            if (fLimitValue < 0.0) fLimitValue = 0.0f;
            txtHLimitWindDir.Text = fLimitValue.ToString();
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChWindDirect, 1, fLimitValue, SensorType.WinDirect);
            #endregion WindDirect

            #region ATM
            // Substring test on the unit ID: any ID containing "DLW1120" anywhere matches, and the
            // same test guards six blocks (ATM, Rain, AccuRain, Lux, Altitude, PM), so a change to
            // the model check must be made in all of them.
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModeATM.SelectedIndex;
                // Disabled or enabled with the same index rule as the other channels.
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChATM);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChATM, mode[alMode]);
                }

                // Atmospheric pressure sends its low limit first; like the high limit below, it is
                // clamped into 0 to 1000.
                fLimitValue2 = Utility.Str2Float(txtLLimitATM.Text);
                if (fLimitValue2 < 0.0) fLimitValue2 = 0.0f;
                // Upper clamp for pressure, e.g. 1200 is sent as 1000 and the text box then shows
                // "1000"; -2 becomes 0.
                if (fLimitValue2 > 1000.0) fLimitValue2 = 1000.0f;
                txtLLimitATM.Text = fLimitValue2.ToString();
                cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChATM, 0, fLimitValue2, SensorType.ATM);

                // The high limit is clamped into the same 0 to 1000 range independently, so
                // nothing here stops the high limit from ending up below the low limit.
                fLimitValue = Utility.Str2Float(txtHLimitATM.Text);
                if (fLimitValue < 0.0) fLimitValue = 0.0f;
                if (fLimitValue > 1000.0) fLimitValue = 1000.0f;
                txtHLimitATM.Text = fLimitValue.ToString();
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChATM, 1, fLimitValue, SensorType.ATM);
            }
            #endregion ATM

            #region Rain
            // Rain intensity is handled only for units whose ID contains "DLW1120".
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModeRain.SelectedIndex;
                // Same index rule as the other channels: 0 disables, any other index enables with
                // its mode letter.
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChRain);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChRain, mode[alMode]);
                }

                // Rain intensity sends only a high limit, clamped into 0 to 9999, e.g. 12000 is
                // sent as 9999 and written back to the box.
                fLimitValue = Utility.Str2Float(txtHLimitRain.Text);
                if (fLimitValue < 0.0) fLimitValue = 0.0f;
                if (fLimitValue > 9999.0) fLimitValue = 9999.0f;
                txtHLimitRain.Text = fLimitValue.ToString();
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChRain, 1, fLimitValue, SensorType.RainInsensity);
            }
            #endregion Rain

            #region AccuRain
            // Accumulated rain is also guarded by the "DLW1120" ID test.
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModeAccuRain.SelectedIndex;
                // Disabled or enabled with the same index rule.
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChAccuRain);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChAccuRain, mode[alMode]);
                }

                // Accumulated rain has only a high limit and only a lower bound of 0; large values
                // pass unchanged.
                fLimitValue = Utility.Str2Float(txtHLimitAccuRain.Text);
                if (fLimitValue < 0.0) fLimitValue = 0.0f;
                txtHLimitAccuRain.Text = fLimitValue.ToString();
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChAccuRain, 1, fLimitValue, SensorType.RainAmount);
            }
            #endregion AccuRain

            #region Humidity
            //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
            alMode = (short)cboModeHumid.SelectedIndex;
            // Humidity runs for every unit, with the same disable/enable rule.
            if (alMode == 0)
            {
                cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChHumid);
            }
            else
            {
                cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChHumid, mode[alMode]);
            }

            // High Limit:
            fLimitValue = Utility.Str2Float(txtHLimitHumid.Text);
            // When gIO.useProtocol is above 0 the limit is scaled by 100 before sending, e.g. 65.5
            // becomes 6550; otherwise it is sent as typed. There is no clamp or write-back, so the
            // text box keeps the unscaled number.
            if (gIO.useProtocol > 0) fLimitValue *= 100.0f;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            // Humidity, like the temperature and dew point channels, sends its high limit before
            // its low limit, the reverse of the wind direction, pressure and lux order.
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChHumid, 1, fLimitValue, SensorType.Humidity);

            // Low Limit:
            fLimitValue2 = Utility.Str2Float(txtLLimitHumid.Text);
            // The low limit is scaled by the same factor of 100 under the same useProtocol
            // condition.
            if (gIO.useProtocol > 0) fLimitValue2 *= 100.0f;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChHumid, 0, fLimitValue2, SensorType.Humidity);
            #endregion Humidity

            #region TempC
            //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
            alMode = (short)cboModeTempC.SelectedIndex;
            // Celsius temperature channel, with the same disable/enable rule.
            if (alMode == 0)
            {
                cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChTempC);
            }
            else
            {
                cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChTempC, mode[alMode]);
            }

            // High Limit:
            fLimitValue = Utility.Str2Float(txtHLimitTempC.Text);
            // Same scaling as humidity; negative temperatures are not floored, e.g. -10.5 is sent
            // as -1050 when useProtocol is above 0.
            if (gIO.useProtocol > 0) fLimitValue *= 100.0f;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChTempC, 1, fLimitValue, SensorType.Temperature);

            // Low Limit:
            fLimitValue2 = Utility.Str2Float(txtLLimitTempC.Text);
            // Scaled under the same condition as the high limit, so both limits always reach the
            // device in the same units.
            if (gIO.useProtocol > 0) fLimitValue2 *= 100.0f;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChTempC, 0, fLimitValue2, SensorType.Temperature);
            #endregion TempC

            #region TempF
            //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
            alMode = (short)cboModeTempF.SelectedIndex;
            // Fahrenheit temperature follows the Celsius block exactly except for its channel and
            // text boxes.
            if (alMode == 0)
            {
                cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChTempF);
            }
            else
            {
                cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChTempF, mode[alMode]);
            }

            // High limit scaled by 100 when useProtocol is above 0, with no clamp and no
            // write-back.
            fLimitValue = Utility.Str2Float(txtHLimitTempF.Text);
            if (gIO.useProtocol > 0) fLimitValue *= 100.0f;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChTempF, 1, fLimitValue, SensorType.Temperature);

            // Low Limit:
            fLimitValue2 = Utility.Str2Float(txtLLimitTempF.Text);
            // Low limit scaled the same way and sent after the high limit.
            if (gIO.useProtocol > 0) fLimitValue2 *= 100.0f;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChTempF, 0, fLimitValue2, SensorType.Temperature);
            #endregion TempF

            #region DewC
            //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
            alMode = (short)cboModeDewC.SelectedIndex;
            // Dew point in Celsius, with the same disable/enable rule.
            if (alMode == 0)
            {
                cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChDewC);
            }
            else
            {
                cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChDewC, mode[alMode]);
            }

            // High Limit:
            fLimitValue = Utility.Str2Float(txtHLimitDewC.Text);
            // Dew point limits are sent with SensorType.Temperature and scaled by 100 under the
            // same useProtocol condition as the temperature limits.
            if (gIO.useProtocol > 0) fLimitValue *= 100.0f;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChDewC, 1, fLimitValue, SensorType.Temperature);

            // Low Limit:
            fLimitValue2 = Utility.Str2Float(txtLLimitDewC.Text);
            // The low limit is scaled and sent after the high limit, with no floor applied.
            if (gIO.useProtocol > 0) fLimitValue2 *= 100.0f;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChDewC, 0, fLimitValue2, SensorType.Temperature);
            #endregion DewC

            #region DewF
            //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
            alMode = (short)cboModeDewF.SelectedIndex;
            // Fahrenheit dew point mirrors the Celsius dew point block.
            if (alMode == 0)
            {
                cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChDewF);
            }
            else
            {
                cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChDewF, mode[alMode]);
            }

            // Scaled by 100 when useProtocol is above 0; negative values pass through unchanged.
            fLimitValue = Utility.Str2Float(txtHLimitDewF.Text);
            if (gIO.useProtocol > 0) fLimitValue *= 100.0f;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChDewF, 1, fLimitValue, SensorType.Temperature);

            // Low Limit:
            fLimitValue2 = Utility.Str2Float(txtLLimitDewF.Text);
            // The low limit follows the same scaling rule.
            if (gIO.useProtocol > 0) fLimitValue2 *= 100.0f;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChDewF, 0, fLimitValue2, SensorType.Temperature);
            #endregion DewF

            #region Lux
            // Lux is handled only for units whose ID contains "DLW1120".
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboLux.SelectedIndex;
                // Disabled or enabled with the same index rule.
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChLux);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChLux, mode[alMode]);
                }

                // Lux sends its low limit first; both lux limits are floored at 0 and written
                // back, with no upper bound.
                fLimitValue2 = Utility.Str2Float(txtLLimitLux.Text);
                if (fLimitValue2 < 0.0) fLimitValue2 = 0.0f;
                txtLLimitLux.Text = fLimitValue2.ToString();
                cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChLux, 0, fLimitValue2, SensorType.Lux);

                // The high limit is floored and written back independently of the low limit.
                fLimitValue = Utility.Str2Float(txtHLimitLux.Text);
                if (fLimitValue < 0.0) fLimitValue = 0.0f;
                txtHLimitLux.Text = fLimitValue.ToString();
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChLux, 1, fLimitValue, SensorType.Lux);
            }
            #endregion Lux

            #region Altitude
            // Altitude is handled only for units whose ID contains "DLW1120".
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboAlti.SelectedIndex;
                // Disabled or enabled with the same index rule.
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChAlti);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChAlti, mode[alMode]);
                }

                // Altitude limits get no clamping, so negative values are sent as typed; the text
                // box is still rewritten with the parsed float's ToString form.
                fLimitValue2 = Utility.Str2Float(txtLLimitAlti.Text);
                txtLLimitAlti.Text = fLimitValue2.ToString();
                cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChAlti, 0, fLimitValue2, SensorType.Altitude);

                // The high limit is parsed, written back and sent the same way.
                fLimitValue = Utility.Str2Float(txtHLimitAlti.Text);
                txtHLimitAlti.Text = fLimitValue.ToString();
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChAlti, 1, fLimitValue, SensorType.Altitude);
            }
            #endregion Altitude

            #region PM
            // Covers nine channels in turn (PM2.5, PM1, PM10 and particle counts 0 to 5); each
            // gets a mode call and a high limit only, with no low limit.
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModePM25.SelectedIndex;
                // The same disable/enable index rule applies to each of the nine channels.
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChPM25);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChPM25, mode[alMode]);
                }

                fLimitValue = Utility.Str2Float(txtHLimitPM25.Text);
                // The PM mass limits are floored at 0 but not written back, so a negative entry
                // stays visible in the box while 0 is sent.
                if (fLimitValue < 0.0) fLimitValue = 0.0f;
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChPM25, 1, fLimitValue, SensorType.PM25);

                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModePM1.SelectedIndex;
                // PM1 uses its own combo box, with the same index rule.
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChPM1);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChPM1, mode[alMode]);
                }

                fLimitValue = Utility.Str2Float(txtHLimitPM1.Text);
                // Same floor at 0 as PM2.5, again without write-back.
                if (fLimitValue < 0.0) fLimitValue = 0.0f;
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChPM1, 1, fLimitValue, SensorType.PM1);

                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModePM10.SelectedIndex;
                // PM10 uses its own combo box, with the same index rule.
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChPM10);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChPM10, mode[alMode]);
                }

                fLimitValue = Utility.Str2Float(txtHLimitPM10.Text);
                // Same floor at 0, without write-back.
                if (fLimitValue < 0.0) fLimitValue = 0.0f;
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChPM10, 1, fLimitValue, SensorType.PM10);

                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModePMCnt0.SelectedIndex;
                // Particle count channels come next, each with its own combo box and the same
                // index rule.
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChPCnt0);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChPCnt0, mode[alMode]);
                }

                fLimitValue = Utility.Str2Float(txtHLimitPMCnt0.Text);
                // Particle count limits use a stricter floor: any value of 0 or less is replaced
                // by 1, so zero is never sent, e.g. 0 and -3 both become 1 while 0.5 stays 0.5;
                // the text box is not updated.
                if (fLimitValue <= 0.0) fLimitValue = 1.0f;
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChPCnt0, 1, fLimitValue, SensorType.ParticleCnt);

                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModePMCnt1.SelectedIndex;
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChPCnt1);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChPCnt1, mode[alMode]);
                }

                fLimitValue = Utility.Str2Float(txtHLimitPMCnt1.Text);
                // Same rule as count channel 0: values of 0 or less are sent as 1.
                if (fLimitValue <= 0.0) fLimitValue = 1.0f;
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChPCnt1, 1, fLimitValue, SensorType.ParticleCnt);

                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModePMCnt2.SelectedIndex;
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChPCnt2);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChPCnt2, mode[alMode]);
                }

                fLimitValue = Utility.Str2Float(txtHLimitPMCnt2.Text);
                // Same replacement of values of 0 or less by 1.
                if (fLimitValue <= 0.0) fLimitValue = 1.0f;
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChPCnt2, 1, fLimitValue, SensorType.ParticleCnt);

                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModePMCnt3.SelectedIndex;
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChPCnt3);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChPCnt3, mode[alMode]);
                }

                fLimitValue = Utility.Str2Float(txtHLimitPMCnt3.Text);
                // Same rule; a value of 1 is sent when the entry is 0 or less.
                if (fLimitValue <= 0.0) fLimitValue = 1.0f;
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChPCnt3, 1, fLimitValue, SensorType.ParticleCnt);

                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModePMCnt4.SelectedIndex;
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChPCnt4);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChPCnt4, mode[alMode]);
                }

                fLimitValue = Utility.Str2Float(txtHLimitPMCnt4.Text);
                // Same rule for count channel 4.
                if (fLimitValue <= 0.0) fLimitValue = 1.0f;
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChPCnt4, 1, fLimitValue, SensorType.ParticleCnt);

                //Call DLL Function: DisableAI_ChAlarm( device, AI_CH_Number)
                alMode = (short)cboModePMCnt5.SelectedIndex;
                if (alMode == 0)
                {
                    cmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    errCode = AIProtocol.DisableAI_ChAlarm(gIO, ref cmdDebug, ChPCnt5);
                }
                else
                {
                    cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    errCode = AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmdDebug, ChPCnt5, mode[alMode]);
                }

                fLimitValue = Utility.Str2Float(txtHLimitPMCnt5.Text);
                // Last particle-count channel, with the same replacement of values of 0 or less by
                // 1; it is the final limit sent before GetAlarmConfig runs.
                if (fLimitValue <= 0.0) fLimitValue = 1.0f;
                cmdDebug = new CmdDebug("Set_High_AlarmLimit");
                errCode = AIProtocol.SetSensorAlarmLimit(gIO, ref cmdDebug, ChPCnt5, 1, fLimitValue, SensorType.ParticleCnt);
            }
            #endregion PM

            // Update "??_Mode & *_High_DCOTL" state:
            GetAlarmConfig();
        }
        #endregion Alarm
    }
}
