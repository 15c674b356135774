/*
 * Displays and drives the digital outputs of one I/O module in a WinForms tree: under one root
 * node, child i stands for DO channel i, and each alarm DO lists the AI high and low alarms linked
 * to it. The constructor sizes the alarm arrays for the module, builds the nodes, reads the
 * DO-to-AI links and the power-on and safe values, and then loads the UI text.
 * UpdateMultiDOAlarmStatus refreshes the tree for whichever radio button is checked. In DO mode it
 * writes labels such as "DO_2 Normal DO ON", and the click handler and both Set buttons later
 * parse those labels. UpdateAlarmMap takes the AI alarm settings and decides which DO channels are
 * alarm outputs. Device access goes through AIProtocol with gIO; offline, DOReadBack takes the
 * output state from doValue instead of the device.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// Per-DO-channel record, one per channel in doAlarmMap. isAlarmDO is set by UpdateAlarmMap
    /// when any AI high or low alarm in Momentary or Latch mode targets this channel. The per-AI
    /// byte arrays hold 1 or 0 for each AI channel: the links are copied by getDOMapChannel and the
    /// live on-states by getDOAlarmON.
    /// </summary>
    public struct DO_AlarmMap
    {
        public Boolean isAlarmDO;
        /// <summary>
        /// Index j is 1 when the high alarm of AI channel j is linked to this DO; loAlarmAICh holds
        /// the same for the low alarm.
        /// </summary>
        public byte[] hiAlarmAICh;
        public byte[] loAlarmAICh;
        /// <summary>
        /// Index j is 1 while the high alarm of AI channel j is on for this DO; ShowAlarmONCh turns
        /// this into the node icon.
        /// </summary>
        public byte[] hiONAICh;
        public byte[] loONAICh;
        /// <summary>
        /// Output state 0 or 1, copied by DOReadBack and flipped by a click on a "Normal DO" node;
        /// UpdateOutputDO packs it into bit i of the output mask.
        /// </summary>
        public short status;
    }

    public class MultiDOAlarmCtrl : System.Windows.Forms.UserControl
    {
        #region LANNOTRA.ComponentSDK generate code
        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Module handle passed to every protocol call, and the key into the static per-module
        /// dictionaries below, so it must be assigned before those properties are touched.
        /// </summary>
        private CIO gIO;

        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;

        private System.Windows.Forms.TreeView doAlarmView;
        private System.Windows.Forms.RadioButton rdoSA;
        private System.Windows.Forms.RadioButton rdoPO;
        private System.Windows.Forms.RadioButton rdoDO;
        private System.Windows.Forms.Button btnSetSafeValue;
        private System.Windows.Forms.Button btnSetPowerOn;
        private ushort powerONValue;
        private ushort safeValue;

        /// <summary>
        /// Packed DO output, with bit i for channel i. Online, DOReadBack refreshes it after a
        /// successful read. Offline under protocol 0, UpdateOutputDO stores the mask here, and
        /// DOReadBack unpacks it again as if it came from the device.
        /// </summary>
        private uint doValue = 0;
        /// <summary>
        /// Holds three icons from the resources: index 0 is used for off or not defined, 1 for on,
        /// and 2 for a channel set in the power-on or safe value.
        /// </summary>
        private System.Windows.Forms.ImageList imgList;
        /// <summary>
        /// Static maps keyed by module. The properties below read through the Dictionary indexer,
        /// which throws KeyNotFoundException until a value has been stored for gIO, and the
        /// constructor stores one first.
        /// </summary>
        private static Dictionary<CIO, AI_AlarmStruc[]> loAlarmStructs = new Dictionary<CIO, AI_AlarmStruc[]>();
        private static Dictionary<CIO, AI_AlarmStruc[]> hiAlarmStructs = new Dictionary<CIO, AI_AlarmStruc[]>();
        private static Dictionary<CIO, DO_AlarmMap[]> doAlarmMaps = new Dictionary<CIO, DO_AlarmMap[]>();
        public AI_AlarmStruc[] loAlarmStruct { get { return loAlarmStructs[gIO]; } set { loAlarmStructs[gIO] = value; } }
        public AI_AlarmStruc[] hiAlarmStruct { get { return hiAlarmStructs[gIO]; } set { hiAlarmStructs[gIO] = value; } }
        /// <summary>
        /// These are kept per module (gIO), so the controls of one module share them (the AI alarm
        /// page's own control fills the map that the DO page shows), and constructing a control
        /// replaces them only for the controls of its module.
        /// </summary>
        public DO_AlarmMap[] doAlarmMap { get { return doAlarmMaps[gIO]; } set { doAlarmMaps[gIO] = value; } }
        /// <summary>
        /// The single designer node "DO/Alarm". Its child at index i is always treated as DO
        /// channel i, so nothing may insert or reorder children at that level.
        /// </summary>
        private TreeNode rootNode;

        private byte[] doBit;
        private byte[] do_Only;

        private byte[] useChTypeCode;
        /// <summary>
        /// One byte per DO channel, 1 or 0. GetPowerOnSafeConfig fills it from the device, or the
        /// Set button fills it from the tree labels, before SetPowerOnSafeValue packs it; safeBit
        /// works the same way.
        /// </summary>
        public byte[] powerOnBit;
        public byte[] safeBit;
        private bool activated;
        /// <summary>
        /// Stays false until the constructor copies the offline argument, and is combined with
        /// gIO.isOffline to decide whether autoconfig locks the Set buttons.
        /// </summary>
        private bool OffLineFlag = false;

        private ComponentUICtrl uiCtrl;

        /// <summary>
        /// UI Node Initializaton.
        /// </summary>
        public MultiDOAlarmCtrl(CIO io, bool ifOffline)
        {
            // The name and version of the executing assembly and the protocol version are kept in
            // public fields.
            Assembly execAssem = Assembly.GetExecutingAssembly();
            AssemblyName assemName = execAssem.GetName();
            
            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();
            this.protoVer = Utility.GetVersion();
            this.InitializeComponent();
            this.gIO = io;

            // Assigning through the properties replaces the arrays stored for this module, so
            // every control already built for the same CIO now reads these new, empty arrays as
            // well.
            loAlarmStruct = new AI_AlarmStruc[io.module.aiCh];
            hiAlarmStruct = new AI_AlarmStruc[io.module.aiCh];
            doAlarmMap = new DO_AlarmMap[io.module.doCh];
            // Each DO channel starts as a non-alarm output in state 0, with one zeroed byte per AI
            // channel in each of the four link arrays.
            for (int i = 0; i < io.module.doCh; i++)
            {
                doAlarmMap[i].isAlarmDO = false;
                doAlarmMap[i].status = 0;
                doAlarmMap[i].hiAlarmAICh = new byte[io.module.aiCh];
                doAlarmMap[i].loAlarmAICh = new byte[io.module.aiCh];
                doAlarmMap[i].hiONAICh = new byte[io.module.aiCh];
                doAlarmMap[i].loONAICh = new byte[io.module.aiCh];
                for (int j = 0; j < io.module.aiCh; j++)
                {
                    doAlarmMap[i].hiAlarmAICh[j] = 0;
                    doAlarmMap[i].loAlarmAICh[j] = 0;
                    doAlarmMap[i].hiONAICh[j] = 0;
                    doAlarmMap[i].loONAICh[j] = 0;
                }
            }
            // Sized by the DO count, because SetPowerOnSafeValue shifts element i into bit i.
            powerOnBit = new byte[io.module.doCh];
            safeBit = new byte[io.module.doCh];
            // Must run before ReadSafeValue and ReadPowerON, because both relabel
            // rootNode.Nodes[i], which only exists once InitDO has added it.
            this.InitDO(DOCh);
            getDOMapChannel();
            // Each of these two calls sends its own GetPower_Safe_AI read. ReadPowerON runs last,
            // so the tree first shows power-on labels, which matches neither radio button state,
            // since rdoDO starts checked.
            ReadSafeValue();
            ReadPowerON();

            this.OffLineFlag = ifOffline;
            this.activated = false;
            // UI text is read next; if the module's language has not been saved yet, English is
            // saved with the current UI names and values before LoadUIText applies them.
            uiCtrl = new ComponentUICtrl(gIO, this);
            uiCtrl.GetUIText();
            if (gIO.LangSaved == false)
            {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
            }
            
            //Proc LoadUIText
            uiCtrl.LoadUIText();
        }

        /// <summary>
        /// Adds one child per DO channel, labelled "DO i", which the first refresh replaces. The
        /// loop count comes from the DOCh property, which reads the same module field that the
        /// constructor passes in.
        /// </summary>
        private void InitDO(int doCh)
        {
            doBit = new byte[DOCh];
            do_Only = new byte[DOCh];

            this.rootNode = doAlarmView.Nodes[0];
            for (int i = 0; i < DOCh; ++i)
            {
                rootNode.Nodes.Add("DO " + i.ToString());
            }
            //2009.11.19, disable DO setting when autoconfig.
            if (gIO.module.autoConfig && this.OffLineFlag==false && gIO.isOffline==false)
            {
                this.btnSetPowerOn.Enabled = false;
                this.btnSetSafeValue.Enabled = false;
            }
        }

        /// <summary>
        /// Packs both byte arrays into masks and writes them in one call. Example: powerOnBit
        /// {1,0,1,1} gives 1 + 4 + 8 = 13. Because both values are always sent together, setting
        /// one of them re-sends the other exactly as it is currently held.
        /// </summary>
        private short SetPowerOnSafeValue()
        {
            short ret = 0;

            CmdDebug eachCmd = new CmdDebug("SetPower_Safe_AI");
            ushort poValue = 0;
            ushort saValue = 0;

            for (int i = 0; i < DOCh; i++)
            {
                poValue += (ushort)(this.powerOnBit[i] << i);
            }

            for (int i = 0; i < DOCh; i++)
            {
                saValue += (ushort)(this.safeBit[i] << i);
            }

            ret = AIProtocol.SetPower_Safe_AI(gIO, ref eachCmd, poValue, saValue);
            // The cached values change only after the device accepts the write; the method returns
            // the protocol status either way.
            if (ret == (short)Var.ErrorCode.Success)
            {
                this.powerONValue = poValue;
                this.safeValue = saValue;
            }
            return ret;
        }

        /// <summary>
        /// Reads both masks with one command. toBinary spreads each mask over powerOnBit and
        /// safeBit, one byte per channel, which is the form that ReadPowerON, ReadSafeValue and the
        /// packing in SetPowerOnSafeValue use.
        /// </summary>
        private short GetPowerOnSafeConfig(ref ushort po, ref ushort sa)
        {
            short ret = 0;
            CmdDebug eachCmd = new CmdDebug("GetPower_Safe_AI");

            ret = AIProtocol.GetPower_Safe_AI(gIO, ref eachCmd, ref po, ref sa);
            // The values are cached and unpacked only when the read succeeds. Callers ignore ret,
            // so after a failed read the view and the Set buttons keep the last values read.
            if (ret == (short)Var.ErrorCode.Success)
            {
                this.powerONValue = po;
                this.safeValue = sa;

                Protocol.toBinary(po, gIO.module.doCh, powerOnBit);
                Protocol.toBinary(sa, gIO.module.doCh, safeBit);
            }

            return ret;
        }
    
        /// <summary>
        /// Public refresh, driven by the checked radio button. Only DO mode reads the live outputs
        /// and alarm links, and only DO mode can enable the Set buttons. The other two modes
        /// re-read the configured values and always disable the buttons. The ChTypeCode argument is
        /// only stored.
        /// </summary>
        public void UpdateMultiDOAlarmStatus(byte[] ChTypeCode)
        {
            this.useChTypeCode = ChTypeCode;
            // The Set handlers build their bits from labels containing "Normal DO ON", so they are
            // enabled only here, where the tree carries those labels.
            if (this.rdoDO.Checked == true)
            {
                if (gIO.module.autoConfig && this.OffLineFlag==false && gIO.isOffline==false)
                {
                    this.btnSetPowerOn.Enabled = false;
                    this.btnSetSafeValue.Enabled = false;
                }
                else
                {
                    this.btnSetPowerOn.Enabled = true;
                    this.btnSetSafeValue.Enabled = true;
                }
                // Statuses are read back before labelling, so that each node reflects the device,
                // or doValue when offline.
                DOReadBack();
                for (int i = 0; i < DOCh; i++)
                {
                    // Icon 1 marks an output that is on and icon 0 one that is off. The label text
                    // is what doAlarmView_AfterSelect parses, so its "DO_<n> " prefix and the
                    // "Normal DO" wording must stay as written. Each property is assigned only
                    // when it differs, so unchanged nodes are not rewritten.
                    if (doAlarmMap[i].status > 0)
                    {
                        if (doAlarmMap[i].isAlarmDO)
                        {
                            if (this.rootNode.Nodes[i].ImageIndex != 1)
                                this.rootNode.Nodes[i].ImageIndex = 1;

                            if (rootNode.Nodes[i].Text != "DO_" + i.ToString() + " Alarm DO ON")
                                this.rootNode.Nodes[i].Text = "DO_" + i.ToString() + " Alarm DO ON";
                        }
                        else
                        {
                            if (this.rootNode.Nodes[i].ImageIndex != 1)
                                this.rootNode.Nodes[i].ImageIndex = 1;

                            if (this.rootNode.Nodes[i].Text != "DO_" + i.ToString() + " Normal DO ON")
                                this.rootNode.Nodes[i].Text = "DO_" + i.ToString() + " Normal DO ON";
                        }
                    }
                    else
                    {
                        if (doAlarmMap[i].isAlarmDO)
                        {
                            if (this.rootNode.Nodes[i].ImageIndex != 0)
                                this.rootNode.Nodes[i].ImageIndex = 0;

                            if (this.rootNode.Nodes[i].Text != "DO_" + i.ToString() + " Alarm DO OFF")
                                this.rootNode.Nodes[i].Text = "DO_" + i.ToString() + " Alarm DO OFF";
                        }
                        else
                        {
                            if (this.rootNode.Nodes[i].ImageIndex != 0)
                                this.rootNode.Nodes[i].ImageIndex = 0;

                            if (this.rootNode.Nodes[i].Text != "DO_" + i.ToString() + " Normal DO OFF")
                                this.rootNode.Nodes[i].Text = "DO_" + i.ToString() + " Normal DO OFF";
                        }
                    }
                }
                // getDOAlarmON must run before ShowAlarmONCh, because the icons it sets come from
                // the on-states just read.
                this.ShowAlarmMap();
                this.getDOAlarmON();
                this.ShowAlarmONCh();
            }
            else if (this.rdoPO.Checked == true)
            {
                this.btnSetPowerOn.Enabled = false;
                this.btnSetSafeValue.Enabled = false;
                this.ReadPowerON();
            }
            else if (this.rdoSA.Checked == true)
            {
                this.btnSetPowerOn.Enabled = false;
                this.btnSetSafeValue.Enabled = false;
                this.ReadSafeValue();
            }
        }

        /// <summary>
        /// Stores the module's new alarm settings. An AI alarm in Momentary or Latch mode marks its
        /// target DO as an alarm output, while Disable leaves that DO free to be switched by hand.
        /// alarmDOCh is used directly as an index, so it must be below DOCh, and both arrays need
        /// at least AICh entries.
        /// </summary>
        public void UpdateAlarmMap(AI_AlarmStruc[] hiAI, AI_AlarmStruc[] loAI)
        {
            hiAlarmStruct = hiAI;
            loAlarmStruct = loAI;
            // All flags are cleared first, so a DO whose last alarm was disabled or moved becomes
            // a normal output again.
            for (int i = 0; i < DOCh; i++)
            {
                doAlarmMap[i].isAlarmDO = false;
            }
            for (int i = 0; i < AICh; i++)
            {
                if (hiAlarmStruct[i].alarmMode == "M" || hiAlarmStruct[i].alarmMode == "L")
                {
                    doAlarmMap[hiAlarmStruct[i].alarmDOCh].isAlarmDO = true;
                }
                if (loAlarmStruct[i].alarmMode == "M" || loAlarmStruct[i].alarmMode == "L")
                {
                    doAlarmMap[loAlarmStruct[i].alarmDOCh].isAlarmDO = true;
                }
            }
            // The link tables are re-read from the device after the mode change, so that
            // ShowAlarmMap lists the current links.
            getDOMapChannel();
        }

        //新增加了Alarm後會執行
        private void ShowAlarmMap()
        {
            string modeText = string.Empty;
            for (int i = 0; i < DOCh; i++)
            {
                if (doAlarmMap[i].isAlarmDO)
                {
                    for (int j = 0; j < AICh; j++)
                    {
                        if (hiAlarmStruct[j].alarmDOCh == i)
                        {
                            // For a mode other than D, M or L, modeText keeps the text from the
                            // previous channel.
                            if (hiAlarmStruct[j].alarmMode == "D")
                            {
                                modeText = "Disable";
                            }
                            else if (hiAlarmStruct[j].alarmMode == "M")
                            {
                                modeText = "Momentary";
                            }
                            else if (hiAlarmStruct[j].alarmMode == "L")
                            {
                                modeText = "Latch";
                            }
                            // Adding and removing both find the node by its prefix, whatever its
                            // mode suffix is; a node found with another mode is relabelled.
                            if (doAlarmMap[i].hiAlarmAICh[j] == 1)
                            {
                                bool found = false;
                                //Modify 2007/1/30
                                for (int k = 0; k < rootNode.Nodes[i].Nodes.Count; k++)
                                {
                                    if (rootNode.Nodes[i].Nodes[k].Text.IndexOf("AI_" + j.ToString() + "_High_Alarm") >= 0)
                                    {
                                        if (rootNode.Nodes[i].Nodes[k].Text != "AI_" + j.ToString() + "_High_Alarm(" + modeText + ")")
                                            rootNode.Nodes[i].Nodes[k].Text = "AI_" + j.ToString() + "_High_Alarm(" + modeText + ")";
                                        found = true;
                                        break;
                                    }
                                }
                                if (found == false)
                                {
                                    rootNode.Nodes[i].Nodes.Add("AI_" + j.ToString() + "_High_Alarm(" + modeText + ")");
                                }
                            }
                            else
                            {
                                bool found = false;
                                //Modify 2007/1/30
                                int nodeIndex = -1;
                                for (int k = 0; k < rootNode.Nodes[i].Nodes.Count; k++)
                                {
                                    if (rootNode.Nodes[i].Nodes[k].Text.IndexOf("AI_" + j.ToString() + "_High_Alarm") >= 0)
                                    {
                                        found = true;
                                        nodeIndex = k;
                                        break;
                                    }
                                }
                                if (found == true)
                                {
                                    this.rootNode.Nodes[i].Nodes.RemoveAt(nodeIndex);
                                }
                            }
                        }
                        // Unlike the high branch, the search below does not stop at the first
                        // match, so every child with the low-alarm prefix gets relabelled.
                        if (loAlarmStruct[j].alarmDOCh == i)
                        {
                            if (loAlarmStruct[j].alarmMode == "D")
                            {
                                modeText = "Disable";
                            }
                            else if (loAlarmStruct[j].alarmMode == "M")
                            {
                                modeText = "Momentary";
                            }
                            else if (loAlarmStruct[j].alarmMode == "L")
                            {
                                modeText = "Latch";
                            }
                            if (doAlarmMap[i].loAlarmAICh[j] == 1)
                            {
                                bool found = false;
                                //Modify 2007/1/30
                                for (int k = 0; k < rootNode.Nodes[i].Nodes.Count; k++)
                                {
                                    if (rootNode.Nodes[i].Nodes[k].Text.IndexOf("AI_" + j.ToString() + "_Low_Alarm") >= 0)
                                    {
                                        if (rootNode.Nodes[i].Nodes[k].Text != "AI_" + j.ToString() + "_Low_Alarm(" + modeText + ")")
                                            rootNode.Nodes[i].Nodes[k].Text = "AI_" + j.ToString() + "_Low_Alarm(" + modeText + ")";
                                        found = true;
                                    }
                                }
                                if (found == false)
                                {
                                    rootNode.Nodes[i].Nodes.Add("AI_" + j.ToString() + "_Low_Alarm(" + modeText + ")");
                                }
                            }
                            else
                            {
                                bool found = false;
                                //Modify 2007/1/30
                                int nodeIndex = -1;
                                for (int k = 0; k < rootNode.Nodes[i].Nodes.Count; k++)
                                {
                                    if (rootNode.Nodes[i].Nodes[k].Text.IndexOf("AI_" + j.ToString() + "_Low_Alarm") >= 0)
                                    {
                                        found = true;
                                        nodeIndex = k;
                                        break;
                                    }
                                }
                                if (found == true)
                                {
                                    rootNode.Nodes[i].Nodes.RemoveAt(nodeIndex);
                                }
                            }
                        }
                    }
                }
                else
                {
                    //clear
                    rootNode.Nodes[i].Nodes.Clear();
                }
            }
        }

        /// <summary>
        /// 每次執行就是AI Reage時，每個DO Channel底下的AI Channel所連動的AlarmON狀態。
        /// </summary>
        private void ShowAlarmONCh()
        {
            for (int i = 0; i < DOCh; i++)
            {
                if (doAlarmMap[i].isAlarmDO)
                {
                    for (int j = 0; j < AICh; j++)
                    {
                        if (doAlarmMap[i].hiONAICh[j] == 1)
                        {
                            for (int m = 0; m < rootNode.Nodes[i].Nodes.Count; m++)
                            {
                                if (rootNode.Nodes[i].Nodes[m].Text.IndexOf("AI_" + j.ToString() + "_High_Alarm") >= 0 && rootNode.Nodes[i].Nodes[m].ImageIndex != 1)
                                {
                                    rootNode.Nodes[i].Nodes[m].ImageIndex = 1;
                                }
                            }
                        }
                        else if (doAlarmMap[i].hiAlarmAICh[j] == 1)
                        {
                            for (int m = 0; m < rootNode.Nodes[i].Nodes.Count; m++)
                            {
                                if (rootNode.Nodes[i].Nodes[m].Text.IndexOf("AI_" + j.ToString() + "_High_Alarm") >= 0 && rootNode.Nodes[i].Nodes[m].ImageIndex != 0)
                                {
                                    rootNode.Nodes[i].Nodes[m].ImageIndex = 0;
                                }
                            }
                        }
                        if (doAlarmMap[i].loONAICh[j] == 1)
                        {
                            for (int m = 0; m < rootNode.Nodes[i].Nodes.Count; m++)
                            {
                                if (rootNode.Nodes[i].Nodes[m].Text.IndexOf("AI_" + j.ToString() + "_Low_Alarm") >= 0 && rootNode.Nodes[i].Nodes[m].ImageIndex != 1)
                                {
                                    rootNode.Nodes[i].Nodes[m].ImageIndex = 1;
                                }
                            }
                        }
                        else if (doAlarmMap[i].loAlarmAICh[j] == 1)
                        {
                            for (int m = 0; m < rootNode.Nodes[i].Nodes.Count; m++)
                            {
                                if (rootNode.Nodes[i].Nodes[m].Text.IndexOf("AI_" + j.ToString() + "_Low_Alarm") >= 0 && rootNode.Nodes[i].Nodes[m].ImageIndex != 0)
                                {
                                    rootNode.Nodes[i].Nodes[m].ImageIndex = 0;
                                }
                            }
                        }
                    }//for j=...
                }
            }
        }

        /// <summary>
        /// Refreshes both masks from the device, then shows which outputs have a power-on value: a
        /// set bit gets icon 2 and a "_Power On Value" label, and any other gets "_Not_Defined" and
        /// icon 0. These labels contain no "Normal DO", so clicking a DO node in this mode does
        /// nothing.
        /// </summary>
        public void ReadPowerON()
        {
            ushort powerOn = 0;
            ushort safe = 0;
            GetPowerOnSafeConfig(ref powerOn, ref safe);

            for (int i = 0; i < DOCh; i++)
            {
                if (this.powerOnBit[i] == 1)
                {
                    if (this.rootNode.Nodes[i].ImageIndex != 2)
                        this.rootNode.Nodes[i].ImageIndex = 2;

                    if (rootNode.Nodes[i].Text != "DO_" + i.ToString() + "_Power On Value")
                        this.rootNode.Nodes[i].Text = "DO_" + i.ToString() + "_Power On Value";
                }
                else
                {
                    if (rootNode.Nodes[i].Text != "DO_" + i.ToString() + "_Not_Defined")
                        this.rootNode.Nodes[i].Text = "DO_" + i.ToString() + "_Not_Defined";
                    if (this.rootNode.Nodes[i].ImageIndex != 0)
                        this.rootNode.Nodes[i].ImageIndex = 0;
                }
            }
        }

        /// <summary>
        /// Same as ReadPowerON but driven by safeBit. It also sends the combined read, so the
        /// cached power-on value is refreshed at the same time.
        /// </summary>
        private void ReadSafeValue()
        {
            ushort powerOn = 0;
            ushort safe = 0;
            GetPowerOnSafeConfig(ref powerOn, ref safe);

            for (int i = 0; i < DOCh; i++)
            {
                if (this.safeBit[i] == 1)
                {
                    if (this.rootNode.Nodes[i].ImageIndex != 2)
                        this.rootNode.Nodes[i].ImageIndex = 2;

                    if (rootNode.Nodes[i].Text != "DO_" + i.ToString() + "_Safe Value")
                        this.rootNode.Nodes[i].Text = "DO_" + i.ToString() + "_Safe Value";
                }
                else
                {
                    if (rootNode.Nodes[i].Text != "DO_" + i.ToString() + "_Not_Defined")
                        this.rootNode.Nodes[i].Text = "DO_" + i.ToString() + "_Not_Defined";
                    if (this.rootNode.Nodes[i].ImageIndex != 0)
                        this.rootNode.Nodes[i].ImageIndex = 0;
                }
            }
        }

        /// <summary>
        /// Asks the device, one DO channel at a time, which AI high and low alarms are linked to
        /// it, and copies the first AICh flags into that channel's map. On a failed read, that
        /// channel keeps its previous flags. The two buffers are reused for every channel.
        /// </summary>
        private void getDOMapChannel()
        {
            short i = 0;
            short j = 0;
            short aiCh = 0;
            short doCh = 0;
            byte[] hiAlarm = new byte[AICh];
            byte[] loAlarm = new byte[AICh];
            short status = 0;
            CmdDebug eachCmd = new CmdDebug("GetAIAlarmDOCh_HiLo");
            for (j = 0; j < DOCh; j++)
            {
                status = AIProtocol.GetAIAlarmDOCh_HiLo(gIO, ref eachCmd, j, ref aiCh, ref doCh, hiAlarm, loAlarm);

                if (status == (short)Var.ErrorCode.Success)
                {
                    for (i = 0; i < AICh; i++)
                    {
                        doAlarmMap[j].hiAlarmAICh[i] = hiAlarm[i];
                        doAlarmMap[j].loAlarmAICh[i] = loAlarm[i];
                    }
                }
            }
        }

        /// <summary>
        /// Same per-DO loop as getDOMapChannel, but it reads which linked alarms are currently on,
        /// into hiONAICh and loONAICh.
        /// </summary>
        private void getDOAlarmON()
        {
            uint doCh = 0;
            uint aiCh = 0;
            short i = 0, j = 0;
            byte[] hiAlarm = new byte[AICh];
            byte[] loAlarm = new byte[AICh];
            short status = 0;
            CmdDebug eachCmd = new CmdDebug("GetAIAlarmON_HiLo");
            for (j = 0; j < DOCh; j++)
            {
                status = AIProtocol.GetAIAlarmON_HiLo(gIO, ref eachCmd, j, ref doCh, ref aiCh, hiAlarm, loAlarm);

                if (status == (short)Var.ErrorCode.Success)
                {
                    for (i = 0; i < AICh; i++)
                    {
                        doAlarmMap[j].hiONAICh[i] = hiAlarm[i];
                        doAlarmMap[j].loONAICh[i] = loAlarm[i];
                    }
                }
            }
        }

        /// <summary>
        /// hilo selects the alarm side, 0 for low and 1 for high; the same value picks the debug
        /// command name, so any other value throws IndexOutOfRangeException. The caller ignores the
        /// returned status.
        /// </summary>
        private short ClearAlarmLatch(short chIndex, short hilo)
        {
            short ret = 0;
            string[] strClear = new string[2] { "Low", "High" };
            CmdDebug eachCmd = new CmdDebug("Clear" + strClear[hilo] + "AlarmLatch");

            ret = AIProtocol.ClearAI_AlarmLatch(gIO, ref eachCmd, hilo, chIndex);
            return ret;
        }

        private int Firmware
        {
            get
            {
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }

        private string ID
        {
            get { return gIO.module.ID; }
        }

        /// <summary>
        /// Both counts are read from the module on every access; the per-channel arrays were sized
        /// from the same fields in the constructor.
        /// </summary>
        private short AICh
        {
            get { return (gIO.module.aiCh);; }
        }

        private short DOCh
        {
            get { return (gIO.module.doCh); }
        }

        private void btnSetPowerOn_Click(object sender, System.EventArgs e)
        {
            // Raises the shared wait flag and proceeds only if Var.waitReady() returns true; the
            // flag is cleared on both paths.
            Var.waitFlag = true;
            if (Var.waitReady())
            {

                // Only outputs labelled "Normal DO ON" become power-on bits. Example: DO_0 Normal
                // DO ON, DO_1 Alarm DO ON and DO_2 Normal DO OFF give {1,0,0}, so the power-on
                // mask is 1. The safe bits are sent as last read or set.
                for (int i = 0; i < DOCh; i++)
                {
                    if (rootNode.Nodes[i].Text.IndexOf("Normal DO ON") >= 0)
                    {
                        this.powerOnBit[i] = 1;
                    }
                    else
                    {
                        this.powerOnBit[i] = 0;
                    }
                }
                SetPowerOnSafeValue();
            }
            Var.waitFlag = false;
        }

        private void btnSetSafeValue_Click(object sender, System.EventArgs e)
        {
            int i=0;
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                // Same labelling rule as the power-on button, written into safeBit. The power-on
                // value is re-sent from powerOnBit unchanged.
                for (i = 0; i < DOCh; i++)
                {
                    if (rootNode.Nodes[i].Text.IndexOf("Normal DO ON") >= 0)
                    {
                        this.safeBit[i] = 1;
                    }
                    else
                    {
                        this.safeBit[i] = 0;
                    }
                }
                SetPowerOnSafeValue();
                 
            }

            Var.waitFlag = false;
        }

        /// <summary>
        /// A click on a DO node parses its channel from the label. Example: "DO_12 Normal DO ON"
        /// has its first space at 5, so Substring(3, 2) gives "12". A Latch child such as
        /// "AI_3_High_Alarm(Latch)" has its next '_' after index 3 at 4, which gives AI channel 3
        /// with hilo 1. The latch is cleared after the message box is closed.
        /// </summary>
        private void doAlarmView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            string str = e.Node.Text;
            Var.waitFlag = true;
            if(Var.waitReady())
            {
                // "Normal DO" is tested first; DO labels never contain "Latch", so only alarm
                // children reach the second branch.
                if (str.IndexOf("Normal DO") >= 0)
                {
                    int doValue = Convert.ToInt16(str.Substring(3, str.IndexOf(' ') - 3));

                    // The status of a normal output is flipped between 0 and 1; alarm outputs keep
                    // their status, but UpdateOutputDO is still called.
                    if (doAlarmMap[doValue].isAlarmDO == false)
                        doAlarmMap[doValue].status = (short)(1 - doAlarmMap[doValue].status);
                    this.UpdateOutputDO(doValue);

                }
                else if (str.IndexOf("Latch") >= 0)
                {
                    short chIndex = Convert.ToInt16(str.Substring(3, str.IndexOf('_', 3) - 3));
                    short hilo = 0;
                    if (str.IndexOf("High") >= 0)
                    {
                        hilo = 1;
                    }
                    else
                    {
                        hilo = 0;
                    }

                    MessageBox.Show("Clear " + e.Node.Text, "Information");
                    this.ClearAlarmLatch(chIndex, hilo);
                }
                // Toggling the root and then calling ExpandAll always leaves the whole tree
                // expanded after a click.
                doAlarmView.Nodes[0].Toggle();
                doAlarmView.ExpandAll();
            
            }
          
            Var.waitFlag = false;
        }

        /// <summary>
        /// The mask covers only non-alarm outputs. Example: statuses {1,1,1} with DO 1 as an alarm
        /// output give 1 + 4 = 5. Protocol 0 writes the whole mask with channel -1, or stores it in
        /// doValue when offline and returns 0. Other protocols write only doIndex with its own
        /// status.
        /// </summary>
        private short UpdateOutputDO(int doIndex)
        {
            short ret = 0;
            short statusValue = 0;

            for (int i = 0; i < DOCh; i++)
            {
                if (doAlarmMap[i].isAlarmDO == false)
                    statusValue += (short)(doAlarmMap[i].status << i);
            }

            CmdDebug eachCmd = new CmdDebug("UpdateOutputDO");
            if (gIO.useProtocol == 0)
            {
                if (!gIO.isOffline)
                    ret = AIProtocol.SetAI_DOOutput(gIO, ref eachCmd, -1, statusValue);
                else
                    doValue = (ushort)statusValue;
            }
            else
            {
                ret = AIProtocol.SetAI_DOOutput(gIO, ref eachCmd, (short)doIndex, doAlarmMap[doIndex].status);
            }
            return ret;
        }

        /// <summary>
        /// Online, it reads the packed status and the per-channel bytes, and caches the packed
        /// value only on success. Offline, it unpacks doValue instead. Either way, the per-channel
        /// bytes are then copied into every doAlarmMap status.
        /// </summary>
        private short DOReadBack()
        {
            short ret = 0;
            short statusValue = 0;
            byte[] status = new byte[DOCh];
            CmdDebug eachCmd = new CmdDebug("ReadDO");
            if (!gIO.isOffline)
            {
                ret = AIProtocol.GetMulti_AI_DOStatus(gIO, ref eachCmd, ref statusValue, status);
                if (ret == (short)Var.ErrorCode.Success)
                {
                    doValue = (ushort)statusValue;
                }
            }
            else
            {
                Protocol.toBinary(doValue, DOCh, status);
            }

            for (int i = 0; i < DOCh; i++)
            {
                 doAlarmMap[i].status = status[i];
            }
            return ret;
        }
     
        #region LANNOTRA.ComponentSDK generate code
        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components container, when one exists, only on an explicit
            // dispose; the base class then disposes the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Windows Form 設計工具所需的方法 - 請勿
        /// 使用程式碼編輯器修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiDOAlarmCtrl));
            this.doAlarmView = new System.Windows.Forms.TreeView();
            this.imgList = new System.Windows.Forms.ImageList();
            this.rdoSA = new System.Windows.Forms.RadioButton();
            this.rdoPO = new System.Windows.Forms.RadioButton();
            this.rdoDO = new System.Windows.Forms.RadioButton();
            this.btnSetSafeValue = new System.Windows.Forms.Button();
            this.btnSetPowerOn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // doAlarmView
            // 
            this.doAlarmView.ImageIndex = 0;
            this.doAlarmView.ImageList = this.imgList;
            this.doAlarmView.Location = new System.Drawing.Point(3, 4);
            this.doAlarmView.Name = "doAlarmView";
            this.doAlarmView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("DO/Alarm")});
            this.doAlarmView.SelectedImageIndex = 0;
            this.doAlarmView.Size = new System.Drawing.Size(460, 247);
            this.doAlarmView.TabIndex = 74;
            this.doAlarmView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.doAlarmView_AfterSelect);
            // 
            // imgList
            // 
            this.imgList.Images.Clear();
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
            this.imgList.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
            // 
            // rdoSA
            // 
            this.rdoSA.Location = new System.Drawing.Point(158, 296);
            this.rdoSA.Name = "rdoSA";
            this.rdoSA.Size = new System.Drawing.Size(165, 23);
            this.rdoSA.TabIndex = 73;
            this.rdoSA.Text = "Read Safe Value";
            // 
            // rdoPO
            // 
            this.rdoPO.Location = new System.Drawing.Point(160, 278);
            this.rdoPO.Name = "rdoPO";
            this.rdoPO.Size = new System.Drawing.Size(165, 19);
            this.rdoPO.TabIndex = 72;
            this.rdoPO.Text = "Read Power On Value";
            // 
            // rdoDO
            // 
            this.rdoDO.Checked = true;
            this.rdoDO.Location = new System.Drawing.Point(160, 257);
            this.rdoDO.Name = "rdoDO";
            this.rdoDO.Size = new System.Drawing.Size(84, 20);
            this.rdoDO.TabIndex = 71;
            this.rdoDO.Text = "Read DO";
            // 
            // btnSetSafeValue
            // 
            this.btnSetSafeValue.Location = new System.Drawing.Point(3, 293);
            this.btnSetSafeValue.Name = "btnSetSafeValue";
            this.btnSetSafeValue.Size = new System.Drawing.Size(149, 26);
            this.btnSetSafeValue.TabIndex = 70;
            this.btnSetSafeValue.Text = "Set [Safe Value]";
            this.btnSetSafeValue.Click += new System.EventHandler(this.btnSetSafeValue_Click);
            // 
            // btnSetPowerOn
            // 
            this.btnSetPowerOn.Location = new System.Drawing.Point(2, 261);
            this.btnSetPowerOn.Name = "btnSetPowerOn";
            this.btnSetPowerOn.Size = new System.Drawing.Size(152, 26);
            this.btnSetPowerOn.TabIndex = 69;
            this.btnSetPowerOn.Text = "Set [Power On Value]";
            this.btnSetPowerOn.Click += new System.EventHandler(this.btnSetPowerOn_Click);
            // 
            // MultiDOAlarmCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.doAlarmView);
            this.Controls.Add(this.rdoSA);
            this.Controls.Add(this.rdoPO);
            this.Controls.Add(this.rdoDO);
            this.Controls.Add(this.btnSetSafeValue);
            this.Controls.Add(this.btnSetPowerOn);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "MultiDOAlarmCtrl";
            this.Size = new System.Drawing.Size(480, 322);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }//Class
}//Name space
