/*
 * Reads alarm limits and alarm modes from the device over AIProtocol and shows them in the form's
 * text boxes and combo boxes. It also paints the high and low alarm indicators, mirrors the
 * digital output word onto check boxes, and writes the offline command list to an .ini file.
 * GetAlarmConfig and getDOAlarmON walk the same channel fields (ChWindSpeed, ChTempC, ChPM25 and
 * so on). Both add the ATM, CO, CO2, Lux, altitude, PM and particle count channels only when
 * uiCtrl.ID contains "DLW1023". GetAlarmDIOStatus and getDOAlarmON share the activated flag, which
 * is false while they rewrite controls and true again when they finish. UpdateAlarmDO uses the
 * radio buttons to choose between the DO status read and the power-on/safe-value read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Net.Sockets;


namespace LANNOTRA
{
    public partial class frmDLW102x : Form
    {
        /// <summary>
        /// Reads each channel in a fixed order: its limits first, then its alarm mode. Each read is
        /// checked on its own, so a failed read leaves that control showing its previous text or
        /// selection, and the method carries on with the next read instead of returning early. The
        /// returned code is the one from the last read made, which is the PCnt5 mode read on a
        /// DLW1023 and the DewF mode read on any other ID.
        /// </summary>
        public short GetAlarmConfig()
        {
            // ec is overwritten by every protocol call, so it only ever holds the outcome of the
            // latest request.
            short ec = 0;
            // These two buffers are shared by all channels. A text box is written only when the
            // call that just filled the buffer returned 0, so a value left over from an earlier
            // channel is never shown.
            float loLmt = 0, hiLmt = 0;
            short chAlarmMode = 0;
            // cmd_debug is replaced with a freshly labelled instance before most requests and
            // passed by ref, so the protocol layer can record details of that exchange in it.
            CmdDebug cmd_debug = new CmdDebug("");
            // Set to true when any successfully read channel reports a non-zero alarm mode. It
            // decides at the end whether the DO panel stays editable.
            bool bAlarmUsed = false;

            // Wind speed has only a high limit read here, so it has no low-limit text box to fill.
            cmd_debug = new CmdDebug("Get_WindSpeed_High_AlarmLimit");
            // The fourth argument picks the limit: 1 goes with hiLmt and the txtHLimit boxes, and
            // 0 goes with loLmt and the txtLLimit boxes. ToSensorStr formats the float according
            // to the SensorType passed.
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChWindSpeed, 1, ref hiLmt, SensorType.WinSpeed);
            if (ec == 0)
            {
                // Update Display
                txtHLimitWindSp.Text = Utility.ToSensorStr(hiLmt, SensorType.WinSpeed);
            }
            // The mode is read after the limits for every channel, and this read alone decides
            // whether the channel counts towards bAlarmUsed.
            cmd_debug = new CmdDebug("Get_WindSpeed_ChAlarmMode");
            ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChWindSpeed, ref chAlarmMode);
            if (ec == 0)
            {
                // The raw mode number is used as the combo index, so the combo items must be
                // listed in the device's mode order. A mode at or past the item count makes
                // SelectedIndex throw ArgumentOutOfRangeException.
                cboModeWindSp.SelectedIndex = chAlarmMode;
                // Mode 0 is the only value that leaves bAlarmUsed unchanged. Any other value marks
                // an alarm as in use.
                if (chAlarmMode != 0)
                {
                    bAlarmUsed = true;
                }
            }
            cmd_debug = new CmdDebug("Get_WindDirect_Low_AlarmLimit");
            // Wind direction is the first channel here with both limits. Index 0 fills loLmt for
            // the low box.
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChWindDirect, 0, ref loLmt, SensorType.WinDirect);
            if (ec == 0)
            {
                // Update Display
                txtLLimitWindDir.Text = Utility.ToSensorStr(loLmt, SensorType.WinDirect);
            }
            cmd_debug = new CmdDebug("Get_WindDirect_High_AlarmLimit");
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChWindDirect, 1, ref hiLmt, SensorType.WinDirect);
            if (ec == 0)
            {
                // Update Display
                txtHLimitWindDir.Text = Utility.ToSensorStr(hiLmt, SensorType.WinDirect);
            }

            // Same mode handling as wind speed. A non-zero mode here is enough on its own to lock
            // the DO panel.
            cmd_debug = new CmdDebug("Get_WindDirect_ChAlarmMode");
            ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChWindDirect, ref chAlarmMode);
            if (ec == 0)
            {
                cboModeWindDir.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                {
                    bAlarmUsed = true;
                }
            }
            // ATM
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                // The ATM block runs only when "DLW1023" occurs anywhere in uiCtrl.ID. On other
                // IDs these boxes and the combo are not touched at all.
                cmd_debug = new CmdDebug("Get_ATM_Low_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChATM, 0, ref loLmt, SensorType.ATM);
                if (ec == 0)
                {
                    txtLLimitATM.Text = Utility.ToSensorStr(loLmt, SensorType.ATM);
                }

                cmd_debug = new CmdDebug("Get_ATM_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChATM, 1, ref hiLmt, SensorType.ATM);
                if (ec == 0)
                {
                    txtHLimitATM.Text = Utility.ToSensorStr(hiLmt, SensorType.ATM);
                }

                cmd_debug = new CmdDebug("Get_ATM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChATM, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModeATM.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }
            }
            // CO
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                // CO, like CO2 and the PM channels below, reads only a high limit, so only a
                // txtHLimit box exists for it.
                cmd_debug = new CmdDebug("Get_CO_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChCO, 1, ref hiLmt, SensorType.CO);
                if (ec == 0)
                {
                    txtHLimitCO.Text = Utility.ToSensorStr(hiLmt, SensorType.CO);
                }
                cmd_debug = new CmdDebug("Get_CO_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChCO, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModeCO.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }
            }
            // CO2
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                // CO2 is gated by the same ID test as ATM and CO, and follows the
                // high-limit-then-mode pattern.
                cmd_debug = new CmdDebug("Get_CO2_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChCO2, 1, ref hiLmt, SensorType.CO2);
                if (ec == 0)
                {
                    txtHLimitCO2.Text = Utility.ToSensorStr(hiLmt, SensorType.CO2);
                }
                cmd_debug = new CmdDebug("Get_CO2_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChCO2, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModeCO2.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }
            }
            // Humidity is read high first and then low, the reverse of wind direction; the order
            // does not change what is shown.
            cmd_debug = new CmdDebug("Get_Humidity_High_AlarmLimit");
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChHumid, 1, ref hiLmt, SensorType.Humidity);
            if (ec == 0)
            {
                // Update Display
                txtHLimitHumid.Text = Utility.ToSensorStr(hiLmt, SensorType.Humidity);
            }
            cmd_debug = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChHumid, 0, ref loLmt, SensorType.Humidity);
            if (ec == 0)
            {
                // Update Display
                txtLLimitHumid.Text = Utility.ToSensorStr(loLmt, SensorType.Humidity);
            }

            cmd_debug = new CmdDebug("Get_Humidity_ChAlarmMode");
            ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChHumid, ref chAlarmMode);
            if (ec == 0)
            {
                cboModeHumid.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                {
                    bAlarmUsed = true;
                }
            }

            // The Celsius temperature channel reads both limits and its mode on every model,
            // outside the DLW1023 test.
            cmd_debug = new CmdDebug("Get_Temperature_High_AlarmLimit");
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChTempC, 1, ref hiLmt, SensorType.Temperature);
            if (ec == 0)
            {
                txtHLimitTempC.Text = Utility.ToSensorStr(hiLmt, SensorType.Temperature);
            }
            cmd_debug = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChTempC, 0, ref loLmt, SensorType.Temperature);
            if (ec == 0)
            {
                txtLLimitTempC.Text = Utility.ToSensorStr(loLmt, SensorType.Temperature);
            }

            cmd_debug = new CmdDebug("Get_Temperature_ChAlarmMode");
            ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChTempC, ref chAlarmMode);
            if (ec == 0)
            {
                cboModeTempC.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                {
                    bAlarmUsed = true;
                }
            }

            // Temperature
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChTempF, 1, ref hiLmt, SensorType.Temperature);
            // The Fahrenheit channel also uses SensorType.Temperature, so ToSensorStr formats it
            // exactly like the Celsius value. Only the channel number (ChTempF) tells the two
            // apart.
            if (ec == 0)
            {
                txtHLimitTempF.Text = Utility.ToSensorStr(hiLmt, SensorType.Temperature);
            }
            cmd_debug = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChTempF, 0, ref loLmt, SensorType.Temperature);
            if (ec == 0)
            {
                txtLLimitTempF.Text = Utility.ToSensorStr(loLmt, SensorType.Temperature);
            }

            cmd_debug = new CmdDebug("Get_Temperature_ChAlarmMode");
            ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChTempF, ref chAlarmMode);
            if (ec == 0)
            {
                cboModeTempF.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                {
                    bAlarmUsed = true;
                }
            }

            // dewC
            cmd_debug = new CmdDebug("Get_Dew_High_AlarmLimit");
            // Dew point values are read from their own channels but formatted with
            // SensorType.Temperature, the same as the temperature rows.
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChDewC, 1, ref hiLmt, SensorType.Temperature);
            if (ec == 0)
            {
                txtHLimitDewC.Text = Utility.ToSensorStr(hiLmt, SensorType.Temperature);
            }
            cmd_debug = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChDewC, 0, ref loLmt, SensorType.Temperature);
            if (ec == 0)
            {
                txtLLimitDewC.Text = Utility.ToSensorStr(loLmt, SensorType.Temperature);
            }

            cmd_debug = new CmdDebug("Get_Temperature_ChAlarmMode");
            ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChDewC, ref chAlarmMode);
            if (ec == 0)
            {
                cboModeDewC.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                {
                    bAlarmUsed = true;
                }
            }

            // dewF
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChDewF, 1, ref hiLmt, SensorType.Temperature);
            // The DewF high limit lands in txtHLimitDewF only when this read succeeded,
            // independent of the DewC result above.
            if (ec == 0)
            {
                txtHLimitDewF.Text = Utility.ToSensorStr(hiLmt, SensorType.Temperature);
            }
            cmd_debug = new CmdDebug("Get_Dew_Low_AlarmLimit");
            ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChDewF, 0, ref loLmt, SensorType.Temperature);
            if (ec == 0)
            {
                txtLLimitDewF.Text = Utility.ToSensorStr(loLmt, SensorType.Temperature);
            }

            cmd_debug = new CmdDebug("Get_Dew_ChAlarmMode");
            ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChDewF, ref chAlarmMode);
            if (ec == 0)
            {
                cboModeDewF.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                {
                    bAlarmUsed = true;
                }
            }
            // Lux
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                // Lux reads both a high and a low limit, unlike the PM and particle count
                // channels, and shows its mode in cboLux.
                cmd_debug = new CmdDebug("Get_LUX_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChLux, 1, ref hiLmt, SensorType.Lux);
                if (ec == 0)
                {
                    txtHLimitLux.Text = Utility.ToSensorStr(hiLmt, SensorType.Lux);
                }
                cmd_debug = new CmdDebug("Get_ATM_Low_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChLux, 0, ref loLmt, SensorType.Lux);
                if (ec == 0)
                {
                    txtLLimitLux.Text = Utility.ToSensorStr(loLmt, SensorType.Lux);
                }

                cmd_debug = new CmdDebug("Get_ATM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChLux, ref chAlarmMode);
                if (ec == 0)
                {
                    // The same index-equals-mode rule applies to cboLux and cboAlti as to the
                    // cboMode combos.
                    cboLux.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }
            }

            // Altitude
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                cmd_debug = new CmdDebug("Get_ALTITUDE_High_AlarmLimit");
                // Altitude uses its own SensorType, so its limits are formatted differently from
                // the temperature rows.
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChAlti, 1, ref hiLmt, SensorType.Altitude);
                if (ec == 0)
                {
                    txtHLimitAlti.Text = Utility.ToSensorStr(hiLmt, SensorType.Altitude);
                }
                cmd_debug = new CmdDebug("Get_ALTITUDE_Low_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChAlti, 0, ref loLmt, SensorType.Altitude);
                if (ec == 0)
                {
                    txtLLimitAlti.Text = Utility.ToSensorStr(loLmt, SensorType.Altitude);
                }

                cmd_debug = new CmdDebug("Get_ALTITUDE_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChAlti, ref chAlarmMode);
                if (ec == 0)
                {
                    cboAlti.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }
            }
            // PM
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
            {
                cmd_debug = new CmdDebug("Get_PM_High_AlarmLimit");
                // PM2.5, PM1, PM10 and the six particle counts all sit inside one DLW1023 block
                // and read only a high limit plus a mode each.
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChPM25, 1, ref hiLmt, SensorType.PM25);
                if (ec == 0)
                {
                    txtHLimitPM25.Text = Utility.ToSensorStr(hiLmt, SensorType.PM25);
                }

                cmd_debug = new CmdDebug("Get_PM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChPM25, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModePM25.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }

                // PM1
                cmd_debug = new CmdDebug("Get_PM_High_AlarmLimit");
                // PM1 reuses hiLmt after PM2.5. Because the text box is written only on success, a
                // failed PM1 read cannot copy the PM2.5 value into txtHLimitPM1.
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChPM1, 1, ref hiLmt, SensorType.PM1);
                if (ec == 0)
                {
                    txtHLimitPM1.Text = Utility.ToSensorStr(hiLmt, SensorType.PM1);
                }

                cmd_debug = new CmdDebug("Get_PM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChPM1, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModePM1.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }

                // PM10
                cmd_debug = new CmdDebug("Get_PM_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChPM10, 1, ref hiLmt, SensorType.PM10);
                if (ec == 0)
                {
                    txtHLimitPM10.Text = Utility.ToSensorStr(hiLmt, SensorType.PM10);
                }

                cmd_debug = new CmdDebug("Get_PM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChPM10, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModePM10.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }

                // PCnt0
                cmd_debug = new CmdDebug("Get_PM_High_AlarmLimit");
                // The particle count channels PCnt0 to PCnt5 all share SensorType.ParticleCnt, so
                // their limits are formatted alike and differ only by channel field.
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChPCnt0, 1, ref hiLmt, SensorType.ParticleCnt);
                if (ec == 0)
                {
                    txtHLimitPMCnt0.Text = Utility.ToSensorStr(hiLmt, SensorType.ParticleCnt);
                }

                cmd_debug = new CmdDebug("Get_PM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChPCnt0, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModePMCnt0.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }

                //PCnt1
                cmd_debug = new CmdDebug("Get_PM_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChPCnt1, 1, ref hiLmt, SensorType.ParticleCnt);
                if (ec == 0)
                {
                    txtHLimitPMCnt1.Text = Utility.ToSensorStr(hiLmt, SensorType.ParticleCnt);
                }

                cmd_debug = new CmdDebug("Get_PM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChPCnt1, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModePMCnt1.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }

                // PCnt2
                cmd_debug = new CmdDebug("Get_PM_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChPCnt2, 1, ref hiLmt, SensorType.ParticleCnt);
                if (ec == 0)
                {
                    txtHLimitPMCnt2.Text = Utility.ToSensorStr(hiLmt, SensorType.ParticleCnt);
                }

                cmd_debug = new CmdDebug("Get_PM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChPCnt2, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModePMCnt2.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }
                // PCnt3
                cmd_debug = new CmdDebug("Get_PM_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChPCnt3, 1, ref hiLmt, SensorType.ParticleCnt);
                if (ec == 0)
                {
                    txtHLimitPMCnt3.Text = Utility.ToSensorStr(hiLmt, SensorType.ParticleCnt);
                }

                cmd_debug = new CmdDebug("Get_PM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChPCnt3, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModePMCnt3.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }
                // PCnt4
                cmd_debug = new CmdDebug("Get_PM_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChPCnt4, 1, ref hiLmt, SensorType.ParticleCnt);
                if (ec == 0)
                {
                    txtHLimitPMCnt4.Text = Utility.ToSensorStr(hiLmt, SensorType.ParticleCnt);
                }

                cmd_debug = new CmdDebug("Get_PM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChPCnt4, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModePMCnt4.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }
                // PCnt5
                cmd_debug = new CmdDebug("Get_PM_High_AlarmLimit");
                ec = AIProtocol.GetSensorAlarmLimit(gIO, ref cmd_debug, ChPCnt5, 1, ref hiLmt, SensorType.ParticleCnt);
                if (ec == 0)
                {
                    // Update Display
                    txtHLimitPMCnt5.Text = Utility.ToSensorStr(hiLmt, SensorType.ParticleCnt);
                }

                cmd_debug = new CmdDebug("Get_PM_ChAlarmMode");
                ec = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmd_debug, ChPCnt5, ref chAlarmMode);
                if (ec == 0)
                {
                    cboModePMCnt5.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                    {
                        bAlarmUsed = true;
                    }
                }
            }
            // The panel is disabled when at least one channel whose mode was read reports a
            // non-zero mode. For example, TempC mode 2 with every other mode 0 gives bAlarmUsed
            // true and a disabled panel. Channels whose mode read failed do not count, so if every
            // mode read fails the panel is enabled.
            if (bAlarmUsed == true)
            {
                panelDO.Enabled = false;
            }
            else
            {
                panelDO.Enabled = true;
            }

            // Only the last request's result reaches the caller. Earlier failures show up only as
            // controls that were left unchanged.
            return ec;
        }
        /// <summary>
        /// Gets the digital output word, either from the device or from the offline copy, and sets
        /// one check box per output channel. The loop indexes a four-element array up to
        /// gIO.module.doCh, so doCh must not exceed 4. Returns the request's error code, or 0 when
        /// offline.
        /// </summary>
        public short GetAlarmDIOStatus()
        {
            CheckBox[] cKdo = { cKDO0, cKDO1, cKDO2, cKDO3 };
            short ec = 0;
            short dataCount = 0, hiLo = 0, doData = 0, valueDefined = 0;
            // The label names this request for the protocol layer's debug record.
            CmdDebug cmd_debug = new CmdDebug("GetAlarmStatus_DIO");

            // activated stays false from here until the end of the method, across both the success
            // and the failure path.
            activated = false;

            if (gIO.isOffline == true)
            {
                // Offline there is no device to ask, so the stored OffLineDO value is used and ec
                // is forced to 0. That way the check boxes still show the offline state.
                doData = (short)OffLineDO;
                ec = 0;
            }
            else
            {
                // Online, the device fills doData with the output word. Any non-zero ec skips the
                // check box update and leaves the previous states on screen.
                ec = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref cmd_debug, ref dataCount, ref doData, ref valueDefined);
            }
            if (ec == 0)
            {
                // Casting through ushort keeps only the 16 bits of the word. For example, doData =
                // -32768 (0x8000) becomes 32768 rather than the sign-extended 0xFFFF8000 that a
                // direct cast to uint would give. toBinary gets the word, the channel count and
                // doBit, and the loop below reads doBit one entry per channel.
                Var.toBinary((uint)(ushort)doData, gIO.module.doCh, doBit);

                // Only the first doCh boxes are written. Boxes beyond that count keep whatever
                // state they had.
                for (short i = 0; i < gIO.module.doCh; i++)
                {
                    // Every visited box is set explicitly to checked or unchecked, so a box never
                    // keeps a stale tick from an earlier read.
                    if (doBit[i] > 0)
                    {
                        cKdo[i].Checked = true;
                    }
                    else
                    {
                        cKdo[i].Checked = false;
                    }
                }
            }
            // Restored after the update whether or not the read succeeded.
            activated = true;

            return ec;
        }
        
        /// <summary>
        /// Fills the picture box with a circle in the on or off colour taken from Var. It draws
        /// through CreateGraphics rather than a Paint handler, so the circle lasts until the box is
        /// next repainted. The using blocks dispose the brush and the Graphics object after each
        /// fill.
        /// </summary>
        void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            if (onStatus ==  true)
            {
                // FromArgb with three components gives an opaque colour (alpha 255) built from the
                // configured red, green and blue parts.
                using (SolidBrush brush = new SolidBrush( Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B) ))
                using (Graphics graphics = pBox.CreateGraphics())
                {
                    // The ellipse's bounding rectangle is the whole client size. For example, a 16
                    // by 16 box gets a circle 16 pixels across that touches all four edges.
                    graphics.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
                }
            }
            else
            {
                // The off branch draws the same full-size circle, so the off colour completely
                // covers an earlier on circle.
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B)))
                using (Graphics graphics = pBox.CreateGraphics())
                {
                    graphics.FillEllipse(brush, new Rectangle(0, 0, pBox.Width, pBox.Height));
                }
            }
        }

        /// <summary>
        /// Gets the high and low alarm flags for all channels in one request and repaints each
        /// indicator on or off. A channel's flag is found at its channel number minus
        /// gIO.hiAlmStartCh in hi, or minus gIO.lowAlmStartCh in lo. If the request fails, no
        /// indicator is repainted and activated is still restored at the end.
        /// </summary>
        private void getDOAlarmON()
        {
            uint portID = 0, AIOV = 0;
            // Both flag arrays have uiCtrl.AICh entries. Every channel minus its offset must land
            // in 0 to AICh-1, or the lookup throws IndexOutOfRangeException.
            byte[] hi = new byte[uiCtrl.AICh];
            byte[] lo = new byte[uiCtrl.AICh];
            short ec = 0;
            CmdDebug cmd_debug = new CmdDebug("GetAIAlarmON_HiLo");

            // Cleared for the whole repaint and set again at the end, as in GetAlarmDIOStatus.
            activated = false;

            // Passing -1 as the channel makes a single call fill hi and lo together, instead of
            // one request per channel.
            ec = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmd_debug, -1, ref portID, ref AIOV, hi, lo);
            if (ec == 0)
            {
                // With, say, ChWindSpeed = 3 and hiAlmStartCh = 2, the flag is read from hi[1].
                // Any non-zero byte counts as an active alarm.
                if (hi[ChWindSpeed - gIO.hiAlmStartCh] > 0 )
                {
                    SetAlarmColor(lbHAlarmWindSp, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmWindSp, false);
                }
                // Wind direction's high flag is checked here, and its low flag further down next
                // to humidity. Each indicator is painted on its own, so the order does not matter.
                if (hi[ChWindDirect - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmWindDir, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmWindDir, false);
                }

                // The ATM indicators are gated by the same ID test as in GetAlarmConfig, so the
                // hidden model-specific channels are never indexed on other IDs.
                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    if (lo[ChATM - gIO.lowAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbLAlarmATM, true);
                    }
                    else
                    {
                        SetAlarmColor(lbLAlarmATM, false);
                    }
                    if (hi[ChATM - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmATM, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmATM, false);
                    }
                }

                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    // Only a high flag is checked for CO, matching the high-only limit read in
                    // GetAlarmConfig.
                    if (hi[ChCO - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCO, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCO, false);
                    }
                }
                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    if (hi[ChCO2 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCO2, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCO2, false);
                    }
                }

                // Humidity, temperature and dew point indicators are painted on every model,
                // outside the DLW1023 test.
                if (hi[ChHumid - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmHumid, false);
                }
                // Low flags use lowAlmStartCh, which can differ from hiAlmStartCh, so the same
                // channel can sit at different positions in lo and hi.
                if (lo[ChWindDirect - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmWindDir, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmWindDir, false);
                }
                if (lo[ChHumid - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmHumid, false);
                }

                // The Celsius and Fahrenheit temperature rows read separate channel entries, so
                // their indicators are updated independently.
                if (hi[ChTempC - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempC, false);
                }
                if (lo[ChTempC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempC, false);
                }

                // F
                if (hi[ChTempF - gIO.hiAlmStartCh] > 0)
                {
                    // The Fahrenheit high indicator is driven by ChTempF's own flag, not copied
                    // from the Celsius result.
                    SetAlarmColor(lbHAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempF, false);
                }
                if (lo[ChTempF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempF, false);
                }

                // Dew
                if (hi[ChDewC - gIO.hiAlmStartCh] > 0)
                {
                    // Dew point has high and low indicators for both scales, each read from its
                    // own channel entry.
                    SetAlarmColor(lbHAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewC, false);
                }
                if (lo[ChDewC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewC, false);
                }

                // F
                if (hi[ChDewF - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewF, false);
                }
                if (lo[ChDewF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewF, false);
                }

                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    // The Lux low indicator is checked before the high one; both are painted on
                    // every successful call.
                    if (lo[ChLux - gIO.lowAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbLAlarmLux, true);
                    }
                    else
                    {
                        SetAlarmColor(lbLAlarmLux, false);
                    }
                    if (hi[ChLux - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmLux, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmLux, false);
                    }
                }

                // Altitude
                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    // The altitude indicators follow the same lo-then-hi pattern as Lux, inside
                    // the DLW1023 test.
                    if (lo[ChAlti - gIO.lowAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbLAlarmAlti, true);
                    }
                    else
                    {
                        SetAlarmColor(lbLAlarmAlti, false);
                    }
                    if (hi[ChAlti - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmAlti, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmAlti, false);
                    }
                }
                // The PM and particle count channels have only high indicators, matching the
                // high-only limits read for them in GetAlarmConfig.
                if (uiCtrl.ID.IndexOf("DLW1023") >= 0)
                {
                    //PM25
                    if (hi[ChPM25 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmPM25, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmPM25, false);
                    }
                    //PM1
                    if (hi[ChPM1 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmPM1, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmPM1, false);
                    }
                    // PM10
                    if (hi[ChPM10 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmPM10, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmPM10, false);
                    }
                    // PCnt0
                    if (hi[ChPCnt0 - gIO.hiAlmStartCh] > 0)
                    {
                        // The particle count indicators are named lbHAlarmCnt0 to lbHAlarmCnt5,
                        // while their channels are ChPCnt0 to ChPCnt5.
                        SetAlarmColor(lbHAlarmCnt0, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCnt0, false);
                    }
                    // PCnt1
                    if (hi[ChPCnt1 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCnt1, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCnt1, false);
                    }
                    // PCnt2
                    if (hi[ChPCnt2 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCnt2, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCnt2, false);
                    }
                    // PCnt3
                    if (hi[ChPCnt3 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCnt3, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCnt3, false);
                    }
                    // PCnt4
                    if (hi[ChPCnt4 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCnt4, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCnt4, false);
                    }
                    // PCnt5
                    if (hi[ChPCnt5 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCnt5, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCnt5, false);
                    }
                }
            }
            // Set back to true on both the success and the failure path.
            activated = true;
        }

        /// <summary>
        /// Refreshes the output area according to the selected radio button. With DO selected, the
        /// power-on and safe-value buttons are enabled and the DO check boxes are re-read. With PO
        /// or SA selected, the buttons are disabled and GetPowerOnSafeConfig is used instead. With
        /// none selected, the DO status is read and the buttons are left as they are. The error
        /// codes from these reads are not passed on.
        /// </summary>
        public void UpdateAlarmDO()
        {
            if (rdo_DO.Checked == true)
            {
                btnPowerOn.Enabled = true;
                btnSafeValue.Enabled = true;
                // The DO case and the fallback case both end in GetAlarmDIOStatus; only the DO
                // case also enables the two buttons.
                GetAlarmDIOStatus();
            }
            else if (rdo_PO.Checked == true || rdo_SA.Checked == true)
            {
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                // PO and SA share one branch, so both disable the same two buttons before the
                // config read.
                GetPowerOnSafeConfig();
            }
            else
            {
                GetAlarmDIOStatus();
            }
        }

        /// <summary>
        /// Writes the offline command list to an .ini file in Document.searchResultPath, named from
        /// ToIOParameter(gIO). This happens only when gIO.useProtocol is below 1; otherwise the
        /// method does nothing.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string logPath = Document.searchResultPath;
                // The file name is the IO parameter string plus ".ini", so each IO setting gets
                // its own file.
                string logFilename = Utility.ToIOParameter(gIO) + ".ini";
                Log log = new Log(logPath, logFilename);
                // Save offline cmd
                log.OpenOverwrite("[SYSTEM]");
                List<string> msgList = new List<string>();

                // Add comments
                msgList.Add("[COMMENTS]");
                // The comment lines from OffLineIO.INIComment are copied in order under the
                // [COMMENTS] header.
                foreach (string item in OffLineIO.INIComment)
                {
                    msgList.Add(item);
                }

                // The count is written in hex. For example, 26 commands give "TOTAL=1A", and an
                // empty list gives "TOTAL=0" with no pairs after it.
                msgList.Add("TOTAL=" + string.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
                // Titles are paired with commands by position. offlineTitleList needs at least as
                // many entries as offlineCmdList, or the lookup throws
                // ArgumentOutOfRangeException.
                foreach (string item in gIO.offlineCmdList)
                {
                    // Each entry is written as title=command. For example, a title of "CMD1" and a
                    // command of "#01" become "CMD1=#01".
                    msgList.Add(string.Format("{0}={1}", gIO.offlineTitleList[i], item));
                    i++;
                }
                // The whole list is handed over in one Overwrite call after it has been fully
                // built.
                log.Overwrite(msgList);
            }
        }

        /// <summary>
        /// Sets the status bar text directly, so callers must be on the UI thread, as for any
        /// WinForms control property.
        /// </summary>
        public void OnUpdateMessage(string msg)
        {
            statusBar.Text = msg;
        }

        //
        // Range
        //
        private void InitRange()
        {
        }

    }
}
