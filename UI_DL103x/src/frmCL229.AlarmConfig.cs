/*
 * Sends the alarm settings entered on this form through AIProtocol, one sensor channel at a time.
 * UpdateAlarmConfig first checks the buzzer time text. For each of eighteen channels it enables or
 * disables the alarm from a mode combo box and writes limits parsed from text boxes, scaling or
 * clamping some of them. It then packs the buzzer check boxes into one bit mask, sends the buzzer
 * interval and finally calls GetAlarmConfig. Every call uses the form's gIO field and a CmdDebug
 * passed by ref, which is replaced before each call.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class frmCL229 : Form
    {
        #region Events

        /// <summary>
        /// Writes every channel in a fixed order: alarm mode, then high limit, then low limit for
        /// the humidity, temperature and dew point channels only. After all channels come the
        /// buzzer enable mask and the buzzer interval. GetAlarmConfig runs only if the early
        /// validation passes, because the single early return is the only way out before the end.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            // Both limit variables are reused by every channel and reassigned from that channel's
            // text box before each use, so no value carries over between channels.
            float highLimit = 0, lowLimit = 0;
            short index = 0;
            short buzzerTime = 0;
            // Because of the short-circuit, TryParse runs only in buzzer mode 0. In any other mode
            // the buzzer time text is never read and buzzerTime stays 0. Text outside the short
            // range, such as "70000", fails TryParse and shows the same message.
            if (cboBuzzerMode.SelectedIndex == 0 && !short.TryParse(txtBuzzerTime.Text, out buzzerTime))
            {
                MessageBox.Show("Buzzer time must be an integer.");
                return;
            }
            // Entries are picked by the mode combo box index, so the array order must match the
            // order of the combo box items.
            string[] modeDML = { "D", "M", "L" };
            // Position i in this array is bit i of the buzzer mask built below. The order is its
            // own: CO comes before CO2 here, but the channels below write CO2 before CO.
            // Reordering this array moves buzzer bits to other channels.
            CheckBox[] ckBuzzers3040 =
                new CheckBox[] { ckHHCHO, ckHTVOC, ckHCO, ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF, ckHPM1,
                            ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5};

            // Each AIProtocol call below gets a new CmdDebug named for its operation. Because cmd
            // is passed by ref, whatever a call leaves in it is dropped when the next one is
            // created.
            CmdDebug cmd = new CmdDebug("");
            // Mode index 0 disables the channel's alarm. Indexes 1 and 2 pick "M" or "L" from
            // modeDML, so the combo box must hold exactly three items in this order. A fourth item,
            // or no selection (-1), would index outside modeDML.
            index = Convert.ToInt16(cboModeHCHO.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChHCHO);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChHCHO, modeDML[index]);
            }
            // In SetSensorAlarmLimit, the argument 1 goes with the "Set_High_AlarmLimit" command
            // and 0 with "Set_Low_AlarmLimit". The limit is written even when the channel's alarm
            // was just disabled.
            highLimit = Utility.Str2Float(txtHLimitHCHO.Text);
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHCHO, 1, highLimit, SensorType.HCHO);

            // TVOC follows the HCHO pattern: mode, then a high limit only, sent as parsed with no
            // scaling or clamping.
            index = Convert.ToInt16(cboModeTVOC.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTVOC);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTVOC, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitTVOC.Text);
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTVOC, 1, highLimit, SensorType.TVOC);


            // CO2 is written before CO, although their check boxes sit the other way round in
            // ckBuzzers3040.
            index = Convert.ToInt16(cboModeCO2.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChCO2);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChCO2, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitCO2.Text);
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChCO2, 1, highLimit, SensorType.CO2);

            // CO has a high limit only, sent as parsed with no clamping.
            index = Convert.ToInt16(cboModeCO.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChCO);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChCO, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitCO.Text);
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChCO, 1, highLimit, SensorType.CO);

            // Humidity is the first channel that writes both a high and a low limit.
            index = Convert.ToInt16(cboModeHumid.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChHumid);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChHumid, modeDML[index]);
            }
            // When gIO.useProtocol is greater than zero, the limit is multiplied by 100 before
            // sending, so a typed 65.5 goes out as 6550. When it is zero or below, the typed value
            // is sent unchanged.
            highLimit = Utility.Str2Float(txtHLimitHumid.Text); if (gIO.useProtocol > 0) highLimit *= 100;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid, 1, highLimit, SensorType.Humidity);
            // The low limit gets the same useProtocol scaling as the high limit, so both limits of
            // one channel always use the same units.
            lowLimit = Utility.Str2Float(txtLLimitHumid.Text); if (gIO.useProtocol > 0) lowLimit *= 100;
            cmd = new CmdDebug("Set_Low_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChHumid, 0, lowLimit, SensorType.Humidity);

            // The Celsius and Fahrenheit temperature channels, and both dew point channels, all
            // pass SensorType.Temperature. Only the channel constant and the text boxes tell them
            // apart.
            index = Convert.ToInt16(cboModeTempC.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTempC);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTempC, modeDML[index]);
            }
            // The same ×100 scaling under useProtocol > 0 applies here: a typed 25 becomes 2500.
            highLimit = Utility.Str2Float(txtHLimitTempC.Text); if (gIO.useProtocol > 0) highLimit *= 100;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC, 1, highLimit, SensorType.Temperature);
            lowLimit = Utility.Str2Float(txtLLimitTempC.Text); if (gIO.useProtocol > 0) lowLimit *= 100;
            cmd = new CmdDebug("Set_Low_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempC, 0, lowLimit, SensorType.Temperature);

            index = Convert.ToInt16(cboModeTempF.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChTempF);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChTempF, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitTempF.Text); if (gIO.useProtocol > 0) highLimit *= 100;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF, 1, highLimit, SensorType.Temperature);
            lowLimit = Utility.Str2Float(txtLLimitTempF.Text); if (gIO.useProtocol > 0) lowLimit *= 100;
            cmd = new CmdDebug("Set_Low_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChTempF, 0, lowLimit, SensorType.Temperature);

            // Dew point in Celsius takes its high and low limits from its own text boxes, with the
            // same scaling as temperature.
            index = Convert.ToInt16(cboModeDewC.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChDewC);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChDewC, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitDewC.Text); if (gIO.useProtocol > 0) highLimit *= 100;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC, 1, highLimit, SensorType.Temperature);
            lowLimit = Utility.Str2Float(txtLLimitDewC.Text); if (gIO.useProtocol > 0) lowLimit *= 100;
            cmd = new CmdDebug("Set_Low_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewC, 0, lowLimit, SensorType.Temperature);

            // Dew point in Fahrenheit repeats the Celsius dew point steps with its own controls
            // and channel.
            index = Convert.ToInt16(cboModeDewF.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChDewF);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChDewF, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitDewF.Text); if (gIO.useProtocol > 0) highLimit *= 100;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF, 1, highLimit, SensorType.Temperature);
            lowLimit = Utility.Str2Float(txtLLimitDewF.Text); if (gIO.useProtocol > 0) lowLimit *= 100;
            cmd = new CmdDebug("Set_Low_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChDewF, 0, lowLimit, SensorType.Temperature);

            // The three particulate-mass channels (PM25, PM1, PM10) write only a high limit and
            // are never scaled by useProtocol.
            index = Convert.ToInt16(cboModePM25.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM25);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM25, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitPM25.Text);
            // A limit of zero or below becomes 0: a typed -5 is sent as 0, and 12.5 is sent
            // unchanged.
            if (highLimit <= 0) highLimit = 0;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM25, 1, highLimit, SensorType.PM25);

            index = Convert.ToInt16(cboModePM1.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM1);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM1, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitPM1.Text);
            // PM1 uses the same clamp as PM25: a non-positive entry is sent as 0.
            if (highLimit <= 0) highLimit = 0;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM1, 1, highLimit, SensorType.PM1);

            index = Convert.ToInt16(cboModePM10.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPM10);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPM10, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitPM10.Text);
            // PM10 also clamps a non-positive entry to 0 before sending.
            if (highLimit <= 0) highLimit = 0;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPM10, 1, highLimit, SensorType.PM10);


            // The six particle-count channels write only a high limit and all pass
            // SensorType.ParticleCnt.
            index = Convert.ToInt16(cboModePMCnt0.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt0);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt0, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitPMCnt0.Text);
            // For particle counts, a limit of zero or below becomes 1, not 0. A typed 0 or -3 is
            // sent as 1, and 500 is sent unchanged.
            if (highLimit <= 0) highLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt0, 1, highLimit, SensorType.ParticleCnt);

            index = Convert.ToInt16(cboModePMCnt1.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt1);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt1, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitPMCnt1.Text);
            // Same clamp to 1 as count channel 0.
            if (highLimit <= 0) highLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt1, 1, highLimit, SensorType.ParticleCnt);

            index = Convert.ToInt16(cboModePMCnt2.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt2);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt2, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitPMCnt2.Text);
            // Same clamp to 1 as count channel 0.
            if (highLimit <= 0) highLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt2, 1, highLimit, SensorType.ParticleCnt);

            index = Convert.ToInt16(cboModePMCnt3.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt3);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt3, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitPMCnt3.Text);
            // Same clamp to 1 as count channel 0.
            if (highLimit <= 0) highLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt3, 1, highLimit, SensorType.ParticleCnt);

            index = Convert.ToInt16(cboModePMCnt4.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt4);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt4, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitPMCnt4.Text);
            // Same clamp to 1 as count channel 0.
            if (highLimit <= 0) highLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt4, 1, highLimit, SensorType.ParticleCnt);

            index = Convert.ToInt16(cboModePMCnt5.SelectedIndex);
            if (index == 0)
            {
                cmd = new CmdDebug("DisableAI_ChAlarm");
                AIProtocol.DisableAI_ChAlarm(gIO, ref cmd, ChPCnt5);
            }
            else
            {
                cmd = new CmdDebug("EnableAI_ChAlarmMode");
                AIProtocol.EnableAI_ChAlarmMode(gIO, ref cmd, ChPCnt5, modeDML[index]);
            }
            highLimit = Utility.Str2Float(txtHLimitPMCnt5.Text);
            // Last channel, and the same clamp to 1. The buzzer steps follow.
            if (highLimit <= 0) highLimit = 1;
            cmd = new CmdDebug("Set_High_AlarmLimit");
            AIProtocol.SetSensorAlarmLimit(gIO, ref cmd, ChPCnt5, 1, highLimit, SensorType.ParticleCnt);

            // Each checked box adds its own bit, and each bit is added at most once, so the sum
            // equals a bitwise OR. For example, with ckHHCHO (bit 0) and ckHCO2 (bit 3) checked
            // and uiCtrl.AICh at least 4, setStatus is 1 + 8 = 9. Only the first uiCtrl.AICh boxes
            // are read, so boxes past that count add no bit.
            uint setStatus = 0;
            for (short i = 0; i < uiCtrl.AICh; i++)
                if (ckBuzzers3040[i].Checked == true)
                    setStatus += (uint)(1 << i);
            // The mask is sent only once, after every channel's mode and limits have been written.
            cmd = new CmdDebug("EnableBuzzer");
            AIProtocol.SetDLBuzzerEnStatus(gIO, ref cmd, setStatus);

            // buzzerTime holds the parsed value only in buzzer mode 0. That matches the branch
            // below, which sends it only in that mode.
            cmd = new CmdDebug("SetBuzzerInterval");
            // Buzzer mode 0 sends the typed interval. Any other mode sends 251 instead of a typed
            // time. A txtBuzzerTime that is empty or not an integer is rejected at the start,
            // before any alarm setting is written.
            if (cboBuzzerMode.SelectedIndex == 0)
                AIProtocol.SetDL30xBuzzer(gIO, ref cmd, buzzerTime);
            else
                AIProtocol.SetDL30xBuzzer(gIO, ref cmd, 251);

            // GetAlarmConfig is called only after every write above has been issued.
            GetAlarmConfig();
        }

        #endregion Events
    }
}
