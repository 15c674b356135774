/*
 * Keeps paired Celsius and Fahrenheit limit boxes on the alarm form in step, and sends the whole
 * alarm setup from the form to the device. The two conversion handlers read the edited box,
 * convert its number and write it into the partner box chosen by the sender's Tag.
 * UpdateAlarmConfig walks the sensor channels in a fixed order. For each channel it sends either a
 * disable or an enable-with-mode command from the mode combo, then reads, limits and sends the low
 * and/or high alarm values. All calls share the form's gIO link and channel fields, and some
 * channel groups are sent only when uiCtrl.ID contains "DLW1023".
 */
using System;
using System.Windows.Forms;
using System.Resources;

namespace LANNOTRA
{
    public partial class frmDLW102x : Form
    {
        #region Globle variables Refined

        /// <summary>
        /// Celsius-side event handler: mirrors a Celsius limit into its Fahrenheit partner box. The
        /// sender must be a TextBox and its Tag must be non-null, otherwise the cast or
        /// Tag.ToString() throws.
        /// </summary>
        private void TempCToF(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // Nothing is written unless the text is non-empty and passes both Var.IsNumeric and
            // Document.IsNumber, so a half-typed entry such as "-" leaves the partner box as it
            // was.
            if (txt.Text != "" && Var.IsNumeric(txt.Text) && Document.IsNumber(txt.Text))
            {
                // Convert.ToSingle uses the current culture, so the checks above are what keep
                // this conversion from throwing on text it cannot parse.
                float fTemp = Utility.CToF(Convert.ToSingle(txt.Text));
                // The Tag selects the partner box; a Tag other than the four listed leaves every
                // box untouched. Format "000.00" pads to three integer digits, so 77 shows as
                // "077.00" and -4 as "-004.00".
                switch (txt.Tag.ToString())
                {
                    case "LoTC":
                        txtLLimitTempF.Text = fTemp.ToString("000.00");
                        break;
                    case "HiTC":
                        txtHLimitTempF.Text = fTemp.ToString("000.00");
                        break;
                    case "LoDC":
                        txtLLimitDewF.Text = fTemp.ToString("000.00");
                        break;
                    case "HiDC":
                        txtHLimitDewF.Text = fTemp.ToString("000.00");
                        break;
                }
            }
        }

        /// <summary>
        /// Fahrenheit-side counterpart of TempCToF: converts with Utility.FToC and writes the
        /// result into the matching Celsius box. It needs the same TextBox sender and non-null Tag.
        /// </summary>
        private void TempFToC(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // The same three input checks as the Celsius handler; empty or non-numeric text leaves
            // the Celsius partner unchanged.
            if (txt.Text != "" && Var.IsNumeric(txt.Text) && Document.IsNumber(txt.Text))
            {
                float fTemp = Utility.FToC(Convert.ToSingle(txt.Text));
                // Tags ending in "F" select the Celsius partner. Output uses the same "000.00"
                // padding, so 25 becomes "025.00".
                switch (txt.Tag.ToString())
                {
                    case "LoTF":
                        txtLLimitTempC.Text = fTemp.ToString("000.00");
                        break;
                    case "HiTF":
                        txtHLimitTempC.Text = fTemp.ToString("000.00");
                        break;
                    case "LoDF":
                        txtLLimitDewC.Text = fTemp.ToString("000.00");
                        break;
                    case "HiDF":
                        txtHLimitDewC.Text = fTemp.ToString("000.00");
                        break;
                }
            }
        }

