/*
 * Polls a device and shows its state on this form. Each pass optionally reads the DIP switch and
 * hardware configuration, then reads every analog channel into text boxes, then updates alarm
 * outputs, log status and the watchdog. RunModel repeats this in a blocking loop while runFlag is
 * set, and RunMonitor does one pass per call and reports its duration. The passes, the event
 * handlers and the buttons share runFlag, gIO and dipArray, so clearing runFlag from a handler
 * ends a running loop. The setting and alarm buttons wrap their work in Var.waitFlag and run it
 * only when Var.waitReady() returns true.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// UI for monitor 6 device DL102
    /// </summary>
    public partial class frm102x : System.Windows.Forms.Form
    {
        /// read data and update ui frequenly
        private void RunModel()
        {
            // step records the last stage reached so the catch can report it in the status bar; it
            // goes back to 0 after ReadAI, so the same value can name a stage from either half of
            // the pass.
            int step = 0;
            // Paired label texts for switch bits 0 to 3: index i of the first array is shown when
            // dipArray[i] is 1, index i of the second for any other value; e.g. dipArray[2] == 1
            // shows "AA = Base + 16", while 0 shows "AA = Base".
            string[] switchBitDscrp1 = {"DCON", "Software Configuration", "AA = Base + 16", "INIT True"};
	        string[] switchBitDscrp2 = {"Modbus RTU", "Hardware Configuration", "AA = Base", "INIT False"};
	        bool dipswAddressChgAllow = false;

            // Runs until runFlag is cleared, e.g. by btnExit_Click or by grade 2 in OnConfigEvent;
            // those handlers can only run because the finally block pumps messages on every pass.
            while (runFlag)
            {
                try
                {
                    // The DIP switch and hardware configuration are polled only when the protocol
                    // is not Modbus TCP; otherwise the labels keep their last text.
                    if (gIO.useProtocol != IOConst.PROTOCOL_MODBUSTCP)
                    {
                         //Address Change Allow Switch
                        step = 0;
                        // UpdateDipSwich fills dipArray and the hardware fields by ref, and the
                        // label updates below read dipArray, so this call must come first.
                        dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref dipswAddressChgAllow);
                        step = 1;
                        ioConfig.UpdateHardwareConfigUI(hardwareConfig);
                        step = 101;
                        if (dipArray[3] == 1)
                            lbBit[3].Text = switchBitDscrp1[3];
                        else
                            lbBit[3].Text = switchBitDscrp2[3];
                        if (dipArray[2] == 1)
                            lbBit[2].Text = switchBitDscrp1[2];
                        else
                            lbBit[2].Text = switchBitDscrp2[2];
                        if (dipArray[1] == 1)
                            lbBit[1].Text = switchBitDscrp1[1];
                        else
                            lbBit[1].Text = switchBitDscrp2[1];
                        if (dipArray[0] == 1)
                            lbBit[0].Text = switchBitDscrp1[0];
                        else
                            lbBit[0].Text = switchBitDscrp2[0];
                    }
                     //Read AI
                    ReadAI();
                    step = 0;
                    // The alarm outputs are updated only after ReadAI has refreshed the analog
                    // values on this pass.
                    UpdateAlarmDO();
                    getDOAlarmON();
                    step = 1;

                    log.UpdateLogStatus();

                    step = 2;
                    wdt.UpdateWDT();

                    step = 3;
                }
                catch (Exception ex)
                {
                    // A caught exception ends only the current pass; the loop carries on, and the
                    // message stays in the status bar until something overwrites it.
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }
                finally
                {
                    // The 5 ms pause and DoEvents keep the form responsive, because this loop
                    // touches controls and pumps messages itself instead of returning to the
                    // message loop.
                    System.Threading.Thread.Sleep(5);
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Runs one monitoring pass per call and returns its elapsed ticks, so a caller can
        /// schedule repeated calls instead of using the RunModel loop.
        /// </summary>
        public UInt32 RunMonitor()
        {
            int step = 0;
            string[] switchBitDscrp1 = {"DCON", "Software Configuration", "AA = Base + 16", "INIT True"};
            string[] switchBitDscrp2 = { "Modbus RTU", "Hardware Configuration", "AA = Base", "INIT False" };

            bool dipswAddressChgAllow = false;

            if (runFlag)
            {
                // startLoopTime is a field, so both oneLoopTime and the return value measure from
                // this point.
                startLoopTime = gIO.GetTicks();
                // updateFinished stays false while the pass runs and becomes true afterwards, also
                // when an exception was caught.
                gIO.updateFinished = false;

                try
                {
                    // Unlike RunModel, the DIP switch is read only when the device ID contains
                    // "CL" and the protocol is not Modbus TCP.
                    if (uiCtrl.ID.IndexOf("CL") >= 0)
                    {
                        if (gIO.useProtocol != IOConst.PROTOCOL_MODBUSTCP)
                        {
                            // Read DIP Switch Status
                            step = 0;
                            dipSW.UpdateDipSwich(dipArray, ref hardwareAddress, ref hardwareConfig, ref hardwareFormat, ref hardwareTypeCode, ref dipswAddressChgAllow);
                            step = 1;
                            ioConfig.UpdateHardwareConfigUI(hardwareConfig);
                            step = 101;
                            if (dipArray[3] == 1)
                                lbBit[3].Text = switchBitDscrp1[3];
                            else
                                lbBit[3].Text = switchBitDscrp2[3];
                            if (dipArray[2] == 1)
                                lbBit[2].Text = switchBitDscrp1[2];
                            else
                                lbBit[2].Text = switchBitDscrp2[2];
                            if (dipArray[1] == 1)
                                lbBit[1].Text = switchBitDscrp1[1];
                            else
                                lbBit[1].Text = switchBitDscrp2[1];
                            if (dipArray[0] == 1)
                                lbBit[0].Text = switchBitDscrp1[0];
                            else
                                lbBit[0].Text = switchBitDscrp2[0];
                        }
                    }
                    ReadAI();
                    step = 0;
                    UpdateAlarmDO();
                    getDOAlarmON();
                    step = 1;

                    log.UpdateLogStatus();

                    step = 2;
                    wdt.UpdateWDT();

                    step = 3;
                    // Only the offline case adds a 5 ms pause to the pass.
                    if (gIO.isOffline)
                        System.Threading.Thread.Sleep(5);
                }
                catch (Exception ex)
                {
                    statusBar.Text = "RunMonitor Exception at step  " + step.ToString() + "  " + ex.Message;
                }

                // oneLoopTime records this pass's duration in GetTicks units.
                gIO.oneLoopTime = gIO.GetTicks() - startLoopTime;
                gIO.updateFinished = true;
            }
            else
            {
                gIO.updateFinished = true;
            }

            // Set on both branches, so the flag becomes true after the first call even when
            // runFlag is false.
            gIO.hasFinishFirstUpdate = true;

            // When runFlag was false, startLoopTime was not refreshed, so the result counts from
            // the last pass that did run; the difference is cast to UInt32.
            return (UInt32)(gIO.GetTicks() - startLoopTime);
        }

        /// <summary>
        /// The box is shown only while the form is activated; exceptionSource is passed as the text
        /// and msg as the caption.
        /// </summary>
        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Dispatches configuration events by grade, but only while the form is activated; a grade
        /// not listed below is ignored.
        /// </summary>
        public void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    // Grades 0 and 4 do not show a message box; they log the event and show it in
                    // the status bar.
                    case 0:
                    case 4:
                        // Titles containing any of these three phrases are not written to the
                        // event log, but they still reach the status bar.
                        if (title.IndexOf("Analog Input Under Range") >= 0
                            || title.IndexOf("Analog Input Exceed Range") >= 0
                            || title.IndexOf("Host WDT Timeout") >= 0)
                        { }
                        else
                        {
                            evLog.OnMessage(title, message);
                        }
                        // Only grade 0 also refreshes the summary.
                        if (grade == 0)
                            summary.UpdateSummarize();
                        this.statusBar.Text = title + "==>" + message;
                        // DoEvents lets the status bar repaint even when this is called from
                        // inside a monitoring pass.
                        Application.DoEvents();
                        break;
                    case 1:
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 2:
                        evLog.OnMessage(title, message);
                        // Grade 2 logs the event, shows a box, then stops monitoring and closes
                        // the form.
                        MessageBox.Show(Var.msg_CommunicationConfigInfo, message);
                         this.runFlag = false;
                         this.Close();
                        break;
                    case 3:
                        evLog.OnMessage(title, message);
                        MessageBox.Show(Var.msg_CommunicationConfigError, message);
                        break;
                    case 5:
                        MessageBox.Show(Var.msg_ModbusConfigInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 7:
                        MessageBox.Show(Var.msg_DetectInitInfo, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 8:
                        MessageBox.Show(Var.msg_DetectHardwareConfig, title);
                        evLog.OnMessage(title, message);
                        break;
                    case 20://rename
                        MessageBox.Show(message, title);
                        evLog.OnMessage(title, message);
                        break;
                    // Grade 6 is deliberately ignored.
                    case 6:// timeout
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the module or WiFi configuration once the wait gate opens; waitFlag is cleared
        /// on every path, including a caught exception.
        /// </summary>
        private void btnSetting_Click(object sender, System.EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                try
                {
                    byte prtCnt = 0;
                    short configOk = 0;
                    if (gIO.useProtocol == IOConst.PROTOCOL_MODBUSTCP)
                    {
                        // Over Modbus TCP only IDs containing "WF" get a configuration update, and
                        // its result is not checked.
                        if (uiCtrl.ID.IndexOf("WF") >= 0)
                        {
                            configOk = wifiCtrl.UpdateWiFiConfig();
                        }
                    }
                    else
                    {
                        // UpdateModuleConfig receives gIO by ref and a count of 0.
                        configOk = ioConfig.UpdateModuleConfig(ref gIO, prtCnt);
                        // A non-zero result ends monitoring and closes the form; waitFlag is
                        // cleared first because the close happens before the clear at the end of
                        // the method.
                        if (configOk != 0)
                        {
                            Var.waitFlag = false;
                            this.runFlag = false;
                            this.Close();
                        }
                        else
                        {
                            // On success the returned gIO is adopted and the data format is
                            // reloaded.
                            LoadConfig(gIO);
                        }
                    }
                }
                catch (Exception ex) { EventCenter.Raise(ex.Message, "Show type code error"); }
            }
            Var.waitFlag = false;
        }
        /// <summary>
        /// Adopts io as the form's gIO and derives useDataFormat from it.
        /// </summary>
        private void LoadConfig(CIO io)
        {
            this.gIO = io;
            int func_Protocol = 0;
            if (gIO.isRemote)
                func_Protocol = gIO.wantSetProtocol;
            else
                func_Protocol = gIO.useProtocol;

            // Keeps only the two low bits of FF; e.g. FF = 0x06 gives 2.
            useDataFormat = (short)(gIO.FF & 0x0003);
        }

        private void btnExit_Click(object sender, System.EventArgs e)
        {
            // Clearing runFlag ends a running RunModel loop and makes further RunMonitor calls
            // skip their pass.
            this.runFlag = false;
            this.Close();
        }


        /// ReadAI value
        private void ReadAI()
        {
            // Reads each channel through AIProtocol.ReadAI into prtAIValue and writes it to its
            // text box, or "Error" on a non-zero return code; the CO and CO2 channels are read
            // only for certain device IDs.
            short lastErrCode = -1;
            short pyuChkSum_required = 0;
            float prtAIValue = 0.0f;
            short prtAIState = 0;
            // One CmdDebug object is reused for every read; unsignedData is set again before each
            // call, so each read uses the setting chosen for its own channel.
            CmdDebug cmdDebug = new CmdDebug("ReadAI");
            // CO
            if (uiCtrl.ID.IndexOf("DL1023") >= 0 || uiCtrl.ID.IndexOf("DL1021") >= 0  ||
                uiCtrl.ID.IndexOf("CL221") >= 0  || uiCtrl.ID.IndexOf("CL223") >= 0
                )
            {
                cmdDebug.unsignedData = true;
				// CO is read only when the ID contains DL1023, DL1021, CL221 or CL223.
				lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChCO, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
                if(lastErrCode == 0)
                    txtAICO.Text = prtAIValue.ToString();
                else
                    txtAICO.Text = "Error";
            }

            // CO2
            if (uiCtrl.ID.IndexOf("DL1022") >= 0 || uiCtrl.ID.IndexOf("DL1023") >= 0 ||
                uiCtrl.ID.IndexOf("CL223") >= 0 || uiCtrl.ID.IndexOf("CL222") >= 0
                )
            {
                cmdDebug.unsignedData = true;
				// CO2 is read only for DL1022, DL1023, CL223 or CL222, so DL1023 and CL223 show
				// both gases.
				lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChCO2, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
                if (lastErrCode == 0)
                    txtAICO2.Text = prtAIValue.ToString();
                else
                    txtAICO2.Text = "Error";

            }
            //PM25
            cmdDebug.unsignedData = true;
			// The particle and count channels are read for every device and are shown as raw
			// values.
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChPM25, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
            if (lastErrCode == 0)
                txtAIPM25.Text = prtAIValue.ToString();
            else
                txtAIPM25.Text = "Error";
            //PM1
            cmdDebug.unsignedData = true;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChPM1, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
            if (lastErrCode == 0)
                txtAIPM1.Text = prtAIValue.ToString();
            else
                txtAIPM1.Text = "Error";
            //PM10
            cmdDebug.unsignedData = true;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChPM10, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
            if (lastErrCode == 0)
                txtAIPM10.Text = prtAIValue.ToString();
            else
                txtAIPM10.Text = "Error";
            //pCount - 0
            cmdDebug.unsignedData = true;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChPCnt0, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
            if (lastErrCode == 0)
                txtpCnt0.Text = prtAIValue.ToString();
            else
                txtpCnt0.Text = "Error";
            //pCount - 1
            cmdDebug.unsignedData = true;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChPCnt1, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
            if (lastErrCode == 0)
                txtpCnt1.Text = prtAIValue.ToString();
            else
                txtpCnt1.Text = "Error";
            //pCount - 2
            cmdDebug.unsignedData = true;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChPCnt2, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
            if (lastErrCode == 0)
                txtpCnt2.Text = prtAIValue.ToString();
            else
                txtpCnt2.Text = "Error";
            //pCount - 3
            cmdDebug.unsignedData = true;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChPCnt3, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
            if (lastErrCode == 0)
                txtpCnt3.Text = prtAIValue.ToString();
            else
                txtpCnt3.Text = "Error";
            //pCount - 4
            cmdDebug.unsignedData = true;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChPCnt4, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
            if (lastErrCode == 0)
                txtpCnt4.Text = prtAIValue.ToString();
            else
                txtpCnt4.Text = "Error";
            //pCount - 5
            cmdDebug.unsignedData = true;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChPCnt5, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);
            if (lastErrCode == 0)
                txtpCnt5.Text = prtAIValue.ToString();
            else
                txtpCnt5.Text = "Error";

           // Humidity
            cmdDebug.unsignedData = false;
			// Humidity, temperature and dew point are read as signed data.
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChHumid, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);

            if (lastErrCode == 0)
            {
                // For any protocol value above 0 the reading is divided by 100, so a raw 2345 is
                // shown as 23.45; otherwise the value is formatted unscaled.
                if (gIO.useProtocol > 0)
                    txtAIHumid.Text = Utility.Float2Str(prtAIValue / 100f, 3, 2);
                else
                    txtAIHumid.Text = Utility.Float2Str(prtAIValue, 3, 2);
            }
            else
            {
                txtAIHumid.Text = "Error";
            }

            // TempC
            cmdDebug.unsignedData = false;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChTempC, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);

            if (lastErrCode == 0)
            {
                if (gIO.useProtocol > 0)
                    txtAITempC.Text = Utility.Float2Str(prtAIValue / 100f, 3, 2);
                else
                    txtAITempC.Text = Utility.Float2Str(prtAIValue, 3, 2);
            }
            else
            {
                txtAITempC.Text = "Error";
            }
            // DewC
            cmdDebug.unsignedData = false;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChDewC, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);

            if (lastErrCode == 0)
            {
                if (gIO.useProtocol > 0)
                    txtAIDewC.Text = Utility.Float2Str(prtAIValue / 100f, 3, 2);
                else
                    txtAIDewC.Text = Utility.Float2Str(prtAIValue, 3, 2);
            }
            else
            {
                txtAIDewC.Text = "Error";
            }
            // TempF
            cmdDebug.unsignedData = false;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChTempF, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);

            if (lastErrCode == 0)
            {
                if (gIO.useProtocol > 0)
                    txtAITempF.Text = Utility.Float2Str(prtAIValue / 100f, 3, 2);
                else
                    txtAITempF.Text = Utility.Float2Str(prtAIValue, 3, 2);
            }
            else
            {
                txtAITempF.Text = "Error";
            }
           // DewF
            cmdDebug.unsignedData = false;
			lastErrCode = AIProtocol.ReadAI(gIO,ref cmdDebug, ChDewF, pyuChkSum_required, 14, ref prtAIValue, ref prtAIState);

            if (lastErrCode == 0)
            {
                if (gIO.useProtocol > 0)
                    txtAIDewF.Text = Utility.Float2Str(prtAIValue / 100f, 3, 2);
                else
                    txtAIDewF.Text = Utility.Float2Str(prtAIValue, 3, 2);
            }
            else
            {
                txtAIDewF.Text = "Error";
            }
        }

        /// <summary>
        /// Writes the alarm configuration only after Var.waitReady() succeeds; waitFlag is cleared
        /// whether or not it ran.
        /// </summary>
        private void btnSetAlarm_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                UpdateAlarmConfig();
            }
            Var.waitFlag = false;
        }
    }

}
