/*
 * Reads the alarm settings and live alarm states of a multi-sensor weather I/O module through
 * AIProtocol and shows them on this form. GetAlarmConfig fills each sensor channel's limit text
 * boxes and mode combo boxes, then locks the DO panel if any channel reports a nonzero alarm mode.
 * GetAlarmDIOStatus and getDOAlarmON poll the digital-output states and the per-channel high/low
 * alarm flags. Both clear the shared activated flag for the length of the exchange and set it
 * again afterwards. UpdateAlarmDO picks which of these reads to run from the radio buttons, and
 * SaveOffCmd writes the offline command list to an INI file. The ATM, rain, lux, altitude and
 * particulate channels are handled only when the module ID contains "DLW1120".
 */
using System;
using System.Drawing;
using System.Windows.Forms;
//============//
using System.Net.Sockets;
using System.Collections.Generic;


//模擬量輸入模組
namespace LANNOTRA
{
    public partial class frmDLW112x : System.Windows.Forms.Form
    {
        #region GetAlarmConfig

        /// <summary>
        /// Queries the device channel by channel and copies each limit and mode it gets into the
        /// matching control. The calls run one after another on gIO, and a failed call only skips
        /// its own control. The returned code is the result of whichever protocol call ran last,
        /// which is the PM count 5 mode read on a DLW1120 and the dew F mode read otherwise.
        /// Earlier failures are not folded into the return value.
        /// </summary>
        public Int16 GetAlarmConfig()
        {
            // Overwritten by every call, so it only reflects the most recent exchange when the
            // method returns.
            Int16 ret = 0;
            // Shared scratch value for every low-limit read. A failed read never writes it to a
            // control, so a stale value from another channel cannot reach the UI.
            float lowLimit = 0;
            float highLimit = 0;
            Int16 alarmMode = 0;
            // Set once any channel reports a mode other than 0. It decides at the end whether the
            // DO panel can be edited.
            bool isCustomize = false;
            // Each read that follows gets a fresh debug record named after it, and that record is
            // passed by ref into the protocol call.
            CmdDebug dbg = new CmdDebug("");
            //==================================
            // wind speed
            //==================================
            dbg = new CmdDebug("Get_WindSpeed_High_AlarmLimit");
            // Throughout this method the fourth argument is 1 when reading into highLimit and 0
            // when reading into lowLimit. The SensorType argument picks the formatting
            // Utility.ToSensorStr applies.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChWindSpeed, 1, ref highLimit, SensorType.WinSpeed);
            // A nonzero result leaves the text box showing whatever it held before, so a failed
            // read looks like an unchanged value.
            if (ret == 0)
            {
                txtHLimitWindSp.Text = Utility.ToSensorStr(highLimit, SensorType.WinSpeed);
            }
            dbg = new CmdDebug("Get_WindSpeed_ChAlarmMode");
            // Wind speed is read for its high limit and mode only. Its low-limit box is not filled
            // here.
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChWindSpeed, ref alarmMode);
            if (ret == 0)
            {
                // The raw mode code is used directly as the combo index, so the combo items must
                // be listed in device mode-code order. A code at or beyond the item count makes
                // WinForms throw ArgumentOutOfRangeException.
                cboModeWindSp.SelectedIndex = alarmMode;
                // Any nonzero mode on any channel sticks. Later channels with mode 0 never clear
                // the flag.
                if (alarmMode != 0) { isCustomize = true; }
            }
            //==================================
            // wind direction
            //==================================
            dbg = new CmdDebug("Get_WindDirect_Low_AlarmLimit");
            // Wind direction is the first channel where both limits are read, low first and then
            // high.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChWindDirect, 0, ref lowLimit, SensorType.WinDirect);
            if (ret == 0)
            {
                txtLLimitWindDir.Text = Utility.ToSensorStr(lowLimit, SensorType.WinDirect);
            }
            dbg = new CmdDebug("Get_WindDirect_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChWindDirect, 1, ref highLimit, SensorType.WinDirect);
            if (ret == 0)
            {
                txtHLimitWindDir.Text = Utility.ToSensorStr(highLimit, SensorType.WinDirect);
            }
            dbg = new CmdDebug("Get_WindDirect_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChWindDirect, ref alarmMode);
            if (ret == 0)
            {
                cboModeWindDir.SelectedIndex = alarmMode;
                if (alarmMode != 0) { isCustomize = true; }
            }

            //==================================
            // ATM
            //==================================
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                // This block, like the rain, accumulated rain, lux, altitude and PM blocks, runs
                // only when the module ID contains "DLW1120". On other models those controls are
                // left untouched.
                dbg = new CmdDebug("Get_ATM_Low_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChATM, 0, ref lowLimit, SensorType.ATM);
                if (ret == 0)
                {
                    txtLLimitATM.Text = Utility.ToSensorStr(lowLimit, SensorType.ATM);
                }
                dbg = new CmdDebug("Get_ATM_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChATM, 1, ref highLimit, SensorType.ATM);
                if (ret == 0)
                {
                    txtHLimitATM.Text = Utility.ToSensorStr(highLimit, SensorType.ATM);
                }
                dbg = new CmdDebug("Get_ATM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChATM, ref alarmMode);
                if (ret == 0)
                {
                    cboModeATM.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
            }
            //==================================
            // Rain
            //==================================
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                dbg = new CmdDebug("Get_Rain_High_AlarmLimit");
                // Rain intensity, like accumulated rain and the PM channels, is read for its high
                // limit and mode only.
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChRain, 1, ref highLimit, SensorType.RainInsensity);
                if (ret == 0)
                {
                    txtHLimitRain.Text = Utility.ToSensorStr(highLimit, SensorType.RainInsensity);
                }
                dbg = new CmdDebug("Get_Rain_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChRain, ref alarmMode);
                if (ret == 0)
                {
                    cboModeRain.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
            }
            //==================================
            // Accu Rain
            //==================================
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                dbg = new CmdDebug("Get_AccuRain_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChAccuRain, 1, ref highLimit, SensorType.RainAmount);
                if (ret == 0)
                {
                    txtHLimitAccuRain.Text = Utility.ToSensorStr(highLimit, SensorType.RainAmount);
                }
                dbg = new CmdDebug("Get_AccuRain_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChAccuRain, ref alarmMode);
                if (ret == 0)
                {
                    cboModeAccuRain.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
            }
            //==================================
            // humidity
            //==================================
            dbg = new CmdDebug("Get_Humidity_High_AlarmLimit");
            // Humidity reads the high limit before the low one, and the temperature and dew blocks
            // keep that order. Order does not matter to the UI because each value goes to its own
            // box.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChHumid, 1, ref highLimit, SensorType.Humidity);
            if (ret == 0)
            {
                txtHLimitHumid.Text = Utility.ToSensorStr(highLimit, SensorType.Humidity);
            }
            dbg = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChHumid, 0, ref lowLimit, SensorType.Humidity);
            if (ret == 0)
            {
                txtLLimitHumid.Text = Utility.ToSensorStr(lowLimit, SensorType.Humidity);
            }
            dbg = new CmdDebug("Get_Humidity_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChHumid, ref alarmMode);
            if (ret == 0)
            {
                cboModeHumid.SelectedIndex = alarmMode;
                if (alarmMode != 0) { isCustomize = true; }
            }
            //==================================
            // Temperature C
            //==================================
            dbg = new CmdDebug("Get_Temperature_High_AlarmLimit");
            // The Celsius and Fahrenheit temperature channels are separate device channels. Both
            // are formatted with SensorType.Temperature, so the unit shown comes from the
            // channel's own value, not from the formatting.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChTempC, 1, ref highLimit, SensorType.Temperature);
            if (ret == 0)
            {
                txtHLimitTempC.Text = Utility.ToSensorStr(highLimit, SensorType.Temperature);
            }
            dbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChTempC, 0, ref lowLimit, SensorType.Temperature);
            if (ret == 0)
            {
                txtLLimitTempC.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
            }
            dbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChTempC, ref alarmMode);
            if (ret == 0)
            {
                cboModeTempC.SelectedIndex = alarmMode;
                if (alarmMode != 0) { isCustomize = true; }
            }
            //==================================
            // Temperature F
            //==================================
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChTempF, 1, ref highLimit, SensorType.Temperature);
            if (ret == 0)
            {
                // Same formatting as the Celsius channel. The Fahrenheit value is taken as the
                // device reports it and is not converted here.
                txtHLimitTempF.Text = Utility.ToSensorStr(highLimit, SensorType.Temperature);
            }
            dbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChTempF, 0, ref lowLimit, SensorType.Temperature);
            if (ret == 0)
            {
                txtLLimitTempF.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
            }
            dbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChTempF, ref alarmMode);
            if (ret == 0)
            {
                cboModeTempF.SelectedIndex = alarmMode;
                if (alarmMode != 0) { isCustomize = true; }
            }
            //==================================
            // Dew C
            //==================================
            dbg = new CmdDebug("Get_Dew_High_AlarmLimit");
            // Dew point channels reuse SensorType.Temperature for formatting, in both their
            // Celsius and Fahrenheit forms.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChDewC, 1, ref highLimit, SensorType.Temperature);
            if (ret == 0)
            {
                txtHLimitDewC.Text = Utility.ToSensorStr(highLimit, SensorType.Temperature);
            }
            dbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChDewC, 0, ref lowLimit, SensorType.Temperature);
            if (ret == 0)
            {
                txtLLimitDewC.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
            }
            dbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChDewC, ref alarmMode);
            if (ret == 0)
            {
                cboModeDewC.SelectedIndex = alarmMode;
                if (alarmMode != 0) { isCustomize = true; }
            }
            //==================================
            // Dew F
            //==================================
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChDewF, 1, ref highLimit, SensorType.Temperature);
            if (ret == 0)
            {
                txtHLimitDewF.Text = Utility.ToSensorStr(highLimit, SensorType.Temperature);
            }
            dbg = new CmdDebug("Get_Dew_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChDewF, 0, ref lowLimit, SensorType.Temperature);
            if (ret == 0)
            {
                txtLLimitDewF.Text = Utility.ToSensorStr(lowLimit, SensorType.Temperature);
            }
            dbg = new CmdDebug("Get_Dew_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChDewF, ref alarmMode);
            if (ret == 0)
            {
                cboModeDewF.SelectedIndex = alarmMode;
                if (alarmMode != 0) { isCustomize = true; }
            }
            //==================================
            // LUX
            //==================================
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                dbg = new CmdDebug("Get_LUX_High_AlarmLimit");
                // Lux limits are formatted with SensorType.Lux. The value written to the text box
                // is the one left after the protocol branch below.
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChLux, 1, ref highLimit, SensorType.Lux);
                if (ret == 0)
                {
                    if (gIO.useProtocol > 0)
                    {
                        highLimit = highLimit / 1.0f;
                    }
                    txtHLimitLux.Text = Utility.ToSensorStr(highLimit, SensorType.Lux);
                }
                dbg = new CmdDebug("Get_ATM_Low_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChLux, 0, ref lowLimit, SensorType.Lux);
                if (ret == 0)
                {
                    txtLLimitLux.Text = Utility.ToSensorStr(lowLimit, SensorType.Lux);
                }
                dbg = new CmdDebug("Get_ATM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChLux, ref alarmMode);
                if (ret == 0)
                {
                    // Lux and altitude fill the combo boxes cboLux and cboAlti, whose names do not
                    // follow the cboMode prefix the other channels use.
                    cboLux.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
            }

            //==================================
            // Altitude
            //==================================
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                dbg = new CmdDebug("Get_ALTITUDE_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChAlti, 1, ref highLimit, SensorType.Altitude);
                if (ret == 0)
                {
                    txtHLimitAlti.Text = Utility.ToSensorStr(highLimit, SensorType.Altitude);
                }
                dbg = new CmdDebug("Get_ALTITUDE_Low_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChAlti, 0, ref lowLimit, SensorType.Altitude);
                if (ret == 0)
                {
                    txtLLimitAlti.Text = Utility.ToSensorStr(lowLimit, SensorType.Altitude);
                }
                dbg = new CmdDebug("Get_ALTITUDE_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChAlti, ref alarmMode);
                if (ret == 0)
                {
                    cboAlti.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
            }

            //==================================
            // PM 2.5
            //==================================
            if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
            {
                dbg = new CmdDebug("Get_PM_High_AlarmLimit");
                // The six particle-count channels below follow the same pattern as PM 2.5, a high
                // limit and a mode each, formatted as SensorType.ParticleCnt.
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPM25, 1, ref highLimit, SensorType.PM25);
                if (ret == 0)
                {
                    txtHLimitPM25.Text = Utility.ToSensorStr(highLimit, SensorType.PM25);
                }
                dbg = new CmdDebug("Get_PM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPM25, ref alarmMode);
                if (ret == 0)
                {
                    cboModePM25.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
                //==================================
                // PM 1
                //==================================
                dbg = new CmdDebug("Get_PM_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPM1, 1, ref highLimit, SensorType.PM1);
                if (ret == 0)
                {
                    txtHLimitPM1.Text = Utility.ToSensorStr(highLimit, SensorType.PM1);
                }
                dbg = new CmdDebug("Get_PM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPM1, ref alarmMode);
                if (ret == 0)
                {
                    cboModePM1.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
                //==================================
                // PM 10
                //==================================
                dbg = new CmdDebug("Get_PM_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPM10, 1, ref highLimit, SensorType.PM10);
                if (ret == 0)
                {
                    txtHLimitPM10.Text = Utility.ToSensorStr(highLimit, SensorType.PM10);
                }
                dbg = new CmdDebug("Get_PM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPM10, ref alarmMode);
                if (ret == 0)
                {
                    cboModePM10.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
                //==================================
                // PM Count 0
                //==================================
                dbg = new CmdDebug("Get_PM_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt0, 1, ref highLimit, SensorType.ParticleCnt);
                if (ret == 0)
                {
                    txtHLimitPMCnt0.Text = Utility.ToSensorStr(highLimit, SensorType.ParticleCnt);
                }
                dbg = new CmdDebug("Get_PM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt0, ref alarmMode);
                if (ret == 0)
                {
                    cboModePMCnt0.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
                //==================================
                // PM Count 1
                //==================================
                dbg = new CmdDebug("Get_PM_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt1, 1, ref highLimit, SensorType.ParticleCnt);
                if (ret == 0)
                {
                    txtHLimitPMCnt1.Text = Utility.ToSensorStr(highLimit, SensorType.ParticleCnt);
                }
                dbg = new CmdDebug("Get_PM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt1, ref alarmMode);
                if (ret == 0)
                {
                    cboModePMCnt1.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
                //==================================
                // PM Count 2
                //==================================
                dbg = new CmdDebug("Get_PM_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt2, 1, ref highLimit, SensorType.ParticleCnt);
                if (ret == 0)
                {
                    txtHLimitPMCnt2.Text = Utility.ToSensorStr(highLimit, SensorType.ParticleCnt);
                }
                dbg = new CmdDebug("Get_PM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt2, ref alarmMode);
                if (ret == 0)
                {
                    cboModePMCnt2.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
                //==================================
                // PM Count 3
                //==================================
                dbg = new CmdDebug("Get_PM_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt3, 1, ref highLimit, SensorType.ParticleCnt);
                if (ret == 0)
                {
                    txtHLimitPMCnt3.Text = Utility.ToSensorStr(highLimit, SensorType.ParticleCnt);
                }
                dbg = new CmdDebug("Get_PM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt3, ref alarmMode);
                if (ret == 0)
                {
                    cboModePMCnt3.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
                //==================================
                // PM Count 4
                //==================================
                dbg = new CmdDebug("Get_PM_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt4, 1, ref highLimit, SensorType.ParticleCnt);
                if (ret == 0)
                {
                    txtHLimitPMCnt4.Text = Utility.ToSensorStr(highLimit, SensorType.ParticleCnt);
                }
                dbg = new CmdDebug("Get_PM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt4, ref alarmMode);
                if (ret == 0)
                {
                    cboModePMCnt4.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
                //==================================
                // PM Count 5
                //==================================
                dbg = new CmdDebug("Get_PM_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref dbg, ChPCnt5, 1, ref highLimit, SensorType.ParticleCnt);
                if (ret == 0)
                {
                    txtHLimitPMCnt5.Text = Utility.ToSensorStr(highLimit, SensorType.ParticleCnt);
                }
                dbg = new CmdDebug("Get_PM_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref dbg, ChPCnt5, ref alarmMode);
                if (ret == 0)
                {
                    cboModePMCnt5.SelectedIndex = alarmMode;
                    if (alarmMode != 0) { isCustomize = true; }
                }
            }
            // The DO panel can be edited only while every channel that was read successfully
            // reports mode 0. For example, if humidity reports mode 2 and all others report 0, the
            // panel is disabled. A channel whose mode read failed does not count toward disabling
            // it.
            if (isCustomize)
            {
                panelDO.Enabled = false;
            }
            else
            {
                panelDO.Enabled = true;
            }
            return ret;
        }

        #endregion GetAlarmConfig


        #region GetAlarmDIOStatus

        /// <summary>
        /// Reads the digital-output alarm states and mirrors them into the four DO check boxes. The
        /// data comes from the device when online, or from OffLineDO when offline. It returns 0 on
        /// success, or the protocol error, in which case the check boxes keep their previous state.
        /// </summary>
        public Int16 GetAlarmDIOStatus()
        {
            // Check box i shows output i. Only four boxes exist, so gIO.module.doCh must be at
            // most 4 or the loop below indexes past this array.
            CheckBox[] cK = new CheckBox[] { cKDO0, cKDO1, cKDO2, cKDO3 };
            Int16 ret = 0;
            Int16 aiAlarm = 0;
            Int16 doAlarm = 0;
            Int16 oorFlag = 0;
            CmdDebug dbg = new CmdDebug("GetAlarmStatus_DIO");
            int i;

            // ======== for uart setup =========

            activated = false;
           

            // ======== for uart setup =========
            if (gIO.isOffline)
            {
                // In offline mode no command is sent. The saved DO word is used directly and
                // treated as a successful read.
                doAlarm = (Int16)OffLineDO;
                ret = 0;
            }
            else
            {
                // One call returns the AI alarm word, the DO word and an out-of-range flag. Only
                // the DO word is used in this method.
                ret = AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO, ref dbg, ref aiAlarm, ref doAlarm, ref oorFlag);
            }
            if (ret == 0)
            {
                // Splits the DO word into per-channel values in the shared doBit buffer, which the
                // loop then reads one entry per output.
                Var.toBinary((UInt16)doAlarm, gIO.module.doCh, doBit);
                for (i = 0; i < gIO.module.doCh; i++)
                {
                    // Any nonzero bit entry counts as on. For example, a doBit of {1,0,0,1} with
                    // doCh = 4 checks boxes 0 and 3 and clears 1 and 2.
                    if (doBit[i] > 0)
                    {
                        cK[i].Checked = true;
                    }
                    else
                    {
                        cK[i].Checked = false;
                    }
                }
            }


            // ======== for uart setup =========

            activated = true;
           

            // ======== for uart setup =========

            return ret;
        }


        #endregion GetAlarmDIOStatus


        #region GetAlarmON

        /// <summary>
        /// Paints the alarm lamp as a filled ellipse that covers the whole PictureBox, using the
        /// configured on or off RGB color. The drawing goes through CreateGraphics, so it is not
        /// kept in the control's Image. A repaint of the PictureBox replaces it until this method
        /// is called again.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            if (onStatus)
            {
                // The brush and the Graphics object are disposed as soon as the ellipse is drawn,
                // because each call creates its own.
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B)))
                using (Graphics g = pBox.CreateGraphics())
                    g.FillEllipse(sb, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B)))
                using (Graphics g = pBox.CreateGraphics())
                    g.FillEllipse(sb, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
        }

        /// <summary>
        /// Fetches the high and low alarm flags for every AI channel in one exchange and repaints
        /// each sensor's lamp from them. If the call fails, every lamp keeps its last painted
        /// color.
        /// </summary>
        private void getDOAlarmON()
        {
            UInt32 onStatus_hi = 0;
            UInt32 onStatus_lo = 0;
            // One byte per AI channel. The device fills these buffers, and a nonzero byte means
            // that channel's alarm is on.
            Byte[] rDataHi = new Byte[uiCtrl.AICh];
            Byte[] rDataLo = new Byte[uiCtrl.AICh];
            Int16 ret = 0;
            CmdDebug dbg = new CmdDebug("GetAIAlarmON_HiLo");

            // ======== for uart setup =========

            activated = false;
         
            // ======== for uart setup =========            

            ret = AIProtocol.GetAIAlarmON_HiLo(gIO, ref dbg, -1, ref onStatus_hi, ref onStatus_lo, rDataHi, rDataLo);
            // The buffers are indexed by channel number minus the first alarm channel of each
            // kind. For example, if ChTempC were 6 and hiAlmStartCh 2, the Celsius high flag would
            // be rDataHi[4]. Every such index must fall inside 0 to uiCtrl.AICh - 1.
            if (ret == 0)
            {
                // wind speed
                if (rDataHi[ChWindSpeed - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmWindSp, true);  } else { SetAlarmColor(lbHAlarmWindSp, false); }

                // wind direction
                if (rDataHi[ChWindDirect - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmWindDir, true); } else { SetAlarmColor(lbHAlarmWindDir, false); }

                // ATM
                if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
                {
                    // Atmospheric pressure has both low and high lamps, and the low flag is
                    // indexed from lowAlmStartCh, not from hiAlmStartCh.
                    if (rDataLo[ChATM - gIO.lowAlmStartCh] > 0) { SetAlarmColor(lbLAlarmATM, true); } else { SetAlarmColor(lbLAlarmATM, false); }
                    if (rDataHi[ChATM - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmATM, true); } else { SetAlarmColor(lbHAlarmATM, false); }
                }

                // Rain
                if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
                {
                    if (rDataHi[ChRain - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmRain, true); } else { SetAlarmColor(lbHAlarmRain, false); }
                }

                // AccuRain
                if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
                {
                    if (rDataHi[ChAccuRain - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmAccuRain, true); } else { SetAlarmColor(lbHAlarmAccuRain, false); }
                }

                // Humidityarm
                if (rDataHi[ChHumid - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmHumid, true); } else { SetAlarmColor(lbHAlarmHumid, false); }
                // Sets the wind-direction low lamp. It sits among the humidity lines but reads the
                // wind-direction channel's slot in the low buffer.
                if (rDataLo[ChWindDirect - gIO.lowAlmStartCh] > 0) { SetAlarmColor(lbLAlarmWindDir, true); } else { SetAlarmColor(lbLAlarmWindDir, false); }

                // Humidityarm
                if (rDataLo[ChHumid - gIO.lowAlmStartCh] > 0) { SetAlarmColor(lbLAlarmHumid, true); } else { SetAlarmColor(lbLAlarmHumid, false); }

                // Temperature C
                if (rDataHi[ChTempC - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmTempC, true); } else { SetAlarmColor(lbHAlarmTempC, false); }
                // Each temperature and dew channel has both lamps. The high and low offsets can
                // differ, so the two lookups may use different indexes for the same channel.
                if (rDataLo[ChTempC - gIO.lowAlmStartCh] > 0) { SetAlarmColor(lbLAlarmTempC, true); } else { SetAlarmColor(lbLAlarmTempC, false); }

                // Temperature F
                if (rDataHi[ChTempF - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmTempF, true); } else { SetAlarmColor(lbHAlarmTempF, false); }
                if (rDataLo[ChTempF - gIO.lowAlmStartCh] > 0) { SetAlarmColor(lbLAlarmTempF, true); } else { SetAlarmColor(lbLAlarmTempF, false); }

                // Dew C
                if (rDataHi[ChDewC - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmDewC, true); } else { SetAlarmColor(lbHAlarmDewC, false); }
                if (rDataLo[ChDewC - gIO.lowAlmStartCh] > 0) { SetAlarmColor(lbLAlarmDewC, true); } else { SetAlarmColor(lbLAlarmDewC, false); }
               
                // Dew F
                if (rDataHi[ChDewF - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmDewF, true); } else { SetAlarmColor(lbHAlarmDewF, false); }
                if (rDataLo[ChDewF - gIO.lowAlmStartCh] > 0) { SetAlarmColor(lbLAlarmDewF, true); } else { SetAlarmColor(lbLAlarmDewF, false); }

                // LUX
                if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
                {
                    if (rDataLo[ChLux - gIO.lowAlmStartCh] > 0) { SetAlarmColor(lbLAlarmLux, true); } else { SetAlarmColor(lbLAlarmLux, false); }
                    if (rDataHi[ChLux - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmLux, true); } else { SetAlarmColor(lbHAlarmLux, false); }
                }

                // Altitude
                if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
                {
                    if (rDataLo[ChAlti - gIO.lowAlmStartCh] > 0) { SetAlarmColor(lbLAlarmAlti, true); } else { SetAlarmColor(lbLAlarmAlti, false); }
                    if (rDataHi[ChAlti - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmAlti, true); } else { SetAlarmColor(lbHAlarmAlti, false); }
                }

                // PM 2.5
                if (uiCtrl.ID.IndexOf("DLW1120") >= 0)
                {
                    // Particulate and particle-count channels only have high lamps, matching the
                    // high-only limits read in GetAlarmConfig.
                    if (rDataHi[ChPM25 - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmPM25, true); } else { SetAlarmColor(lbHAlarmPM25, false); }
                    // PM 1
                    if (rDataHi[ChPM1 - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmPM1, true); } else { SetAlarmColor(lbHAlarmPM1, false); }
                    // PM 10
                    if (rDataHi[ChPM10 - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmPM10, true); } else { SetAlarmColor(lbHAlarmPM10, false); }
                    // PM count
                    if (rDataHi[ChPCnt0 - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmCnt0, true); } else { SetAlarmColor(lbHAlarmCnt0, false); }
                    // Count channels 1 to 5 are checked the same way as count 0, each against its
                    // own slot in the high buffer.
                    if (rDataHi[ChPCnt1 - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmCnt1, true); } else { SetAlarmColor(lbHAlarmCnt1, false); }
                    if (rDataHi[ChPCnt2 - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmCnt2, true); } else { SetAlarmColor(lbHAlarmCnt2, false); }
                    if (rDataHi[ChPCnt3 - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmCnt3, true); } else { SetAlarmColor(lbHAlarmCnt3, false); }
                    if (rDataHi[ChPCnt4 - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmCnt4, true); } else { SetAlarmColor(lbHAlarmCnt4, false); }
                    if (rDataHi[ChPCnt5 - gIO.hiAlmStartCh] > 0) { SetAlarmColor(lbHAlarmCnt5, true); } else { SetAlarmColor(lbHAlarmCnt5, false); }
                }

            }

            // ======== for uart setup =========

            activated = true;
           

            // ======== for uart setup =========
            
        }


        #endregion GetAlarmON

        #region Utility

        /// <summary>
        /// Refreshes the DO area according to the selected radio button. In DO mode it enables the
        /// power-on and safe-value buttons and reads live DO states. In power-on or safe-value mode
        /// it disables those buttons and loads that configuration instead.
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
                // These buttons are turned off while a power-on or safe-value view is shown. They
                // are turned back on only when DO mode is selected.
                btnPowerOn.Enabled = false;
                btnSafeValue.Enabled = false;
                GetPowerOnSafeConfig();
            }
            else
            {
                // With no radio button selected, the live DO states are read but the buttons keep
                // whatever enabled state they already had.
                GetAlarmDIOStatus();
            }
        }

        /// <summary>
        /// Writes the offline command list to an INI file, and only when gIO.useProtocol is below
        /// 1. In all other cases it does nothing. The file starts with a [SYSTEM] section, followed
        /// by a [COMMENTS] section, a TOTAL count and then one title=command line per command.
        /// </summary>
        public void SaveOffCmd()
        {
            if (gIO.useProtocol < 1)
            {
                string path = Document.searchResultPath;
                // The file name comes from the current I/O parameters, so different connections
                // write to different files in the search-result folder.
                string file = Utility.ToIOParameter(gIO) + ".ini";
                Log cmdLog = new Log(path, file);
                // Opening in overwrite mode replaces any earlier file of the same name, starting
                // it with the [SYSTEM] header.
                cmdLog.OpenOverwrite("[SYSTEM]");
                List<String> logList = new List<string>();
                logList.Add("[COMMENTS]");
                foreach (String info in OffLineIO.INIComment) { logList.Add(info); }
                // The count is written in hexadecimal. For example, 26 commands give TOTAL=1A, so
                // a reader must parse it as hex.
                logList.Add("TOTAL=" + String.Format("{0:X}", gIO.offlineCmdList.Count));
                int i = 0;
                // Titles and commands are matched by position. offlineTitleList must hold at least
                // as many entries as offlineCmdList, or the lookup throws
                // ArgumentOutOfRangeException.
                foreach (String cmd in gIO.offlineCmdList)
                {
                    logList.Add(String.Format("{0}={1}", gIO.offlineTitleList[i], cmd));
                    i++;
                }
                // All collected lines are written in one call after the header, so the comment
                // lines, the count and the commands appear in that fixed order.
                cmdLog.Overwrite(logList);
            }
        }

        /// <summary>
        /// Shows a status message in the form's status bar. The text is assigned directly, so this
        /// must be called on the UI thread.
        /// </summary>
        public void OnUpdateMessage(String msg)
        {
            statusBar.Text = msg;
        }

        private void InitRange()
        {
        }

        #endregion
    }
}
