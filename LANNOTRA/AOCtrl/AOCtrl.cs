/*
 * Builds and drives a WinForms panel for an analog-output module, one row per channel with type
 * and slew selectors, status, value, readback and unit labels and a write box. The constructor
 * lays out rows with InitAO, reads type codes plus battery and over-value settings where
 * supported, then loads safe, power-on and, online, live values through GetInitOutput; callers
 * then run UpdateAO periodically for whichever view the radios select. Values move between the
 * formats in gIO.module.useDataFormat (0 engineering, 1 percent, 2 hex) through ID-dependent
 * word-width converters. realAO, offlineAO and safeAO, each with a hex twin, carry per-channel
 * values between writes, settings and offline simulation.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace LANNOTRA
{
    public partial class AOCtrl : UserControl
    {
        /// <summary>
        /// Module handle passed to every protocol call; the constructor writes useDataFormat and
        /// multiTypeCode into it, and the four-argument constructor also installs the supported
        /// type list through Supporting.
        /// </summary>
        CIO gIO;
        /// <summary>
        /// Last type code seen per channel. SetChTypeSlew compares the new code against it to
        /// decide whether outputs must be reset and reloaded. It has AOCh entries on multi-type
        /// modules and a single entry holding gIO.TT otherwise.
        /// </summary>
        byte[] preChTypeCode;

        /// <summary>
        /// Per-channel label arrays created by InitAO and indexed by channel. Some slots stay null
        /// on models without that column (lbWire without wiring support, lbAOVal and lbUnit on
        /// remote8K modules), so code that touches them has to test the same conditions InitAO
        /// used.
        /// </summary>
        Label[] lbCH;
        Label[] lbAOVal;
        Label[] lbWire;
        Label[] lbAOReadBack;
        Label[] lbUnit;
        Label[] lbRange;

        /// <summary>
        /// txtOutput is the edit box the Write button reads; btnAO are those Write buttons, named
        /// "AO" plus the index so AOButtonHandler can tell them from the "TS" Set buttons.
        /// </summary>
        TextBox[] txtOutput;
        Button[] btnAO;

        /// <summary>
        /// Last value written or read per channel, as a float plus its raw word. SetPowerOnValue
        /// and SetSafeValue send exactly this pair, and UpdateOfflineDataFormat converts it when
        /// the data format changes.
        /// </summary>
        float[] realAO = null;
        short[] realAOHex = null;
        /// <summary>
        /// Simulated outputs used when gIO.isOffline: ReadAO and ReadLastAO return these instead of
        /// querying the device, and WriteAO refreshes them through toOffline after each write.
        /// </summary>
        float[] offlineAO = null;
        short[] offlineAOHex = null;

        /// <summary>
        /// Safe values per channel, filled by GetInitOutput(2) and ReadSafeValue and rewritten by
        /// UpdateOfflineDataFormat when the format changes.
        /// </summary>
        float[] safeAO = null;
        short[] safeAOHex = null;
        float[] poAO = null;
        short[] poAOHex = null;

        /// <summary>
        /// Type and slew selectors per channel. Type items are text of the form "[hh] range" built
        /// by InitChTypeCode, and several methods recover the code by parsing the two hex digits
        /// after the bracket. btnTypeSlew are the per-row Set buttons.
        /// </summary>
        ComboBox[] cboChType;
        ComboBox[] cboChSlew;
        Button[] btnTypeSlew;

        /// <summary>
        /// Battery and over-value protection controls. The checkbox array is created only for the
        /// battery-capable models when gIO.hasBatteryBackpu is set; the OVP arrays are filled only
        /// for IDs containing "CIS".
        /// </summary>
        CheckBox[] ckBatterybackup;
        Button[] btnOvp;
        Button[] btnRestoreOvp;
        TextBox[] txtOvp;
        PictureBox[] pOvpAlm;

        /// <summary>
        /// Name and version of the executing assembly, set in the constructor.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;

        /// <summary>
        /// Offline choice given to the constructor. It selects which startup and refresh reads run,
        /// while the device-or-simulation decision inside ReadAO, ReadLastAO and WriteAO tests
        /// gIO.isOffline.
        /// </summary>
        bool OffLineFlag = false;
        /// <summary>
        /// True when each channel carries its own code in gIO.useAOTypeCode; otherwise every
        /// conversion uses the module-wide gIO.TT.
        /// </summary>
        bool ifMultiTypeCode = false;
        /// <summary>
        /// Set only at the end of the constructor, so OnCHTypeCodeChanged and btnAsCh0_Click ignore
        /// the SelectedIndex changes made while the combos are first filled.
        /// </summary>
        bool activated = false;

        /// <summary>
        /// Format the stored values are currently expressed in. It is -1 until first recorded, and
        /// while it is -1 UpdateOfflineDataFormat only records the format and converts nothing.
        /// </summary>
        short preTempDataFormat = -1;
        /// <summary>
        /// The engineering tick and radio view seen by the last UpdateAO; a difference on the next
        /// call triggers a one-time copy of the shown values into the edit boxes.
        /// </summary>
        bool showAsEngineer = false;
        /// <summary>
        /// Cleared while UpdateOfflineDataFormat converts values and set again when it finishes;
        /// UpdateAO records the format as the previous one only while this is true, then clears it.
        /// </summary>
        bool hasUpdateDataFormat = true;
        bool changeFlag = false;
        /// <summary>
        /// Index of the view handled by the last UpdateAO: 0 AO, 1 power-on, 2 safe.
        /// </summary>
        int selectUpdateIndex = 0;

        /// <summary>
        /// Loads and applies the UI texts at the end of construction.
        /// </summary>
        ComponentUICtrl uiCtrl;

        /// <summary>
        /// Per-channel battery-backup bits, 1 for enabled. SetBattery packs them into a mask for
        /// the device and GetBatteryBackup unpacks the device's word back into them.
        /// </summary>
        byte[] BatteryBackup = new byte[8];
        bool hasBattery = false;
        /// <summary>
        /// Set after any type change so the next UpdateAO reloads all outputs and edit boxes before
        /// its regular read.
        /// </summary>
        bool typeCodeChanged = false;

        byte[] ovpEnBits = new byte[8];

        /// <summary>
        /// Holds the hardConfig argument of UpdateZTDipswitchConfig; when true the type combos are
        /// locked to the hardware type.
        /// </summary>
        bool hardWareConfig = false;
#region Init stage

        /// <summary>
        /// Installs the caller's supported type codes into io through Supporting before the main
        /// constructor runs, because InitChTypeCode reads them while the combos are built.
        /// </summary>
        public AOCtrl(CIO io, bool ifOffline, bool ifMulti, byte[] supportTypeCode)
            : this(Supporting(io, supportTypeCode), ifOffline, ifMulti)
        {
        }

        /// <summary>The window's list of channel type codes becomes the module's (gIO.supportAOTypeCode).</summary>
        static CIO Supporting(CIO io, byte[] supportTypeCode)
        {
            io.supportAOTypeCode = supportTypeCode;
            // The count is taken from the array length, and InitChTypeCode loops over exactly that
            // many entries.
            io.totalSupportAOTypeCode = supportTypeCode.Length;
            return io;
        }

        /// <summary>
        /// Order matters here: designer controls must exist before InitAO places rows against them,
        /// type codes must be read before GetInitOutput converts values with them, and activated is
        /// set last so the combo events raised during setup send nothing to the device.
        /// </summary>
        public AOCtrl(CIO io, bool ifOffline, bool ifMulti)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            AssemblyName asmName = asm.GetName();
            assemName  = asmName.Name;
            assemVer   = asmName.Version.ToString();
            
            InitializeComponent();

            gIO = io;

            // Only the two low bits of gIO.FF are kept, so the format is 0 to 3; the branches
            // throughout handle 0 engineering, 1 percent and 2 hex.
            gIO.module.useDataFormat = (byte)(gIO.FF & 3);

            OffLineFlag = ifOffline;
            ifMultiTypeCode = ifMulti;
            gIO.multiTypeCode = ifMulti;

            // With a single channel there is nothing to copy channel 0's type to, so the button is
            // hidden; otherwise it shows only when channels can carry different types.
            if (gIO.module.aoCh == 1)
            {
                btnAsCh0.Visible = false;
            }
            else
            {
                btnAsCh0.Visible = ifMulti;
            }

            //set display area
            InitAO(gIO.module.aoCh);

            // Multi-type modules fill each type combo from the supported list, then per channel
            // read type and slew, battery state when the module has battery backup, and the
            // over-value limit when "CIS" occurs in the ID past its first character.
            if (ifMulti)
            {
                preChTypeCode = new byte[AOCh];
                InitChTypeCode();
                for (short chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                {
                    GetTypeSlew(chIdx);
                    
                    if (gIO.hasBatteryBackpu)
                        GetBatteryBackup(chIdx);

                    if (gIO.module.ID.IndexOf("CIS") > 0)
                        GetOverProtecValue(chIdx);
                }
            }
            else
            {
                // Single-type modules keep one entry holding gIO.TT.
                preChTypeCode = new byte[1];
                preChTypeCode[0] = (byte)gIO.TT;
            }
            // Safe and power-on values load first; online, the live output is read last, and since
            // each GetInitOutput call overwrites the edit boxes, they end up showing the live
            // output. With OffLineFlag, GetInitOutput(1) also writes the power-on value as the
            // output.
            if (OffLineFlag)
            {
                GetInitOutput(2);           //safe value
                GetInitOutput(1);           //power on value
            }
            else
            {
                GetInitOutput(2);           //safe value
                GetInitOutput(1);           //power on value
                GetInitOutput(0);           //normal output value or readback
            }
            activated = true;
            // UI texts are read, saved as the English set when no language has been saved yet,
            // then applied.
            uiCtrl = new ComponentUICtrl(gIO, this);
            uiCtrl.GetUIText();

            if (!gIO.LangSaved)
            {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            uiCtrl.LoadUIText();
        }

        /// <summary>
        /// Sets the unit or range label of one channel. Codes below 48 are raised by 48 to index
        /// Var.gsRangeCode, while aoTT % 48 picks the range case, so codes 3 and 51 behave alike.
        /// The text depends on data format and the engineering tick: a range name, a raw hex span,
        /// a percent span, or an integer span.
        /// </summary>
        private void ShowUnit(int chIndex, byte aoTT)
        {
            byte tt = 0;

            if (aoTT < 48)
                tt = (byte)(aoTT + 48);
            else
                tt = aoTT;
            // Hex format: the span follows the converter width, 12-bit (FFF) for the 7021, 7022
            // and 87028C family, 14-bit for 7024, 16-bit otherwise. Bipolar codes 3 and 5 show the
            // span from the most negative to the most positive two's-complement word, e.g. 800 to
            // 7FF in 12 bits.
            if (gIO.module.useDataFormat == 2)
            {
                if (ckAsEngineer.Checked)   //engineering format.
                {
                    lbUnit[chIndex].Text = Var.gsRangeCode[tt];
                }
                else
                {
                    switch (ID)
                    {
                        case "7021": 
                        case "7021P":
                        case "7021A":
                        case "7022": 
                        case "87022": 
                        case "87028C":
                            switch (aoTT % 48)
                            {
                                case 0: case 1: case 2: case 4:
                                    lbUnit[chIndex].Text = "0~ FFF";
                                    break;
                                case 3: case 5:
                                    lbUnit[chIndex].Text = "800~ 7FF";
                                    break;
                            }
                            break;
                        case "7024":
                            switch (aoTT % 48)
                            {
                                case 0: case 1: case 2: case 4:
                                    lbUnit[chIndex].Text = "0~ 3FFF";
                                    break;
                                case 3: case 5:
                                    lbUnit[chIndex].Text = "C000~ 3FFF";
                                    break;
                            }
                            break;

                        default:
                            switch (aoTT % 48)
                            {
                                case 0: case 1: case 2: case 4:
                                    lbUnit[chIndex].Text = "0~ FFFF";
                                    break;
                                case 3: case 5:
                                    lbUnit[chIndex].Text = "8000~ 7FFF";
                                    break;
                            }
                            break;
                    }
                }
                return;
            }

            if (gIO.module.useDataFormat == 1)
            {
                if (ckAsEngineer.Checked)   //engineering format.
                {
                    lbUnit[chIndex].Text = Var.gsRangeCode[tt];
                }
                else
                {
                    lbUnit[chIndex].Text = "(0~100)%";
                }
                return;
            }

            // Engineering format: with useProtocol below 1 the range name is shown. With a
            // protocol and no tick, the label gives the integer span that protocol uses, in
            // thousandths of the unit, so 4~20 mA reads 4000~20000, matching the factor of 1000 in
            // FloatToEngineering.
            if (gIO.useProtocol < 1)
            {
                lbUnit[chIndex].Text = Var.gsRangeCode[tt];
            }
            else
            {
                if (ckAsEngineer.Checked)   //engineering format.
                {
                    lbUnit[chIndex].Text = Var.gsRangeCode[tt];
                }
                else
                {
                    switch (aoTT % 48)
                    {
                        case 0:
                            lbUnit[chIndex].Text = "0~20000";
                            break;
                        case 1:                         //4~20mA
                            lbUnit[chIndex].Text = "4000~20000";
                            break;
                        case 2:
                            lbUnit[chIndex].Text = "0~10000";
                            break;
                        case 3:
                            lbUnit[chIndex].Text = "-10000~10000";
                            break;
                        case 4:
                            lbUnit[chIndex].Text = "0~5000";
                            break;
                        case 5:
                            lbUnit[chIndex].Text = "-5000~5000";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads one channel's type and slew and shows them. The listed 80xx models have no slew
        /// query, so only the type is read through GetChTypeCode. The other listed families query
        /// both, refill the slew list, and select the type item whose bracketed hex code matches;
        /// no match raises a message box. Exceptions are reported through EventCenter, not thrown.
        /// </summary>
        private void GetTypeSlew(short chIndex)
        {
            short retVal = 0;
            byte aoTT=0;
            byte aoSlewRate=0;
            bool tempMatch = false;

            string modID = gIO.module.ID;
            try
            {
                if (modID == "8024" || modID == "8022" || modID == "8026" || 
                    modID == "8028C" || modID == "8028U" || modID == "8028V" || modID == "8028V2")
                {
                    GetChTypeCode(chIndex);
                    return;
                }

                // modID and ID return the same string. An ID matching none of these patterns reads
                // nothing, leaving the combos and useAOTypeCode as they were.
                if (modID.IndexOf("28") >= 0 ||
                    modID.IndexOf("22") >= 0 ||
                    modID.IndexOf("26") >= 0 ||

                    ID.IndexOf("24C") >= 0 ||
                    ID.IndexOf("24U") >= 0 ||
                    ID == "97024" ||
                    ID == "LC221" ||
                    ID == "tDA1P1R1" ||
                    ID.IndexOf("XV") >= 0 ||
                    ID.IndexOf("2024") >= 0 ||
                    ID == "LC223")
                {
                    CmdDebug dbg = new CmdDebug("GetChTypeSlew_" + chIndex.ToString());
                    retVal = AOProtocol.GetAOTypeSlew(gIO, ref dbg, chIndex, ref aoTT, ref aoSlewRate);
                    if (retVal == 0)
                    {
                        gIO.useAOTypeCode[chIndex] = aoTT;

                        int ttIdx = 0;
                        if (aoTT < 5)
                            ttIdx = aoTT + 48;
                        else
                            ttIdx = aoTT;

                        ShowUnit(chIndex, aoTT);

                        cboChSlew[chIndex].Items.Clear();
                        // Codes whose remainder modulo 48 is 0 or 1 are the current ranges and get
                        // the current slew list; either list adds 16 entries, and aoSlewRate is
                        // then used as an index into them.
                        if ((aoTT % 48) < 2)  //[00],[01],[30],[31]
                        {
                            for (int j = 0; j < 16; j++) cboChSlew[chIndex].Items.Add(Var.gsSlewRate_Current[j]);
                        }
                        else
                        {
                            for (int j = 0; j < 16; j++) cboChSlew[chIndex].Items.Add(Var.gsSlewRate_Voltage[j]);
                        }

                        gIO.useAOTypeCode[chIndex] = aoTT;
                        preChTypeCode[chIndex] = gIO.useAOTypeCode[chIndex];

                        // The search does not stop at the first match, so if two items carry the
                        // same code the last one is selected.
                        for (int j = 0; j < cboChType[chIndex].Items.Count; j++)
                        {
                            string item = cboChType[chIndex].Items[j] as string;
                            if (Convert.ToByte(item.Substring(1, 2), 16) == aoTT)
                            {
                                cboChType[chIndex].SelectedIndex = j;
                                tempMatch = true;
                            }
                        }
                        if(!tempMatch)
                            System.Windows.Forms.MessageBox.Show(gIO.module.ID + "has not channel type " + String.Format("{0:X2}h", aoTT), "Error");

                        cboChSlew[chIndex].SelectedIndex = (int)aoSlewRate;
                    }
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetChTypeSlew");
            }
        }

#endregion

        /// <summary>
        /// Formats one value into the value label (type 0) or the readback label (type 1), choosing
        /// by data format: hex words become units when ticked, else 3 or 4 hex digits; percent may
        /// be shown in units via PercentToAO; engineering prints the float, or with a protocol the
        /// integer thousandths. ShowUnit runs only off remote8K, the only case where InitAO creates
        /// lbUnit.
        /// </summary>
        private void ShowData(short chIndex, int type, byte tt, float aoFVal, int aoHVal)
        {
            byte mytt = 0;

            if (tt < 48)
                mytt = (byte)(tt + 48);
            else
                mytt = tt;
            if (!gIO.module.remote8K)
                ShowUnit(chIndex, mytt);
            if ( type == 0)
            {
                if (gIO.module.useDataFormat == 2)
                {
                    // Models with "26" in the ID pass the word unsigned (0xFFFF becomes 65535),
                    // the others signed (0xFFFF becomes -1).
                    if (ID.IndexOf("26") >= 0)
                        aoFVal = ToAOFloat(tt, (ushort)aoHVal);
                    else
                        aoFVal = ToAOFloat(tt, (short)aoHVal);

                    if (ckAsEngineer.Checked)
                    {
                        lbAOVal[chIndex].Text = string.Format("{0}", Utility.Float2Str(aoFVal, 2, 3));
                    }
                    else
                    {
                        // The 12-bit families print three digits after masking to 12 bits, so a
                        // word 0x0FFF prints FFF; others print four digits of the low 16 bits.
                        if (ID.IndexOf("7022") >= 0 || ID.IndexOf("7021") >= 0 || ID == "87028C")
                            lbAOVal[chIndex].Text = string.Format("{0:X3}", aoHVal & 0x0FFF);
                        else
                            lbAOVal[chIndex].Text = string.Format("{0:X4}", aoHVal & 0xFFFF);
                    }
                    return;
                }

                // Percent format: ticked shows the percent converted to units with PercentToAO,
                // e.g. 50 on 4~20 mA shows 12, and sets the range name; unticked shows the percent
                // with its 0~100 span.
                if (gIO.module.useDataFormat == 1)
                {
                    if (ckAsEngineer.Checked)
                    {
                        lbAOVal[chIndex].Text = Utility.Float2Str(PercentToAO(tt, aoFVal), 2, 3);
                        lbUnit[chIndex].Text = Var.gsRangeCode[mytt];
                    }
                    else
                    {
                        lbAOVal[chIndex].Text = Utility.Float2Str(aoFVal,2,3);
                        lbUnit[chIndex].Text = "(0~100)%";
                    }
                    return;
                }

                if (gIO.useProtocol < 1)
                {
                    lbUnit[chIndex].Text = Var.gsRangeCode[mytt];
                    lbAOVal[chIndex].Text = Utility.Float2Str(aoFVal, 2, 3);
                }
                else
                {
                    // With a protocol the value arrives in integer thousandths; ticked shows it in
                    // units through EngineeringToAOFloat, e.g. 12000 on 4~20 mA becomes 12, and
                    // the range name; unticked prints the integer with its span.
                    if (ckAsEngineer.Checked)
                    {
                        lbUnit[chIndex].Text = Var.gsRangeCode[mytt];
                        lbAOVal[chIndex].Text = Utility.Float2Str(EngineeringToAOFloat(tt, aoFVal), 2, 3);
                    }
                    else
                    {
                        switch (tt % 48)
                        {
                            case 0:
                                lbAOVal[chIndex].Text = string.Format("{0}", aoFVal);
                                lbUnit[chIndex].Text = "0~20000";
                                break;
                            case 1:                         //4~20mA
                                lbAOVal[chIndex].Text = string.Format("{0}", aoFVal);
                                lbUnit[chIndex].Text = "4000~20000";
                                break;
                            case 2:
                                lbAOVal[chIndex].Text = string.Format("{0}", aoFVal);
                                lbUnit[chIndex].Text = "0~10000";
                                break;
                            case 3:                        //-10~10V
                                if (aoFVal > 36767)
                                    lbAOVal[chIndex].Text = string.Format("{0}", (Int16)(aoFVal - 65536));
                                else
                                    lbAOVal[chIndex].Text = string.Format("{0}", aoFVal);

                                lbUnit[chIndex].Text = "-10000~10000";
                                break;
                            case 4:                        //0~5V
                                lbAOVal[chIndex].Text = string.Format("{0}", aoFVal);
                                lbUnit[chIndex].Text = "0~5000";
                                break;
                            case 5:                        //-5~5V
                                if (aoFVal > 36767)
                                    lbAOVal[chIndex].Text = string.Format("{0}", (Int16)(aoFVal - 65536));
                                else
                                    lbAOVal[chIndex].Text = string.Format("{0}", aoFVal);

                                lbUnit[chIndex].Text = "-5000~5000";
                                break;
                        }
                    }
                }
                return;
            }
            //
            // type =1, for readback AO
            //
            if (gIO.module.useDataFormat == 2)
            {
                if (ID.IndexOf("26") >= 0)
                    aoFVal = ToAOFloat(tt, (ushort)aoHVal);
                else
                    aoFVal = ToAOFloat(tt, (short)aoHVal);

                if (ckAsEngineer.Checked)
                    lbAOReadBack[chIndex].Text = Utility.Float2Str(aoFVal, 2, 3);
                else
                {
                    if (ID.IndexOf("7022") >= 0 || ID.IndexOf("7021") >= 0 || ID == "87028C")
                        lbAOReadBack[chIndex].Text = string.Format("{0:X3}", aoHVal & 0x0FFF);
                    else
                        lbAOReadBack[chIndex].Text = string.Format("{0:X4}", aoHVal & 0xFFFF);
                }
                return;
            }
            if (gIO.module.useDataFormat == 1)
            {
                if (ckAsEngineer.Checked)
                    lbAOReadBack[chIndex].Text = Utility.Float2Str(PercentToAO(tt, aoFVal), 2, 3);
                else
                    lbAOReadBack[chIndex].Text = Utility.Float2Str(aoFVal, 2, 3);
                return;
            }

            if (gIO.useProtocol < 1)
            {
                lbAOReadBack[chIndex].Text = Utility.Float2Str(aoFVal, 2, 3);
            }
            else
            {
                if (ckAsEngineer.Checked)
                {
                    lbAOReadBack[chIndex].Text = Utility.Float2Str(EngineeringToAOFloat(tt, aoFVal), 2, 3);
                }
                else
                {
                    switch (tt % 48)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 4:
                            lbAOReadBack[chIndex].Text = string.Format("{0}", aoFVal);
                            break;
                        case 3:
                        case 5:
                            if (aoFVal > 36767)
                                lbAOReadBack[chIndex].Text = string.Format("{0}", (Int16)(aoFVal - 65536));
                            else
                                lbAOReadBack[chIndex].Text = string.Format("{0}", aoFVal);
                            break;
                    }
                }
            }
        }
        //0:read AO; 1: read power on value; 2: read safe value
        private void GetInitOutput(int action)
        {
            // Runs for every channel with the code from useAOTypeCode or gIO.TT. Action 0 fills
            // realAO from the device, XN modules taking the last written value instead of the
            // readback; 1 and 2 read power-on and safe values into offlineAO and safeAO with hex
            // twins for the current format. retVal lives outside the loop, so on remote8K modules
            // actions 1 and 2 leave it at -1 and no box changes.
            short retVal = -1;
            for (short chIndex = 0; chIndex < AOCh; chIndex++)
            {
                float aoFVal=0;
                int aoHex=0;
                byte tmpCode = 0;
                
                if (ifMultiTypeCode)
                    tmpCode = gIO.useAOTypeCode[chIndex];
                else
                    tmpCode = (byte)gIO.TT;

                if (action == 0)
                {
                    if (gIO.module.moduleType == (short)Var.ModuleType.XN)
                        retVal = ReadLastAO(chIndex, ref aoFVal, ref aoHex);
                    else
                        retVal = ReadAO(chIndex, ref aoFVal, ref aoHex);
                    
                    realAO[chIndex] = aoFVal;
                    realAOHex[chIndex] = (short)aoHex;
                }
                else if (action == 1)
                {
                    if (!gIO.module.remote8K)
                    {
                        retVal = GetPowerOnValue(chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHex);

                        if (retVal == 0)
                        {
                            // With OffLineFlag the power-on value is also written as the channel's
                            // output through WriteAO, which updates realAO as well.
                            if (OffLineFlag)
                                WriteAO(chIndex, aoFVal, (short)aoHex);

                            // Hex twins per format: 0 via ToAOHex, 1 via ToAOPercentHex, 2 keeps
                            // the device word and derives the float with ToAOFloat; e.g. a 12-bit
                            // 4~20 mA word 2048 gives 20 - 16 x 2047/4095, about 12.0 mA.
                            if (gIO.module.useDataFormat == 0)
                            {
                                offlineAO[chIndex] = aoFVal;
                                offlineAOHex[chIndex] = (short)ToAOHex(tmpCode, aoFVal);
                            }
                            else if (gIO.module.useDataFormat == 1)
                            {
                                offlineAO[chIndex] = aoFVal;
                                offlineAOHex[chIndex] = (short)ToAOPercentHex(tmpCode, aoFVal);
                            }
                            else if (gIO.module.useDataFormat == 2)
                            {
                                offlineAOHex[chIndex] = (short)aoHex;
                                offlineAO[chIndex] = ToAOFloat(tmpCode, offlineAOHex[chIndex]);
                            }
                        }
                    }
                }
                else if (action == 2)
                {
                    if (!gIO.module.remote8K)
                    {
                        retVal = GetSafeValue(chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHex);

                        // Safe values are stored by the same per-format rules as power-on values,
                        // but without the success check used above, so the float and word passed
                        // back from GetSafeValue are stored whatever it returned.
                        if (gIO.module.useDataFormat == 0)
                        {
                            safeAO[chIndex] = aoFVal;
                            safeAOHex[chIndex] = (short)ToAOHex(tmpCode, aoFVal);
                        }
                        else if(gIO.module.useDataFormat == 1)
                        {
                            safeAO[chIndex] = aoFVal;
                            safeAOHex[chIndex] = (short)ToAOPercentHex(tmpCode, aoFVal);
                        }
                        else if (gIO.module.useDataFormat == 2)
                        {
                            safeAOHex[chIndex] = (short)aoHex;
                            safeAO[chIndex] = ToAOFloat(tmpCode, safeAOHex[chIndex]);
                        }
                    }
                }
                // On success the edit box is filled in the current format, then copied into the
                // value label when it exists (not remote8K) and into the readback label, so all
                // three agree after a load.
                if (retVal == 0)
                {
                    switch (gIO.module.useDataFormat)
                    {
                        case 0:					// Engineering
                            if (gIO.useProtocol < 1)
                                txtOutput[chIndex].Text = Utility.Float2Str(aoFVal, 1, 3);
                            else
                            {
                                if (ckAsEngineer.Checked)
                                {
                                    txtOutput[chIndex].Text = Utility.Float2Str(EngineeringToAOFloat(tmpCode, aoFVal), 1, 3);
                                }
                                else
                                {
                                    // Engineering with a protocol and no tick prints the raw
                                    // integer; ticked, EngineeringToAOFloat turns the thousandths
                                    // into units.
                                    switch (tmpCode % 48)
                                    {
                                        case 0:
                                        case 1:
                                        case 2:
                                        case 4:
                                            txtOutput[chIndex].Text = string.Format("{0}", aoFVal);
                                            break;
                                        case 3:								//-10V~10V
                                        case 5:								//-5V~5V
                                            if (aoFVal > 36767)
                                                txtOutput[chIndex].Text = string.Format("{0}", (Int16)(aoFVal - 65536));
                                            else
                                                txtOutput[chIndex].Text = string.Format("{0}", aoFVal);
                                            break;
                                    }
                                }
                            }
                            break;
                        case 1:					// Percent
                            // Percent: ticked converts to units with PercentToAO, so 25 on 0~20 mA
                            // shows 5.
                            if (ckAsEngineer.Checked)
                                txtOutput[chIndex].Text = Utility.Float2Str(PercentToAO(tmpCode, aoFVal), 1, 3);
                            else
                                txtOutput[chIndex].Text = Utility.Float2Str(aoFVal, 1, 3);
                            break;
                        case 2:					// HEX
                            // Hex: ticked converts the word to units, unsigned for "26" models and
                            // signed otherwise; unticked prints the signed word in hex, X3 for
                            // 7021 and 7022 and X4 for others. X3 is only a minimum width, so a
                            // negative word still prints four digits, e.g. FFFF.
                            if (ckAsEngineer.Checked)
                            {
                                if (ID.IndexOf("26") >= 0)
                                    txtOutput[chIndex].Text = Utility.Float2Str(ToAOFloat(tmpCode, (ushort)aoHex), 1, 3);
                                else
                                    txtOutput[chIndex].Text = Utility.Float2Str(ToAOFloat(tmpCode, (Int16)aoHex), 1, 3);
                            }
                            else
                            {
                                if(ID.IndexOf("7022") >= 0 || ID.IndexOf("7021") >= 0)
                                    txtOutput[chIndex].Text = string.Format("{0:X3}", (Int16)aoHex);
                                else
                                    txtOutput[chIndex].Text = string.Format("{0:X4}", (Int16)aoHex);
                            }
                            break;
                    }
                    if (!gIO.module.remote8K)
                    {
                        lbAOVal[chIndex].Text = txtOutput[chIndex].Text;
                    }
                    lbAOReadBack[chIndex].Text = txtOutput[chIndex].Text;
                }
            }
        }


        /// <summary>
        /// Writes one channel's output and updates realAO and realAOHex. Online the value goes to
        /// the device through Write_AO in the current format; with gIO.isOffline nothing is sent,
        /// retVal stays 0, and the value is only shown and echoed into the edit box. On failure the
        /// edit box reverts to the value label so it never shows an unwritten value.
        /// </summary>
        private short WriteAO(short chIndex, float aoFVal, short aoHex)
        {
            short retVal = 0;
            CmdDebug dbg = new CmdDebug("WriteAO_" + chIndex.ToString());
            byte tmpCode = 0;

            if (ifMultiTypeCode)
                tmpCode = gIO.useAOTypeCode[chIndex];
            else
                tmpCode = (byte)gIO.TT;
            if (!gIO.isOffline)
                retVal = AOProtocol.Write_AO(gIO, ref dbg, chIndex, gIO.module.useDataFormat, aoFVal, aoHex);
            else
            {
                ShowData(chIndex, 0, tmpCode, aoFVal, aoHex);
                txtOutput[chIndex].Text = lbAOVal[chIndex].Text;
            }

            // On success realAO and realAOHex follow the written value per format: 0 keeps the
            // float and scales the word with ToAOHex; 1 turns the percent into units with
            // PercentToAO; 2 keeps the word and derives the float, e.g. word 32767 on a 16-bit
            // 0~10 V channel gives about 5 V.
            if (retVal == 0)
            {
                if (gIO.module.useDataFormat == 0)
                {
                    realAO[chIndex] = aoFVal;
                    realAOHex[chIndex] = (short)ToAOHex(tmpCode, aoFVal);
                }
                else if(gIO.module.useDataFormat == 1)
                {
                    realAO[chIndex] = PercentToAO(tmpCode, aoFVal);
                    realAOHex[chIndex] = (short)ToAOPercentHex(tmpCode, realAO[chIndex]);
                }
                else if(gIO.module.useDataFormat == 2)
                {
                    realAO[chIndex] = ToAOFloat(tmpCode, aoHex);
                    realAOHex[chIndex] = aoHex;
                }
                // Offline, the simulated outputs are refreshed so the next ReadAO or ReadLastAO
                // returns this write.
                if (gIO.isOffline)
                    toOffline(gIO.module.useDataFormat);
            }
            else
            {
                txtOutput[chIndex].Text = lbAOVal[chIndex].Text;
            }
            return retVal;
        }


        #region for comom driver use
        /// <summary>
        /// Only with OffLineFlag: reloads the format from gIO.FF, then resets every channel to the
        /// bottom of its range, 4 for the 4~20 mA code and 0 otherwise, and stores that as power-on
        /// and safe value. WriteAO must come first because SetPowerOnValue and SetSafeValue send
        /// whatever it just put in realAO.
        /// </summary>
        public void UpdateOfflineOutput()
        {
            if (OffLineFlag)
            {
                gIO.module.useDataFormat = (short)(gIO.FF & 3);

                if (ifMultiTypeCode)
                {
                    for (short chIndex = 0; chIndex < gIO.module.aoCh; chIndex++)
                    {
                        if (gIO.useAOTypeCode[chIndex] % 48 == 1)
                            WriteAO(chIndex, 4, 0);
                        else
                            WriteAO(chIndex, 0, 0);
                        SetPowerOnValue(chIndex);
                        SetSafeValue(chIndex);
                    }
                }
                else
                {
                    for (short chIndex = 0; chIndex < gIO.module.aoCh; chIndex++)
                    {
                        if (gIO.TT % 48 == 1)
                            WriteAO(chIndex, 4, 4);
                        else
                            WriteAO(chIndex, 0, 0);
                        SetPowerOnValue(chIndex);
                        SetSafeValue(chIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Copies realAO and realAOHex into the offline arrays in the given format so later offline
        /// reads return the latest write; nothing happens unless gIO.isOffline. Percent is computed
        /// from units with ToAOPercent, and raw derives the float from the stored word.
        /// </summary>
        public void toOffline(short format)
        {
            if (gIO.isOffline)//For offline mode
            {
                for (short chIndex = 0; chIndex < gIO.module.aoCh; chIndex++)
                {
                    byte myTT = 0;
                    if (ifMultiTypeCode)
                        myTT = gIO.useAOTypeCode[chIndex];
                    else
                        myTT = (byte)gIO.TT;

                    if (format == 0)    // engineering
                    {
                        offlineAO[chIndex] = realAO[chIndex];
                        offlineAOHex[chIndex] = (short)ToAOHex(myTT, realAO[chIndex]);
                    }
                    else if (format == 1)    // percent
                    {
                        offlineAO[chIndex] = ToAOPercent(myTT, realAO[chIndex]);
                        offlineAOHex[chIndex] = (short)ToAOPercentHex(myTT, realAOHex[chIndex]);
                    }
                    else if (format == 2)    // raw
                    {
                        offlineAO[chIndex] = ToAOFloat(myTT, realAOHex[chIndex]);
                        offlineAOHex[chIndex] = realAOHex[chIndex];
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Stores the channel's current realAO and realAOHex pair as its safe value, passing both
        /// with the current data format.
        /// </summary>
        private short SetSafeValue(short chIndex)
        {
            short retVal = 0;
            CmdDebug dbg = new CmdDebug("SetAOSafeValue_" + chIndex.ToString());
            short aoHex = 0;
            float realFVal = 0;

            realFVal = realAO[chIndex];
            aoHex = realAOHex[chIndex];
            retVal = AOProtocol.SetSafeValue_AO(gIO, ref dbg, gIO.module.useDataFormat, chIndex, aoHex, realFVal);

            return retVal;
        }

        /// <summary>
        /// Stores the channel's current realAO and realAOHex pair as its power-on value, passing
        /// both with the current data format.
        /// </summary>
        private short SetPowerOnValue(short chIndex)
        {
            short retVal = 0;
            CmdDebug dbg = new CmdDebug("SetAOPowerOnValue_" + chIndex.ToString());
            short aoHex = 0;
            float realFVal = 0;

            realFVal = realAO[chIndex];
            aoHex = realAOHex[chIndex];
            retVal = AOProtocol.SetPowerOn_AO(gIO, ref dbg, gIO.module.useDataFormat, chIndex, aoHex, realFVal);
            return retVal;
        }

        /// <summary>
        /// Re-expresses every channel's power-on and safe values in a new format and writes them
        /// back. It returns at once for an online module with negative slotLocate, and the first
        /// call only records the format. Later calls take realAO or safeAO in the previous format,
        /// reread it from the device when a protocol is in use, convert it, store it and send it.
        /// </summary>
        public void UpdateOfflineDataFormat(short format)
        {
            short retVal = -1;

            if (!gIO.isOffline && gIO.slotLocate < 0)
                return;

            // Cleared during the conversion so UpdateAO does not record the format as the previous
            // one until the loop is done.
            hasUpdateDataFormat = false;

            // If the value of preFormat is -1, 
            // means the GetInitOuput has not been executed.
            if (preTempDataFormat == -1)
            {
                gIO.module.preDataFormat = gIO.module.useDataFormat;
                preTempDataFormat = gIO.module.useDataFormat;
                hasUpdateDataFormat = true;
                return;
            }

            CmdDebug dbg = new CmdDebug("GetPowerON");
            float tempF = 0f, trueF=0f;
            int tempH = 0, trueH=0;

            for (short ch = 0; ch < gIO.module.aoCh; ch++)
            {
                // Each channel's code comes from useAOTypeCode, so the conversions here rely on
                // per-channel codes.
                short tmpTT = gIO.useAOTypeCode[ch];

                tempF = realAO[ch];
                tempH = realAOHex[ch];

                // From engineering: to percent through ToAOPercent and ToAOPercentHex; to hex by
                // first undoing the protocol's thousandths with EngineeringToAOFloat, then
                // ToAOHex. Example: 12000 on 4~20 mA becomes 12.0 mA and, on a 12-bit model, word
                // 2047.
                if (preTempDataFormat == 0)     //was 0
                {
                    #region from 0 to 1,2
                    if (gIO.useProtocol > 0)
                    {
                        GetPowerOnValue(ch, preTempDataFormat, ref tempF, ref tempH);
                    }
                    if (format == 1)
                    {
                        trueF = ToAOPercent(tmpTT, tempF);
                        trueH = (short)ToAOPercentHex(tmpTT, tempF);
                    }
                    else if (format == 2)
                    {
                        if (gIO.useProtocol < 1)
                            trueF = tempF;
                        else
                            trueF = EngineeringToAOFloat(tmpTT, tempF);
                        trueH = ToAOHex(tmpTT, trueF);
                    }
                    #endregion
                }
                else if (preTempDataFormat == 1)
                {
                    #region from 1 to 0,2
                    if (format == 0)
                    {
                        trueF = PercentToAO(tmpTT, tempF);
                        trueH = ToAOHex(tmpTT, trueF);
                    }
                    else if (format == 2)
                    {
                        trueF = PercentToAO(tmpTT, tempF);
                        trueH = ToAOHex(tmpTT, trueF);
                    }
                    #endregion
                }
                else if (preTempDataFormat == 2)
                {
                    #region from 2 to 0,1
                    if (gIO.useProtocol > 0)
                    {
                        GetPowerOnValue(ch, preTempDataFormat, ref tempF, ref tempH);
                    }
                    if (format == 0)
                    {
                        if (gIO.useProtocol > 0)
                        {
                            trueF = ModHexToEngineering(tmpTT, tempH);
                        }
                        else
                        {
                            trueF = ToAOFloat(tmpTT, tempH);
                        }
                        trueH = (short)tempH;
                    }
                    else if (format == 1)
                    {
                        trueF = ToAOPercent(tmpTT, ToAOFloat(tmpTT, tempH));
                        trueH = (short)ToAOPercentHex(tmpTT, ToAOFloat(tmpTT, tempH));
                    }
                    #endregion
                }

                // The converted power-on value replaces both the live and the offline copies
                // before it is sent.
                realAO[ch] = trueF;
                offlineAO[ch] = trueF;

                realAOHex[ch] = (short)trueH;
                offlineAOHex[ch] = (short)trueH;
                string myStr = string.Format("ch {0}, tt {1}, f {2}, pref {3}",
                                             ch, tmpTT, format, preTempDataFormat);
                retVal = AOProtocol.SetPowerOn_AO(gIO, ref dbg, format, ch, (short)trueH, trueF);

                // The same conversion is repeated for the safe value, starting from safeAO and
                // safeAOHex.
                tempF = safeAO[ch];
                tempH = safeAOHex[ch];

                if (preTempDataFormat == 0)     //was 0
                {
                    #region from 0 to 1,2
                    if (gIO.useProtocol > 0)
                    {
                        GetSafeValue(ch, preTempDataFormat, ref tempF, ref tempH);
                    }
                    if (format == 1)
                    {
                        trueF = ToAOPercent(tmpTT, tempF);
                        trueH = (short)ToAOPercentHex(tmpTT, tempF);
                    }
                    else if (format == 2)
                    {
                        if (gIO.useProtocol < 1)
                            trueF = tempF;
                        else
                            trueF = EngineeringToAOFloat(tmpTT, tempF);
                        trueH = ToAOHex(tmpTT, trueF);
                    }
                    #endregion
                }
                else if (preTempDataFormat == 1)
                {
                    #region from 1 to 0,2
                    if (format == 0)
                    {
                        trueF = PercentToAO(tmpTT, tempF);
                        trueH = ToAOHex(tmpTT, trueF);
                    }
                    else if (format == 2)
                    {
                        trueF = PercentToAO(tmpTT, tempF);
                        trueH = ToAOHex(tmpTT, trueF);
                    }
                    #endregion
                }
                else if (preTempDataFormat == 2)
                {
                    #region from 2 to 0,1
                    if (gIO.useProtocol > 0)
                    {
                        GetSafeValue(ch, preTempDataFormat, ref tempF, ref tempH);
                    }
                    if (format == 0)
                    {
                        if (gIO.useProtocol > 0)
                        {
                            trueF = ModHexToEngineering(tmpTT, tempH);
                        }
                        else
                        {
                            trueF = ToAOFloat(tmpTT, tempH);
                        }
                        trueH = (short)tempH;
                    }
                    else if (format == 1)
                    {
                        trueF = ToAOPercent(tmpTT, ToAOFloat(tmpTT, tempH));
                        trueH = (short)ToAOPercentHex(tmpTT, ToAOFloat(tmpTT, tempH));
                    }
                    #endregion
                }

                safeAOHex[ch] = (short)trueH;
                safeAO[ch] = trueF;


                // A 5 ms pause comes between each channel's power-on write and its safe-value
                // write.
                System.Threading.Thread.Sleep(5);
                retVal = AOProtocol.SetSafeValue_AO(gIO, ref dbg, format, ch, (short)trueH, trueF);
            }
            // The previous format now equals the current one, so the next call converts from here.
            gIO.module.preDataFormat = gIO.module.useDataFormat;
            preTempDataFormat = gIO.module.useDataFormat;
            hasUpdateDataFormat = true;
        }

        /// <summary>
        /// Periodic refresh. Reads the values for the selected view (AO, power-on or safe), then
        /// updates the labels, wiring state and connection alarms. Returns the channel type codes.
        /// </summary>
        public byte[] UpdateAO()
        {
            short retVal = 0;
            CmdDebug dbg = new CmdDebug("ReadAO");
            float aoFVal = 0;
            float readbackF = 0;
            int aoHex = 0, readbackH = 0;
            int action = 0;

            // After a type change the stored outputs and edit boxes are reloaded with
            // GetInitOutput(0), ten times, before the regular read.
            if (typeCodeChanged)
            {
                for (int i = 0; i < 10; i++)
                    GetInitOutput(0);

                typeCodeChanged = false;
            }
            
            if (rdoAO.Checked == true)
            {
                action = 0;
                lbAO.Text = "AO Value";
                lbReadBack.Text = "Readback";
                
                // Power-on and safe Set buttons are disabled for ru87K modules under autoConfig
                // while online, as in InitAO; otherwise the AO view re-enables them after the
                // other views disabled them.
                if (gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline)
                {
                    btnSetPowerOn.Enabled = false;
                    btnSetSafeValue.Enabled = false;
                }
                else
                {
                    btnSetPowerOn.Enabled = true;
                    btnSetSafeValue.Enabled = true;
                }
                dbg = new CmdDebug("ReadAO");
                // For each channel the readback is shown first; then, unless remote8K, the last
                // written value fills the value label.
                for (short chIndex = 0; chIndex < AOCh; chIndex++)
                {
                    ReadAO(chIndex, ref aoFVal, ref aoHex);
                    if (!gIO.module.remote8K)
                        retVal = ReadLastAO(chIndex, ref aoFVal, ref aoHex);
                }
            }
            // A separate if rather than else-if, but the three radios sit in the same container
            // and exclude each other, so only one view runs per call.
            if (rdoPO.Checked == true)
            {
                action = 1;
                lbAO.Text = "Power-on Value";
                lbReadBack.Text = "Power-on Value";
                btnSetPowerOn.Enabled = false;
                btnSetSafeValue.Enabled = false;
                ReadPowerON();
            }
            else if (rdoSA.Checked == true)
            {
                action = 2;
                lbAO.Text = "Safe Value";
                lbReadBack.Text = "Safe Value";
                btnSetSafeValue.Enabled = false;
                btnSetPowerOn.Enabled = false;
                
                ReadSafeValue();
            }
            if (!gIO.module.remote8K)
            {
                // When the tick, the view or the data format changed since the last call, the
                // shown values are copied into the edit boxes once, so a following Write starts
                // from what is displayed.
                if (showAsEngineer != ckAsEngineer.Checked || selectUpdateIndex != action || gIO.module.preDataFormat != gIO.module.useDataFormat)
                {
                    for (int i = 0; i < AOCh; i++)
                        txtOutput[i].Text = lbAOVal[i].Text;
                    showAsEngineer = ckAsEngineer.Checked;

                    selectUpdateIndex = action;

                    if (hasUpdateDataFormat)
                    {
                        gIO.module.preDataFormat = gIO.module.useDataFormat;
                        preTempDataFormat = gIO.module.useDataFormat;
                        hasUpdateDataFormat = false;
                    }
                }
            }

            // Wiring is polled for the models that get a wiring column in InitAO; "CIS" models
            // also poll the connection alarm marks.
            if (ID.IndexOf("7028") >= 0 || ID.IndexOf("7024C") >= 0 || ID.IndexOf("7024U") >= 0 || ID.IndexOf("97024") >= 0 || ID.IndexOf("CI") >= 0)
            {
                GetWiring();

                if (ID.IndexOf("CIS") >= 0)
                {
                    GetConnectAlarm();
                }
            }
            return gIO.useAOTypeCode;
        }

        /// <summary>
        /// Reads one alarm byte per channel and paints that channel's mark on for 1 and off for any
        /// other value; after a failed read the marks keep their last paint.
        /// </summary>
        private void GetConnectAlarm()
        {
            short retVal = -1;
            ushort status = 0;
            byte[] aoAlarm = new byte[gIO.module.aoCh];
            CmdDebug dbg = new CmdDebug("");

            retVal = AOProtocol.ReadAOConnectionAlarm(gIO, ref dbg, ref status, aoAlarm);

            if (retVal == 0)
            {
                for (int i = 0; i < gIO.module.aoCh; i++)
                {
                    if (aoAlarm[i] == 1)
                        SetAlarmColor(pOvpAlm[i], true);
                    else
                        SetAlarmColor(pOvpAlm[i], false);
                }
            }
        }

        /// <summary>
        /// Sends a new type and slew for one channel, but only on multi-type XN modules; in any
        /// other case nothing is sent and -1 is returned. When the type actually changed, offline
        /// the output is reset to the bottom of the range and stored as power-on and safe value
        /// before power-on values reload; online the outputs reload.
        /// </summary>
        private short SetChTypeSlew(short chIndex, byte typeCode, byte slewRate)
        {
            short retVal = -1;

            string modID = gIO.module.ID;
            if (ifMultiTypeCode)
            {
                if (gIO.module.moduleType == (short)Var.ModuleType.XN)
                {
                    CmdDebug dbg = new CmdDebug("SetChTypeSlew_" + chIndex.ToString());
                    retVal = AOProtocol.SetAOTypeSlew(gIO, ref dbg, chIndex, typeCode, slewRate);
                    if (retVal == 0)
                    {
                        gIO.useAOTypeCode[chIndex] = typeCode;

                        // Comparing with preChTypeCode means resending the same type skips the
                        // reset and reload.
                        if (gIO.useAOTypeCode[chIndex] != preChTypeCode[chIndex])
                        {
                            preChTypeCode[chIndex] = gIO.useAOTypeCode[chIndex];

                            if (OffLineFlag)
                            {
                                if (gIO.useAOTypeCode[chIndex] % 48 == 1)
                                {
                                    if (gIO.module.useDataFormat == 0)
                                        WriteAO(chIndex, (float)4, 0);
                                    else
                                        WriteAO(chIndex, (float)4, 0);
                                }
                                else
                                {
                                    WriteAO(chIndex, 0, 0);
                                }

                                SetPowerOnValue(chIndex);
                                SetSafeValue(chIndex);

                                GetInitOutput(1);
                            }
                            else
                                GetInitOutput(0);
                        }
                    }
                }
            }
            return retVal;
        }
        
        /// <summary>
        /// Shared Click handler for the Write ("AO" n) and Set ("TS" n) buttons. Var.waitFlag is
        /// raised for the whole command and cleared on every exit: after a failed Var.waitReady,
        /// after an exception, and at the end.
        /// </summary>
        private void AOButtonHandler(object sender, EventArgs e)
        {
            float aoFVal = 0;
            short aoHex = 0;
            short chIndex = 0;
            short retVal = 0;

            Var.waitFlag = true;

            if (!Var.waitReady())
            {
                Var.waitFlag = false;
                return;
            }

            try
            {
                // Only the last character of the name is parsed, so names "AO0" to "AO9" map to
                // channels 0 to 9.
                chIndex = Convert.ToInt16(((Button)sender).Name.Substring(((Button)sender).Name.Length - 1));
                if (((Button)sender).Name.Substring(0, 2) == "AO")	//Write AO Value
                {
                    byte tmpCode = 0;
                    if (ifMultiTypeCode)
                        tmpCode = gIO.useAOTypeCode[chIndex];
                    else
                        tmpCode = (byte)gIO.TT;

                    // Builds what WriteAO expects for the format: an engineering float, or
                    // thousandths when a protocol is used and the tick is set; a percent; or a
                    // word. Unused members are sent as 0.
                    if (gIO.module.useDataFormat == 0)
                    {
                        if (gIO.useProtocol < 1)
                        {
                            aoFVal = Utility.Str2Float(txtOutput[chIndex].Text);
                            aoHex = 0;
                        }
                        else
                        {
                            // Ticked input is typed in units and turned into thousandths, so 2.5
                            // on a 0~10 V channel becomes 2500.
                            if (ckAsEngineer.Checked)
                                aoFVal = FloatToEngineering(tmpCode, Utility.Str2Float(txtOutput[chIndex].Text));
                            else
                                aoFVal = Utility.Str2Float(txtOutput[chIndex].Text);

                            aoHex = 0;
                        }
                    }
                    else if (gIO.module.useDataFormat == 1)
                    {
                        // Ticked percent input is typed in units, so 12 on 4~20 mA becomes 50%.
                        if (ckAsEngineer.Checked)
                            aoFVal = ToAOPercent(tmpCode, Utility.Str2Float(txtOutput[chIndex].Text));
                        else
                            aoFVal = Utility.Str2Float(txtOutput[chIndex].Text);

                        aoHex = 0;
                    }
                    else
                    {
                        // Ticked hex input is typed in units and scaled with ToAOHex, so 5 on a
                        // 16-bit 0~10 V channel gives 32767; unticked text is parsed as base-16,
                        // so "FFF" gives 4095.
                        if (ckAsEngineer.Checked)
                            aoHex = (short)ToAOHex(tmpCode, Utility.Str2Float(txtOutput[chIndex].Text));
                        else
                            aoHex = Convert.ToInt16(txtOutput[chIndex].Text, 16);

                        aoFVal = 0;
                    }
                    retVal = WriteAO(chIndex, aoFVal, aoHex);
                }
                else if (((Button)sender).Name.Substring(0, 2) == "TS")	//set ch type code and slew rate
                {
                    // The combo index is mapped to a type code per model: 7022 index 3 becomes
                    // code 4; tDA1P1R1 and LC221 map 3 to 4; LC223 maps 3 and 4 to 4 and 7;
                    // ZT-2026 and Z2026 add 2; 87026P adds 48; other models send the index itself.
                    int ttIndex = 0;
                    if (ID.IndexOf("022") >= 0)
                    {
                        if (ID == "7022" && cboChType[chIndex].SelectedIndex == 3)  //-5V~5V= 04
                            retVal = SetChTypeSlew(chIndex, 4, (byte)cboChSlew[chIndex].SelectedIndex);
                        else
                            retVal = SetChTypeSlew(chIndex, (byte)cboChType[chIndex].SelectedIndex, (byte)cboChSlew[chIndex].SelectedIndex);
                    }
                    else
                    {
                        if (ID == "87026P")
                            retVal = SetChTypeSlew(chIndex, (byte)(cboChType[chIndex].SelectedIndex + 48), (byte)cboChSlew[chIndex].SelectedIndex);
                        else
                        {
                            if (ID == "tDA1P1R1" || ID == "LC221")
                            {
                                if (cboChType[chIndex].SelectedIndex == 3)
                                    ttIndex = 4;
                                else
                                    ttIndex = cboChType[chIndex].SelectedIndex;
                            }
                            else if (ID == "LC223")
                            {
                                if (cboChType[chIndex].SelectedIndex == 3)
                                    ttIndex = 4;
                                else if (cboChType[chIndex].SelectedIndex == 4)
                                    ttIndex = 7;
                                else
                                    ttIndex = cboChType[chIndex].SelectedIndex;
                            }
                            else
                            {
                                if (ID == "ZT-2026" || ID == "Z2026")
                                    ttIndex = cboChType[chIndex].SelectedIndex + 2;
                                else
                                    ttIndex = cboChType[chIndex].SelectedIndex;
                            }

                            retVal = SetChTypeSlew(chIndex, (byte)ttIndex, (byte)cboChSlew[chIndex].SelectedIndex);
                        }
                    }
                    // After a successful set, type and slew are reread and the safe and power-on
                    // values fetched into local variables that are not used further.
                    if (retVal == 0)
                    {
                        float aoFVal1 = 0;
                        int aoHex1 = 0;
                        GetTypeSlew(chIndex);
                        GetSafeValue(chIndex, gIO.module.useDataFormat, ref aoFVal1, ref aoHex1);
                        GetPowerOnValue(chIndex, gIO.module.useDataFormat, ref aoFVal1, ref aoHex1);
                    }

                    // XN models with battery support have their battery state written again after
                    // the type change.
                    if (gIO.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (ID.IndexOf("28U") >= 0 || ID.IndexOf("24U") >= 0 || ID == "97024" || ID.IndexOf("CI") >= 0)
                            if (gIO.hasBatteryBackpu)
                                SetBattery(chIndex);
                    }
                }

            }
            catch (Exception ex)
            {
                Var.waitFlag = false;
                EventCenter.Raise(ex.Message, "Write Analog output error");
            }

            Var.waitFlag = false;
        }

        /// <summary>
        /// Type combo handler, wired only on remote8K modules, which have no Set button. It takes
        /// the channel from the combo's Tag and the code from the item text, sends it, and with
        /// OffLineFlag resets output, power-on and safe values to the bottom of the new range.
        /// typeCodeChanged is set even when the send fails, so the next UpdateAO reloads outputs.
        /// </summary>
        private void OnCHTypeCodeChanged(object sender, EventArgs e)
        {
            if (activated)
            {
                Var.waitFlag = true;
                if (!Var.waitReady())
                {
                    Var.waitFlag = false;
                    return;
                }

                CmdDebug dbg = new CmdDebug("");
                short chIndex = short.Parse(((ComboBox)sender).Tag.ToString());
                short retVal = 0;
                // The code is parsed from the "[hh]" prefix of the selected text, e.g. "[31] ..."
                // gives 0x31.
                byte typeCode = Convert.ToByte(cboChType[chIndex].Text.Substring(1, 2), 16);

                try
                {
                    dbg = new CmdDebug("SetChTypeCode_" + chIndex.ToString());
                    retVal = Protocol.SetChTypeCode(gIO, ref dbg, chIndex, typeCode);
                    if (retVal == 0)
                    {
                        if (OffLineFlag)
                        {
                            if (typeCode % 48 == 1)
                                WriteAO(chIndex, 4, 0);
                            else
                                WriteAO(chIndex, 0, 0);
                            SetPowerOnValue(chIndex);
                            SetSafeValue(chIndex);
                        }

                        // On 8024 every channel's code is reread after one change; other models
                        // reread only the changed channel.
                        if (ID == "8024")
                        {
                            for (chIndex = 0; chIndex < AOCh; chIndex++)
                                GetChTypeCode(chIndex);
                        }
                        else
                            GetChTypeCode(chIndex);
                    }
                    typeCodeChanged = true;
                }
                catch (Exception ex)
                {
                    Var.waitFlag = false;
                    EventCenter.Raise(ex.Message, "Exception at SetChTypeCode cmd=" + dbg.cmd + "rec=" + dbg.rec);
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Reads one channel's type code, stores it in useAOTypeCode and preChTypeCode, and selects
        /// the matching combo item; a code not found in the list raises a message box. Exceptions
        /// are reported through EventCenter and the status is returned as it stood.
        /// </summary>
        public short GetChTypeCode(short chIndex)
        {
            short retVal = -1;
            byte typeCode = 0;
            bool tempMatch = false;
        
            try
            {
                CmdDebug dbg = new CmdDebug("GetChTypeCode_" + chIndex.ToString());
                retVal = Protocol.GetChTypeCode(gIO, ref dbg, chIndex, ref typeCode);
                if (retVal == 0)
                {
                    gIO.useAOTypeCode[chIndex] = typeCode;
                    gIO.useAOTypeCode[chIndex] = typeCode;
                    preChTypeCode[chIndex] = typeCode;

                    for (int i = 0; i < cboChType[chIndex].Items.Count; i++)
                    {
                        string item = cboChType[chIndex].Items[i] as string;
                        if (Convert.ToByte(item.Substring(1, 2), 16) == typeCode)
                        {
                            // For codes of 48 and up the index is the code minus 48, e.g. 0x32
                            // (50) selects item 2; lower codes select the item where the match was
                            // found.
                            if (typeCode >= 48)
                                cboChType[chIndex].SelectedIndex = typeCode - 48;
                            else
                                cboChType[chIndex].SelectedIndex = i;
                            tempMatch = true;
                            break;
                        }
                    }
                    if (!tempMatch)
                        System.Windows.Forms.MessageBox.Show(gIO.module.ID + "has not channel type " + String.Format("{0:X2}h", typeCode), "Error");
                }
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetChTypeCode");
            }
            return retVal;
        }

        /// <summary>
        /// Reads one channel's readback value into the readback label. It also re-enables the Write
        /// button that ReadPowerON and ReadSafeValue disable, so returning to the AO view restores
        /// writing.
        /// </summary>
        private short ReadAO(short chIndex, ref float aoFVal, ref int aoHVal)
        {
            short retVal = 0;
            byte typeCode = 0;

            btnAO[chIndex].Enabled = true;
                
            if (ifMultiTypeCode)
                typeCode = gIO.useAOTypeCode[chIndex];
            else
                typeCode = (byte)gIO.TT;

            CmdDebug dbg = new CmdDebug("ReadAO_" + chIndex.ToString());

            // Offline the value comes from the simulated arrays and retVal stays 0, so the label
            // always updates.
            if (gIO.isOffline)
            {
                aoFVal = offlineAO[chIndex];
                aoHVal = offlineAOHex[chIndex];
            }
            else
            {
                retVal = AOProtocol.Read_AO(gIO, ref dbg, chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHVal);
            }
            if (retVal == 0)
            {
                ShowData(chIndex, 1, typeCode, aoFVal, aoHVal);
            }
            return retVal;
        }

        /// <summary>
        /// Like ReadAO but for the last written value, which goes to the value label (ShowData type
        /// 0); the Write button is left as it is.
        /// </summary>
        private short ReadLastAO(short chIndex, ref float aoFVal, ref int aoHVal)
        {
            short retVal = 0;
            CmdDebug dbg = new CmdDebug("ReadLastAO_" + chIndex.ToString());
            byte typeCode = 0;

            if (ifMultiTypeCode)
                typeCode = gIO.useAOTypeCode[chIndex];
            else
                typeCode = (byte)gIO.TT;
            if (gIO.isOffline)
            {
                aoFVal = offlineAO[chIndex];
                aoHVal = offlineAOHex[chIndex];
            }
            else
            {
                retVal = AOProtocol.Read_LastAO(gIO, ref dbg, chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHVal);
            }
            if (retVal == 0)
            {
                ShowData(chIndex, 0, typeCode, aoFVal, aoHVal);
            }
            return retVal;
        }
        
        /// <summary>
        /// Reloads after an outside change: with OffLineFlag the safe and power-on values,
        /// otherwise the live outputs; multi-type modules then reread type and slew, and battery
        /// state when Utility.ToFirmware gives at least 41474 or the module is offline.
        /// </summary>
        public void updateRefresh()
        {
            if (OffLineFlag)
            {
                GetInitOutput(2);           //safe value
                GetInitOutput(1);           //power on value
            }
            else
            {
                GetInitOutput(0);           //normal output value or readback
            }

            if (ifMultiTypeCode)
            {
                for (short chIndex = 0; chIndex < AOCh; chIndex++)
                {
                    GetTypeSlew(chIndex);

                    if (gIO.hasBatteryBackpu)
                    {
                        if (Utility.ToFirmware(gIO.module.Firmware) >= 41474 || gIO.isOffline)
                        {
                            GetBatteryBackup(chIndex);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs ConfigPowerOn only when Var.waitReady succeeds; the flag is cleared either way.
        /// </summary>
        private void btnSetPowerOn_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;

            if (Var.waitReady())
            {
                ConfigPowerOn();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Stores each channel's current realAO and realAOHex as its power-on value, then reads it
        /// back where a per-channel read is supported. The value read is not displayed here; the
        /// power-on view of UpdateAO shows stored values.
        /// </summary>
        public void ConfigPowerOn()
        {
            float aoFVal = 0;
            int aoHex = 0;
            short retVal = -1;

            // Set power on value
            for (short chIndex = 0; chIndex < AOCh; chIndex++)
            {
                retVal = SetPowerOnValue(chIndex);

                if (retVal == 0)
                {
                    if (gIO.module.remote8K == false)
                    {
                        // The per-channel read runs when a protocol is in use or when the ID is
                        // none of 7021, 7021P, 7022, 87022 and 87026.
                        if (gIO.useProtocol > 0 || (
                             ID != "7021" &&
                             ID != "7021P" &&
                             ID != "7022" &&
                             ID != "87022" &&
                             ID != "87026"))
                            retVal = GetPowerOnValue(chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                        else
                        {
                            if (ID == "7021A")
                                retVal = GetPowerOnValue(-1, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Runs ConfigSafeValue only when Var.waitReady succeeds; the flag is cleared either way.
        /// </summary>
        private void btnSetSafeValue_Click(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                ConfigSafeValue();
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// XV modules have no safe value and are skipped; others store each channel's realAO pair
        /// as safe value and read it back on success.
        /// </summary>
        public void ConfigSafeValue()
        {
            float aoFVal = 0;
            int aoHex = 0;
            short retVal = -1;

            if (gIO.module.ID.IndexOf("XV") < 0)
            {
                for (short chIndex = 0; chIndex < AOCh; chIndex++)
                {
                    retVal = SetSafeValue(chIndex);
                    if (retVal == 0)
                        GetSafeValue(chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                }
            }
        }

        /// <summary>
        /// Copies channel 0's selected type and slew to every channel through SetChTypeSlew,
        /// rereading type, safe and power-on values after each success and rewriting battery state
        /// where supported. typeCodeChanged then makes the next UpdateAO reload all outputs.
        /// </summary>
        private void btnAsCh0_Click(object sender, EventArgs e)
        {
            float aoFVal = 0;
            int aoHex = 0;

            if (activated)
            {
                Var.waitFlag = true;
                if (!Var.waitReady())
                {
                    Var.waitFlag = false;
                    return ;
                }
                CmdDebug dbg = new CmdDebug("");
                short chIndex=0;
                short retVal = 0;
                byte typeCode=0;
                byte slewRate=0;

                try
                {
                    // The type code comes from channel 0's combo text and the slew index from
                    // channel 0's slew combo. A box with no selection throws, and the catch reports it.
                    typeCode = Convert.ToByte(cboChType[0].Text.Substring(1, 2), 16);
                    slewRate = (byte)cboChSlew[chIndex].SelectedIndex;

                    for (chIndex = 0; chIndex < gIO.module.aoCh; chIndex++)
                    {
                        // Each channel is handled in turn, so a failing channel does not stop the
                        // later ones.
                        retVal = SetChTypeSlew(chIndex, typeCode, slewRate);
                        if (retVal == 0)
                        {
                            GetTypeSlew(chIndex);

                            GetSafeValue(chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                            if (gIO.useProtocol > 0 || (
                                 ID != "7021" &&
                                 ID != "7021P" &&
                                 ID != "7022" &&
                                 ID != "87022" &&
                                 ID != "87026"))
                                retVal = GetPowerOnValue(chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                            else
                            {
                                if (ID == "7021A")
                                    retVal = GetPowerOnValue(-1, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                            }
                        }
                        if (gIO.hasBatteryBackpu)
                            SetBattery(chIndex);
                    }
                    typeCodeChanged = true;
                }
                catch (Exception ex)
                {
                    Var.waitFlag = false;
                    EventCenter.Raise(ex.Message, "Exception at SetChTypeCode cmd=" + dbg.cmd + "rec=" + dbg.rec);
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Power-on view: for each channel the Write button is disabled, since the boxes now show
        /// stored values, and the power-on value is shown in both the value and readback labels.
        /// Errors are caught per channel, so one failure does not stop the rest. remote8K modules
        /// read nothing.
        /// </summary>
        private void ReadPowerON()
        {
            short retVal = 0;
            float aoFVal = 0;
            int aoHex = 0;

            if (!gIO.module.remote8K)
            {
                for (short chIndex = 0; chIndex < AOCh; chIndex++)
                {
                    try
                    {
                        btnAO[chIndex].Enabled = false;
                        if (gIO.useProtocol > 0 || (
                             ID != "7021" &&
                             ID != "7021P" &&
                             ID != "7022" &&
                             ID != "87022" &&
                             ID != "87026" ))
                            retVal = GetPowerOnValue(chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                        else
                        {
                            if (ID == "7021A")
                                retVal = GetPowerOnValue(-1, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                        }
                        byte tmpCode = 0;
                        if (ifMultiTypeCode)
                            tmpCode = gIO.useAOTypeCode[chIndex];
                        else
                            tmpCode = (byte)gIO.TT;

                        ShowData(chIndex, 0, tmpCode, aoFVal, aoHex);
                        ShowData(chIndex, 1, tmpCode, aoFVal, aoHex);
                    }
                    catch (Exception ex)
                    {
                        EventCenter.Raise(ex.Message, " Exception at Read Power ON Value");
                    }
                }
            }

        }

        /// <summary>
        /// Safe view for modules that are neither remote8K nor XV. 7021 models pass channel -1, the
        /// others their channel; a failed read skips that channel. Values read are shown in both
        /// labels and kept in safeAO and safeAOHex.
        /// </summary>
        private void ReadSafeValue()
        {
            short retVal = 0;
            float aoFVal = 0;
            int aoHex = 0;
            if (!gIO.module.remote8K)
            {
                if (gIO.module.ID.IndexOf("XV") < 0)
                {
                    for (short chIndex = 0; chIndex < AOCh; chIndex++)
                    {
                        btnAO[chIndex].Enabled = false;
                        if (ID.IndexOf("7021") < 0)
                            retVal = GetSafeValue(chIndex, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                        else
                            retVal = GetSafeValue(-1, gIO.module.useDataFormat, ref aoFVal, ref aoHex);
                        if (retVal != 0)
                            continue;

                        byte tmpCode = 0;
                        if (ifMultiTypeCode)
                            tmpCode = gIO.useAOTypeCode[chIndex];
                        else
                            tmpCode = (byte)gIO.TT;

                        ShowData(chIndex, 0, tmpCode, aoFVal, aoHex);
                        ShowData(chIndex, 1, tmpCode, aoFVal, aoHex);
                        safeAO[chIndex] = aoFVal;
                        safeAOHex[chIndex] = (short)aoHex;
                    }
                }
            }

        }

        /// <summary>
        /// Reloads safe, power-on and live values in that order; because each call overwrites the
        /// edit boxes, they end on the live output.
        /// </summary>
        public void UpdateAOPowerSaveFormat()
        {
            //read safe value
            GetInitOutput(2);
            //read power on value
            GetInitOutput(1);
            GetInitOutput(0);
        }
 
        /// <summary>
        /// Reads one channel's power-on value in format fmt, setting the word to 0 first. For the
        /// IDs excluded below when no protocol is in use, nothing is sent, the float keeps the
        /// caller's value and 0 is returned.
        /// </summary>
        private short GetPowerOnValue(short chIndex, short fmt, ref float powerOnFVal, ref int powerOnLVal)
        {
            short retVal = 0;

            powerOnLVal = 0;
            if (gIO.useProtocol > 0 || (
                 ID != "7021" &&
                 ID != "7021P" &&
                 ID != "7022" &&
                 ID != "87022" &&
                 ID != "87026"))
            {
                CmdDebug dbg = new CmdDebug("GetAOPowerOnValue_" + chIndex.ToString());
                try
                {
                    retVal = AOProtocol.GetPowerOn_AO(gIO, ref dbg, fmt, chIndex, ref powerOnFVal, ref powerOnLVal);
                }
                catch (Exception)
                {
                    
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reads one channel's safe value in format fmt. XV modules have no safe value: nothing is
        /// sent, the word is 0, the float keeps the caller's value and 0 is returned.
        /// </summary>
        private short GetSafeValue(short chIndex, short fmt, ref float safeFVal, ref int safeLVal)
        {
            short retVal = 0;

            safeLVal = 0;
            if (gIO.module.ID.IndexOf("XV") < 0)
            {
                CmdDebug dbg = new CmdDebug("GetAOSafeValue_" + chIndex.ToString());
                retVal = AOProtocol.GetSafeValue_AO(gIO, ref dbg, fmt, chIndex, ref safeFVal, ref safeLVal);
            }
            return retVal;
        }
        #region UIFunction
        private int Firmware
        {
            get { return Utility.ToFirmware(gIO.module.Firmware); }
        }

        /// <summary>
        /// Module ID used by every model check in this class; it is the same string as
        /// gIO.module.ID.
        /// </summary>
        private string ID
        {
            get
            {
                return gIO.module.ID;
            }
        }
        private short DOCh
        {
            get { return gIO.module.doCh; }
        }
        private short DICh
        {
            get { return gIO.module.diCh; }
        }
        private short AICh
        {
            get { return gIO.module.aiCh; }
        }
        /// <summary>
        /// Bounds the per-channel loops; the arrays built by InitAO have this length.
        /// </summary>
        private short AOCh
        {
            get { return gIO.module.aoCh; }
        }


        /// <summary>
        /// Word to engineering thousandths: first units with ToAOFloat, then FloatToEngineering;
        /// e.g. a 12-bit 0~10 V word 4095 gives 10 V, then 10000.
        /// </summary>
        private int ModHexToEngineering(short typeCode, int hex)
        {
            int iVal = 0;
            float fVal = ToAOFloat(typeCode, hex);

            iVal = FloatToEngineering(typeCode, fVal);
            return iVal;
        }

        #region AopType convert

        /// <summary>
        /// Word to units for range code typeCode % 48 by linear scaling. The word width comes from
        /// the ID: 12-bit (0 to 4095) for the 7021, 7022 and 87028C families, 14-bit for plain 7024
        /// (not 24C, 24U or 97024), 16-bit otherwise. Codes outside 0 to 5 return 0. Example:
        /// 12-bit 0~20 mA word 4095 gives 20 mA.
        /// </summary>
        private float ToAOFloat(short typeCode, int rawData)
        {
            float ResultData = 0;
            switch (typeCode % 48)
            {
                case 0: //0-20mA
                    if (ID.IndexOf("7021") >= 0 || ID.IndexOf("7022") >= 0 || ID == "87028C")
                        aoHexToFloat((ushort)rawData, 0, 4095, 0, 20, ref ResultData);
                    else if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoHexToFloat((ushort)rawData, 0, 16383, 0, 20, ref ResultData);
                    else
                        aoHexToFloat((ushort)rawData, 0, 65535, 0, 20, ref ResultData);
                    break;
                case 1: //4-20mA
                    if (ID.IndexOf("7021") >= 0 || ID.IndexOf("7022") >= 0 || ID == "87028C")
                        aoHexToFloat((ushort)rawData, 0, 4095, 4, 20, ref ResultData);
                    else if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoHexToFloat((ushort)rawData, 0, 16383, 4, 20, ref ResultData);
                    else
                        aoHexToFloat((ushort)rawData, 0, 65535, 4, 20, ref ResultData);
                    break;
                case 2: //0-10V
                    if (ID.IndexOf("7021") >= 0 || ID.IndexOf("7022") >= 0 || ID == "87028C")
                        aoHexToFloat((ushort)rawData, 0, 4095, 0, 10, ref ResultData);
                    else if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoHexToFloat((ushort)rawData, 0, 16383, 0, 10, ref ResultData);
                    else
                        aoHexToFloat((ushort)rawData, 0, 65535, 0, 10, ref ResultData);
                    break;
                // Bipolar words are made signed first: on 12-bit models a word above 2047 loses
                // 4096, so 3072 becomes -1024, about -5.0 V on this range; 16-bit models do the
                // same above 32767 with 65536. The 14-bit 7024 path takes the word as already
                // signed.
                case 3: //-10V~10V
                    if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoHexToFloat(rawData, -16384, 16383, -10, 10, ref ResultData);
                    else if (ID == "87028C" || ID == "7021A")
                    {
                        if (rawData > 2047)
                            rawData = -1 * (4096 - rawData);
                        aoHexToFloat(rawData, -2048, 2047, -10, 10, ref ResultData);
                    }
                    else
                    {
                        if (rawData > 32767)
                            rawData = -1 * (65536 - rawData);
                        aoHexToFloat(rawData, -32768, 32767, -10, 10, ref ResultData);
                    }
                    break;
                case 4: //0-5V
                    if (ID.IndexOf("7022") >= 0 || ID == "87028C" || ID == "7021A")
                        aoHexToFloat((ushort)rawData, 0, 4095, 0, 5, ref ResultData);
                    else
                        if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                            aoHexToFloat((ushort)rawData, 0, 16383, 0, 5, ref ResultData);
                        else
                            aoHexToFloat((ushort)rawData, 0, 65535, 0, 5, ref ResultData);
                    break;
                case 5: //-5V~5V
                    if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoHexToFloat(rawData, -16384, 16383, -5, 5, ref ResultData);
                    else if (ID == "87028C" || ID == "7021A")
                    {
                        if (rawData > 2047)
                            rawData = -1 * (4096 - rawData);
                        aoHexToFloat(rawData, -2048, 2047, -5, 5, ref ResultData);
                    }
                    else
                    {
                        if (rawData > 32767)
                            rawData = -1 * (65536 - rawData);
                        aoHexToFloat(rawData, -32768, 32767, -5, 5, ref ResultData);
                    }
                    break;
            }
            return ResultData;
        }
        /// <summary>
        /// Linear map from refBegin..refEnd onto targetBegin..targetEnd, measured from the top end:
        /// raw 2048 in 0..4095 onto 0..20 gives 20 - 20 x 2047/4095, about 10.0. Values outside the
        /// source range are not clamped and extrapolate.
        /// </summary>
        private void aoHexToFloat(int rawData, int refBegin, int refEnd,
                float targetBegin, float targetEnd, ref float ResultData)
        {
            ResultData = targetEnd - (targetEnd - targetBegin) * (((float)refEnd - (float)rawData) / ((float)refEnd - (float)refBegin));
        }
        /// <summary>
        /// Inverse map, float to word. The result is cast to short, truncating toward zero: 12 mA
        /// in 4..20 onto 0..4095 gives 4095 - 4095 x 8/16 = 2047.5, stored as 2047.
        /// </summary>
        private void aoFloatToHex(float rawData, float refBegin, float refEnd,
                int targetBegin, int targetEnd, ref int ResultData)
        {
            ResultData = (short)(targetEnd - (targetEnd - targetBegin) * ((refEnd - rawData) / (refEnd - refBegin)));
        }

        /// <summary>
        /// Units to word with the same per-ID widths as ToAOFloat; codes outside 0 to 5 give 0.
        /// </summary>
        private int ToAOHex(short typeCode, float rawData)
        {
            int ResultData =0;
            switch (typeCode % 48)
            {
                case 0: //0-20mA
                    if (ID.IndexOf("7022") >= 0 || ID.IndexOf("7021") >= 0 || ID=="87028C")
                        aoFloatToHex(rawData, 0, 20, 0, 4095, ref ResultData);
                    else if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoFloatToHex(rawData, 0, 20, 0, 16383, ref ResultData);
                    else
                        aoFloatToHex(rawData, 0, 20, 0, 65535, ref ResultData);
                    break;
                case 1: //4-20mA
                    if (ID.IndexOf("7022") >= 0 || ID.IndexOf("7021") >= 0 || ID == "87028C")
                        aoFloatToHex(rawData, 4, 20, 0, 4095, ref ResultData);
                    else if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoFloatToHex(rawData, 4, 20, 0, 16383, ref ResultData);
                    else
                        aoFloatToHex(rawData, 4, 20, 0, 65535, ref ResultData);
                    break;
                case 2: //0-10V
                    if (ID.IndexOf("7022") >= 0 || ID.IndexOf("7021") >= 0 || ID == "87028C")
                        aoFloatToHex(rawData, 0, 10, 0, 4095, ref ResultData);
                    else if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoFloatToHex(rawData, 0, 10, 0, 16383, ref ResultData);
                    else
                        aoFloatToHex(rawData, 0, 10, 0, 65535, ref ResultData);
                    break;
                case 3: //-10V~10V
                    if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoFloatToHex(rawData, -10, 10, -16384, 16383, ref ResultData);
                    else if (ID == "87028C" || ID == "7021A")
                    {
                        // On 12-bit bipolar models negative results are wrapped into a 12-bit
                        // word: -5 V on -10..10 V gives -1024.25, truncated to -1024, stored as
                        // 3072, which ToAOFloat maps back to about -5 V.
                        aoFloatToHex(rawData, -10, 10, -2048, 2047, ref ResultData);
                        if (ResultData < 0)
                            ResultData = (4096 + ResultData);
                    }
                    else
                        aoFloatToHex(rawData, -10, 10, -32768, 32767, ref ResultData);
                    break;
                case 4: //0-5V
                    if (ID.IndexOf("7022") >= 0 || ID == "87028C" || ID == "7021A")
                        aoFloatToHex(rawData, 0, 5, 0, 4095, ref ResultData);
                    else if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoFloatToHex(rawData, 0, 5, 0, 16383, ref ResultData);
                    else
                        aoFloatToHex(rawData, 0, 5, 0, 65535, ref ResultData);
                    break;
                case 5: //-5V~5V
                    if (ID.IndexOf("7024") >= 0 && ID.IndexOf("24C") < 0 && ID.IndexOf("24U") < 0 && ID != "97024")
                        aoFloatToHex(rawData, -5, 5, -16384, 16383, ref ResultData);
                    else if (ID == "87028C" || ID == "7021A")
                    {
                        aoFloatToHex(rawData, -5, 5, -2048, 2047, ref ResultData);
                        if (ResultData < 0)
                            ResultData = (4096 + ResultData);
                    }
                    else
                    {
                        aoFloatToHex(rawData, -5, 5, -32768, 32767, ref ResultData);
                    }
                    break;
            }
            return ResultData;
        }

        /// <summary>
        /// Units to percent of span; bipolar ranges scale by their positive end, so -5 V on -10..10
        /// V is -50%. 4~20 mA subtracts the 4 mA offset first, so 12 mA is 50%. Other codes give 0.
        /// </summary>
        private float ToAOPercent(short typeCode, float rawData)
        {
            float ResultData=0;
            switch (typeCode % 48)
            {
                case 0:   // 0-20mA
                    ResultData = rawData / 20f * 100;
                    break;
                case 1:   // 4-20mA
                    ResultData = (rawData - 4.0f) / 16 * 100;
                    break;
                case 2:   // 0-10V
                    ResultData = rawData / 10f * 100;
                    break;
                case 3:   // -10V~10V
                    ResultData = rawData / 10f * 100;
                    break;
                case 4:   // 0-5V
                    ResultData = rawData / 5f * 100;
                    break;
                case 5:  // -5V~5V
                    ResultData = rawData / 5f * 100;
                    break;
            }
            return ResultData;
        }
        /// <summary>
        /// Percent to a 16-bit word, whatever the type code: percent/100 times 65536, capped at
        /// 65535. 50% gives 32768; 100% gives 65536, capped to 65535.
        /// </summary>
        private ushort ToAOPercentHex(short typeCode, float rawData)
        {
            ushort ResultData = 0;
            float tempFloat;

            // Note: PERCENT
            // change value from -100~100 to -1~1
            tempFloat = (float)(rawData / 100.0);
            ResultData = (ushort)System.Math.Min(tempFloat * 65536, 65535f);

            return ResultData;
        }

        /// <summary>
        /// Inverse of ToAOPercent, plus code 6 spanning 0 to 20; e.g. 50% on 4~20 mA is 50/100 x 16
        /// + 4 = 12 mA. Other codes give 0.
        /// </summary>
        private float PercentToAO(short typeCode, float rawData)
        {
            float ResultData=0;
            switch (typeCode % 48)
            {
                case 0:     // 0mA~20mA
                    ResultData = rawData / 100f * 20f;
                    break;
                case 1:     // 4mA~20mA
                    ResultData = rawData / 100f * 16f + 4f;
                    break;
                case 2: // 0~10V
                    ResultData = rawData / 100f * 10f;
                    break;
                case 3:   // -10V~10V
                    ResultData = rawData / 100f * 10f;
                    break;
                case 4: // 0~5V 
                    ResultData = rawData / 100f * 5f;
                    break;
                case 5:// -5V~5V
                    ResultData = rawData / 100f * 5f;
                    break;
                case 6: // 0~20V 
                    ResultData = rawData / 100f * 20f;
                    break;
            }
            return ResultData;
        }

        /// <summary>
        /// Units to the integer thousandths used with a protocol. Negative values on bipolar ranges
        /// get 65536 added, forming a 16-bit two's-complement word: -2.5 V gives 63036. The final
        /// cast truncates toward zero.
        /// </summary>
        private int FloatToEngineering(short typeCode, float rawData)
        {
            float ResultData = 0;
            switch (typeCode % 48)
            {
                case 0: // 0~20mA
                case 1: // 4~20mA
                case 2: // 0~10V
                case 4: // 0~5V
                case 6: // 0~20V
                    ResultData = rawData * 1000f;
                    break;
                case 3: // -10V~10V
                case 5: // -5V~5V
                    if (rawData < 0.0)
                        ResultData = rawData * 1000f + 65536;
                    else
                        ResultData = rawData * 1000f;
                    break;
            }
            return (int)ResultData;
        }

        /// <summary>
        /// Inverse of FloatToEngineering: on bipolar ranges values above 32767 count as negative,
        /// so 63036 gives -(65536 - 63036)/1000 = -2.5 V; 12000 on 4~20 mA gives 12 mA.
        /// </summary>
        private float EngineeringToAOFloat(short typeCode, float rawData)
        {
            float ResultData = 0;
            switch (typeCode % 48)
            {
                case 0: // 0~20mA
                case 1: // 4~20mA
                case 2: // 0~10V
                case 4: // 0~5V
                case 6: // 0~20V
                    ResultData = rawData / 1000f;
                    break;
                case 3: // -10V~10V
                case 5: // -5V~5V
                    if (rawData > 32767)
                        ResultData = -1.0f * (65536 - rawData) / 1000.0f;
                    else
                        ResultData = rawData / 1000f;
                    break;
            }
            return ResultData;
        }

        #endregion

        /// <summary>
        /// Reads one wiring bit per channel and labels each row: a set bit shows Open on the
        /// current ranges (remainder 0 or 1) and code 6, Short on the others; a clear bit shows
        /// Normal. With OffLineFlag nothing is sent and the status array is filled from a zero word
        /// through Protocol.toBinary.
        /// </summary>
        private short GetWiring()
        {
            short retVal = 0;
            uint binStatus = 0;	//binary format
            byte[] status = new byte[gIO.module.aoCh]; //digital format

            CmdDebug dbg = new CmdDebug("GetWiring");
            if (!OffLineFlag)
            {
                retVal = AOProtocol.GetChWiringStatus(gIO, ref dbg, ref binStatus, status);
            }
            else
            {
                binStatus = 0;	//offline mode; or non-supporting mode
                Protocol.toBinary(binStatus, gIO.module.aoCh, status);
            }

            for (int chIndex = 0; chIndex < AOCh; chIndex++)
            {
                if (status[chIndex] == 1)
                {
                    if (gIO.useAOTypeCode[chIndex] % 48 == 1 ||
                        gIO.useAOTypeCode[chIndex] % 48 == 0 ||
                        gIO.useAOTypeCode[chIndex] % 48 == 6)
                        lbWire[chIndex].Text = "Open";
                    else
                        lbWire[chIndex].Text = "Short";
                }
                else
                {
                    lbWire[chIndex].Text = "Normal";
                }
            }
            return retVal;
        }


        /// <summary>
        /// Left empty: the display code reads ckAsEngineer.Checked directly, and UpdateAO notices a
        /// change by comparing it with showAsEngineer.
        /// </summary>
        private void ckAsEngineer_CheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills every type combo from gIO.supportAOTypeCode as "[hh] range", hh being the code in
        /// two hex digits; codes below 48 take the range name at code + 48, so 0x01 and 0x31 share
        /// a name. Other methods parse hh back with Substring(1, 2).
        /// </summary>
        private void InitChTypeCode()
        {
            for(int chIdx=0; chIdx < gIO.module.aoCh; chIdx++)
            {
                cboChType[chIdx].Items.Clear();
                for (int i = 0; i < gIO.totalSupportAOTypeCode; i++)
                {
                    if(gIO.supportAOTypeCode[i] <48)
                        cboChType[chIdx].Items.Add("[" + Utility.Hex(gIO.supportAOTypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAOTypeCode[i] + 48]);
                    else
                        cboChType[chIdx].Items.Add("[" + Utility.Hex(gIO.supportAOTypeCode[i], 2) + "] " + Var.gsRangeCode[gIO.supportAOTypeCode[i]]);
                }
            }
        }

        /// <summary>
        /// Builds the per-channel rows and places the designer headers above them. Rows start below
        /// ckAsEngineer and are ht apart; each control's left edge follows the previous control.
        /// Columns depend on the model, so some arrays keep null slots. It also allocates the value
        /// arrays, so it must run before any read; an exception is reported through EventCenter and
        /// leaves the layout partly built.
        /// </summary>
        private void InitAO(short aoCh)
        {
            try
            {
                int top = 0;
                int ht = 38;
                int left = 20;

                lbCH = new Label[aoCh];

                txtOutput = new TextBox[aoCh];
                btnAO = new Button[aoCh];
                lbWire = new Label[aoCh];
                lbAOVal = new Label[aoCh];
                lbAOReadBack = new Label[aoCh];
                lbUnit = new Label[aoCh];
                lbRange = new Label[aoCh];

                cboChType = new ComboBox[aoCh];
                cboChSlew = new ComboBox[aoCh];
                btnTypeSlew = new Button[aoCh];

                btnRestoreOvp = new Button[aoCh];
                txtOvp = new TextBox[aoCh];
                btnOvp = new Button[aoCh];
                pOvpAlm = new PictureBox[aoCh];

                int firmware = Utility.ToFirmware(gIO.module.Firmware);

                if (ID.IndexOf("CIS") >= 0)
                {
                    lbOVPAlm.Visible = true;
                    lbOVPValue.Visible = true;
                    lbOVPFunction.Visible = true;
                }
                
                // The battery checkbox array is only allocated for these models when the module
                // has battery backup; the per-row boxes are created later under the same test plus
                // XN type.
                if (ID.IndexOf("7028U") >= 0 || ID.IndexOf("7024U") >= 0 || ID == "97024" || ID.IndexOf("CI") >= 0)
                {
                    if (gIO.hasBatteryBackpu)
                    {
                        lbBattery.Visible = true;
                        ckBatterybackup = new CheckBox[gIO.module.aoCh];
                    }
                    else
                    {
                        lbBattery.Visible = false;
                    }
                }
                else
                {
                    lbBattery.Visible = false;
                }

                // Rows are 25 pixels apart for the multi-type families and 40 otherwise.
                if (ID.IndexOf("28") >= 0 || ID.IndexOf("22") >= 0 || ID.IndexOf("26") >= 0 ||
                    ID.IndexOf("24C") >= 0 || ID.IndexOf("24U") >= 0 || ID == "97024" || ID.IndexOf("XV") >= 0
                      || ID.IndexOf("CI") >= 0)
                {
                    ht = 25;
                }
                else
                {
                    ht = 40;
                }

                top = ckAsEngineer.Top + ckAsEngineer.Height + 2;
                lbCHType.Top = top; 
                lbCHSlew.Top = top;
                lbWireStatus.Top = top;

                lbAO.Top = top;
                lbReadBack.Top = top;
                lbUnitRange.Top = top;

                lbBattery.Top = top;
                lbOutVal.Top = top;

                top = lbCHType.Top + lbCHType.Height + 2;

                // Value arrays are sized here, so GetInitOutput, WriteAO and the conversions all
                // index within AOCh.
                realAO = new float[aoCh];
                realAOHex = new short[aoCh];
                offlineAO = new float[aoCh];
                offlineAOHex = new short[aoCh];

                safeAO = new float[aoCh];
                safeAOHex = new short[aoCh];
                poAO = new float[aoCh];
                poAOHex = new short[aoCh];
                
                for (int i = 0; i < aoCh; i++)
                {
                    left = 5;   //address of left

                    lbCH[i] = new Label();
                    lbCH[i].Width = 48;
                    lbCH[i].Height = 20;
                    lbCH[i].Name = "CH" + i.ToString();
                    lbCH[i].Text = "AO:" + i.ToString("D2");
                    lbCH[i].Location = new Point(left, top + i * ht);
                    this.Controls.Add(lbCH[i]);

                    left += lbCH[i].Width + 2;

                    // Type combos exist for the multi-type families; 8026 and 8022 also need
                    // moduleType 1, since && binds tighter than ||.
                    if (ID.IndexOf("28") >= 0 || ID.IndexOf("22") >= 0 || ID.IndexOf("26") >= 0 ||
                        ID.IndexOf("24C") >= 0 || ID.IndexOf("24U") >= 0 || ID == "97024" || ID == "LC221" || ID == "tDA1P1R1" ||
                        gIO.module.ID == "8024" || gIO.module.ID == "8026" && gIO.module.moduleType == 1 || 
                        gIO.module.ID == "8022" && gIO.module.moduleType == 1 || ID.IndexOf("XV")>=0 || ID.IndexOf("2024") >= 0)
                    {
                        cboChType[i] = new ComboBox();
                        cboChType[i].Width = 110;
                        cboChType[i].Height = 22;
                        cboChType[i].Name = "CT" + i.ToString();
                        cboChType[i].Tag = i;
                        cboChType[i].Location = new Point(left, top + i * ht);
                        this.Controls.Add(cboChType[i]);
                        left += cboChType[i].Width + 2;

                        // Off remote8K each row gets a slew combo and a Set button named "TS" plus
                        // the index for AOButtonHandler; remote8K rows instead send the type as
                        // soon as the combo changes, through OnCHTypeCodeChanged.
                        if (!gIO.module.remote8K)
                        {
                            cboChSlew[i] = new ComboBox();
                            cboChSlew[i].Width = 110;
                            cboChSlew[i].Height = 22;
                            cboChSlew[i].Name = "CS" + i.ToString();
                            cboChSlew[i].Location = new Point(left, top + i * ht);
                            this.Controls.Add(cboChSlew[i]);
                            left += cboChSlew[i].Width + 2;

                            if (gIO.module.moduleType == (short)Var.ModuleType.XN)
                            {
                                if (ID.IndexOf("7028U") >= 0 || ID.IndexOf("7024U") >= 0 || ID == "97024" || ID.IndexOf("CI") >= 0)
                                {
                                    if (gIO.hasBatteryBackpu)
                                    {
                                        ckBatterybackup[i] = new CheckBox();
                                        ckBatterybackup[i].Width = 20;
                                        ckBatterybackup[i].Height = 20;
                                        ckBatterybackup[i].Name = "BatteryBackup" + i.ToString();
                                        ckBatterybackup[i].Text = "";
                                        ckBatterybackup[i].Location = new Point(left + 30, top + i * ht);
                                        ckBatterybackup[i].Tag = i;
                                        this.Controls.Add(ckBatterybackup[i]);
                                        left += ckBatterybackup[i].Width + 30;
                                    }
                                }
                            }
                            btnTypeSlew[i] = new Button();
                            btnTypeSlew[i].Width = 60;
                            btnTypeSlew[i].Height = 26;
                            btnTypeSlew[i].Name = "TS" + i.ToString();
                            btnTypeSlew[i].Text = "Set";
                            btnTypeSlew[i].Location = new Point(left, top + i * ht);
                            this.Controls.Add(btnTypeSlew[i]);
                            left = left + btnTypeSlew[i].Width + 20;
                            btnTypeSlew[i].Click += new EventHandler(AOButtonHandler);
                            // ru87K modules under autoConfig cannot set type and slew here while
                            // online.
                            if (gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline)
                                btnTypeSlew[i].Enabled = false;
                        }
                        else
                        {
                            cboChType[i].SelectedIndexChanged += new EventHandler(OnCHTypeCodeChanged);
                        }
                    }
                    // The wiring column is created only for these models, and lbWire stays null
                    // elsewhere; UpdateAO polls wiring for a matching set of IDs.
                    if (ID.IndexOf("7028") >= 0 || ID.IndexOf("7024C") >= 0 || ID.IndexOf("7024U") >= 0 || ID == "97024" || ID.IndexOf("CI") >= 0)
                    {
                        lbWireStatus.Left = left - 5;
                        lbWire[i] = new Label();
                        lbWire[i].Width = 55;
                        lbWire[i].Height = 20;
                        lbWire[i].Name = "Wire" + i.ToString();
                        lbWire[i].Text = "Open";
                        lbWire[i].BackColor = Color.White;
                        lbWire[i].Location = new Point(left, top + i * ht);
                        this.Controls.Add(lbWire[i]);

                        left += lbWire[i].Width + 5;
                    }
                    else
                    {
                        lbWireStatus.Visible = false;
                    }

                    lbAO.Left = left + 10;

                    // The value and unit labels exist only off remote8K; the readback label and
                    // the write box are created on every row.
                    if (!gIO.module.remote8K)
                    {
                        lbAOVal[i] = new Label();
                        lbAOVal[i].Width = 70;
                        lbAOVal[i].Height = 20;
                        lbAOVal[i].Name = "AOVal" + i.ToString();
                        lbAOVal[i].Text = "0";
                        lbAOVal[i].BackColor = Color.White;
                        lbAOVal[i].Location = new Point(lbAO.Left, top + i * ht);
                        this.Controls.Add(lbAOVal[i]);

                        left += lbAO.Width + 10;
                    }
                    else
                    {
                        lbAO.Visible = false;
                    }

                    lbReadBack.Left = left;
                    lbReadBack.Text = "ReadBack";
                    lbAOReadBack[i] = new Label();
                    lbAOReadBack[i].Width = 70;
                    lbAOReadBack[i].Height = 20;
                    lbAOReadBack[i].Name = "AOVal" + i.ToString();
                    lbAOReadBack[i].Text = "0";
                    lbAOReadBack[i].BackColor = Color.Yellow;
                    lbAOReadBack[i].Location = new Point(left, top + i * ht);

                    left += lbAOReadBack[i].Width + 15;

                    this.Controls.Add(lbAOReadBack[i]);

                    if (!gIO.module.remote8K)
                    {
                        lbUnit[i] = new Label();
                        lbUnit[i].Width = 110;
                        lbUnit[i].Height = 20;
                        lbUnit[i].Name = "Unit" + i.ToString();
                        lbUnit[i].Text = "**";
                        lbUnit[i].Location = new Point(left, top + i * ht);
                        this.Controls.Add(lbUnit[i]);

                        left += lbUnit[i].Width;
                    }
                    else
                    {
                        lbUnitRange.Visible = false;
                    }

                    txtOutput[i] = new TextBox();
                    txtOutput[i].Width = 50;
                    txtOutput[i].Height = 22;
                    txtOutput[i].Name = "txtAO" + i.ToString();
                    txtOutput[i].Text = "0";
                    txtOutput[i].Location = new Point(left, top + i * ht);
                    this.Controls.Add(txtOutput[i]);

                    left += txtOutput[i].Width + 10;

                    btnAO[i] = new Button();
                    btnAO[i].Width = 55;
                    btnAO[i].Height = 26;
                    btnAO[i].Name = "AO" + i.ToString();
                    btnAO[i].Text = "Write";
                    btnAO[i].Location = new Point(left, top + i * ht);
                    this.Controls.Add(btnAO[i]);
                    left += btnAO[i].Width;
                    // The Write button's name, "AO" plus the index, is what AOButtonHandler parses
                    // for the channel.
                    btnAO[i].Click += new EventHandler(AOButtonHandler);

                    // CIS models add an alarm mark, a Restore button and an over-value box with
                    // its Set button; both buttons carry the channel in Tag for their handlers.
                    // The first row also places the column headers for these.
                    if (ID.IndexOf("CIS") >= 0)
                    {
                        pOvpAlm[i] = new PictureBox();
                        pOvpAlm[i].Size = new Size(17, 17);
                        pOvpAlm[i].Location = new Point(left + 20, top + i * ht);
                        this.Controls.Add(pOvpAlm[i]);
                        if (i == 0)
                        {
                            lbOVPAlm.Left = pOvpAlm[i].Left - 10;
                            lbOVPFunction.Left = lbOVPAlm.Left;
                        }
                        left += lbOVPAlm.Width;

                        btnRestoreOvp[i] = new Button();
                        btnRestoreOvp[i].Width = 70;
                        btnRestoreOvp[i].Height = 20;
                        btnRestoreOvp[i].Name = "OVP" + i.ToString();
                        btnRestoreOvp[i].Text = "Restore";
                        btnRestoreOvp[i].Location = new Point(left - 10, top + i * ht);
                        btnRestoreOvp[i].Tag = i;
                        this.Controls.Add(btnRestoreOvp[i]);
                        btnRestoreOvp[i].Click += new EventHandler(RestoreOverProtectHandler);
                        left = left + btnRestoreOvp[i].Width + 10;

                        //txtOvp
                        txtOvp[i] = new TextBox();
                        txtOvp[i].Width = 50;
                        txtOvp[i].Height = 22;
                        txtOvp[i].Name = "txtOVP" + i.ToString();
                        txtOvp[i].Text = "0";
                        txtOvp[i].Location = new Point(left + 10, top + i * ht);
                        this.Controls.Add(txtOvp[i]);
                        if (i == 0)
                        {
                            lbOVPValue.Left = txtOvp[i].Left - 40;
                        }
                        left = left + txtOvp[i].Width + 10;

                        btnOvp[i] = new Button();
                        btnOvp[i].Width = 55;
                        btnOvp[i].Height = 26;
                        btnOvp[i].Name = "OVP" + i.ToString();
                        btnOvp[i].Text = "Set";
                        btnOvp[i].Tag = i;
                        btnOvp[i].Location = new Point(left + 10, top + i * ht);
                        this.Controls.Add(btnOvp[i]);
                        btnOvp[i].Click += new EventHandler(SetOverProtecValuetHandler);
                    }
                }
                // Header labels are aligned with channel 0's controls, or hidden when the module
                // has a single type code.
                if (ifMultiTypeCode)
                {
                    lbCHType.Left = cboChType[0].Left;
                    if(!gIO.module.remote8K)
                        lbCHSlew.Left = cboChSlew[0].Left;
                    else
                        lbCHSlew.Visible = false;
                }
                else
                {
                    lbCHType.Visible = false;
                    lbCHSlew.Visible = false;
                }

                if (ID.IndexOf("7028") >= 0 || ID.IndexOf("7024C") >= 0 || ID.IndexOf("7024U") >= 0 || ID == "97024" || ID.IndexOf("CI") >= 0)
                {
                    lbWireStatus.Left = lbWire[0].Left;
                }
                // With the value column present, the headers align with channel 0's value,
                // readback and unit labels, and the battery header sits 30 pixels left of channel
                // 0's checkbox.
                if (!gIO.module.remote8K)
                {
                    lbAO.Left = lbAOVal[0].Left;
                    if (gIO.module.moduleType == (short)Var.ModuleType.XN)
                    {
                        if (ID.IndexOf("7028U") >= 0 || ID.IndexOf("7024U") >= 0 || ID == "97024")
                        {
                            lbReadBack.Left = lbAOReadBack[0].Left;
                        }
                    }
                    lbUnitRange.Left = lbUnit[0].Left;
                    if (ID.IndexOf("24U") >= 0 || ID.IndexOf("28U") >= 0 || ID == "97024" || ID.IndexOf("CI") >= 0)
                    {
                        if (ID.IndexOf("7028U") >= 0 || ID.IndexOf("7024U") >= 0 || ID == "97024" || ID.IndexOf("CI") >= 0)
                        {
                            if (OffLineFlag)
                            {
                                if (gIO.hasBatteryBackpu)
                                {
                                    lbBattery.Left = ckBatterybackup[0].Left - 30;
                                    hasBattery = true;
                                }
                            }
                            else
                            {
                                if (gIO.hasBatteryBackpu)
                                {
                                    lbBattery.Left = ckBatterybackup[0].Left - 30;
                                    hasBattery = true;
                                }
                                else
                                {
                                    lbBattery.Visible = false;
                                }
                            }
                        }
                    }
                    ckAsEngineer.Left = lbAO.Left;
                }
                else
                {
                    btnAsCh0.Visible = false;
                }
                lbOutVal.Left = txtOutput[0].Left;

                // Set buttons go 10 pixels below the last channel's type combo.
                if (ifMultiTypeCode)
                {
                    if (!gIO.module.remote8K)
                    {
                        btnSetPowerOn.Left = lbAOVal[0].Left;
                        btnSetPowerOn.Top = cboChType[aoCh - 1].Top + cboChType[aoCh - 1].Height + 10;
                        btnSetSafeValue.Left = btnSetPowerOn.Left + btnSetPowerOn.Width + 5;
                        btnSetSafeValue.Top = btnSetPowerOn.Top;
                    }
                    else
                    {
                        btnSetPowerOn.Left = cboChType[0].Left;
                        btnSetPowerOn.Top = cboChType[aoCh - 1].Top + cboChType[aoCh - 1].Height + 10;
                    }
                }
                // The 7021, 7022 and 87026 families, when not remote8K, get the Set buttons under
                // the value column and the view radios below them; the power-on radio shows only
                // for some of them.
                if ((ID.IndexOf("7021") >= 0 || ID.IndexOf("7022") >= 0 || ID == "87026") && !gIO.module.remote8K)
                {
                    btnSetPowerOn.Left = lbAOVal[0].Left;
                    btnSetPowerOn.Top = lbAOVal[aoCh - 1].Top + lbAOVal[0].Height + 10;
                    btnSetSafeValue.Left = btnSetPowerOn.Left + btnSetPowerOn.Width + 5;
                    btnSetSafeValue.Top = btnSetPowerOn.Top;
                    rdoAO.Left = btnSetPowerOn.Left;
                    rdoAO.Top = btnSetPowerOn.Top + btnSetPowerOn.Height + 5;
                    if ((ID == "7021A" && gIO.useProtocol == 1) || ID == "LC221" || ID=="tDA1P1R1")
                    {
                        rdoPO.Visible = true;
                        rdoPO.Top = rdoAO.Top + rdoAO.Height + 5;
                        rdoPO.Left = rdoAO.Left;
                        rdoSA.Top = rdoPO.Top + rdoPO.Height + 5;
                        rdoSA.Left = rdoAO.Left;
                    }
                    else
                    {
                        rdoPO.Visible = false;
                        rdoSA.Top = rdoAO.Top + rdoAO.Height + 5;
                        rdoSA.Left = rdoAO.Left;

                    }
                }
                else if (ID.IndexOf("XV") >= 0)
                {
                    btnSetSafeValue.Visible = false;
                    rdoSA.Visible = false;
                }
                else if (gIO.module.remote8K)
                {
                    btnSetSafeValue.Visible = false;
                    rdoAO.Visible = false;
                    rdoPO.Visible = false;
                    rdoSA.Visible = false;
                    ckAsEngineer.Visible = false;
                }
                else
                {
                    rdoAO.Left = btnSetPowerOn.Left;
                    rdoAO.Top = btnSetPowerOn.Top + btnSetPowerOn.Height + 2;
                    rdoPO.Top = rdoAO.Top + rdoAO.Height + 2;
                    rdoPO.Left = rdoAO.Left;
                    rdoSA.Top = rdoPO.Top + rdoPO.Height + 2;
                    rdoSA.Left = rdoPO.Left;
                }
                // The same ru87K autoConfig online rule as UpdateAO disables the two Set buttons
                // from the start.
                if (gIO.module.ru87K && gIO.module.autoConfig && !gIO.isOffline)
                {
                    btnSetPowerOn.Enabled = false;
                    btnSetSafeValue.Enabled = false;
                }

                if (ifMultiTypeCode)
                {
                    if (!gIO.module.remote8K)
                    {
                        btnAsCh0.Left = cboChType[aoCh - 1].Left;
                        btnAsCh0.Top = cboChType[aoCh - 1].Top + cboChType[aoCh - 1].Height + 10;
                    }
                }

                // Under autoConfig, multi-type modules lock the type combos and the copy button.
                if (ifMultiTypeCode)
                {
                    if (gIO.module.autoConfig)
                    {
                        btnAsCh0.Enabled = false;
                        for (int chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                            cboChType[chIdx].Enabled = false;
                    }
                }

                // The control's width fits its rightmost column, the OVP Set button on CIS models,
                // otherwise whichever of the Write column and the safe button reaches further,
                // plus a margin; the height ends below the safe radio.
                int writeColumnWidth = btnAO[0].Left + btnAO[0].Width + 40;
                int safeButtonWidth = btnSetSafeValue.Left + btnSetSafeValue.Width + 40;
                if (ID.IndexOf("CIS") >= 0)
                {
                    this.Width = btnOvp[0].Left + btnOvp[0].Width + 20;
                }
                else
                {
                    if (writeColumnWidth > safeButtonWidth)
                        this.Width = writeColumnWidth;
                    else
                        this.Width = safeButtonWidth;
                }
                this.Height = rdoSA.Top + rdoSA.Height + 20;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "InitAO failed ");
            }
        }
        #region Over Value Protect
        /// <summary>
        /// Clears one channel's connection alarm on the device, the channel coming from the button
        /// Tag set in InitAO.
        /// </summary>
        private void RestoreOverProtectHandler(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short chIndex=0;
                chIndex = short.Parse(((Button)sender).Tag.ToString());
                short retVal = 0;
                CmdDebug dbg = new CmdDebug("RestoreAOConnection_" + chIndex.ToString());
                retVal = AOProtocol.RestoreAOConnectionAlarm(gIO, ref dbg, chIndex);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Sends the typed over-value limit for the channel in Tag and reads it back into the box
        /// on success; text that is not a number throws in Convert.ToSingle and is reported through
        /// EventCenter.
        /// </summary>
        private void SetOverProtecValuetHandler(object sender, EventArgs e)
        {
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                short chIndex = 0;
                chIndex = short.Parse(((Button)sender).Tag.ToString());
                short retVal = 0;
                CmdDebug dbg = new CmdDebug("SetAOOverValue_" + chIndex.ToString());
                try
                {
                    retVal = AOProtocol.Set_AO_OverProtectValue(gIO, ref dbg, chIndex, Convert.ToSingle(txtOvp[chIndex].Text));
                    if (retVal == 0)
                        GetOverProtecValue(chIndex);
                }
                catch (Exception ex)
                {
                    EventCenter.Raise(ex.Message, "Exception at SetAOOverValue");
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads one channel's over-value limit into its box; after a failed read the box keeps its
        /// text.
        /// </summary>
        private void GetOverProtecValue(short chIndex)
        {
            short retVal = 0;
            float readValue = 0;
            CmdDebug dbg = new CmdDebug("SetAOOverValue_" + chIndex.ToString());
            retVal = AOProtocol.Get_AO_OverProtectValue(gIO, ref dbg, chIndex, ref readValue);
            if (retVal == 0)
                txtOvp[chIndex].Text = Utility.Float2Str(readValue,2,2);
        }
        #endregion Over Value Protect

        #region battery backup
        /// <summary>
        /// Updates this channel's bit from its checkbox, packs every channel's bit into one mask
        /// (bit i for channel i, so channels 0 and 2 give 5) and sends it; on success the state is
        /// read back.
        /// </summary>
        private void SetBattery(int chIndex)
        {
            if (ckBatterybackup[chIndex].Checked)
                BatteryBackup[chIndex] = 1;
            else
                BatteryBackup[chIndex] = 0;
            
            short batteryBackupMask = 0;
            for (int i = 0; i < AOCh; i++)
                batteryBackupMask = (short)(batteryBackupMask + (BatteryBackup[i] << i));
            short retVal = 0;
            CmdDebug dbg = new CmdDebug("EnableBatteryBackup");
            retVal = CFProtocol.EnableBatteryBackup_CF(gIO, ref dbg, batteryBackupMask);
            if (retVal == 0) GetBatteryBackup(chIndex);
        }

        /// <summary>
        /// Reads the module's battery-backup word, spreads it into BatteryBackup for AOCh channels
        /// with Protocol.toBinary, and ticks the given channel's box from its entry.
        /// </summary>
        private void GetBatteryBackup(int chIndex)
        {
            short retVal = 0;
            int status = 0;
            CmdDebug dbg = new CmdDebug("GetBatteryBackup");
            retVal = CFProtocol.GetBatteryBackup_CF(gIO, ref dbg, ref status);
            if (retVal == 0)
            {
                Protocol.toBinary((uint)(ushort)status, AOCh, BatteryBackup);
                
                if (BatteryBackup[chIndex] == 1)
                    ckBatterybackup[chIndex].Checked = true;
                else
                    ckBatterybackup[chIndex].Checked = false;

            }
        }
        #endregion
        /// <summary>
        /// Applies a type-configuration source to the combos. With isZT, zbAA 0 unlocks the type
        /// combos and optionally rereads; otherwise hardConfig either locks type and slew combos to
        /// hardType, stored in useAOTypeCode and selected by bracketed code, or unlocks both and
        /// optionally rereads. Without isZT the same choice applies to the type combos only. The
        /// result is always true.
        /// </summary>
        public bool UpdateZTDipswitchConfig(bool isZT, int zbAA, bool hardConfig, int hardType, bool needUpdate)
        {
            bool checkMatch = false;
            hardWareConfig = hardConfig;

            if (isZT)
            {
                if (zbAA == 0)
                {//software setting
                    for (int chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                    {
                        cboChType[chIdx].Enabled = true;
                    }
                    if (needUpdate)
                    {
                        for (int chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                        {
                            GetTypeSlew((short)chIdx);
                        }
                    }
                }
                else
                {//hardware setting
                    if (hardWareConfig)
                    {
                        checkMatch = false;
                        //lock hardware setting
                        for (int chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                        {
                            cboChType[chIdx].Enabled = false;
                            cboChSlew[chIdx].Enabled = false;
                            // Every channel is forced to hardType, and a type missing from the
                            // list raises a message box.
                            gIO.useAOTypeCode[chIdx] = (byte)hardType;
                            for (int j = 0; j < cboChType[chIdx].Items.Count; j++)
                            {
                                string item = cboChType[chIdx].Items[j] as string;
                                if (Convert.ToByte(item.Substring(1, 2), 16) == hardType)
                                {
                                    cboChType[chIdx].SelectedIndex = j;
                                    checkMatch = true;
                                }
                            }
                            if (!checkMatch)
                                System.Windows.Forms.MessageBox.Show(gIO.module.ID + "has not channel type " + String.Format("{0:X2}h", hardType), "Error");
                        }
                    }
                    else
                    {
                        for (int chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                        {
                            cboChType[chIdx].Enabled = true;
                            cboChSlew[chIdx].Enabled = true;
                        }
                        if (needUpdate)
                        {
                            for (int chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                            {
                                GetTypeSlew((short)chIdx);
                            }
                        }
                    }
                    
                }
            }
            else
            {//firmware setting
                if (hardWareConfig)
                {//need to lock
                    checkMatch = false;
                    for (int chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                    {
                        cboChType[chIdx].Enabled = false;
                        gIO.useAOTypeCode[chIdx] = (byte)hardType;
                        for (int j = 0; j < cboChType[chIdx].Items.Count; j++)
                        {
                            string item = cboChType[chIdx].Items[j] as string;
                            if (Convert.ToByte(item.Substring(1, 2), 16) == hardType)
                            {
                                cboChType[chIdx].SelectedIndex = j;
                                checkMatch = true;
                            }
                        }
                        if (!checkMatch)
                            System.Windows.Forms.MessageBox.Show(gIO.module.ID + "has not channel type " + String.Format("{0:X2}h", hardType), "Error");
                    }
                }
                else
                {
                    for (int chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                    {
                        cboChType[chIdx].Enabled = true;
                    }
                    if (needUpdate)
                    {
                        for (int chIdx = 0; chIdx < gIO.module.aoCh; chIdx++)
                        {
                            GetTypeSlew((short)chIdx);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Paints a filled circle over the whole box in the alarm-on or alarm-off color from Var.
        /// Drawing goes straight onto the control surface, and GetConnectAlarm repaints it on each
        /// UpdateAO poll of a CIS model.
        /// </summary>
        private void SetAlarmColor(PictureBox pBox, bool onStatus)
        {
            SolidBrush sb;
            Graphics graphics;

            if (onStatus)
            {
                sb = new SolidBrush(Color.FromArgb(Var.alarmOnColor._R, Var.alarmOnColor._G, Var.alarmOnColor._B));
                graphics = pBox.CreateGraphics();
                graphics.FillEllipse(sb, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
            else
            {
                sb = new SolidBrush(Color.FromArgb(Var.alarmOffColor._R, Var.alarmOffColor._G, Var.alarmOffColor._B));
                graphics = pBox.CreateGraphics();
                graphics.FillEllipse(sb, new Rectangle(0, 0, pBox.Width, pBox.Height));
            }
        }

        /// <summary>
        /// Left empty; it is attached to the control's Click event in the designer.
        /// </summary>
        private void AOCtrl_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes the label width to the console when its parent changes; the OVP value label has
        /// the same handler below.
        /// </summary>
        private void lbOVPAlm_ParentChanged(object sender, EventArgs e)
        {
            Console.WriteLine("Width = " + lbOVPAlm.Width);
        }

        private void lbOVPValue_ParentChanged(object sender, EventArgs e)
        {
            Console.WriteLine("Width = " + lbOVPValue.Width);
        }
        #endregion
    }
}
