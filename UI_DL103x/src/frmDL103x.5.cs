/*
 * Reads the alarm setup of a connected air-quality logger into the alarm page, repaints the alarm
 * indicator circles from the live high/low alarm flags, loads the buzzer interval, and writes the
 * power-on and safe states of the digital outputs. Every device access builds a CmdDebug carrying
 * a label, calls an AIProtocol function over gIO, and in most places updates a control only when
 * the result equals CmdDef.NoError. The model string uiCtrl.ID decides which gas channel (CO/CO2,
 * TVOC or NH3) is read and which checkbox list maps the buzzer-enable bytes. The two output
 * buttons copy checkbox states into doBit and into either powerOnBit or safeBit, then
 * SetPowerOnSafeValue packs both arrays into bit masks, sends them in one command, and reads the
 * configuration back on success.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.IO.Ports; //請加入Reference字典檔中的System.IO.Ports.dll，且using這個namespace
using System.Net.Cache;
using System.Diagnostics; //for process


namespace LANNOTRA
{
    public partial class frmDL103x : Form
    {
        /// <summary>
        /// Fills the alarm page from the device: a high limit and an alarm mode for each channel,
        /// plus a low limit for humidity, temperature and dew point. It then fills the
        /// buzzer-enable checkboxes and the buzzer interval. A failed read leaves that control
        /// showing its previous value. The value returned is the status of the last call made,
        /// which is the buzzer interval read.
        /// </summary>
        public short GetAlarmConfig()
        {
            short ret = 0;
            uint ch = 0;
            byte[] highActive = new byte[7];
            float lowLimit = 0f, highLimit = 0f;
            short mode = 0;
            CmdDebug td = new CmdDebug("");
            // Set to true when any channel's alarm mode is read back as nonzero. At the end it
            // decides whether panelDO is enabled.
            bool onchecked = false;
            // Default checkbox list for IDs that none of the cases below match. Entry i is paired
            // with byte i of the buzzer-enable buffer in the loop near the end. That loop runs up
            // to uiCtrl.AICh, so the chosen list must have at least AICh entries.
            CheckBox[] cks = new CheckBox[] { ckCO, ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };

            // Exact string match on the model ID. The 1028/CL228 family gets 15 boxes starting
            // with TVOC. DL1038 gets 17, adding CO and CO2 in front. The 225 family gets 15
            // starting with NH3. Each order must follow the device's channel order.
            switch (uiCtrl.ID)
            {
                case "CL228":
                case "CL228WF":
                case "CL-228":
                case "CL-228-WF":
                case "DL1028":
                case "DL1028E":
                case "DL1028WF":
                case "DL-1028":
                case "DL-1028E":
                case "DL-1028-WF":
                    cks = new CheckBox[] { ckTVOC, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5 };
                    break;
                case "DL1038":
                case "DL1038E":
                case "DL1038WF":
                    cks = new CheckBox[] { ckCO, ckHCO2, ckTVOC, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5 };
                    break;
                case "CL225":
                case "CL225WF":
                case "CL-225":
                case "CL-225-WF":
                case "DL1025":
                    cks = new CheckBox[] { ckNH3, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5 };
                    break;
            }

            // IndexOf tests for a substring, so DL1038E and DL1038WF also take this branch, but a
            // hyphenated spelling such as "DL-1038" does not.
            if (uiCtrl.ID.IndexOf("DL1038") >= 0)
            {

                td = new CmdDebug("Get_CO_High_AlarmLimit");
                // The fourth argument is 1 when reading into highLimit and 0 when reading into
                // lowLimit (see the humidity calls below). The limit comes back as a float and is
                // widened to double for formatting.
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChCO, 1, ref highLimit, SensorType.CO);
                if (ret == CmdDef.NoError)
                {
                    // ToSensorStr formats the number according to the SensorType passed, so each
                    // channel is shown in its own sensor's format.
                    txtHLimitCO.Text = Utility.ToSensorStr((double)highLimit, SensorType.CO);
                }

                td = new CmdDebug("Get_CO_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChCO, ref mode);
                if (ret == CmdDef.NoError)
                {
                    // The device's mode number is used directly as the combo index. The combo
                    // items must therefore be listed in the device's mode order, and a number
                    // beyond the item count makes SelectedIndex throw ArgumentOutOfRangeException.
                    cboModeCO.SelectedIndex = mode;
                    if (mode != 0) onchecked = true;
                }

                td = new CmdDebug("Get_CO2_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChCO2, 1, ref highLimit, SensorType.CO2);
                if (ret == CmdDef.NoError)
                {
                    txtHLimitCO2.Text = Utility.ToSensorStr((double)highLimit, SensorType.CO2);
                }

                td = new CmdDebug("Get_CO2_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChCO2, ref mode);
                if (ret == CmdDef.NoError)
                {
                    cboModeCO2.SelectedIndex = mode;
                    if (mode != 0) onchecked = true;
                }
            }
            // TVOC is read for every ID that contains neither "CL225" nor "DL1025". These are
            // substring tests, so "CL225WF" counts as a 225 model, but "CL-225" and "CL-225-WF" do
            // not and fall into this branch.
            if (uiCtrl.ID.IndexOf("CL225") < 0 && uiCtrl.ID.IndexOf("DL1025") < 0)
            {

                td = new CmdDebug("Get_TVOC_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChTVOC, 1, ref highLimit, SensorType.TVOC);
                if (ret == CmdDef.NoError)
                {
                    txtHLimitTVOC.Text = Utility.ToSensorStr((double)highLimit, SensorType.TVOC);
                }

                td = new CmdDebug("Get_TVOC_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChTVOC, ref mode);
                if (ret == CmdDef.NoError)
                {
                    cboModeTVOC.SelectedIndex = mode;
                    if (mode != 0) onchecked = true;
                }
            }

            // The exact complement of the test above, so for any ID exactly one of the TVOC and
            // NH3 blocks runs.
            if (uiCtrl.ID.IndexOf("CL225") >= 0 || uiCtrl.ID.IndexOf("DL1025") >= 0)
            {

                td = new CmdDebug("Get_NH3_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChNH3, 1, ref highLimit, SensorType.NH3);
                if (ret == CmdDef.NoError)
                {
                    txtHLimitNH3.Text = Utility.ToSensorStr((double)highLimit, SensorType.NH3);
                }

                td = new CmdDebug("Get_NH3_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChNH3, ref mode);
                if (ret == CmdDef.NoError)
                {
                    cboModeNH3.SelectedIndex = mode;
                    if (mode != 0) onchecked = true;
                }
            }

            // From here on, channels are read for every model regardless of ID: humidity,
            // temperature and dew point in both units with high and low limits, then PM2.5, PM1,
            // PM10 and six particle-count channels with high limits only.
            td = new CmdDebug("Get_Humidity_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChHumid, 1, ref highLimit, SensorType.Humidity);
            if (ret == CmdDef.NoError)
            {
                txtHLimitHumid.Text = Utility.ToSensorStr((double)highLimit, SensorType.Humidity);
            }

            td = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChHumid, 0, ref lowLimit, SensorType.Humidity);
            if (ret == CmdDef.NoError)
            {
                txtLLimitHumid.Text = Utility.ToSensorStr((double)lowLimit, SensorType.Humidity);
            }

            td = new CmdDebug("Get_Humidity_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChHumid, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModeHumid.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_Temperature_High_AlarmLimit");
            // Both temperature units and both dew-point units are formatted with
            // SensorType.Temperature; only the channel number tells Celsius from Fahrenheit.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChTempC, 1, ref highLimit, SensorType.Temperature);
            if (ret == CmdDef.NoError)
            {
                txtHLimitTempC.Text = Utility.ToSensorStr((double)highLimit, SensorType.Temperature);
            }

            td = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChTempC, 0, ref lowLimit, SensorType.Temperature);
            if (ret == CmdDef.NoError)
            {
                txtLLimitTempC.Text = Utility.ToSensorStr((double)lowLimit, SensorType.Temperature);
            }

            td = new CmdDebug("Get_Temperature_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChTempC, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModeTempC.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            // No new CmdDebug is created before this call, so it goes out with the label of the
            // previous call, "Get_Temperature_ChAlarmMode".
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChTempF, 1, ref highLimit, SensorType.Temperature);
            if (ret == CmdDef.NoError)
            {
                txtHLimitTempF.Text = Utility.ToSensorStr((double)highLimit, SensorType.Temperature);
            }

            td = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChTempF, 0, ref lowLimit, SensorType.Temperature);
            if (ret == CmdDef.NoError)
            {
                txtLLimitTempF.Text = Utility.ToSensorStr((double)lowLimit, SensorType.Temperature);
            }

            td = new CmdDebug("Get_Temperature_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChTempF, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModeTempF.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_Dew_High_AlarmLimit");

            // Dew point is read and formatted as SensorType.Temperature, sharing the temperature
            // format.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChDewC, 1, ref highLimit, SensorType.Temperature);
            if (ret == CmdDef.NoError)
            {
                txtHLimitDewC.Text = Utility.ToSensorStr((double)highLimit, SensorType.Temperature);
            }

            td = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChDewC, 0, ref lowLimit, SensorType.Temperature);
            if (ret == CmdDef.NoError)
            {
                txtLLimitDewC.Text = Utility.ToSensorStr((double)lowLimit, SensorType.Temperature);
            }

            td = new CmdDebug("Get_Temperature_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChDewC, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModeDewC.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            // As with the Fahrenheit temperature high limit, this call reuses the CmdDebug
            // labelled "Get_Temperature_ChAlarmMode" from the Celsius dew-point mode read.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChDewF, 1, ref highLimit, SensorType.Temperature);
            if (ret == CmdDef.NoError)
            {
                txtHLimitDewF.Text = Utility.ToSensorStr((double)highLimit, SensorType.Temperature);
            }

            td = new CmdDebug("Get_Dew_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChDewF, 0, ref lowLimit, SensorType.Temperature);
            if (ret == CmdDef.NoError)
            {
                txtLLimitDewF.Text = Utility.ToSensorStr((double)lowLimit, SensorType.Temperature);
            }

            td = new CmdDebug("Get_Dew_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChDewF, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModeDewF.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChPM25, 1, ref highLimit, SensorType.PM25);
            if (ret == CmdDef.NoError)
            {
                txtHLimitPM25.Text = Utility.ToSensorStr((double)highLimit, SensorType.PM25);
            }

            td = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChPM25, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModePM25.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChPM1, 1, ref highLimit, SensorType.PM1);
            if (ret == CmdDef.NoError)
            {
                txtHLimitPM1.Text = Utility.ToSensorStr((double)highLimit, SensorType.PM1);
            }

            td = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChPM1, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModePM1.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChPM10, 1, ref highLimit, SensorType.PM10);
            if (ret == CmdDef.NoError)
            {
                txtHLimitPM10.Text = Utility.ToSensorStr((double)highLimit, SensorType.PM10);
            }

            td = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChPM10, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModePM10.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_PM_High_AlarmLimit");
            // The particle-count channels all use SensorType.PCnt and differ only in channel
            // number and target control.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChPCnt0, 1, ref highLimit, SensorType.PCnt);
            if (ret == CmdDef.NoError)
            {
                txtHLimitPMCnt0.Text = Utility.ToSensorStr((double)highLimit, SensorType.PCnt);
            }

            td = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChPCnt0, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModePMCnt0.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChPCnt1, 1, ref highLimit, SensorType.PCnt);
            if (ret == CmdDef.NoError)
            {
                txtHLimitPMCnt1.Text = Utility.ToSensorStr((double)highLimit, SensorType.PCnt);
            }

            td = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChPCnt1, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModePMCnt1.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChPCnt2, 1, ref highLimit, SensorType.PCnt);
            if (ret == CmdDef.NoError)
            {
                txtHLimitPMCnt2.Text = Utility.ToSensorStr((double)highLimit, SensorType.PCnt);
            }

            td = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChPCnt2, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModePMCnt2.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChPCnt3, 1, ref highLimit, SensorType.PCnt);
            if (ret == CmdDef.NoError)
            {
                txtHLimitPMCnt3.Text = Utility.ToSensorStr((double)highLimit, SensorType.PCnt);
            }

            td = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChPCnt3, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModePMCnt3.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChPCnt4, 1, ref highLimit, SensorType.PCnt);
            if (ret == CmdDef.NoError)
            {
                txtHLimitPMCnt4.Text = Utility.ToSensorStr((double)highLimit, SensorType.PCnt);
            }

            td = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChPCnt4, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModePMCnt4.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            td = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref td, ChPCnt5, 1, ref highLimit, SensorType.PCnt);
            if (ret == CmdDef.NoError)
            {
                txtHLimitPMCnt5.Text = Utility.ToSensorStr((double)highLimit, SensorType.PCnt);
            }

            td = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref td, ChPCnt5, ref mode);
            if (ret == CmdDef.NoError)
            {
                cboModePMCnt5.SelectedIndex = mode;
                if (mode != 0) onchecked = true;
            }

            // One byte per analog channel. GetDLBuzzerEnStatus fills the buffer and also returns a
            // value in ch.
            highActive = new byte[uiCtrl.AICh];
            td = new CmdDebug("GetBuzzerEnStatus");
            // This status is not checked before the loop. If the call leaves the buffer untouched,
            // its zero bytes uncheck every box.
            ret = AIProtocol.GetDLBuzzerEnStatus(gIO, ref td, ref ch, highActive);
            for (short i = 0; i < uiCtrl.AICh; i++)
            {
                // Only a byte equal to 1 checks the box; 0 or any other value unchecks it.
                if (highActive[i] == 1) cks[i].Checked = true;
                else cks[i].Checked = false;
            }

            short data = 0;

            td = new CmdDebug("GetBuzzerInterval");
            // Neither the status nor a failure changes the flow below. If the call fails, data
            // stays 0 and the page shows "On delay" with 0.
            ret = AIProtocol.GetDL30xBuzzer(gIO, ref td, ref data);
            // Values above 250 mean the buzzer is off, and the seconds box is hidden. Example: 30
            // selects index 0 and shows "30", while 255 selects index 1 (OFF).
            if (data > 250)
            {
                txtBuzzerTime.Visible = false;
                lbTimeSec.Visible = false;
                cboBuzzerMode.SelectedIndex = 1;//OFF
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbTimeSec.Visible = true;
                cboBuzzerMode.SelectedIndex = 0;//On delay time
                txtBuzzerTime.Text = data.ToString();
            }

            // The digital-output panel is disabled when at least one alarm mode was read as
            // nonzero. Modes that failed to read do not count, because onchecked is set only
            // inside the success branches.
            if (onchecked)
                panelDO.Enabled = false;
            else
                panelDO.Enabled = true;

            return ret;
        }

        /// <summary>
        /// Paints a filled circle over the whole PictureBox in the alarm-on or alarm-off RGB color
        /// from Var. The drawing goes through CreateGraphics and is not stored, so any repaint of
        /// the box erases it and it has to be drawn again, which getDOAlarmON does on each call.
        /// </summary>
        void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            SolidBrush sb;
            Graphics gr;

            if (onStatus)
            {
                sb = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                gr = pBox.CreateGraphics();
                gr.FillEllipse(sb, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                SolidBrush sb_off = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                Graphics gr_off = pBox.CreateGraphics();
                gr_off.FillEllipse(sb_off, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
        }

        /// <summary>
        /// Reads the live high and low alarm flags for all channels in one call and colors each
        /// indicator. A channel's flag sits at index channel − gIO.hiAlmStartCh (or −
        /// gIO.lowAlmStartCh for low alarms). For example, with a start of 8 and a channel of 10,
        /// the flag is at index 2. Each offset must fall within 0..AICh−1.
        /// </summary>
        void getDOAlarmON()
        {
            uint lo = 0, hi = 0;
            byte[] hiActive = new byte[uiCtrl.AICh];
            byte[] loActive = new byte[uiCtrl.AICh];
            short ret = 0;
            CmdDebug td = new CmdDebug("GetAIAlarmON_HiLo");

            // Cleared before the device call and set again at the end, whether or not the read
            // succeeded.
            activated = false;
            // −1 is passed as the channel argument. The per-channel flags are written into
            // hiActive and loActive.
            ret = AIProtocol.GetAIAlarmON_HiLo(gIO, ref td, -1, ref hi, ref lo, hiActive, loActive);


            // On a failed read no indicator is repainted, so the circles keep whatever was last
            // drawn.
            if (ret == CmdDef.NoError)
            {
                if (uiCtrl.ID.IndexOf("DL1038") >= 0)
                {
                    // Any nonzero byte counts as an active alarm.
                    if (hiActive[ChCO - gIO.hiAlmStartCh] > 0x00)
                        SetAlarmColor(lbHAlarmCO, true);
                    else
                        SetAlarmColor(lbHAlarmCO, false);

                    if (hiActive[ChCO2 - gIO.hiAlmStartCh] > 0x00)
                        SetAlarmColor(lbHAlarmCO2, true);
                    else
                        SetAlarmColor(lbHAlarmCO2, false);
                }
                // Uses the same substring tests as GetAlarmConfig, so only one of the TVOC and NH3
                // indicators is refreshed for a given ID.
                if (uiCtrl.ID.IndexOf("CL225") < 0 && uiCtrl.ID.IndexOf("DL1025") < 0)
                {
                    if (hiActive[ChTVOC - gIO.hiAlmStartCh] > 0x00)
                        SetAlarmColor(lbHAlarmTVOC, true);
                    else
                        SetAlarmColor(lbHAlarmTVOC, false);
                }

                if (uiCtrl.ID.IndexOf("CL225") >= 0 || uiCtrl.ID.IndexOf("DL1025") >= 0)
                {
                    if (hiActive[ChNH3 - gIO.hiAlmStartCh] > 0x00)
                        SetAlarmColor(lbHAlarmNH3, true);
                    else
                        SetAlarmColor(lbHAlarmNH3, false);
                }

                if (hiActive[ChPM25 - gIO.hiAlmStartCh] > 0x00)
                    SetAlarmColor(lbHAlarmPM25, true);
                else
                    SetAlarmColor(lbHAlarmPM25, false);

                if (hiActive[ChPM1 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmPM1, true);
                else
                    SetAlarmColor(lbHAlarmPM1, false);

                if (hiActive[ChPM10 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmPM10, true);
                else
                    SetAlarmColor(lbHAlarmPM10, false);

                if (hiActive[ChPCnt0 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt0, true);
                else
                    SetAlarmColor(lbHAlarmCnt0, false);

                if (hiActive[ChPCnt1 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt1, true);
                else
                    SetAlarmColor(lbHAlarmCnt1, false);

                if (hiActive[ChPCnt2 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt2, true);
                else
                    SetAlarmColor(lbHAlarmCnt2, false);

                if (hiActive[ChPCnt3 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt3, true);
                else
                    SetAlarmColor(lbHAlarmCnt3, false);

                if (hiActive[ChPCnt4 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt4, true);
                else
                    SetAlarmColor(lbHAlarmCnt4, false);

                if (hiActive[ChPCnt5 - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmCnt5, true);
                else
                    SetAlarmColor(lbHAlarmCnt5, false);


                // Humidity, temperature and dew point also have low-alarm indicators. These read
                // loActive with the separate lowAlmStartCh offset.
                if (hiActive[ChHumid - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmHumid, true);
                else
                    SetAlarmColor(lbHAlarmHumid, false);

                if (loActive[ChHumid - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmHumid, true);
                else
                    SetAlarmColor(lbLAlarmHumid, false);

                if (hiActive[ChTempC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempC, true);
                else
                    SetAlarmColor(lbHAlarmTempC, false);

                if (loActive[ChTempC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempC, true);
                else
                    SetAlarmColor(lbLAlarmTempC, false);

                if (hiActive[ChTempF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmTempF, true);
                else
                    SetAlarmColor(lbHAlarmTempF, false);

                if (loActive[ChTempF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmTempF, true);
                else
                    SetAlarmColor(lbLAlarmTempF, false);

                if (hiActive[ChDewC - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewC, true);
                else
                    SetAlarmColor(lbHAlarmDewC, false);

                if (loActive[ChDewC - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewC, true);
                else
                    SetAlarmColor(lbLAlarmDewC, false);

                if (hiActive[ChDewF - gIO.hiAlmStartCh] > 0)
                    SetAlarmColor(lbHAlarmDewF, true);
                else
                    SetAlarmColor(lbHAlarmDewF, false);

                if (loActive[ChDewF - gIO.lowAlmStartCh] > 0)
                    SetAlarmColor(lbLAlarmDewF, true);
                else
                    SetAlarmColor(lbLAlarmDewF, false);

            }
            activated = true;


        }

        /// <summary>
        /// err is fixed at 0, so this always returns true without touching the device.
        /// </summary>
        bool UpdateSystem()
        {
            bool ret = false;

            short err = 0;

            if (err == 0)
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Same buzzer-interval rule as at the end of GetAlarmConfig (above 250 means OFF), but it
        /// drives cboBuzzer and lbSec instead of cboBuzzerMode and lbTimeSec. The call's status is
        /// ignored, so a failed read shows "On delay" with 0.
        /// </summary>
        void LoadSystem()
        {
            short data = 0;

            CmdDebug td = new CmdDebug("GetBuzzerInterval");
            AIProtocol.GetDL30xBuzzer(gIO, ref td, ref data);
            if (data > 250)
            {
                txtBuzzerTime.Visible = false;
                lbSec.Visible = false;
                cboBuzzer.SelectedIndex = 1;//OFF
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbSec.Visible = true;
                cboBuzzer.SelectedIndex = 0;//On delay time
                txtBuzzerTime.Text = data.ToString();
            }
        }

        /// <summary>
        /// Takes the current output checkboxes as the new power-on state and sends it together with
        /// whatever safeBit already holds, so the safe state is rewritten unchanged.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            int i;

            // Four checkboxes, while the loop runs to uiCtrl.DOCh, so DOCh must not exceed 4.
            CheckBox[] cks = new CheckBox[] { cKDO0, cKDO1, cKDO2, cKDO3 };

            // waitFlag is raised before waitReady is asked, and it is cleared at the end whether
            // or not the work ran.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (cks[i].Checked == true)
                        doBit[i] = 1;
                    else
                        doBit[i] = 0;

                    // doBit is updated as well, so it ends up matching the checkboxes, the same as
                    // powerOnBit.
                    powerOnBit[i] = doBit[i];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Mirror of btnPowerOn_Click: the checkboxes become the new safe state, and the stored
        /// powerOnBit values are sent again alongside it.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int i;

            CheckBox[] cks = new CheckBox[] { cKDO0, cKDO1, cKDO2, cKDO3 };

            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (cks[i].Checked == true)
                        doBit[i] = 1;
                    else
                        doBit[i] = 0;
                    // Only the safe array changes here; powerOnBit keeps its earlier values for
                    // the combined write.
                    safeBit[i] = doBit[i];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }


        /// <summary>
        /// Packs the two bit arrays into masks, where bit i is output channel i. Example with DOCh
        /// 4 and powerOnBit {1,0,1,1}: 1 + 0 + 4 + 8 = 13 (0x0D). The masks are built with +=, so
        /// each entry must be 0 or 1, which the button handlers ensure. A ushort holds at most 16
        /// channels.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short ret = 0;
            short i;

            CmdDebug td = new CmdDebug("SetPower_Safe_AI");

            ushort powerOnVal = 0;
            ushort safeVal = 0;

            for (i = 0; i < uiCtrl.DOCh; i++)
            {
                powerOnVal += (ushort)(powerOnBit[i] << i);
            }

            for (i = 0; i < uiCtrl.DOCh; i++)
            {
                safeVal += (ushort)(safeBit[i] << i);
            }
            // Both masks go out in one command, so changing either state always rewrites the other
            // as well.
            ret = AIProtocol.SetPower_Safe_AI(gIO, ref td, powerOnVal, safeVal);

            if (ret == CmdDef.NoError)
            {
                // The cached masks are updated only after the device accepts them, and the
                // configuration is then read back through GetPowerOnSafeConfig. On failure,
                // powerOnBit and safeBit have already been changed by the caller and no longer
                // match powerONValue and safeValue.
                powerONValue = powerOnVal;
                safeValue = safeVal;
                GetPowerOnSafeConfig();
            }

            return ret;
        }
    }
}
