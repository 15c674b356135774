/*
 * Shows and edits the high and low alarm settings of up to eight analog input channels of the
 * module reached through a CIO object. The constructor builds the grid, then ShowAlarmConfig reads
 * each active channel's settings from the device into hiAlarmStruct and loAlarmStruct, copies them
 * into the row controls and hands both arrays to a MultiDOAlarmCtrl. The Setting button runs the
 * reverse path: it copies the row controls into the arrays, writes them with UpdateAIAlarm and
 * reads them back through ShowAlarmConfig. Whenever gIO.useProtocol is above zero, limits are
 * multiplied by a per-type factor on write and divided by it on read.
 */
using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class MultiAIAlarmCtrl : UserControl
    {
        CIO gIO;
        /// <summary>
        /// Receives both alarm arrays after every refresh in ShowAlarmConfig, so it has to exist
        /// before the first ShowAlarmConfig call.
        /// </summary>
        MultiDOAlarmCtrl alarmDO;        
        /// <summary>
        /// One entry per AI channel, sized from io.module.aiCh; the low side goes to the device
        /// with flag 0 and the high side with flag 1.
        /// </summary>
        public AI_AlarmStruc[] loAlarmStruct;
        public AI_AlarmStruc[] hiAlarmStruct;        
        private bool activated = false;

        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;                
        
        private ComponentUICtrl uiCtrl;     
        private bool OffLineFlag = false;
        /// <summary>
        /// Per-channel type codes that UpdateAIAlarm uses to index Var.gTypeMin, Var.gTypeMax and
        /// Var.gMEnginSize; all entries are zero until UpdateAlarmTypeCode is called.
        /// </summary>
        private byte[] useChTypeCode = new byte[256];
                       
        public MultiAIAlarmCtrl(CIO io, bool ifOffline)
        {
            System.Reflection.Assembly asmObj = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName asmName = asmObj.GetName();
            assemName = asmName.Name;
            assemVer = asmName.Version.ToString();
            protoVer = Utility.GetVersion();            
                        
            InitializeComponent();
            gIO = io;
            OffLineFlag = ifOffline;            
            // InitUI has to run before ShowAlarmConfig, because it fills the DO combo boxes whose
            // SelectedIndex ShowAlarmConfig sets.
            InitUI();            
            loAlarmStruct = new AI_AlarmStruc[io.module.aiCh];
            hiAlarmStruct = new AI_AlarmStruc[io.module.aiCh];   
            // The arrays and alarmDO are created before ShowAlarmConfig, which writes into the
            // arrays and then calls alarmDO.UpdateAlarmMap.
            alarmDO = new MultiDOAlarmCtrl(gIO, OffLineFlag);
            activated = false;
            ShowAlarmConfig();            
            
            #region ******** Create UI Text Manager ********
            uiCtrl = new ComponentUICtrl(gIO, this);
            uiCtrl.GetUIText();
            // If no language has been saved yet, the texts collected by GetUIText in gIO.uiName
            // and gIO.uiValue are stored as English before LoadUIText applies the saved language.
            if (gIO.LangSaved == false) Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);    
            uiCtrl.LoadUIText();
            #endregion                                    
        }

        private void InitUI()
        {            
            // The designer always provides eight rows; these arrays map a channel number to its
            // row's controls so each loop can address a row by index.
            Label[] labelAlarmCh = new Label[]{lbAlarm0, lbAlarm1, lbAlarm2, lbAlarm3, lbAlarm4, lbAlarm5, lbAlarm6, lbAlarm7};
            ComboBox[] cboAlarmType = new ComboBox[]{cboHiAlarm0, cboHiAlarm1, cboHiAlarm2, cboHiAlarm3, cboHiAlarm4, cboHiAlarm5, cboHiAlarm6, cboHiAlarm7};
            TextBox[] txtAlarmLimitVal = new TextBox[]{txtHiLimit0, txtHiLimit1,txtHiLimit2,txtHiLimit3,txtHiLimit4,txtHiLimit5,txtHiLimit6,txtHiLimit7};
            ComboBox[] cboHiAlarmDO = new ComboBox[] { cboHiAlarmDO0, cboHiAlarmDO1, cboHiAlarmDO2, cboHiAlarmDO3, cboHiAlarmDO4, cboHiAlarmDO5, cboHiAlarmDO6, cboHiAlarmDO7 };
            ComboBox[] cboLoAlarmType = new ComboBox[] { cboLoAlarm0, cboLoAlarm1, cboLoAlarm2, cboLoAlarm3, cboLoAlarm4, cboLoAlarm5, cboLoAlarm6, cboLoAlarm7 };
            TextBox[] txtLoAlarmLimitVal = new TextBox[] { txtLoLimit0, txtLoLimit1, txtLoLimit2, txtLoLimit3, txtLoLimit4, txtLoLimit5, txtLoLimit6, txtLoLimit7 };
            ComboBox[] cboLoAlarmDO = new ComboBox[] { cboLoAlarmDO0, cboLoAlarmDO1, cboLoAlarmDO2, cboLoAlarmDO3, cboLoAlarmDO4, cboLoAlarmDO5, cboLoAlarmDO6, cboLoAlarmDO7 }; 

            // Only active rows get DO choices, rebuilt as 0 to DOCh-1 in place of the designer's
            // fixed 0 to 5; with DOCh 4 a row offers 0, 1, 2, 3, so a SelectedIndex equals the DO
            // channel number.
            for (int ch = 0; ch < this.AICh; ch++) 
            {
                cboHiAlarmDO[ch].Items.Clear();
                cboLoAlarmDO[ch].Items.Clear();
                for (int i = 0; i < this.DOCh; i++) 
                {
                    cboHiAlarmDO[ch].Items.Add(i.ToString());
                    cboLoAlarmDO[ch].Items.Add(i.ToString());
                }
            }

            // Rows at or beyond the module's AI count are hidden; with AICh 4, rows 4 to 7
            // disappear.
            for (int ch = this.AICh; ch < 8; ch++) 
            {
                labelAlarmCh[ch].Visible = false;
                cboAlarmType[ch].Visible = false;
                txtAlarmLimitVal[ch].Visible = false;
                cboHiAlarmDO[ch].Visible = false;
                cboLoAlarmType[ch].Visible = false;
                txtLoAlarmLimitVal[ch].Visible = false;
                cboLoAlarmDO[ch].Visible = false;
            }

            // For modules with both ru87K and autoConfig set, the Setting button is disabled, so
            // no settings can be written from this control.
            if (gIO.module.ru87K && gIO.module.autoConfig)
            {
                for (int ch = this.AICh; ch < 8; ch++)
                {         
                    labelAlarmCh[ch].Enabled=false;
                    cboAlarmType[ch].Enabled=false;
                    txtAlarmLimitVal[ch].Enabled=false;
                    cboHiAlarmDO[ch].Enabled=false;
                    cboLoAlarmType[ch].Enabled=false;
                    txtLoAlarmLimitVal[ch].Enabled=false;
                    cboLoAlarmDO[ch].Enabled=false;
                }
                btnConfigAlarm.Enabled = false;
            }                              
        }

        private void btnConfigAlarm_Click(object sender, EventArgs e)
        {                      
            // waitFlag is raised before waitReady is checked and lowered at the end whether or not
            // the write ran.
            Var.waitFlag = true;          
            if (Var.waitReady())
            {
                // Type combo index maps to a mode letter: Disable 0 gives "D", Momentary 1 gives
                // "M", Latch 2 gives "L".
                string[] mode = new string[] { "D", "M", "L" };
                ComboBox[] cboHiAlarmType = new ComboBox[] { cboHiAlarm0, cboHiAlarm1, cboHiAlarm2, cboHiAlarm3, cboHiAlarm4, cboHiAlarm5, cboHiAlarm6, cboHiAlarm7 };
                TextBox[] txtHiAlarmLimitVal = new TextBox[] { txtHiLimit0, txtHiLimit1, txtHiLimit2, txtHiLimit3, txtHiLimit4, txtHiLimit5, txtHiLimit6, txtHiLimit7 };
                ComboBox[] cboHiAlarmDO = new ComboBox[] { cboHiAlarmDO0, cboHiAlarmDO1, cboHiAlarmDO2, cboHiAlarmDO3, cboHiAlarmDO4, cboHiAlarmDO5, cboHiAlarmDO6, cboHiAlarmDO7 };
                ComboBox[] cboLoAlarmType = new ComboBox[] { cboLoAlarm0, cboLoAlarm1, cboLoAlarm2, cboLoAlarm3, cboLoAlarm4, cboLoAlarm5, cboLoAlarm6, cboLoAlarm7 };
                TextBox[] txtLoAlarmLimitVal = new TextBox[] { txtLoLimit0, txtLoLimit1, txtLoLimit2, txtLoLimit3, txtLoLimit4, txtLoLimit5, txtLoLimit6, txtLoLimit7 };
                ComboBox[] cboLoAlarmDO = new ComboBox[] { cboLoAlarmDO0, cboLoAlarmDO1, cboLoAlarmDO2, cboLoAlarmDO3, cboLoAlarmDO4, cboLoAlarmDO5, cboLoAlarmDO6, cboLoAlarmDO7 };
                for (short ch = 0; ch < this.AICh; ch++) 
                {
                    // SelectedIndex is stored as the DO channel because InitUI lists the channels
                    // in order from 0; an empty selection stores -1.
                    loAlarmStruct[ch].alarmDOCh = (short)cboLoAlarmDO[ch].SelectedIndex;
                    loAlarmStruct[ch].alarmLimit = Utility.Str2Float(txtLoAlarmLimitVal[ch].Text);
                    loAlarmStruct[ch].alarmMode = mode[cboLoAlarmType[ch].SelectedIndex];

                    hiAlarmStruct[ch].alarmDOCh = (short)cboHiAlarmDO[ch].SelectedIndex;
                    hiAlarmStruct[ch].alarmLimit = Utility.Str2Float(txtHiAlarmLimitVal[ch].Text);
                    hiAlarmStruct[ch].alarmMode = mode[cboHiAlarmType[ch].SelectedIndex];                    
                }                               
                // ShowAlarmConfig then reloads from the device, so the grid and arrays end up
                // holding what the device returns rather than what was typed.
                UpdateAIAlarm();
                ShowAlarmConfig();                
            }
            Var.waitFlag = false;
        }
                
        /// <summary>
        /// Writes each active channel's low alarm (flag 0) and then its high alarm (flag 1); the
        /// returned status is only that of the last call made.
        /// </summary>
        private short UpdateAIAlarm()
        {            
            string[] limitTip = new string[] { "Low_Alarm", "High_Alarm" };
            short err = 0;
            short ch = 0;
            CmdDebug cmd;

            for (ch = 0; ch < this.AICh; ch++)
            {
                // A disabled low alarm is first written, under protocol, with the type's minimum
                // times its factor, mode "D" and DO 0, and is then switched off with
                // DisableAI_Alarm.
                if (loAlarmStruct[ch].alarmMode == "D")
                {
                    cmd = new CmdDebug("EnableAI_" + limitTip[0]);
                    if (gIO.useProtocol > 0)                     
                        err = AIProtocol.SetMultiAI_ChAlarmSetting_HiLo(gIO, ref cmd, 0, Var.gTypeMin[useChTypeCode[ch]] * Var.gMEnginSize[useChTypeCode[ch]], ch, "D", 0, (short)useChTypeCode[ch]);                        
                    cmd = new CmdDebug("DisableAI_" + limitTip[0]);
                    err = AIProtocol.DisableAI_Alarm(gIO, ref cmd, 0, ch);
                }
                else 
                {
                    cmd = new CmdDebug("EnableAI_" + limitTip[0]);
                    // Under protocol the limit is multiplied by Var.gMEnginSize for the channel's
                    // type code, so 2.5 with a factor of 1000 is sent as 2500; without protocol
                    // the entered value goes out unchanged.
                    if (gIO.useProtocol > 0) err = AIProtocol.SetMultiAI_ChAlarmSetting_HiLo(gIO, ref cmd, 0, loAlarmStruct[ch].alarmLimit * Var.gMEnginSize[useChTypeCode[ch]], ch, loAlarmStruct[ch].alarmMode, loAlarmStruct[ch].alarmDOCh, (short)useChTypeCode[ch]);
                    else err = AIProtocol.SetMultiAI_ChAlarmSetting_HiLo(gIO, ref cmd, 0, loAlarmStruct[ch].alarmLimit, ch, loAlarmStruct[ch].alarmMode, loAlarmStruct[ch].alarmDOCh, (short)useChTypeCode[ch]);
                }
                    

                // For a disabled high alarm the protocol write uses the type's maximum times its
                // factor, with mode "M" and DO 0, and passes the cmd left from the low-alarm step;
                // DisableAI_Alarm then switches it off.
                if (hiAlarmStruct[ch].alarmMode == "D")
                {                    
                    if (gIO.useProtocol > 0)
                        err = AIProtocol.SetMultiAI_ChAlarmSetting_HiLo(gIO, ref cmd, 1, Var.gTypeMax[useChTypeCode[ch]] * Var.gMEnginSize[useChTypeCode[ch]], ch, "M", 0, (short)useChTypeCode[ch]);                    
                    cmd = new CmdDebug("DisableAI_" + limitTip[1]);
                    err = AIProtocol.DisableAI_Alarm(gIO, ref cmd, 1, ch);
                }
                else 
                {
                    cmd = new CmdDebug("EnableAI_" + limitTip[1]);
                    if (gIO.useProtocol > 0)                        
                        err = AIProtocol.SetMultiAI_ChAlarmSetting_HiLo(gIO, ref cmd, 1, hiAlarmStruct[ch].alarmLimit * Var.gMEnginSize[useChTypeCode[ch]], ch, hiAlarmStruct[ch].alarmMode, hiAlarmStruct[ch].alarmDOCh, (short)useChTypeCode[ch]);
                    else
                        err = AIProtocol.SetMultiAI_ChAlarmSetting_HiLo(gIO, ref cmd, 1, hiAlarmStruct[ch].alarmLimit, ch, hiAlarmStruct[ch].alarmMode, hiAlarmStruct[ch].alarmDOCh, (short)useChTypeCode[ch]);
                }                    
            }
            return err;
        }
        
        /// <summary>
        /// Copies the given codes into useChTypeCode from index 0; entries past the input length
        /// keep their earlier values.
        /// </summary>
        public void UpdateAlarmTypeCode(byte[] chTypeCode)
        {            
            for (int i = 0; i < chTypeCode.Length; i++)
                useChTypeCode[i] = chTypeCode[i];
        }

        /// <summary>
        /// Reads the high alarms (flag 1) of all active channels, then the low alarms (flag 0),
        /// filling both arrays in place and returning only the status of the final read.
        /// </summary>
        public short GetAlarmConfig()
        {            
            short func = 0;
            short ch = 0;
            string[] mode = new string[] { "D", "M", "L" };
            CmdDebug cmd = new CmdDebug("DILoLatch");
            float limitVal = 0;
            short type = 0;
            short DOCh = -1;

            for (ch = 0; ch < this.AICh; ch++) 
            {
                cmd = new CmdDebug("AI_Hi_Alarm_Ch_" + ch);
                func = AIProtocol.GetMultiAI_ChAlarmSetting_HiLo(gIO, ref cmd, 1, ch, ref limitVal, ref type, ref DOCh);                
                // The returned type indexes the D, M, L table, the same order the type combo boxes
                // use.
                hiAlarmStruct[ch].alarmMode = mode[type];
                // Under protocol the limit is divided by the factor for gIO.useAITypeCode, the
                // inverse of UpdateAIAlarm's multiplication: 2500 with a factor of 1000 reads back
                // as 2.5. Writes take their codes from useChTypeCode, so a limit only comes back
                // unchanged when both code sources agree.
                if (gIO.useProtocol > 0) hiAlarmStruct[ch].alarmLimit = limitVal / Var.gMEnginSize[gIO.useAITypeCode[ch]];
                else hiAlarmStruct[ch].alarmLimit = limitVal;
                hiAlarmStruct[ch].alarmDOCh = DOCh;                
            }

            for (ch = 0; ch < this.AICh; ch++) 
            {
                cmd = new CmdDebug("AI_Lo_Alarm_Ch_" + ch);
                func = AIProtocol.GetMultiAI_ChAlarmSetting_HiLo(gIO, ref cmd, 0, ch, ref limitVal, ref type, ref DOCh);                
                loAlarmStruct[ch].alarmMode = mode[type];
                if (gIO.useProtocol > 0) loAlarmStruct[ch].alarmLimit = limitVal / Var.gMEnginSize[gIO.useAITypeCode[ch]];
                else loAlarmStruct[ch].alarmLimit = limitVal;
                loAlarmStruct[ch].alarmDOCh = DOCh;                
            }
            return func;
        }

        /// <summary>
        /// Always reads the device again before filling the grid, so calling it replaces any
        /// unsaved edits in the rows.
        /// </summary>
        public void ShowAlarmConfig() 
        {
            GetAlarmConfig();

            ComboBox[] cboHiAlarmType = new ComboBox[] { cboHiAlarm0, cboHiAlarm1, cboHiAlarm2, cboHiAlarm3, cboHiAlarm4, cboHiAlarm5, cboHiAlarm6, cboHiAlarm7 };
            TextBox[] txtHiAlarmLimitVal = new TextBox[] { txtHiLimit0, txtHiLimit1, txtHiLimit2, txtHiLimit3, txtHiLimit4, txtHiLimit5, txtHiLimit6, txtHiLimit7 };
            ComboBox[] cboHiAlarmDO = new ComboBox[] { cboHiAlarmDO0, cboHiAlarmDO1, cboHiAlarmDO2, cboHiAlarmDO3, cboHiAlarmDO4, cboHiAlarmDO5, cboHiAlarmDO6, cboHiAlarmDO7 };
            ComboBox[] cboLoAlarmType = new ComboBox[] { cboLoAlarm0, cboLoAlarm1, cboLoAlarm2, cboLoAlarm3, cboLoAlarm4, cboLoAlarm5, cboLoAlarm6, cboLoAlarm7 };
            TextBox[] txtLoAlarmLimitVal = new TextBox[] { txtLoLimit0, txtLoLimit1, txtLoLimit2, txtLoLimit3, txtLoLimit4, txtLoLimit5, txtLoLimit6, txtLoLimit7 };
            ComboBox[] cboLoAlarmDO = new ComboBox[] { cboLoAlarmDO0, cboLoAlarmDO1, cboLoAlarmDO2, cboLoAlarmDO3, cboLoAlarmDO4, cboLoAlarmDO5, cboLoAlarmDO6, cboLoAlarmDO7 };

            for (short ch = 0; ch < this.AICh; ch++) 
            {
                // Setting SelectedIndex to -1 clears the DO selection.
                cboLoAlarmDO[ch].SelectedIndex = loAlarmStruct[ch].alarmDOCh;
                txtLoAlarmLimitVal[ch].Text = loAlarmStruct[ch].alarmLimit.ToString();
                // A mode letter other than D, M or L leaves the type combo on its previous
                // selection.
                switch (loAlarmStruct[ch].alarmMode) 
                {
                    case "D":
                        cboLoAlarmType[ch].SelectedIndex = 0;
                        break;
                    case "M":
                        cboLoAlarmType[ch].SelectedIndex = 1;
                        break;
                    case "L":
                        cboLoAlarmType[ch].SelectedIndex = 2;
                        break;
                }
              
                cboHiAlarmDO[ch].SelectedIndex = hiAlarmStruct[ch].alarmDOCh;
                txtHiAlarmLimitVal[ch].Text = hiAlarmStruct[ch].alarmLimit.ToString();
                switch (hiAlarmStruct[ch].alarmMode) 
                {
                    case "D":
                        cboHiAlarmType[ch].SelectedIndex = 0;
                        break;
                    case "M":
                        cboHiAlarmType[ch].SelectedIndex = 1;
                        break;
                    case "L":
                        cboHiAlarmType[ch].SelectedIndex = 2;
                        break;
                }      
            }
            // Both arrays go to the DO alarm control after each refresh, high first, then low.
            alarmDO.UpdateAlarmMap(hiAlarmStruct, loAlarmStruct);
        }

        #region *** Properties ***
        public int Firmware
        {
            // The module's firmware value is converted by Utility.ToFirmware on every read.
            get { return Utility.ToFirmware(gIO.module.Firmware); }
        }

        public string ID
        {
            get { return gIO.module.ID; }
        }

        /// <summary>
        /// AICh and DOCh set every loop bound and row count in this control and are read from
        /// gIO.module on each access.
        /// </summary>
        public short AICh
        {
            get { return gIO.module.aiCh; }
        }

        public short DOCh
        {
            get { return gIO.module.doCh; }
        }
        #endregion
    }
}
