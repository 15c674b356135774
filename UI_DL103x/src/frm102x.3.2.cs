/*
 * This partial form class reads and shows a data logger's alarm settings, lights high and low
 * alarm indicators, edits the power-on and safe states of the digital outputs, and steps the
 * humidity offset. Every device exchange goes through AIProtocol with the shared gIO connection
 * and a CmdDebug labelled with the command name. Which sensor rows and buzzer checkboxes are used
 * depends on substrings of uiCtrl.ID, and the same channel-to-control pairing is repeated across
 * methods. The output bit arrays doBit, powerOnBit and safeBit, plus the packed powerONValue and
 * safeValue, are shared between the button handlers and the get/set pair, which keeps the
 * checkboxes and the device in step. Button handlers raise Var.waitFlag and act only after
 * Var.waitReady() returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Timers;
using LogCtrl;
using PIRCtrl;
using eventLog;
using iniComment;
using SummaryCtrl;
using ConfigCtrl;

namespace LANNOTRA
{
    public partial class frm102x : Form
    {
        /// <summary>
        /// Fills the alarm page from the device: for each channel it reads the high limit (and the
        /// low limit for humidity, temperature and dew point) and the alarm mode, then the
        /// buzzer-enable flags and the buzzer interval. A failed read leaves its control as it was.
        /// The returned code comes from the last call only (the buzzer interval read), so earlier
        /// failures are not reported to the caller.
        /// </summary>
        public short GetAlarmConfig(){
            short ret          = 0;
            uint  hAlarmStatus = 0;
            byte[] listAlarm   = new byte[7];
            float lowLimit     = 0;
            float highLimit     = 0;
            short chAlarmMode  = 0;
            // Each step replaces this with a new CmdDebug named for its command before passing it
            // by ref.
            CmdDebug cmdDbg    = new CmdDebug("");
            // Becomes true when any channel that was read reports a nonzero alarm mode. At the end
            // this disables the manual digital output panel.
            bool IsDIOLogic    = false;

            // Buzzer-enable checkboxes for the connected model. Position i in the chosen array
            // receives entry i of the device's buzzer-enable list, so each array's order must
            // follow the device's channel order.
            CheckBox[] ckList;
            // The default list has 8 boxes and starts with CO and CO2. The 1020–1023 lists add
            // PM1, PM10 and six particle count boxes, and include CO and/or CO2 only where that
            // model has those channels.
            CheckBox[] ckList302 = { ckHCO, ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF };
            CheckBox[] ckList1020 = { ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF,
                                      ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5};
            CheckBox[] ckList1021 = { ckHCO, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF,
                                      ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5};
            CheckBox[] ckList1022 = { ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF,
                                      ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5};
            CheckBox[] ckList1023 = { ckHCO, ckHCO2, ckHPM25, ckHHum, ckHTemC, ckHTemF, ckHDewC, ckHDewF,
                                      ckHPM1, ckHPM10, ckHPMCnt0, ckHPMCnt1, ckHPMCnt2, ckHPMCnt3, ckHPMCnt4, ckHPMCnt5};
            // Only exact IDs match here, unlike the IndexOf substring tests further down, so a
            // variant ID not listed falls to the default list.
            switch (uiCtrl.ID)
            {
                case "DL1020" :
                case "DL1020E" :
                case "DL1020WF" :
                case "CL220" :
                case "CL220E" :
                case "CL220WF" :
                    ckList = ckList1020;
                    break;
                case "DL1021" :
                case "DL1021E" :
                case "DL1021WF" :
                case "CL221":
                case "CL221E":
                case "CL221WF":
                    ckList = ckList1021;
                    break;
                case "DL1022" :
                case "DL1022E" :
                case "DL1022WF" :
                case "CL222":
                case "CL222E":
                case "CL222WF":
                    ckList = ckList1022;
                    break;
                case "DL1023" :
                case "DL1023E" :
                case "DL1023WF" :
                case "CL223":
                case "CL223E":
                case "CL223WF":
                    ckList = ckList1023;
                    break;
                // Any other model ID, including an empty one, uses the 8-entry list.
                default:
                    ckList = ckList302;
                    break;
            }

            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            // The fifth argument picks the limit: 1 fills highLimit here, and 0 is used further
            // down to fill lowLimit. highLimit is reused for every channel, so it holds only the
            // most recent successful value.
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPM25, 1, ref highLimit, SensorType.PM25);
            if (ret == 0)
            {
                txtHLimitPM25.Text = Utility.ToSensorStr(highLimit, SensorType.PM25);
            }
            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            // The mode number becomes the combo box index directly, so the items in cboModePM25
            // must be ordered like the device's mode codes.
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPM25, ref chAlarmMode);
            if (ret == 0)
            {
                cboModePM25.SelectedIndex = chAlarmMode;
                // Mode 0 leaves the flag alone; any other mode marks the outputs as driven by
                // alarm logic.
                if(chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            ret     = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPM1, 1, ref highLimit, SensorType.PM1);
            if (ret == 0)
            {
                txtHLimitPM1.Text = Utility.ToSensorStr(highLimit, SensorType.PM1);
            }
            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPM1, ref chAlarmMode);
            if (ret == 0)
            {
                cboModePM1.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPM10, 1, ref highLimit, SensorType.PM10);
            if (ret == 0)
            {
                txtHLimitPM10.Text = Utility.ToSensorStr(highLimit, SensorType.PM10);
            }
            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPM10, ref chAlarmMode);
            if (ret == 0)
            {
                cboModePM10.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt0, 1, ref highLimit, SensorType.PC);
            if (ret == 0)
            {
                txtHLimitPMCnt0.Text = Utility.ToSensorStr(highLimit, SensorType.PC);
            }
            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt0, ref chAlarmMode);
            if (ret == 0)
            {
                cboModePMCnt0.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt1, 1, ref highLimit, SensorType.PC);
            if (ret == 0)
            {
                txtHLimitPMCnt1.Text = Utility.ToSensorStr(highLimit, SensorType.PC);
            }
            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt1, ref chAlarmMode);
            if (ret == 0)
            {
                cboModePMCnt1.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt2, 1, ref highLimit, SensorType.PC);
            if (ret == 0)
            {
                txtHLimitPMCnt2.Text = Utility.ToSensorStr(highLimit, SensorType.PC);
            }
            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt2, ref chAlarmMode);
            if (ret == 0)
            {
                cboModePMCnt2.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt3, 1, ref highLimit, SensorType.PC);
            if (ret == 0)
            {
                txtHLimitPMCnt3.Text = Utility.ToSensorStr(highLimit, SensorType.PC);
            }
            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt3, ref chAlarmMode);
            if (ret == 0)
            {
                cboModePMCnt3.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt4, 1, ref highLimit, SensorType.PC);
            if (ret == 0)
            {
                txtHLimitPMCnt4.Text = Utility.ToSensorStr(highLimit, SensorType.PC);
            }
            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt4, ref chAlarmMode);
            if (ret == 0)
            {
                cboModePMCnt4.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            cmdDbg = new CmdDebug("Get_PM_High_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChPCnt5, 1, ref highLimit, SensorType.PC);
            if (ret == 0)
            {
                txtHLimitPMCnt5.Text = Utility.ToSensorStr(highLimit, SensorType.PC);
            }
            cmdDbg = new CmdDebug("Get_PM_ChAlarmMode");
            ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChPCnt5, ref chAlarmMode);
            if (ret == 0)
            {
                cboModePMCnt5.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }

            // These are substring tests, so every suffix variant matches. For example "CL221WF"
            // contains "CL221" and gets the CO row, while "DL1020E" matches none of the four and
            // skips it.
            if (uiCtrl.ID.IndexOf("DL1021") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0 || uiCtrl.ID.IndexOf("CL221") >= 0)
            {
                cmdDbg = new CmdDebug("Get_CO_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChCO, 1, ref highLimit, SensorType.CO);
                if (ret == 0)
                {
                    txtHLimitCO.Text = Utility.ToSensorStr(highLimit, SensorType.CO);
                }
                cmdDbg = new CmdDebug("Get_CO_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChCO, ref chAlarmMode);
                if (ret == 0)
                {
                    cboModeCO.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                        IsDIOLogic = true;
                }
            }
            // CO2 is read for the 1022 and 1023 families, so a 1023 or 223 model reads both CO and
            // CO2.
            if (uiCtrl.ID.IndexOf("DL1022") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0 || uiCtrl.ID.IndexOf("CL222") >= 0)
            {
                cmdDbg = new CmdDebug("Get_CO2_High_AlarmLimit");
                ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChCO2, 1, ref highLimit, SensorType.CO2);
                if (ret == 0)
                {
                    txtHLimitCO2.Text = Utility.ToSensorStr(highLimit, SensorType.CO2);
                }
                cmdDbg = new CmdDebug("Get_CO2_ChAlarmMode");
                ret = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChCO2, ref chAlarmMode);
                if (ret == 0)
                {
                    cboModeCO2.SelectedIndex = chAlarmMode;
                    if (chAlarmMode != 0)
                        IsDIOLogic = true;
                }
            }
            // Humidity, temperature and dew point each have a low limit as well as a high limit.
            // The PM, count, CO and CO2 channels above only read a high limit.
            cmdDbg = new CmdDebug("Get_Humidity_High_AlarmLimit");
            ret    = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChHumid, 1, ref highLimit, SensorType.HUMIDITY);
            if (ret == 0)
            {
                txtHLimitHumid.Text = Utility.ToSensorStr(highLimit, SensorType.HUMIDITY);
            }
            cmdDbg = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            // A limit argument of 0 fills lowLimit, which goes into the low-limit text box.
            ret    = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChHumid, 0, ref lowLimit, SensorType.HUMIDITY);
            if (ret == 0)
            {
                txtLLimitHumid.Text = Utility.ToSensorStr(lowLimit, SensorType.HUMIDITY);
            }
            cmdDbg = new CmdDebug("Get_Humidity_ChAlarmMode");
            ret    = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChHumid, ref chAlarmMode);
            if (ret == 0) { 
                cboModeHumid.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }

            cmdDbg = new CmdDebug("Get_Temperature_High_AlarmLimit");
            ret    = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChTempC, 1, ref highLimit, SensorType.TEMP);
            if (ret == 0)
            {
                txtHLimitTempC.Text = Utility.ToSensorStr(highLimit, SensorType.TEMP);
            }
            cmdDbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChTempC, 0, ref lowLimit, SensorType.TEMP);
            if (ret == 0)
            {
                txtLLimitTempC.Text = Utility.ToSensorStr(lowLimit, SensorType.TEMP);
            }
            cmdDbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            ret    = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChTempC, ref chAlarmMode);
            if (ret == 0) { 
                cboModeTempC.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChTempF, 1, ref highLimit, SensorType.TEMP);
            if (ret == 0)
            {
                txtHLimitTempF.Text = Utility.ToSensorStr(highLimit, SensorType.TEMP);
            }
            cmdDbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChTempF, 0, ref lowLimit, SensorType.TEMP);
            if (ret == 0)
            {
                txtLLimitTempF.Text = Utility.ToSensorStr(lowLimit, SensorType.TEMP);
            }
            cmdDbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            ret    = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChTempF, ref chAlarmMode);
            if (ret == 0)
            {
                cboModeTempF.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }

            cmdDbg = new CmdDebug("Get_Dew_High_AlarmLimit");
            ret    = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChDewC, 1, ref highLimit, SensorType.TEMP);
            if (ret == 0)
            {
                txtHLimitDewC.Text = Utility.ToSensorStr(highLimit, SensorType.TEMP);
            }
            cmdDbg = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            ret    = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChDewC, 0, ref lowLimit, SensorType.TEMP);
            if (ret == 0)
            {
                txtLLimitDewC.Text = Utility.ToSensorStr(lowLimit, SensorType.TEMP);
            }
            cmdDbg = new CmdDebug("Get_Temperature_ChAlarmMode");
            ret    = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChDewC, ref chAlarmMode);
            if (ret == 0) { 
                cboModeDewC.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChDewF, 1, ref highLimit, SensorType.TEMP);
            if (ret == 0)
            {
                txtHLimitDewF.Text = Utility.ToSensorStr(highLimit, SensorType.TEMP);
            }
            cmdDbg = new CmdDebug("Get_Dew_Low_AlarmLimit");
            ret = AIProtocol.GetSensorAlarmLimit(gIO, ref cmdDbg, ChDewF, 0, ref lowLimit, SensorType.TEMP);
            if (ret == 0)
            {
                txtLLimitDewF.Text = Utility.ToSensorStr(lowLimit, SensorType.TEMP);
            }
            cmdDbg = new CmdDebug("Get_Dew_ChAlarmMode");
            ret    = AIProtocol.GetAI_ChAlarmMode(gIO, ref cmdDbg, ChDewF, ref chAlarmMode);
            if (ret == 0)
            {
                cboModeDewF.SelectedIndex = chAlarmMode;
                if (chAlarmMode != 0)
                    IsDIOLogic = true;
            }

            // The list is resized to the model's analog channel count before the device fills it,
            // which replaces the 7-byte array allocated at the top.
            listAlarm = new byte[uiCtrl.AICh];
            cmdDbg = new CmdDebug("GetBuzzerEnStatus");
            // This return code is not checked. A new byte array starts at zero, so any entry the
            // call leaves untouched clears its checkbox in the loop below.
            ret    = AIProtocol.GetDLBuzzerEnStatus(gIO, ref cmdDbg, ref hAlarmStatus, listAlarm);

            // Precondition: ckList must have at least uiCtrl.AICh entries. A value of 1 checks the
            // box and any other value clears it, so 2 shows as disabled.
            for (short i = 0; i < uiCtrl.AICh; i++)
            {
                if (listAlarm[i] ==  1)
                {
                    ckList[i].Checked = true;
                }
                else
                {
                    ckList[i].Checked = false;
                }
            }

            // Same buzzer-interval display as LoadSystem. Only this value's return code reaches
            // the caller as ret.
            short buzTime = 0;
            cmdDbg = new CmdDebug("GetBuzzerInterval");
            ret    = AIProtocol.GetDL30xBuzzer(gIO, ref cmdDbg, ref buzTime);
            // An interval above 250 selects the second buzzer option and hides the seconds field.
            // For example, 30 selects the first option and shows "30" in the field.
            if (buzTime > 250)
            {
                txtBuzzerTime.Visible = false;
                lbSec.Visible = false;
                cboBuzzer.SelectedIndex = 1;
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbSec.Visible = true;
                cboBuzzer.SelectedIndex = 0;
                txtBuzzerTime.Text = buzTime.ToString();
            }
            // If any channel had a nonzero alarm mode the output panel is disabled; otherwise it
            // is re-enabled. So the panel state is recalculated on every call.
            if (IsDIOLogic)
                panelDO.Enabled = false;
            else
                panelDO.Enabled = true;
            // Returns 0 when the buzzer interval read succeeded, whatever happened to the earlier
            // reads.
            return ret;
        }
        /// <summary>
        /// Paints a filled circle covering the whole PictureBox, in the alarm-on colour when
        /// onStatus is true and the alarm-off colour otherwise. The colours come from the RGB parts
        /// stored in Var.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox , bool onStatus){
            if (onStatus)
            {
                // The circle is drawn straight onto a Graphics from CreateGraphics rather than in
                // a Paint handler, so the control does not keep it. A repaint of the box clears it
                // until this is called again. Both the brush and the Graphics are disposed after
                // each fill.
                using (SolidBrush MyBrush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B)))
                using (Graphics FormGraphics = pBox.CreateGraphics())
                {
                    FormGraphics.FillEllipse(MyBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
                }
            }
            else
            {
                using (SolidBrush MyBrush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B)))
                using (Graphics FormGraphics = pBox.CreateGraphics())
                {
                    FormGraphics.FillEllipse(MyBrush, new Rectangle(0, 0, pBox.Width, pBox.Height));
                }
            }
        }
        /// <summary>
        /// Polls the high and low alarm state of every analog channel in one request and sets each
        /// indicator circle to on or off. Device channel numbers are changed into list positions by
        /// subtracting the start channel of each list.
        /// </summary>
        private void getDOAlarmON()
        {
            uint hAlarmSatus = 0, lAlarmSatus = 0;
            byte[] hAlarmList = new byte[uiCtrl.AICh];
            byte[] lAlarmList = new byte[uiCtrl.AICh];
            short ret = 0;
            CmdDebug cmdDbg = new CmdDebug("GetAIAlarmON_HiLo");

            // activated is false while the poll runs and is set back to true afterwards, whether
            // the request succeeded or not.
            activated = false;

            // Both lists are sized to uiCtrl.AICh, which the channel offsets below must stay
            // within.
            ret = AIProtocol.GetAIAlarmON_HiLo(gIO, ref cmdDbg, -1,
                                           ref hAlarmSatus, ref lAlarmSatus,
                                           hAlarmList, lAlarmList);
            if (ret == 0)
            {
                // List position = channel minus gIO.hiAlmStartCh; for example channel 5 with a
                // start channel of 2 reads hAlarmList[2+1=3]. Any nonzero byte means the alarm is
                // on.
                if (hAlarmList[ChPM25 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmPM25, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM25, false);
                }
                if (hAlarmList[ChPM1 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmPM1, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM1, false);
                }
                if (hAlarmList[ChPM10 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmPM10, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmPM10, false);
                }
                if (hAlarmList[ChPCnt0 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt0, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt0, false);
                }
                if (hAlarmList[ChPCnt1 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt1, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt1, false);
                }
                if (hAlarmList[ChPCnt2 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt2, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt2, false);
                }
                if (hAlarmList[ChPCnt3 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt3, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt3, false);
                }
                if (hAlarmList[ChPCnt4 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt4, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt4, false);
                }
                if (hAlarmList[ChPCnt5 - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmCnt5, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmCnt5, false);
                }
                // CO and CO2 indicators are updated only for the models that have those channels,
                // using the same substring tests as GetAlarmConfig. Other models leave those boxes
                // as they were.
                if (uiCtrl.ID.IndexOf("DL1021") >=0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0 || uiCtrl.ID.IndexOf("CL221") >= 0)
                {
                    if(hAlarmList[ChCO - gIO.hiAlmStartCh] > 0){
                        SetAlarmColor(lbHAlarmCO, true);
                    }else{
                        SetAlarmColor(lbHAlarmCO, false);
                    }
                }
                if (uiCtrl.ID.IndexOf("DL1022") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("CL223") >= 0 || uiCtrl.ID.IndexOf("CL222") >= 0)
                {
                    if (hAlarmList[ChCO2 - gIO.hiAlmStartCh] > 0)
                    {
                        SetAlarmColor(lbHAlarmCO2, true);
                    }
                    else
                    {
                        SetAlarmColor(lbHAlarmCO2, false);
                    }
                }
                if (hAlarmList[ChHumid - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmHumid, false);
                }
                // Low alarms use a separate list with its own start channel, gIO.lowAlmStartCh.
                // Only humidity, temperature and dew point are checked against it.
                if (lAlarmList[ChHumid - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmHumid, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmHumid, false);
                }
                if (hAlarmList[ChTempC - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempC, false);
                }
                if (lAlarmList[ChTempC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempC, false);
                }
                if (hAlarmList[ChTempF - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmTempF, false);
                }
                if (lAlarmList[ChTempF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmTempF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmTempF, false);
                }
                if (hAlarmList[ChDewC - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewC, false);
                }
                if (lAlarmList[ChDewC - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewC, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewC, false);
                }
                if (hAlarmList[ChDewF - gIO.hiAlmStartCh] > 0)
                {
                    SetAlarmColor(lbHAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbHAlarmDewF, false);
                }
                if (lAlarmList[ChDewF - gIO.lowAlmStartCh] > 0)
                {
                    SetAlarmColor(lbLAlarmDewF, true);
                }
                else
                {
                    SetAlarmColor(lbLAlarmDewF, false);
                }
            }
            // If the request failed, no indicator was touched and only this flag changes.
            activated = true;
        }
        private bool UpdateSystem()
        {
            bool ret = false;
            short found = 0;
            if (found == 0) { 
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Reads only the buzzer interval and shows it with the same above-250 rule as the end of
        /// GetAlarmConfig. The return code is not used.
        /// </summary>
        private void LoadSystem()
        {
            short ret = 0;
            short buzTime = 0;
            CmdDebug cmdDbg = new CmdDebug("GetBuzzerInterval");
            ret = AIProtocol.GetDL30xBuzzer(gIO, ref cmdDbg, ref buzTime);
            if (buzTime > 250)
            {
                txtBuzzerTime.Visible = false;
                lbSec.Visible = false;
                cboBuzzer.SelectedIndex = 1;
            }
            else
            {
                txtBuzzerTime.Visible = true;
                lbSec.Visible = true;
                cboBuzzer.SelectedIndex = 0;
                txtBuzzerTime.Text = buzTime.ToString();
            }
        }
        /// <summary>
        /// Copies the four output checkboxes into the power-on bits and writes both bit sets to the
        /// device. The safe bits go out unchanged from the last read, so this button changes only
        /// the power-on state.
        /// </summary>
        private void btnPowerOn_Click(object sender, EventArgs e)
        {
            int i = 0;
            CheckBox[] ckList = { cKDO0, cKDO1, cKDO2, cKDO3 };

            // The flag is raised before waiting and lowered afterwards on both paths. Nothing is
            // sent if waitReady returns false.
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Precondition: uiCtrl.DOCh must not exceed the four checkboxes, doBit or
                // powerOnBit.
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (ckList[i].Checked)
                    {
                        doBit[i] = 1;
                    }
                    else
                    {
                        doBit[i] = 0;
                    }
                    // doBit is filled as well, so it holds the state that was last applied through
                    // either button.
                    powerOnBit[i] = doBit[i];
                }
                // Its return code is dropped; on failure the checkboxes keep what the user ticked.
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Mirror of btnPowerOn_Click: the checkboxes become the safe bits, and the stored power-on
        /// bits are sent unchanged next to them.
        /// </summary>
        private void btnSafeValue_Click(object sender, EventArgs e)
        {
            int i = 0;
            CheckBox[] ckList = { cKDO0, cKDO1, cKDO2, cKDO3 };

            Var.waitFlag = true;
            if (Var.waitReady())
            {
                for (i = 0; i < uiCtrl.DOCh; i++)
                {
                    if (ckList[i].Checked)
                    {
                        doBit[i] = 1;
                    }
                    else
                    {
                        doBit[i] = 0;
                    }
                    // Only the safe set changes here; powerOnBit keeps the values from the last
                    // GetPowerOnSafeConfig or power-on save.
                    safeBit[i] = doBit[i];
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Packs powerOnBit and safeBit into one word each, with channel i at bit i, and writes
        /// both in one call. For example, bits {1,0,1,1} give 1 + 0 + 4 + 8 = 13.
        /// </summary>
        private short SetPowerOnSafeValue(){
            short ret = 0;
            CmdDebug cmdDbg = new CmdDebug("SetPower_Safe_AI");            
            UInt16 pValue = 0, sValue = 0;
            // Each entry is expected to be 0 or 1; a larger value would carry into the higher bits
            // when added.
            for(int i = 0; i < uiCtrl.DOCh; i++){
                pValue += (UInt16)(powerOnBit[i] << i);
            }
            for(int i = 0; i < uiCtrl.DOCh; i++){
                sValue += (UInt16)(safeBit[i] << i);
            }
            // Both words are always sent together, which is why each button keeps the other set's
            // bits.
            ret = AIProtocol.SetPower_Safe_AI(gIO, ref cmdDbg, pValue, sValue);
            if (ret == 0)
            {
                powerONValue = pValue;
                safeValue = sValue;
                // After a successful write the values are read back, so the checkboxes show what
                // the device now holds. On failure neither the cached words nor the checkboxes
                // change.
                GetPowerOnSafeConfig();
            }
            return ret;
        }
        /// <summary>
        /// Reads the power-on and safe words from the device, stores them, turns them into
        /// per-channel bits and shows whichever set the radio buttons select.
        /// </summary>
        private short GetPowerOnSafeConfig()
        {
            short ret = 0;
            UInt16 pValue = 0, sValue = 0;
            CheckBox[] ckList = { cKDO0, cKDO1,cKDO2, cKDO3 };
            CmdDebug cmdDbg = new CmdDebug("GetPower_Safe_AI");
            ret = AIProtocol.GetPower_Safe_AI(gIO, ref cmdDbg, ref pValue, ref sValue);
            // These are stored even when ret is nonzero, so a failed read leaves whatever pValue
            // and sValue the call returned.
            powerONValue = pValue;
            safeValue = sValue;
            // Var.toBinary is given gIO.module.doCh as its channel count, while the loop below
            // uses uiCtrl.DOCh.
            Var.toBinary(pValue, gIO.module.doCh, powerOnBit);
            Var.toBinary(sValue, gIO.module.doCh, safeBit);
            // If neither rdo_PO nor rdo_SA is checked, the checkboxes are left unchanged.
            for (Int16 i = 0; i < uiCtrl.DOCh; i++)
            {
                // The radio buttons choose which stored set is shown, so the same four checkboxes
                // edit either set.
                if (rdo_PO.Checked)
                {
                    if (powerOnBit[i] == 1)
                    {
                        ckList[i].Checked = true;
                    }
                    else
                    {
                        ckList[i].Checked = false;
                    }
                }
                else if (rdo_SA.Checked)
                {
                    if (safeBit[i] == 1)
                    {
                        ckList[i].Checked = true;
                    }
                    else
                    {
                        ckList[i].Checked = false;
                    }
                }

            }
            return ret;
        }
        /// <summary>
        /// Raises the humidity offset by one step, writes it to the device, and reloads the field
        /// from the device on success. On failure the field keeps its old text.
        /// </summary>
        private void btnHumidityUp_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                double offset = Convert.ToDouble(txtHumidityOffset.Text);
                // rdo1th gives a step of 1 and the other choice gives 0.1. For example, 45.3
                // becomes 46.3 or 45.4.
                if (rdo1th.Checked)
                {
                    offset++;
                }
                else
                {
                    offset += 0.1;
                }
                short ret = 0;
                CmdDebug cmdDbg = new CmdDebug("SetHumidityOffset");
                ret = AIProtocol.SetSensorOffset(gIO, ref cmdDbg, offset, SensorType.HUMIDITY);
                // GetHumidityOffset refreshes the text box, so the next press starts from the
                // value the device now holds.
                if (ret == 0)
                {
                    GetHumidityOffset();
                }
            }
            Var.waitFlag = false;
        }
    }
}
