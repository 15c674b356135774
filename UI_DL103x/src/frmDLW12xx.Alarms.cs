  /*
   * Handles the form's alarm settings and alarm indicators. UpdateAlarmConfig reads alarm modes
   * and limits from the form's controls, clamps or scales them, and writes them to the device one
   * channel at a time through AIProtocol. It then calls GetAlarmConfig to read the stored values
   * back into the same controls. getDOAlarmON and GetAlarmDIOStatus poll live alarm and digital
   * output state and show it as coloured circles or ticked check boxes, clearing the shared
   * activated flag while they change controls. UIRefresh reloads every module setting, and
   * SaveOffCmd writes the queued offline commands to an INI file. CO, CO2 and NH3 are handled only
   * when the module ID contains "DLW1243".
   */
  using System; 
  using System.Collections.Generic; 
  using System.IO.Ports; 
  using System.Windows.Forms; 
  using System.Configuration; 
  using System.Drawing; 


  namespace LANNOTRA
{
    public partial class frmDLW12xx : Form
    {
        /// <summary>
        ///    Change Alarm Configurations
        /// <summary>
        private void UpdateAlarmConfig(){
            // These two holders are reused by every channel in turn, so each block must assign
            // them before it sends anything.
            float fValue=0,fLowLimit=0;
            short mode;
            // Maps the mode combo index to the letter sent to the device: index 1 sends "M" and
            // index 2 sends "L". Index 0 never reaches this lookup because it takes the disable
            // branch instead.
            string[] AlarmMode={"D","M","L"};
            // err is overwritten by every protocol call and never inspected. A failed write on one
            // channel therefore does not stop the writes to the channels after it.
            short err=-1;
            CmdDebug cmdDebug=new CmdDebug("");

            //WindSpeed
            mode=(short)cboModeWindSp.SelectedIndex;
            // Every channel repeats this pattern. Index 0 disables the channel alarm, any other
            // index enables it with the matching letter, and then the limits are written.
            // SelectedIndex is used directly as an index into AlarmMode, so it is expected to lie
            // in 0..2.
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChWindSpeed);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChWindSpeed,AlarmMode[mode]);
            }
            // Wind speed gets a high limit only. In SetSensorAlarmLimit the fourth argument 1
            // selects the high limit and 0 the low limit, matching the CmdDebug labels.
            fValue=Utility.Str2Float(txtHLimitWindSp.Text);
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            // Writing the parsed value back to the box shows the user the number that was actually
            // sent, in float.ToString formatting.
            txtHLimitWindSp.Text=fValue.ToString();
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChWindSpeed,1,fValue,SensorType.WinSpeed);
            //WindDirect
            mode=(short)cboModeWindDir.SelectedIndex;
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChWindDirect);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChWindDirect,AlarmMode[mode]);
            }
            fLowLimit=Utility.Str2Float(txtLLimitWindDir.Text);
            // Wind direction limits are floored at zero. An entry of "-10" is sent as 0, and the
            // box is updated to show 0.
            if(fLowLimit<0) fLowLimit=0;
            txtLLimitWindDir.Text=fLowLimit.ToString();
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChWindDirect,0,fLowLimit,SensorType.WinDirect);
            fValue=Utility.Str2Float(txtHLimitWindDir.Text);
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            if(fValue<0) fValue=0;
            txtHLimitWindDir.Text=fValue.ToString();
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChWindDirect,1,fValue,SensorType.WinDirect);
            //CO
            if(uiCtrl.ID.IndexOf("DLW1243")>=0){
            // Runs only when the module ID contains "DLW1243". Other modules skip the CO, CO2 and
            // NH3 channels entirely.
            mode=(short)cboModeCO.SelectedIndex;
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChCO);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChCO,AlarmMode[mode]);
            }
            // CO takes only a high limit, clamped to 0..1000. For example, "1500" is sent as 1000
            // and the box then reads 1000.
            fValue=Utility.Str2Float(txtHLimitCO.Text);
            if(fValue<0) fValue=0;
            if(fValue>1000) fValue=1000;
            txtHLimitCO.Text=fValue.ToString();
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChCO,1,fValue,SensorType.CO);
            }
            //CO2
            if(uiCtrl.ID.IndexOf("DLW1243")>=0){
            mode=(short)cboModeCO2.SelectedIndex;
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChCO2);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChCO2,AlarmMode[mode]);
            }
            // CO2 is clamped to 0..9999, so "12000" becomes 9999 both on the device and in the
            // box.
            fValue=Utility.Str2Float(txtHLimitCO2.Text);
            if(fValue<0) fValue=0;
            if(fValue>9999) fValue=9999;
            txtHLimitCO2.Text=fValue.ToString();
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChCO2,1,fValue,SensorType.CO2);
            }
            //NH3
            if(uiCtrl.ID.IndexOf("DLW1243")>=0){
            mode=(short)cboModeNH3.SelectedIndex;
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChNH3);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChNH3,AlarmMode[mode]);
            }
            // NH3 is floored at zero only and has no upper clamp here.
            fValue=Utility.Str2Float(txtHLimitNH3.Text);
            if(fValue<0) fValue=0;
            txtHLimitNH3.Text=fValue.ToString();
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChNH3,1,fValue,SensorType.NH3);
            }
            //Humid
            mode=(short)cboModeHumid.SelectedIndex;
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChHumid);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChHumid,AlarmMode[mode]);
            }
            fValue=Utility.Str2Float(txtHLimitHumid.Text);
            // When gIO.useProtocol is above zero the limit is sent scaled by 100. For example,
            // 25.5 is sent as 2550, while protocol 0 sends 25.5 as typed. The box keeps the
            // unscaled text and is not clamped.
            if(gIO.useProtocol>0) fValue*=100;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChHumid,1,fValue,SensorType.Humidity);

            // The low limit is written after the high limit, with the same scaling rule and no
            // clamping.
            fLowLimit=Utility.Str2Float(txtLLimitHumid.Text);
            if(gIO.useProtocol>0) fLowLimit*=100;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChHumid,0,fLowLimit,SensorType.Humidity);
            //TempC
            mode=(short)cboModeTempC.SelectedIndex;
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChTempC);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChTempC,AlarmMode[mode]);
            }
            // The temperature channels reuse the humidity pattern: a high limit and a low limit,
            // both scaled by 100 under a non-zero protocol.
            fValue=Utility.Str2Float(txtHLimitTempC.Text);
            if(gIO.useProtocol>0) fValue*=100;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChTempC,1,fValue,SensorType.Temperature);

            fLowLimit=Utility.Str2Float(txtLLimitTempC.Text);
            if(gIO.useProtocol>0) fLowLimit*=100;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChTempC,0,fLowLimit,SensorType.Temperature);
            //TempF
            mode=(short)cboModeTempF.SelectedIndex;
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChTempF);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChTempF,AlarmMode[mode]);
            }
            fValue=Utility.Str2Float(txtHLimitTempF.Text);
            if(gIO.useProtocol>0) fValue*=100;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChTempF,1,fValue,SensorType.Temperature);

            fLowLimit=Utility.Str2Float(txtLLimitTempF.Text);
            if(gIO.useProtocol>0) fLowLimit*=100;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChTempF,0,fLowLimit,SensorType.Temperature);
            //DewC
            mode=(short)cboModeDewC.SelectedIndex;
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChDewC);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChDewC,AlarmMode[mode]);
            }
            fValue=Utility.Str2Float(txtHLimitDewC.Text);
            if(gIO.useProtocol>0) fValue*=100;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            // The dew point channels are written with SensorType.Temperature, the same sensor type
            // as the temperature channels.
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChDewC,1,fValue,SensorType.Temperature);

            fLowLimit=Utility.Str2Float(txtLLimitDewC.Text);
            if(gIO.useProtocol>0) fLowLimit*=100;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChDewC,0,fLowLimit,SensorType.Temperature);
            //DewF
            mode=(short)cboModeDewF.SelectedIndex;
            if(mode==0){//Disable
              cmdDebug = new CmdDebug("DisableAI_ChAlarm");
              err=AIProtocol.DisableAI_ChAlarm(gIO,ref cmdDebug,ChDewF);
            }else{
              cmdDebug = new CmdDebug("EnableAI_ChAlarmMode");
              err=AIProtocol.EnableAI_ChAlarmMode(gIO,ref cmdDebug,ChDewF,AlarmMode[mode]);
            }
            fValue=Utility.Str2Float(txtHLimitDewF.Text);
            if(gIO.useProtocol>0) fValue*=100;
            cmdDebug = new CmdDebug("Set_High_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChDewF,1,fValue,SensorType.Temperature);

            fLowLimit=Utility.Str2Float(txtLLimitDewF.Text);
            if(gIO.useProtocol>0) fLowLimit*=100;
            cmdDebug = new CmdDebug("Set_Low_AlarmLimit");
            err=AIProtocol.SetSensorAlarmLimit(gIO,ref cmdDebug,ChDewF,0,fLowLimit,SensorType.Temperature);

           // Reading everything back replaces the text boxes and combos with the values the device
           // reports. It also recomputes whether the DO panel is enabled.
           GetAlarmConfig();
        }
        /// <summary>
        /// Get Alarm config(mode/HiLimit)
        /// <returns>If successfully: 0, otherwise: -1</returns>
        /// <summary>
        public short GetAlarmConfig() {
            // err holds only the result of the latest protocol call, so the returned value
            // reflects the final DewF mode read.
            short err=0;
            uint value=0;
            byte []alarm=new byte[7];
            float HiValue=0.0f,LowValue=0.0f;
            short mode=0;
            CmdDebug cmdDebug = new CmdDebug("");

            // This flag becomes true as soon as any channel reports a non-zero alarm mode. It
            // decides at the end whether manual DO controls stay enabled.
            bool disableDO=false;
            //WindSpeed
            cmdDebug = new CmdDebug("Get_WindSpeed_High_AlarmLimit");
            // HiValue and LowValue are shared by all channels. A control is updated only when its
            // own read returns 0, so after a failed read the box keeps its previous text.
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChWindSpeed,1,ref HiValue,SensorType.WinSpeed);
            if(err==0){
              txtHLimitWindSp.Text=Utility.ToSensorStr(HiValue,SensorType.WinSpeed);
            }
            cmdDebug = new CmdDebug("Get_WindSpeed_ChAlarmMode");
            // The mode read back uses the same index scheme as UpdateAlarmConfig: 0 means
            // disabled, and 1 and 2 mean the two enabled modes.
            err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChWindSpeed,ref mode);
            if(err==0){
              // The device value is assigned straight to SelectedIndex. A value outside the
              // combo's item range makes WinForms throw ArgumentOutOfRangeException.
              cboModeWindSp.SelectedIndex=mode;
              if(mode!=0) disableDO=true;
            }
            //WindDirect
            cmdDebug = new CmdDebug("Get_WindDirect_High_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChWindDirect,1,ref HiValue,SensorType.WinDirect);
            if(err==0){
              txtHLimitWindDir.Text=Utility.ToSensorStr(HiValue,SensorType.WinDirect);
            }
            cmdDebug = new CmdDebug("Get_WindDirect_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChWindDirect,0,ref LowValue,SensorType.WinDirect);
            if(err==0){
              txtLLimitWindDir.Text=Utility.ToSensorStr(LowValue,SensorType.WinDirect);
            }
            cmdDebug = new CmdDebug("Get_WindSpeed_ChAlarmMode");
            err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChWindDirect,ref mode);
            if(err==0){
              cboModeWindDir.SelectedIndex=mode;
              if(mode!=0) disableDO=true;
            }
            //CO
            if(uiCtrl.ID.IndexOf("DLW1243")>=0){
              // Each gas channel reads only a high limit and its mode, mirroring the writes in
              // UpdateAlarmConfig.
              cmdDebug = new CmdDebug("Get_CO_High_AlarmLimit");
              err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChCO,1,ref HiValue,SensorType.CO);
              if(err==0){
                txtHLimitCO.Text=Utility.ToSensorStr(HiValue,SensorType.CO);
              }
              cmdDebug = new CmdDebug("Get_CO_ChAlarmMode");
              err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChCO,ref mode);
              if(err==0){
                cboModeCO.SelectedIndex=mode;
                if(mode!=0) disableDO=true;
              }
            }
            //CO2
            if(uiCtrl.ID.IndexOf("DLW1243")>=0){
              cmdDebug = new CmdDebug("Get_CO2_High_AlarmLimit");
              err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChCO2,1,ref HiValue,SensorType.CO2);
              if(err==0){
                txtHLimitCO2.Text=Utility.ToSensorStr(HiValue,SensorType.CO2);
              }
              cmdDebug = new CmdDebug("Get_CO2_ChAlarmMode");
              err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChCO2,ref mode);
              if(err==0){
                cboModeCO2.SelectedIndex=mode;
                if(mode!=0) disableDO=true;
              }
            }
            //NH3
            if(uiCtrl.ID.IndexOf("DLW1243")>=0){
              cmdDebug = new CmdDebug("Get_NH3_High_AlarmLimit");
              err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChNH3,1,ref HiValue,SensorType.NH3);
              if(err==0){
                txtHLimitNH3.Text=Utility.ToSensorStr(HiValue,SensorType.NH3);
              }
              cmdDebug = new CmdDebug("Get_NH3_ChAlarmMode");
              err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChNH3,ref mode);
              if(err==0){
                cboModeNH3.SelectedIndex=mode;
                if(mode!=0) disableDO=true;
              }
            }
            //Humid
            cmdDebug = new CmdDebug("Get_Humidity_High_AlarmLimit");
            // Humidity, temperature and dew point read both limits. ToSensorStr formats each value
            // by sensor type.
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChHumid,1,ref HiValue,SensorType.Humidity);
            if(err==0){
              txtHLimitHumid.Text=Utility.ToSensorStr(HiValue,SensorType.Humidity);
            }

            cmdDebug = new CmdDebug("Get_Humidity_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChHumid,0,ref LowValue,SensorType.Humidity);
            if(err==0){
              txtLLimitHumid.Text=Utility.ToSensorStr(LowValue,SensorType.Humidity);
            }
            cmdDebug = new CmdDebug("Get_Humidity_ChAlarmMode");
            err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChHumid,ref mode);
            if(err==0){
              cboModeHumid.SelectedIndex=mode;
              if(mode!=0) disableDO=true;
            }
            //TempC
            cmdDebug = new CmdDebug("Get_Temperature_High_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChTempC,1,ref HiValue,SensorType.Temperature);
            if(err==0){
              txtHLimitTempC.Text=Utility.ToSensorStr(HiValue,SensorType.Temperature);
            }
            cmdDebug = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChTempC,0,ref LowValue,SensorType.Temperature);
            if(err==0){
              txtLLimitTempC.Text=Utility.ToSensorStr(LowValue,SensorType.Temperature);
            }
            cmdDebug = new CmdDebug("Get_Temperature_ChAlarmMode");
            err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChTempC,ref mode);
            if(err==0){
              cboModeTempC.SelectedIndex=mode;
              if(mode!=0) disableDO=true;
            }
            //TempF
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChTempF,1,ref HiValue,SensorType.Temperature);
            if(err==0){
              txtHLimitTempF.Text=Utility.ToSensorStr(HiValue,SensorType.Temperature);
            }
            cmdDebug = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChTempF,0,ref LowValue,SensorType.Temperature);
            if(err==0){
              txtLLimitTempF.Text=Utility.ToSensorStr(LowValue,SensorType.Temperature);
            }
            cmdDebug = new CmdDebug("Get_Temperature_ChAlarmMode");
            err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChTempF,ref mode);
            if(err==0){
              cboModeTempF.SelectedIndex=mode;
              if(mode!=0) disableDO=true;
            }
            //DewC
            cmdDebug = new CmdDebug("Get_Dew_High_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChDewC,1,ref HiValue,SensorType.Temperature);
            if(err==0){
              txtHLimitDewC.Text=Utility.ToSensorStr(HiValue,SensorType.Temperature);
            }
            cmdDebug = new CmdDebug("Get_Temperature_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChDewC,0,ref LowValue,SensorType.Temperature);
            if(err==0){
              txtLLimitDewC.Text=Utility.ToSensorStr(LowValue,SensorType.Temperature);
            }
            cmdDebug = new CmdDebug("Get_Temperature_ChAlarmMode");
            err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChDewC,ref mode);
            if(err==0){
              cboModeDewC.SelectedIndex=mode;
              if(mode!=0) disableDO=true;
            }
            //DewF
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChDewF,1,ref HiValue,SensorType.Temperature);
            if(err==0){
              txtHLimitDewF.Text=Utility.ToSensorStr(HiValue,SensorType.Temperature);
            }
            cmdDebug = new CmdDebug("Get_Dew_Low_AlarmLimit");
            err=AIProtocol.GetSensorAlarmLimit(gIO,ref cmdDebug,ChDewF,0,ref LowValue,SensorType.Temperature);
            if(err==0){
              txtLLimitDewF.Text=Utility.ToSensorStr(LowValue,SensorType.Temperature);
            }
            cmdDebug = new CmdDebug("Get_Dew_ChAlarmMode");
            err=AIProtocol.GetAI_ChAlarmMode(gIO,ref cmdDebug,ChDewF,ref mode);
            if(err==0){
              cboModeDewF.SelectedIndex=mode;
              if(mode!=0) disableDO=true;
            }

            // The DO panel is disabled if any channel alarm is enabled, and enabled only when
            // every mode read that succeeded returned 0.
            if(disableDO) panelDO.Enabled=false;
            else panelDO.Enabled=true;
            // Failures on earlier channels are not reflected here. Only the last call's status is
            // returned.
            return err;
        }
        /// <summary>
        /// Get Alarm DIO Stauts
        /// <returns>If successfully: 0, otherwise: -1</returns>
        /// <summary>
        public short GetAlarmDIOStatus() {
          // There are exactly four check boxes, so gIO.module.doCh must be at most 4 for the loop
          // below to stay in range.
          CheckBox[] ckDO={cKDO0,cKDO1,cKDO2,cKDO3};
          short err=0;
          short byteCount=0;
          short dioData=0;
          short dioOD=0;
          CmdDebug cmdDebug = new CmdDebug("GetAlarmStatus_DIO");
          // activated is cleared while the check boxes are being set and set again at the end,
          // whether or not the read succeeded.
          activated=false;

          // In offline mode nothing is sent to the device. The stored OffLineDO value is shown as
          // if it had been read, with success.
          if(gIO.isOffline){
            dioData=(short)OffLineDO;
            err=0;
          }else err=AIProtocol.GetSimpleAI_AlarmStatus_DIO(gIO,ref cmdDebug,ref byteCount,ref dioData,ref dioOD);
          if(err==0){
              // Casting through ushort keeps a negative short from sign-extending. For example, -1
              // becomes 65535 rather than 4294967295 before it is split into doCh bits in doBit.
              Protocol.toBinary((uint)(ushort)dioData,gIO.module.doCh,doBit);
              for (int i = 0; i < gIO.module.doCh; i++) {
                  // A non-zero bit ticks its box and zero clears it. On a failed read the boxes
                  // keep their previous state.
                  if(doBit[i]>0){
                      ckDO[i].Checked = true;
                  }else{
                      ckDO[i].Checked=false;
                  }
              }
          }
          activated=true;
          return err;
        }
        /// <summary>
        /// Draw circle
        /// <param name="pBox"></Param>
        /// <param name="onStatus"></Param>
        /// <summary>
        private void SetAlarmColor(PictureBox pBox,bool onStatus) {
            // Fills an ellipse the full size of the picture box, using the configured on or off
            // RGB colour. FromArgb with three arguments gives an opaque colour.
            if(onStatus) {
              // Drawing through CreateGraphics is not retained by the control. A repaint of the
              // picture box erases the circle until this method runs again, which getDOAlarmON
              // does on each call.
              using(SolidBrush solidBrush = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R,Var.alarmOnColor._G,Var.alarmOnColor._B)))
              using(Graphics surface = pBox.CreateGraphics())
                surface.FillEllipse(solidBrush,new Rectangle(0,0,pBox.Width,pBox.Height));
            } else {
              using(SolidBrush solidBrush = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R,Var.alarmOffColor._G,Var.alarmOffColor._B)))
              using(Graphics surface = pBox.CreateGraphics())
                surface.FillEllipse(solidBrush,new Rectangle(0,0,pBox.Width,pBox.Height));
            }
        }
        /// <summary>
        /// Get AI Alarm Status
        /// <summary> 
        private void getDOAlarmON() {
          short err=0;
          short err2=0;
          uint dataHi=0;
          uint dataLo=0;
          // Both flag arrays have one entry per analog channel, as given by uiCtrl.AICh.
          // GetAIAlarmON_HiLo fills them alongside the packed dataHi and dataLo words.
          byte[] alarmONHi=new byte[uiCtrl.AICh];
          byte[] alarmONLo=new byte[uiCtrl.AICh];
          short ch=-1;
          CmdDebug cmdDebug = new CmdDebug("GetAIAlarmON_HiLo");
          // activated is cleared for the whole poll and restored at the end, even if the protocol
          // call fails.
          activated=false;
          err2=AIProtocol.GetAIAlarmON_HiLo(gIO,ref cmdDebug,ch,ref dataHi,ref dataLo,alarmONHi,alarmONLo);
          // Each channel number is turned into an array index by subtracting the start channel for
          // that alarm type. For example, channel 5 with hiAlmStartCh 2 reads alarmONHi[2+1],
          // which is alarmONHi[3]. Each offset must fall within 0..AICh-1.
          if(err2==0){
            //HiAlarmConfig
            if(alarmONHi[ChWindSpeed-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmWindSp,true);
            }else{
              SetAlarmColor(lbHAlarmWindSp,false);
            }
            if(alarmONHi[ChWindDirect-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmWindDir,true);
            }else{
              SetAlarmColor(lbHAlarmWindDir,false);
            }
            // The CO, CO2 and NH3 indicators are painted only for DLW1243 modules, matching the
            // configuration code.
            if(uiCtrl.ID.IndexOf("DLW1243")>=0){
            if(alarmONHi[ChCO-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmCO,true);
            }else{
              SetAlarmColor(lbHAlarmCO,false);
            }
            }
            if(uiCtrl.ID.IndexOf("DLW1243")>=0){
            if(alarmONHi[ChCO2-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmCO2,true);
            }else{
              SetAlarmColor(lbHAlarmCO2,false);
            }
            }
            if(uiCtrl.ID.IndexOf("DLW1243")>=0){
            if(alarmONHi[ChNH3-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmNH3,true);
            }else{
              SetAlarmColor(lbHAlarmNH3,false);
            }
            }
            if(alarmONHi[ChHumid-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmHumid,true);
            }else{
              SetAlarmColor(lbHAlarmHumid,false);
            }

            //LowAlarmConfig
            if(alarmONLo[ChWindDirect-gIO.lowAlmStartCh]>0){
              // Low-alarm indicators exist only for wind direction, humidity, temperature and dew
              // point. Wind speed and the gas channels have high indicators only.
              SetAlarmColor(lbLAlarmWindDir,true);
            }else{
              SetAlarmColor(lbLAlarmWindDir,false);
            }
            if(alarmONLo[ChHumid-gIO.lowAlmStartCh]>0){
              SetAlarmColor(lbLAlarmHumid,true);
            }else{
              SetAlarmColor(lbLAlarmHumid,false);
            }
            //TEMPC
            if(alarmONHi[ChTempC-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmTempC,true);
            }else{
              SetAlarmColor(lbHAlarmTempC,false);
            }
            if(alarmONLo[ChTempC-gIO.lowAlmStartCh]>0){
              SetAlarmColor(lbLAlarmTempC,true);
            }else{
              SetAlarmColor(lbLAlarmTempC,false);
            }
            //TEMPF
            if(alarmONHi[ChTempF-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmTempF,true);
            }else{
              SetAlarmColor(lbHAlarmTempF,false);
            }
            if(alarmONLo[ChTempF-gIO.lowAlmStartCh]>0){
              SetAlarmColor(lbLAlarmTempF,true);
            }else{
              SetAlarmColor(lbLAlarmTempF,false);
            }
            //DewC
            if(alarmONHi[ChDewC-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmDewC,true);
            }else{
              SetAlarmColor(lbHAlarmDewC,false);
            }
            if(alarmONLo[ChDewC-gIO.lowAlmStartCh]>0){
              SetAlarmColor(lbLAlarmDewC,true);
            }else{
              SetAlarmColor(lbLAlarmDewC,false);
            }
            //DewF
            if(alarmONHi[ChDewF-gIO.hiAlmStartCh]>0){
              SetAlarmColor(lbHAlarmDewF,true);
            }else{
              SetAlarmColor(lbHAlarmDewF,false);
            }
            if(alarmONLo[ChDewF-gIO.lowAlmStartCh]>0){
              SetAlarmColor(lbLAlarmDewF,true);
            }else{
              SetAlarmColor(lbLAlarmDewF,false);
            }
          }
          // The indicators are left untouched when the protocol call fails, and activated is still
          // restored here.
          activated=true;
        }
        /// <summary>
        /// Get DO Alarm/PowerOn/SafeValue
        /// <summary>
        public void UpdateAlarmDO() {
            // The DO radio button enables the power-on and safe-value buttons and shows live DO
            // state.
            if(rdo_DO.Checked) {
              btnPowerOn.Enabled=true;
              btnSafeValue.Enabled=true;
              GetAlarmDIOStatus();
            } else {
              // The power-on and safe-value radio buttons disable those buttons and load the
              // power-on or safe configuration instead. When none of the three radios is checked,
              // DO state is read and the buttons keep their current state.
              if(rdo_PO.Checked || rdo_SA.Checked) {
                btnPowerOn.Enabled=false;
                btnSafeValue.Enabled=false;
                GetPowerOnSafeConfig();
              }
              else GetAlarmDIOStatus();
            }
        }
        /// <summary>
        /// Update UI for new module
        /// <summary>
        public void UIRefresh() {
          byte i=0;
          byte err=0;
          // For a remote module the title shows the ID and the firmware as four hex digits, so
          // 0x12 appears as "0012".
          if(gIO.isRemote){
            this.Text=uiCtrl.ID+" Firmware["+string.Format("{0:X4}",uiCtrl.Firmware)+"] [Offline Configuration]";
          }
          // Module configuration is fetched first, except under protocol 2. LoadConfig then
          // applies gIO before the offset readers run.
          if(gIO.useProtocol!=2) ioConfig.GetConfig(ref gIO,ref useTT,ref useFF);
          LoadConfig(gIO);
          GetTemperatureOffset();
          GetHumidityOffset();
          GetWindSpeedOffset();
          GetWindDirectOffset();
          // The CO2, CO and NH3 offsets and the system settings are read only for DLW1243 modules.
          if(uiCtrl.ID.IndexOf("DLW1243")>=0) {
            GetCO2Offset();
            GetCOOffset();
            GetNH3Offset();
            LoadSystem();
          }
          GetPowerOnSafeConfig();
          wdt.GetWDTConfig();
          // Alarm configuration is reloaded after the power-on and WDT settings. It also enables
          // or disables the DO panel.
          GetAlarmConfig();
          // The summary is refreshed last, after every other reader has updated the form.
          summary.UpdateSummarize();
        }
        /// <summary>
        /// Save Offline CMD
        /// <summary>
        public void SaveOffCmd() {
            // The INI file is written only when the protocol number is below Var.protocolModbus.
            // Otherwise the method does nothing.
            if(gIO.useProtocol<Var.protocolModbus){
              string resultPath=Document.searchResultPath;
              // The file is named from the I/O parameters via ToIOParameter with ".ini" appended,
              // and it is placed in the search result folder.
              string fileName=Utility.ToIOParameter(gIO)+".ini";
              Log logfile=new Log(resultPath,fileName);
              // The file is opened in overwrite mode with a "[SYSTEM]" header before the comment
              // and command lines are written.
              logfile.OpenOverwrite("[SYSTEM]");

              List<string> comLines=new List<string>();
              comLines.Add("[COMMENTS]");
              foreach(string line in OffLineIO.INIComment) {
                 comLines.Add(line);
              }

              // The command count is written in hex, so 26 queued commands give "TOTAL=1A".
              comLines.Add("TOTAL="+string.Format("{0:X}",gIO.offlineCmdList.Count));
              int idx=0;
              foreach(string cmd in gIO.offlineCmdList) {
                 // Each command is paired with the title at the same position. offlineTitleList
                 // must have at least as many entries as offlineCmdList.
                 comLines.Add(string.Format("{0}={1}",gIO.offlineTitleList[idx],cmd));
                 idx++;
              }
              logfile.Overwrite(comLines);
            }
        }
        /// Update form message
        /// <param name="msg">message.</param>
        /// <summary>
        public void OnUpdateMessage(string msg){
           // Replaces the status bar text with the given message.
           statusBar.Text=msg;
        }

    }
}