        /// <summary>
        /// Sends every alarm setting on the form to the device, one channel after another, through
        /// AIProtocol calls on gIO, then calls GetAlarmConfig. Per channel the mode command always
        /// comes before the limit writes. Limits are taken from the text boxes as they stand, so
        /// the Celsius/Fahrenheit boxes should already have been synced by the handlers above.
        /// Several limits are clamped, and some clamped values are written back into their boxes,
        /// so the form can change while this runs.
        /// </summary>
        private void UpdateAlarmConfig()
        {
            // Reused for every limit value. Each block assigns it from its own text box before
            // use, so nothing carries over between channels.
            float dbSetValue = 0;								//GetValue
            short cbValue = 0;																				//ComboBox Select Value
            // The combo SelectedIndex is used directly as the index here: 1 sends "M" and 2 sends
            // "L", while 0 never reaches this array because it takes the disable branch. Every
            // mode combo must therefore have index 0, 1 or 2 selected; -1 (no selection) or 3 and
            // above would make Cmd[cbValue] throw.
            string[] Cmd = { "D", "M", "L" };													//D = Disable, M = Momentary, L = Latching
            short ivcRet = -1;																				//單項AlarmSetting return  value
            // Each protocol call below gets a fresh CmdDebug labelled with that call's name,
            // passed by ref so the callee can fill it for that call.
            CmdDebug TmpCmdDebug = new CmdDebug("");									//DebugLog 記錄
            /* AI*/
            cbValue = (short)cboModeWindSp.SelectedIndex;						//WindSpeed Alarm
            // Only index 0 disables. Any other index goes to the else branch, including -1 when
            // nothing is selected.
            if (cbValue == 0)																				//Disable
            {
                TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChWindSpeed);
            }
            else
            {																													//Alarm	Mode Momentary/Latching
                TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                // The enable call carries the mode letter, so a mode change and an enable happen
                // in one command for this channel.
                ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChWindSpeed, Cmd[cbValue]);
            }
            // Wind speed sends only a high limit. There is no low-limit box or call for this
            // channel.
            dbSetValue = Utility.Str2Float(txtHLimitWindSp.Text);

            TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
            // Negative values are raised to 0, so "-3" is sent as 0.
            if (dbSetValue < 0)
                dbSetValue = 0;
            // The clamped number is written back, so the box shows what was actually sent; "-3"
            // becomes "0".
            txtHLimitWindSp.Text = dbSetValue.ToString();
            // The fourth argument selects the limit: 1 is the high limit and 0 the low one,
            // matching the CmdDebug label created just before.
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChWindSpeed, 1, dbSetValue, SensorType.WinSpeed);
            
            cbValue = (short)cboModeWindDir.SelectedIndex;						//WindDir Alarm	
            if (cbValue == 0)																				//Disable
            {
                TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChWindDirect);
            }
            else
            {																												 //Alarm	Mode Momentary/Latching  
                TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChWindDirect, Cmd[cbValue]);
            }
            // Wind direction sends both limits, low first then high. Each is floored at 0 and
            // echoed back into its box separately.
            dbSetValue = Utility.Str2Float(txtLLimitWindDir.Text);
            if (dbSetValue < 0) dbSetValue = 0;
            txtLLimitWindDir.Text = dbSetValue.ToString();
            TmpCmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChWindDirect, 0, dbSetValue, SensorType.WinDirect);
            dbSetValue = Utility.Str2Float(txtHLimitWindDir.Text);
            TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
            if (dbSetValue < 0) dbSetValue = 0;
            txtHLimitWindDir.Text = dbSetValue.ToString();
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChWindDirect, 1, dbSetValue, SensorType.WinDirect);
            
            // Air pressure is configured only when uiCtrl.ID contains "DLW1023"; for any other ID
            // its combo and boxes are not read and nothing is sent for ChATM.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0) //DLW102x Device Incorrect have No AirPressure  Sensor!
            {
                cbValue = (short)cboModeATM.SelectedIndex;						//ATM Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChATM);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChATM, Cmd[cbValue]);
                }
                dbSetValue = Utility.Str2Float(txtLLimitATM.Text);
                if (dbSetValue < 0) dbSetValue = 0;
                // Pressure limits are held to 0..1000 on both ends, so "1200" is sent as 1000 and
                // the box is rewritten to "1000".
                if (dbSetValue > 1000) dbSetValue = 1000;
                txtLLimitATM.Text = dbSetValue.ToString();
                TmpCmdDebug = new CmdDebug("Set_Low_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChATM, 0, dbSetValue, SensorType.ATM);
                dbSetValue = Utility.Str2Float(txtHLimitATM.Text);
                if (dbSetValue < 0) dbSetValue = 0;
                if (dbSetValue > 1000) dbSetValue = 1000;
                txtHLimitATM.Text = dbSetValue.ToString();
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug,
                                                               ChATM, 1, dbSetValue,
                                                               SensorType.ATM);
            }

            // CO uses the same ID test as the other optional groups; each group checks it again on
            // its own.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0) //DLW102x Device Incorrect have Co    Sensor!
            {
                cbValue = (short)cboModeCO.SelectedIndex;							//CO Alarm
                if (cbValue == 0)																		//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChCO);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChCO, Cmd[cbValue]);
                }
                // CO has only a high limit.
                dbSetValue = Utility.Str2Float(txtHLimitCO.Text);
                if (dbSetValue < 0) dbSetValue = 0;
                // The high limit is held to 0..9999, so "12000" is sent and shown as 9999.
                if (dbSetValue > 9999) dbSetValue = 9999;
                txtHLimitCO.Text = dbSetValue.ToString();
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChCO, 1, dbSetValue, SensorType.CO);
            }

            // CO2 is also gated on the ID and has only a high limit.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0) //DLW102x Device Incorrect have Co2  Sensor!
            {
                cbValue = (short)cboModeCO2.SelectedIndex;							//CO2 Alarm
                if (cbValue == 0)																		//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChCO2);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChCO2, Cmd[cbValue]);
                }
                // CO2 is floored at 0 but has no upper cap, and the result is echoed back.
                dbSetValue = Utility.Str2Float(txtHLimitCO2.Text);
                if (dbSetValue < 0) dbSetValue = 0;
                txtHLimitCO2.Text = dbSetValue.ToString();
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChCO2, 1, dbSetValue, SensorType.CO2);
            }

            // Humidity is always sent, whatever the ID.
            cbValue = (short)cboModeHumid.SelectedIndex;						//Humid Alarm
            if (cbValue == 0)																		//Disable
            {
                TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChHumid);
            }
            else
            {																													//Alarm	Mode Momentary/Latching
                TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChHumid, Cmd[cbValue]);
            }
            // Humidity limits are neither clamped nor written back. For humidity the high limit is
            // sent before the low one.
            dbSetValue = Utility.Str2Float(txtHLimitHumid.Text);
            // When useProtocol is above 0 the value is scaled by 100, so 45.5 is sent as 4550.
            // With useProtocol at 0 it is sent as typed.
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol		
            TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChHumid, 1, dbSetValue, SensorType.Humidity);
            dbSetValue = Utility.Str2Float(txtLLimitHumid.Text);
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol
            TmpCmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            // The low humidity limit gets the same ×100 scaling on the same protocol test.
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChHumid, 0, dbSetValue, SensorType.Humidity);
            
            // Celsius temperature limits go to ChTempC, low after high, with the same ×100 scaling
            // as humidity and no clamping.
            cbValue = (short)cboModeTempC.SelectedIndex;						//TempC Alarm
            if (cbValue == 0)																		//Disable
            {
                TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChTempC);
            }
            else
            {																													//Alarm	Mode Momentary/Latching
                TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChTempC, Cmd[cbValue]);
            }
            // Example with useProtocol above 0: a high limit of 30.25 is sent as 3025.
            dbSetValue = Utility.Str2Float(txtHLimitTempC.Text);
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol
            TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChTempC, 1, dbSetValue, SensorType.Temperature );
            dbSetValue = Utility.Str2Float(txtLLimitTempC.Text);
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol
            TmpCmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChTempC, 0, dbSetValue, SensorType.Temperature);

            // Fahrenheit limits are sent separately to ChTempF with their own mode combo, even
            // though they carry the same SensorType.Temperature as the Celsius channel. Both
            // channels are written every time.
            cbValue = (short)cboModeTempF.SelectedIndex;						//TempF Alarm
            if (cbValue == 0)																		//Disable
            {
                TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChTempF);
            }
            else
            {																													//Alarm Mode Momentary/Latching
                TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChTempF, Cmd[cbValue]);
            }
            // The same ×100 scaling applies to Fahrenheit values, so 86 is sent as 8600 when
            // useProtocol is above 0.
            dbSetValue = Utility.Str2Float(txtHLimitTempF.Text);
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol
            TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChTempF, 1, dbSetValue, SensorType.Temperature);
            dbSetValue = Utility.Str2Float(txtLLimitTempF.Text);
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol
            TmpCmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChTempF, 0, dbSetValue, SensorType.Temperature );

            // Dew point in Celsius uses the same pattern and also passes SensorType.Temperature.
            cbValue = (short)cboModeDewC.SelectedIndex;						//DewC Alarm
            if (cbValue == 0)																		//Disable
            {
                TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChDewC);
            }
            else
            {																													//Alarm	Mode Momentary/Latching
                TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChDewC, Cmd[cbValue]);
            }
            // The high limit is sent first, then the low one, both scaled when useProtocol is
            // above 0.
            dbSetValue = Utility.Str2Float(txtHLimitDewC.Text);
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol
            TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChDewC, 1, dbSetValue, SensorType.Temperature );
            dbSetValue = Utility.Str2Float(txtLLimitDewC.Text);
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol
            TmpCmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChDewC, 0, dbSetValue, SensorType.Temperature );

            // Dew point in Fahrenheit goes to its own channel ChDewF, with its own combo and
            // boxes.
            cbValue = (short)cboModeDewF.SelectedIndex;						//DewF Alarm
            if (cbValue == 0)																		//Disable
            {
                TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChDewF);
            }
            else
            {																													//Alarm	Mode Momentary/Latching
                TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChDewF, Cmd[cbValue]);
            }
            // Same ×100 scaling; the boxes are not rewritten here.
            dbSetValue = Utility.Str2Float(txtHLimitDewF.Text);
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol
            TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChDewF, 1, dbSetValue, SensorType.Temperature );
            dbSetValue = Utility.Str2Float(txtLLimitDewF.Text);
            if (gIO.useProtocol > 0) dbSetValue *= 100;      //for  Modbus  Protocol
            TmpCmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChDewF, 0, dbSetValue, SensorType.Temperature );
             
            // Lux is gated on the same ID test and sends the low limit, then the high.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0) //DLW102x Device Incorrect have Lux    Sensor!
            {
                cbValue = (short)cboLux.SelectedIndex;								//Lux Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChLux);
                }
                else
                {																												//Alarm	Mode Momentary/Latching 
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChLux, Cmd[cbValue]);
                }
                // Both lux limits are floored at 0 and written back, like wind direction.
                dbSetValue = Utility.Str2Float(txtLLimitLux.Text);
                if (dbSetValue < 0) dbSetValue = 0;
                txtLLimitLux.Text = dbSetValue.ToString();
                TmpCmdDebug = new CmdDebug("Set_Low_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChLux, 0, dbSetValue, SensorType.Lux);
                dbSetValue = Utility.Str2Float(txtHLimitLux.Text);
                if (dbSetValue < 0) dbSetValue = 0;
                txtHLimitLux.Text = dbSetValue.ToString();
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChLux, 1, dbSetValue, SensorType.Lux);
            }

            // Altitude is gated on the ID and is the only limit pair here with no clamping at all,
            // so negative values are sent as typed.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0) //DLW102x Device Incorrect have Alti   Sensor!
            {
                cbValue = (short)cboAlti.SelectedIndex;								//Alti Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChAlti);
                }
                else
                {																												//Alarm	Mode Momentary/Latching 
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChAlti, Cmd[cbValue]);
                }
                // Writing back without clamping still replaces the box text with the number as
                // parsed and re-formatted by float.ToString.
                dbSetValue = Utility.Str2Float(txtLLimitAlti.Text);
                txtLLimitAlti.Text = dbSetValue.ToString();
                TmpCmdDebug = new CmdDebug("Set_Low_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChAlti, 0, dbSetValue, SensorType.Altitude );
                dbSetValue = Utility.Str2Float(txtHLimitAlti.Text);
                txtHLimitAlti.Text = dbSetValue.ToString();
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChAlti, 1, dbSetValue, SensorType.Altitude);
            }

            // One ID test covers all the particulate channels: the PM25, PM1 and PM10 mass
            // channels and the six particle-count channels. Each of them sends only a high limit.
            if (uiCtrl.ID.IndexOf("DLW1023") >= 0) //DLW102x Device Incorrect have PM    Sensor!
            {
                cbValue = (short)cboModePM25.SelectedIndex;						//PM25 Alarm
                if (cbValue == 0)																		//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChPM25);
                }
                else
                {																													//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChPM25, Cmd[cbValue]);
                }
                // The PM25 limit is floored at 0 but, unlike most clamped channels, is not written
                // back, so the box keeps its original text.
                dbSetValue = Utility.Str2Float(txtHLimitPM25.Text);
                if (dbSetValue < 0) dbSetValue = 0;
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChPM25, 1, dbSetValue, SensorType.PM25);

                // PM1 follows the same pattern: mode, then a high limit floored at 0 and not
                // echoed.
                cbValue = (short)cboModePM1.SelectedIndex;								//PM1 Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChPM1);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChPM1, Cmd[cbValue]);
                }
                dbSetValue = Utility.Str2Float(txtHLimitPM1.Text);
                if (dbSetValue < 0) dbSetValue = 0;
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChPM1, 1, dbSetValue, SensorType.PM1);
                
                // PM10 follows the same pattern as PM25 and PM1.
                cbValue = (short)cboModePM10.SelectedIndex;						//PM10 Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChPM10);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChPM10, Cmd[cbValue]);
                }
                dbSetValue = Utility.Str2Float(txtHLimitPM10.Text);
                if (dbSetValue < 0) dbSetValue = 0;
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChPM10, 1, dbSetValue, SensorType.PM10);

                // The particle-count channels use a different floor: zero and negatives become 1,
                // not 0.
                cbValue = (short)cboModePMCnt0.SelectedIndex;					//PMC0.3 Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChPCnt0);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChPCnt0, Cmd[cbValue]);
                }
                dbSetValue = Utility.Str2Float(txtHLimitPMCnt0.Text);
                // Example: "0" or "-5" is sent as 1. The box is not rewritten, so it still shows
                // the typed value.
                if (dbSetValue <= 0) dbSetValue = 1;
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChPCnt0, 1, dbSetValue, SensorType.ParticleCnt);
                
                // Second particle-count channel; same mode handling and minimum of 1.
                cbValue = (short)cboModePMCnt1.SelectedIndex;					//PMC0.5 Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChPCnt1);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChPCnt1, Cmd[cbValue]);
                }
                // Limits at or below 0 are sent as 1.
                dbSetValue = Utility.Str2Float(txtHLimitPMCnt1.Text);
                if (dbSetValue <= 0) dbSetValue = 1;
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChPCnt1, 1, dbSetValue, SensorType.ParticleCnt);
                
                // Third particle-count channel, same rules.
                cbValue = (short)cboModePMCnt2.SelectedIndex;					//PMC1.0 Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChPCnt2);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChPCnt2, Cmd[cbValue]);
                }
                // Same floor of 1, not echoed back.
                dbSetValue = Utility.Str2Float(txtHLimitPMCnt2.Text);
                if (dbSetValue <= 0) dbSetValue = 1;
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChPCnt2, 1, dbSetValue, SensorType.ParticleCnt);

                // Fourth particle-count channel, same rules.
                cbValue = (short)cboModePMCnt3.SelectedIndex;					//PMC2.5 Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChPCnt3);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChPCnt3, Cmd[cbValue]);
                }
                dbSetValue = Utility.Str2Float(txtHLimitPMCnt3.Text);
                if (dbSetValue <= 0) dbSetValue = 1;
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChPCnt3, 1, dbSetValue, SensorType.ParticleCnt);

                // Fifth particle-count channel, same rules.
                cbValue = (short)cboModePMCnt4.SelectedIndex;					//PMC5.0 Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChPCnt4);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChPCnt4, Cmd[cbValue]);
                }
                // Same floor of 1 as the other count channels.
                dbSetValue = Utility.Str2Float(txtHLimitPMCnt4.Text);
                if (dbSetValue <= 0) dbSetValue = 1;
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChPCnt4, 1, dbSetValue, SensorType.ParticleCnt);

                // Sixth and last particle-count channel, same rules.
                cbValue = (short)cboModePMCnt5.SelectedIndex;					//PMC10 Alarm
                if (cbValue == 0)																	//Disable
                {
                    TmpCmdDebug = new CmdDebug("DisableAI_ChAlarm");
                    ivcRet = AIProtocol.DisableAI_ChAlarm(gIO, ref TmpCmdDebug, ChPCnt5);
                }
                else
                {																												//Alarm	Mode Momentary/Latching
                    TmpCmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
                    ivcRet = AIProtocol.EnableAI_ChAlarmMode(gIO, ref TmpCmdDebug, ChPCnt5, Cmd[cbValue]);
                }
                // Same floor of 1; this is the last limit write in the method.
                dbSetValue = Utility.Str2Float(txtHLimitPMCnt5.Text);
                if (dbSetValue <= 0) dbSetValue = 1;
                TmpCmdDebug = new CmdDebug("Set_High_AlarmLimit");
                ivcRet = AIProtocol.SetSensorAlarmLimit(gIO, ref TmpCmdDebug, ChPCnt5, 1, dbSetValue, SensorType.ParticleCnt);
            }
            // Runs once, only after every channel's mode and limit calls have been issued.
            GetAlarmConfig();
        }

        #endregion
    }
}
