/*
 * Shows and edits the settings of one analog input module and displays its live readings, all
 * through the shared CIO object gIO and the Protocol and AIProtocol helpers. The settings are
 * per-channel enable bits, per-channel type codes, a moving-average window and per-channel
 * cold-junction offsets. The constructor reads each setting from the module in a fixed order and
 * fills the designer controls and the controls it builds at run time. The user-facing handlers
 * send one change, wrapped in Var.waitFlag and Var.waitReady, and then read the value back, so the
 * panel shows what the module holds. The activated flag is cleared while code itself sets
 * checkboxes or combo selections, so those changes are not sent back. The public UpdateAI
 * refreshes the readings and cold-junction temperatures. LoadUIText and GetUIText walk the control
 * tree to replace texts from gIO.uiName and gIO.uiValue, and to record layout into gIO.ui.
 */
namespace LANNOTRA
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using System.Reflection;

    /// <summary>
    /// Settings and live-reading panel for one analog input module. Every channel arrays here holds
    /// 16 entries, but only the first gIO.module.aiCh of them are ever read from or written to the
    /// module.
    /// </summary>
    public class usbAICtrl : UserControl
    {
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose passes straight to
        /// the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CheckBox ckCh00;
        private ComboBox cboType00;
        private Label lbVa00;
        private Label label2;
        private TextBox txtAvg;
        private Label label3;
        private Label lbVa01;
        private ComboBox cboType01;
        private CheckBox ckCh01;
        private Label lbVa02;
        private ComboBox cboType03;
        private CheckBox ckCh02;
        private Label lbVa03;
        private ComboBox cboType04;
        private CheckBox ckCh03;
        private Label lbVa04;
        private ComboBox cboType05;
        private CheckBox ckCh04;
        private Label lbVa05;
        private ComboBox cboType06;
        private CheckBox ckCh05;
        private Label lbVa06;
        private ComboBox cboType07;
        private CheckBox ckCh06;
        private Label lbVa07;
        private ComboBox cboType02;
        private CheckBox ckCh07;
        private Button btnSetAll;
        private Label lbVa15;
        private ComboBox cboType10;
        private CheckBox ckCh15;
        private Label lbVa14;
        private ComboBox cboType15;
        private CheckBox ckCh14;
        private Label lbVa13;
        private ComboBox cboType14;
        private CheckBox ckCh13;
        private Label lbVa12;
        private ComboBox cboType13;
        private CheckBox ckCh12;
        private Label lbVa11;
        private ComboBox cboType12;
        private CheckBox ckCh11;
        private Label lbVa10;
        private ComboBox cboType11;
        private CheckBox ckCh10;
        private Label lbVa09;
        private ComboBox cboType09;
        private CheckBox ckCh09;
        private Label lbVa08;
        private ComboBox cboType08;
        private CheckBox ckCh08;
        private Button btnAvg;
        private Label lbCJCV15;
        private Label lbCJCV14;
        private Label lbCJCV13;
        private Label lbCJCV12;
        private Label lbCJCV11;
        private Label lbCJCV10;
        private Label lbCJCV09;
        private Label lbCJCV08;
        private Label lbCJCV07;
        private Label lbCJCV06;
        private Label lbCJCV05;
        private Label lbCJCV04;
        private Label lbCJCV03;
        private Label lbCJCV02;
        private Label lbCJCV01;
        private Label lbCJCV00;
        private Label label19;
        private Label label20;
        private Label label21;
        private Label lbChCJC;
        /// <summary>
        /// Static, so the last mask read is shared by every instance of this control.
        /// GetChannelStatus shadows it with a local before copying the result here.
        /// </summary>
        private static uint channelStatus = 0;
        /// <summary>
        /// Shared with the rest of the program. It carries the module description (aiCh, ID,
        /// Firmware), the type-code arrays, the FF and useProtocol settings and the quit flag, and
        /// every protocol call here receives it.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Filled in the constructor from the executing assembly's name. assemVer below gets that
        /// assembly's version string.
        /// </summary>
        public string assemName = String.Empty;
        public string assemVer = String.Empty;
        public string protoVer = String.Empty;
        public byte[] channelTypeCode;
        /// <summary>
        /// Copied once from gIO.isOffline in the constructor. Later changes to gIO.isOffline are
        /// not picked up.
        /// </summary>
        private bool OffLineFlag = false;
        /// <summary>
        /// Copied from the constructor's ifMulti argument and pushed into gIO.multiTypeCode at the
        /// same time.
        /// </summary>
        private bool ifMultiTypeCode = false;
        private short[] hArray;
        private float[] fArray;
        /// <summary>
        /// Allocated with aiCh entries in the constructor, and this is the array UpdateAI returns.
        /// The local of the same name in GetChTypeCode hides it.
        /// </summary>
        private byte[] chTypeCode;
        /// <summary>
        /// One byte per active channel, 1 for enabled and 0 for disabled. GetChannelStatus fills it
        /// after a successful read, and UpdateAI uses it to decide which labels to fill or blank.
        /// </summary>
        private byte[] chEnableBit;
        /// <summary>
        /// A guard flag. GetChannelStatus, InitChTypeCode and GetChTypeCode clear it while they set
        /// control values. SetChannelTypeCode, SetChEnableStatus and btnAll_Click do nothing while
        /// it is false.
        /// </summary>
        private bool activated = false;
        /// <summary>
        /// True only while btnSetAll_Click runs, and cleared on each of its exit paths.
        /// </summary>
        public bool setAsCh0 = false;
        private Button btnAll;
        private Label label1;
        /// <summary>
        /// These three arrays are built by InitAI and hold 16 entries each. Element i belongs to
        /// channel i, so an index from a Tag or a loop counter can address them directly.
        /// </summary>
        private CheckBox[] ckCh;
        private ComboBox[] cboType;
        private Label[] lbAI;

        /// <summary>
        /// Created at run time by InitCJC, always 16 of each, one row per channel.
        /// </summary>
        private Button[] setCJC;
        private Button[] upCJC;
        private Button[] downCJC;
        private TextBox[] txtCHCJC;

        /// <summary>
        /// The order of steps matters. InitializeComponent must run before InitAI, because InitAI
        /// builds the ckCh, cboType and lbAI arrays from designer fields. Those arrays must exist
        /// before GetChannelStatus and InitChTypeCode use them. InitCJC must run before the offset
        /// loop below, because the loop writes into txtCHCJC.
        /// </summary>
        public usbAICtrl(CIO io, bool ifMulti, byte[] supportChTypeCode, byte[] useChannelType)
        {
            // Only the name and version of the executing assembly are kept. The Assembly object
            // itself is not stored.
            Assembly oAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            AssemblyName oAssemblyName = oAssembly.GetName();

            this.assemName = oAssemblyName.Name;

            this.assemVer = oAssemblyName.Version.ToString();

            // Creates every designer control. Nothing below may touch a designer field before this
            // call.
            InitializeComponent();
            this.gIO = io;
            this.OffLineFlag = this.gIO.isOffline;
            this.ifMultiTypeCode = ifMulti;
            // Pushed into the shared gIO so code holding gIO sees the same setting as this
            // control.
            this.gIO.multiTypeCode = this.ifMultiTypeCode;
            // Both type-code arrays start all zero. The first read of any nonzero code therefore
            // differs from preAITypeCode and sets gIO.chTypeCodeChanged.
            this.gIO.useAITypeCode = new byte[this.gIO.module.aiCh];
            this.gIO.preAITypeCode = new byte[this.gIO.module.aiCh];
            this.chTypeCode = new byte[this.gIO.module.aiCh];
            this.chEnableBit = new byte[this.gIO.module.aiCh];
            // Needs only txtAvg, so it can run before the channel arrays exist.
            this.GetAvg();
            InitAI(this.gIO.module.aiCh);
            InitCJC(this.gIO.module.aiCh);
            // Besides filling the checkboxes and chEnableBit, this sets activated to true after
            // its read, before InitChTypeCode clears it again.
            GetChannelStatus();
            // Fills the type combo boxes and selects each channel's current code. While it runs,
            // activated is false, so those selections are not sent back to the module.
            this.InitChTypeCode(supportChTypeCode);
            CmdDebug cmdDebug = new CmdDebug("");
            short ret = -1;
            float[] cjcOffset = new float[this.gIO.module.aiCh];
            // One call fills cjcOffset with one value per active channel, which the loop below
            // copies into the offset boxes.
            ret = AIProtocol.GetAllCJCOffset(this.gIO, ref cmdDebug, cjcOffset);
            // If the bulk offset read fails, every offset box keeps the "+00.0" placeholder that
            // InitCJC gave it.
            if (ret == (short)ErrorCode.NoError)
            {
                // AICh returns gIO.module.aiCh, the same length used for cjcOffset, so the index
                // stays within both arrays.
                for (short idx = 0; idx < this.AICh; idx++)
                {
                    // Shown with one decimal, the same format GetChCJCOffset uses after a change.
                    this.txtCHCJC[idx].Text = Utility.Float2Str(cjcOffset[idx], 1, 1);
                }
            }
        }

        /// <summary>
        /// Standard control disposal. The child controls created in InitCJC are in base.Controls,
        /// so the base class disposes them along with the designer controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sends the moving-average window typed by the user. Text that is not a number or does
        /// not fit in a short is ignored. On success the value is read back, so the
        /// box shows what the module stored.
        /// </summary>
        private void btnAvg_Click(object sender, EventArgs e)
        {
            // TryParse rejects empty text, non-numeric text and values outside -32768 to 32767.
            // For example, "abc" or "40000" returns at once and nothing is sent.
            short AvgValue;
            if (!Int16.TryParse(txtAvg.Text, out AvgValue))
                return;

            CmdDebug cmdDebug = new CmdDebug("");
            short ret = -1;
            // The parsed value goes out as it is. This method makes no check against the "1 ~ 128"
            // text shown in label3.
            ret = AIProtocol.SetMoveAvg(gIO, ref cmdDebug, AvgValue);
            if (ret == (short)ErrorCode.NoError)
                GetAvg();
        }

        /// <summary>
        /// Fills txtAvg from the module. On failure the box keeps its previous text.
        /// </summary>
        private void GetAvg()
        {
            // The module value is read as an unsigned short, while btnAvg_Click sends a signed
            // short.
            ushort AvgValue = 0;
            CmdDebug cmdDebug = new CmdDebug("");
            short ret = -1;
            // Called from the constructor and after each successful set, so txtAvg reflects the
            // module's stored window.
            ret = AIProtocol.GetMoveAvg(gIO, ref cmdDebug, ref AvgValue);
            if (ret == (short)ErrorCode.NoError)
                txtAvg.Text = AvgValue.ToString();
        }

        /// <summary>
        /// Collects the per-channel designer controls into index-addressed arrays, so element i
        /// always belongs to channel i. Channels 8 to 15 are enabled only when chCnt is exactly 16.
        /// Any other count disables them.
        /// </summary>
        private void InitAI(short chCnt)
        {
            // Local only. UpdateCJCTemper and InitCJC each rebuild the same 16-label list.
            Label[] lbCJC = new Label[16] { lbCJCV00, lbCJCV01, lbCJCV02, lbCJCV03, lbCJCV04, lbCJCV05, lbCJCV06, lbCJCV07, lbCJCV08, lbCJCV09, lbCJCV10, lbCJCV11, lbCJCV12, lbCJCV13, lbCJCV14, lbCJCV15 };

            ckCh = new CheckBox[16] { this.ckCh00, this.ckCh01, this.ckCh02, this.ckCh03, this.ckCh04, this.ckCh05, this.ckCh06, this.ckCh07, this.ckCh08, this.ckCh09, this.ckCh10, this.ckCh11, this.ckCh12, this.ckCh13, this.ckCh14, this.ckCh15 };
            // The array is filled in channel order, not field declaration order, so cboType[i] is
            // the box whose Tag is i.
            cboType = new ComboBox[16] { this.cboType00, this.cboType01, this.cboType02, this.cboType03, this.cboType04, this.cboType05, this.cboType06, this.cboType07, this.cboType08, this.cboType09, this.cboType10, this.cboType11, this.cboType12, this.cboType13, this.cboType14, this.cboType15 };
            lbAI = new Label[16] { this.lbVa00, this.lbVa01, this.lbVa02, this.lbVa03, this.lbVa04, this.lbVa05, this.lbVa06, this.lbVa07, this.lbVa08, this.lbVa09, this.lbVa10, this.lbVa11, this.lbVa12, this.lbVa13, this.lbVa14, this.lbVa15 };


            // The designer already starts rows 8 to 15 disabled. So the else branch restates that
            // state, and only a 16-channel module turns those rows on.
            if (chCnt == 16)
            {
                for (int i = 8; i < 16; i++)
                {
                    this.ckCh[i].Enabled = true;
                    this.cboType[i].Enabled = true;
                    this.lbAI[i].Enabled = true;
                    // lbCJC is local, but its elements are the designer labels themselves, so
                    // enabling them here changes the visible labels.
                    lbCJC[i].Enabled = true;
                }
            }
            else
            {
                for (int i = 8; i < 16; i++)
                {
                    this.ckCh[i].Enabled = false;
                    this.cboType[i].Enabled = false;
                    this.lbAI[i].Enabled = false;
                    lbCJC[i].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Shared SelectedIndexChanged handler for the type combo boxes. It sends the chosen type
        /// code for the channel named in the box's Tag, then reads the code back.
        /// </summary>
        private void SetChannelTypeCode(object sender, EventArgs e)
        {
            // Replaced below with a command named after the channel. The catch therefore reports
            // the command and reply of the channel that failed.
            CmdDebug cmdDebug = new CmdDebug("");
            short ret, ch;
            byte typeCode;
            // Selecting an item in code (InitChTypeCode, GetChTypeCode) also raises
            // SelectedIndexChanged. Those methods clear activated while they do it, and this early
            // return stops such a selection from being sent back to the module.
            if (!this.activated)
                return;
            // waitFlag is raised before waiting and lowered on every path after it, including when
            // waitReady returns false.
            Var.waitFlag = true;
            // Runs the send only when waitReady returns true. Otherwise the selection stays on
            // screen, but nothing reaches the module.
            if (Var.waitReady() == true)
            {
                // Tag holds the channel index as text, for example "3" for cboType03.
                ch = Int16.Parse(((ComboBox)sender).Tag.ToString());

                // The status is assigned here but is never returned or reported. Only the
                // read-back reacts to it.
                ret = 0;
                try
                {
                    // The item text has the form "[XX] name", built in InitChTypeCode. Characters
                    // 1 and 2 are the type code in hex, so "[1A] ..." gives 0x1A = 26. A box with
                    // no selected item throws here, and the catch below reports it.
                    typeCode = Convert.ToByte(this.cboType[ch].Text.Substring(1, 2), 16);
                    cmdDebug = new CmdDebug("SetChTypeCode_" + ch.ToString());

                    // On failure the box keeps the user's selection, even though the module did
                    // not accept it.
                    ret = Protocol.SetChTypeCode(gIO, ref cmdDebug, ch, typeCode);
                    if (ret == (short)ErrorCode.NoError)
                    {
                        // Reading back updates useAITypeCode and preAITypeCode and reselects the
                        // matching item, so the panel reflects what the module actually accepted.
                        GetChTypeCode(ch);
                    }
                }
                catch (Exception ex)
                {
                    // The report includes the command and reply text captured in cmdDebug for this
                    // channel.
                    EventCenter.Raise(ex.Message, "Exception at SetChTypeCode cmd=" + cmdDebug.cmd + "rec=" + cmdDebug.rec);
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Writes the enable mask, bit i for channel i. Returns 0 if an exception was caught.
        /// </summary>
        private short SetChannelStatus(uint status)
        {
            // Returned as is when an exception is caught, since the assignment from the protocol
            // call never happens.
            short ret = 0;
            CmdDebug cmdDebug = new CmdDebug("SetChannelStatus");
            try
            {
                // The whole mask goes out in one call. Channels whose bit is 0 are disabled by the
                // same write.
                ret = Protocol.SetChannelStatus(gIO, ref cmdDebug, status);
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at SetChannelStatus");
            }
            return ret;
        }

        /// <summary>
        /// Fills every active channel's combo box with "[XX] name" entries, one per supported code,
        /// then selects each channel's current code as read from the module.
        /// </summary>
        private void InitChTypeCode(byte[] supportTypeCode)
        {
            // Only the first aiCh boxes get items. On an 8-channel module, boxes 8 to 15 stay
            // empty and disabled.
            for (int i = 0; i < this.gIO.module.aiCh; i++)
            {
                this.cboType[i].Items.Clear();
                for (int k = 0; k < supportTypeCode.Length; k++)
                {
                    // This text format is what every Substring(1, 2) parse in this class depends
                    // on. Changing it breaks type-code parsing everywhere.
                    this.cboType[i].Items.Add("[" + string.Format("{0:X2}", supportTypeCode[k]) + "] " + Var.gsRangeCode[supportTypeCode[k]]);
                }
            }

            // Filled by GetAllChTypeCode with one code per active channel, in channel order.
            byte[] typeCode = new byte[this.gIO.module.aiCh];
            try
            {
                short ret = -1;
                // activated stays false while items are selected below, so SetChannelTypeCode
                // ignores the selection events. If an exception escapes, activated stays false and
                // the type and enable handlers keep ignoring user input.
                this.activated = false;
                CmdDebug cmdDebug = new CmdDebug("GetAllChTypeCode");
                // On a failed read, nothing below the if runs. The boxes keep their items with no
                // selection, and useAITypeCode stays all zero.
                ret = Protocol.GetAllChTypeCode(gIO, ref cmdDebug, typeCode);
                if (ret == (short)ErrorCode.NoError)
                {
                    for (short ch = 0; ch < this.gIO.module.aiCh; ch++)
                    {
                        // Reset for each channel, so a missing code on one channel does not affect
                        // the next.
                        bool isFind = false;
                        // useAITypeCode is what UpdateAI passes to ReadAI_All and uses for
                        // formatting, so it must match the module.
                        this.gIO.useAITypeCode[ch] = typeCode[ch];
                        // preAITypeCode holds the last code seen. chTypeCodeChanged is only ever
                        // set true here, never cleared.
                        if (this.gIO.preAITypeCode[ch] != this.gIO.useAITypeCode[ch])
                        {
                            this.gIO.preAITypeCode[ch] = this.gIO.useAITypeCode[ch];
                            this.gIO.chTypeCodeChanged = true;
                        }

                        // A linear search over the items, comparing the parsed hex prefix with the
                        // module's code. The first match is selected.
                        for (int i = 0; i < this.cboType[ch].Items.Count; i++)
                        {
                            string chName = (string)this.cboType[ch].Items[i];
                            if (Convert.ToByte(chName.Substring(1, 2), 16) == typeCode[ch])
                            {
                                this.cboType[ch].SelectedIndex = i;
                                isFind = true;
                                break;
                            }
                        }
                        // A code missing from the supported list leaves that box's selection
                        // unchanged and shows a message. The loop continues with the next channel.
                        if (!isFind)
                            MessageBox.Show(this.gIO.module.ID + "has not channel type " + string.Format("{0:X2}h", typeCode[ch]), "Error");
                    }
                }
                // Set even when the read failed, so user changes are accepted again.
                this.activated = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads one channel's type code, records it in useAITypeCode and change-tracks it against
        /// preAITypeCode, then selects the matching combo item. activated is cleared meanwhile so the
        /// selection is not sent back.
        /// </summary>
        private void GetChTypeCode(short chIndex)
        {
            short ret = -1;
            bool isFind = false;
            // This local hides the chTypeCode field, so the field is not touched here.
            byte chTypeCode = 0;
            try
            {
                this.activated = false;
                CmdDebug cmdDebug = new CmdDebug("GetChTypeCode_" + chIndex.ToString());

                // Reads the single channel named by chIndex. The other channels' entries in
                // useAITypeCode and preAITypeCode stay as they are.
                ret = Protocol.GetChTypeCode(gIO, ref cmdDebug, chIndex, ref chTypeCode);
                if (ret == (short)ErrorCode.NoError)
                {
                    this.gIO.useAITypeCode[chIndex] = chTypeCode;
                    if (this.gIO.preAITypeCode[chIndex] != this.gIO.useAITypeCode[chIndex])
                    {
                        this.gIO.preAITypeCode[chIndex] = this.gIO.useAITypeCode[chIndex];
                        this.gIO.chTypeCodeChanged = true;
                    }

                    // Uses the same "[XX] name" parsing as InitChTypeCode, so the item format must
                    // stay the same for both.
                    for (int i = 0; i < this.cboType[chIndex].Items.Count; i++)
                    {
                        string chName = (string)this.cboType[chIndex].Items[i];
                        if (Convert.ToByte(chName.Substring(1, 2), 16) == chTypeCode)
                        {
                            this.cboType[chIndex].SelectedIndex = i;
                            isFind = true;
                            break;
                        }
                    }
                    if (!isFind)
                        MessageBox.Show(this.gIO.module.ID + "has not channel type " + string.Format("{0:X2}h", chTypeCode), "Error");
                }
                // Restored after a successful read and after a failed one. An exception skips it
                // and leaves activated false.
                this.activated = true;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetChTypeCode");
            }
        }

        /// <summary>
        /// Reads all channels in one call and formats each enabled channel's label. A disabled
        /// channel is blanked. The returned array is the chTypeCode field allocated in the
        /// constructor.
        /// </summary>
        public byte[] UpdateAI()
        {
            // Replaced by the array ReadAI_All returns. Each entry is the status of one channel.
            short[] retCode = new short[this.gIO.module.aiCh];
            int[] intArray = new int[32];
            float[] floatArray = new float[32];
            CmdDebug cmdDebug = new CmdDebug("ReadAI");
            // fData receives the converted readings and iData the raw values, one entry per active
            // channel.
            float[] fData = new float[this.gIO.module.aiCh];
            short[] iData = new short[this.gIO.module.aiCh];
            short no = 0;

            // Only the low two bits of FF are used, giving a format value from 0 to 3. Format 2
            // shows the raw value as 4 hex digits followed by the reading in brackets.
            byte fF = (byte)(this.gIO.FF & 3);

            // One bulk read per call. The current type codes are passed in so each channel's value
            // is converted for its own type.
            retCode = AIProtocol.ReadAI_All(gIO, ref cmdDebug, (short)fF, gIO.useAITypeCode, fData, iData);

            for (short chIdx = 0; chIdx < this.gIO.module.aiCh; chIdx++)
            {
                // When quit is set, the loop stops early. Labels of the remaining channels keep
                // their previous text.
                if (this.gIO.quit == true)
                    break;

                // The start value is overwritten on the next line by the channel's current code.
                byte typeCode = (byte)0xE;
                typeCode = this.gIO.useAITypeCode[chIdx];

                // chEnableBit is filled by GetChannelStatus, 1 meaning the channel is enabled.
                if (chEnableBit[chIdx] == 1)
                {
                    if (retCode[chIdx] == (short)ErrorCode.NoError)
                    {
                        // Example: raw 0x0123 and reading 25.3 on a type other than 0x18 give
                        // "0123 [+25.3]". A raw value of -1 prints as "FFFF", because X4 shows the
                        // short's two's-complement bits.
                        if (fF == 2)
                        {
                            // Non-negative readings get an explicit "+". Negative readings already
                            // carry their minus sign from the formatter.
                            if (fData[chIdx] >= (float)0)
                            {
                                // Type code 0x18 is shown with two decimals. All other types use
                                // one.
                                if (typeCode == 0X18)
                                    lbAI[chIdx].Text = string.Format("{0:X4}", iData[chIdx]) + " [+" + Utility.Float2Str(fData[chIdx], 1, 2) + "]";

                                else
                                    lbAI[chIdx].Text = string.Format("{0:X4}", iData[chIdx]) + " [+" + Utility.Float2Str(fData[chIdx], 1, 1) + "]";
                            }
                            else
                            {
                                if (typeCode == 0X18)
                                    lbAI[chIdx].Text = string.Format("{0:X4}", iData[chIdx]) + " [" + Utility.Float2Str(fData[chIdx], 1, 2) + "]";
                                else
                                    lbAI[chIdx].Text = string.Format("{0:X4}", iData[chIdx]) + " [" + Utility.Float2Str(fData[chIdx], 1, 1) + "]";
                            }
                        }
                        else
                        {
                            // Any format other than 2 (0, 1 or 3) ends up here. It shows only the
                            // reading, without the raw value.
                            if (fData[chIdx] >= (float)0)
                            {
                                // With useProtocol 1 or higher, the value is divided by the
                                // per-type factor Var.gMEnginSize[typeCode] before display. With
                                // protocol 0 it is shown as received.
                                if (gIO.useProtocol >= 1)
                                {
                                    if (retCode[chIdx] == (short)ErrorCode.NoError)
                                    {
                                        // Example: a reading of 253 with a factor of 10 in
                                        // gMEnginSize for this type gives 25.3, shown as "+25.3".
                                        if (typeCode == 0X18)
                                            lbAI[chIdx].Text = string.Format("+{0}", Utility.Float2Str((float)(fData[chIdx] / Var.gMEnginSize[typeCode]), 1, 2));
                                        else
                                            lbAI[chIdx].Text = string.Format("+{0}", Utility.Float2Str((float)(fData[chIdx] / Var.gMEnginSize[typeCode]), 1, 1));


                                    }
                                }
                                else
                                {

                                    if (typeCode == 0X18)
                                        lbAI[chIdx].Text = string.Format("+{0}", Utility.Float2Str(fData[chIdx], 1, 2));
                                    else
                                    {
                                        lbAI[chIdx].Text = string.Format("+{0}", Utility.Float2Str(fData[chIdx], 1, 1));
                                    }
                                }
                            }
                            else
                            {
                                // Example: a reading of -253 with a factor of 10 shows as "-253
                                // [-25.3]". The first number uses float.ToString, not Float2Str.
                                if (gIO.useProtocol >= 1)
                                {
                                    // Negative readings under this protocol show the unscaled
                                    // value followed by the scaled one in brackets.
                                    if (typeCode == 0X18)
                                        lbAI[chIdx].Text = string.Format("{0} [{1}]", fData[chIdx], Utility.Float2Str((float)(fData[chIdx] / Var.gMEnginSize[typeCode]), 1, 2));
                                    else
                                        lbAI[chIdx].Text = string.Format("{0} [{1}]", fData[chIdx], Utility.Float2Str((float)(fData[chIdx] / Var.gMEnginSize[typeCode]), 1, 1));
                                }
                                else
                                {
                                    // With protocol 0, a negative reading is shown unscaled, with
                                    // its own minus sign and no brackets.
                                    if (typeCode == 0X18)
                                        lbAI[chIdx].Text = string.Format("{0}", Utility.Float2Str(fData[chIdx], 1, 2));
                                    else
                                        lbAI[chIdx].Text = string.Format("{0}", Utility.Float2Str(fData[chIdx], 1, 1));
                                }
                            }
                        }
                    }
                    else
                    {
                        // ExceedInputRange and UnderInputRange both show dashes. Any other failure code leaves
                        // the label's previous text in place.
                        if (retCode[chIdx] == (short)ErrorCode.ExceedInputRange)
                        {
                            // A reading above the input range and one below it look the same on
                            // screen.
                            lbAI[chIdx].Text = "- - - -";
                        }
                        else
                        {
                            if (retCode[chIdx] == (short)ErrorCode.UnderInputRange)
                            {
                                lbAI[chIdx].Text = "- - - -";

                            }
                        }
                    }
                }
                else
                {
                    // A disabled channel is blanked on every call, whatever the read returned for
                    // it.
                    lbAI[chIdx].Text = "";
                }
                // Runs inside the channel loop, so each UpdateAI call issues aiCh CJC temperature
                // reads.
                UpdateCJCTemper();

            }
            // Returns the field allocated in the constructor. Nothing in UpdateAI writes into it.
            return chTypeCode;
        }

        /// <summary>
        /// Reads all cold-junction temperatures in one call. If that call fails, every active
        /// channel's label shows "Error", not only the channel that failed.
        /// </summary>
        public void UpdateCJCTemper()
        {
            // Rebuilt on each call. Only the first aiCh entries are written below.
            Label[] lbCJC = new Label[16] { lbCJCV00, lbCJCV01, lbCJCV02, lbCJCV03, lbCJCV04, lbCJCV05, lbCJCV06, lbCJCV07, lbCJCV08, lbCJCV09, lbCJCV10, lbCJCV11, lbCJCV12, lbCJCV13, lbCJCV14, lbCJCV15 };

            // Sized to the active channel count. GetCJCTemp fills one temperature per channel.
            float[] cjcTempValue = new float[this.gIO.module.aiCh];
            short ret = 0;
            CmdDebug smdDebug = new CmdDebug("Read _CJC Temperature");
            // One read covers all channels. The single return value decides between numbers and
            // "Error" for every label.
            ret = AIProtocol.GetCJCTemp(gIO, ref smdDebug, cjcTempValue);
            // Labels past aiCh keep their designer text "-".
            for (short i = 0; i < this.gIO.module.aiCh; i++)
            {
                if (ret == (short)ErrorCode.NoError)
                    lbCJC[i].Text = Utility.Float2Str(cjcTempValue[i], 1, 1);
                else
                    lbCJC[i].Text = "Error";
            }
        }

        /// <summary>
        /// Reads the enable mask, stores it in the static channelStatus, and mirrors it into
        /// chEnableBit and the checkboxes. activated is cleared while checkboxes are set. If an
        /// exception is thrown, activated stays false.
        /// </summary>
        private short GetChannelStatus()
        {
            // Returned to the caller. If the call throws, it stays at its start value.
            short ret = 0;
            uint channelStatus = 0;

            // One 0/1 byte per active channel, filled by toBinary from the mask.
            byte[] status = new byte[this.gIO.module.aiCh];
            CmdDebug cmdDebug = new CmdDebug("GetChannelStatus");
            try
            {
                this.activated = false;
                // Reads the mask into the local. The static field changes only when the read
                // succeeds, so a failure leaves the last good mask in place.
                ret = Protocol.GetChannelStatus(gIO, ref cmdDebug, ref channelStatus);
                if (ret == (short)ErrorCode.NoError)
                {
                    usbAICtrl.channelStatus = channelStatus;
                    // toBinary expands the mask into one 0/1 byte per channel. For example, mask 5
                    // with 8 channels gives 1,0,1,0,0,0,0,0.
                    Protocol.toBinary(usbAICtrl.channelStatus, gIO.module.aiCh, status);

                    // Setting Checked from code does not raise Click, the event the checkboxes are
                    // wired to. This loop alone would not send anything back, but activated is
                    // cleared anyway.
                    for (short i = 0; i < gIO.module.aiCh; i++)
                    {
                        this.chEnableBit[i] = status[i];
                        if (status[i] == 1)
                            ckCh[i].Checked = true;
                        else
                            ckCh[i].Checked = false;

                    }
                }
                // Set after a failed read as well. A failure therefore leaves the checkboxes and
                // chEnableBit as they were, and user input is accepted again.
                this.activated = true;
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetChannelStatus");
            }
            return ret;
        }

        /// <summary>
        /// Applies channel 0's selected type code to every channel, reading each one back after a
        /// successful set. setAsCh0 stays true for the duration of the loop.
        /// </summary>
        private void btnSetAll_Click(object sender, EventArgs e)
        {
            // Raised before waitReady, so it is true even when waitReady returns false and no
            // channel is sent.
            this.setAsCh0 = true;
            short ret, ch;
            // Wraps the whole loop. The read-back inside does not touch waitFlag, so it stays
            // raised until the end.
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                ret = 0;

                // Parsed from the "[XX] name" text of channel 0's box. An empty selection throws
                // here, and the catch below reports it, clears the flags and returns.
                byte typeCode;
                try
                {
                    // Read from the designer field cboType00, which is the same box as cboType[0].
                    typeCode = Convert.ToByte(this.cboType00.Text.Substring(1, 2), 16);
                }
                catch (Exception ex)
                {
                    EventCenter.Raise(ex.Message, "Exception at SetAllChTypeCode");
                    Var.waitFlag = false;
                    this.setAsCh0 = false;
                    return;
                }

                // Channel 0 is included, so it is written with its own code and read back as well.
                for (ch = 0; ch < this.gIO.module.aiCh; ch++)
                {
                    CmdDebug cmdDebug = new CmdDebug("SetChTypeCode_" + ch.ToString());
                    // A failed set for one channel does not stop the loop. That channel is simply
                    // not read back.
                    ret = Protocol.SetChTypeCode(gIO, ref cmdDebug, ch, typeCode);
                    if (ret == (short)ErrorCode.NoError)
                    {
                        // Each read-back reselects that channel's combo item. activated is false
                        // during the read-back, so the new selection is not sent a second time.
                        GetChTypeCode(ch);
                    }
                }
            }
            // Reached after the loop, or at once when waitReady is false. The early return in the
            // catch clears both flags itself.
            Var.waitFlag = false;
            this.setAsCh0 = false;
        }

        /// <summary>
        /// Builds a text box plus "+" and "-" buttons for each of the 16 rows, aligned with that
        /// row's CJC label. Only when aiCh is 8 are rows 8 to 15 disabled.
        /// </summary>
        private void InitCJC(int aiCh)
        {
            // Used only to take each row's Top, so the created controls line up with the
            // temperature labels.
            Label[] lbCJC = new Label[16] { lbCJCV00, lbCJCV01, lbCJCV02, lbCJCV03, lbCJCV04, lbCJCV05, lbCJCV06, lbCJCV07, lbCJCV08, lbCJCV09, lbCJCV10, lbCJCV11, lbCJCV12, lbCJCV13, lbCJCV14, lbCJCV15 };

            try
            {
                int w = 330;
                int h = 30;

                int x = 0;
                int y = 20;

                int dx = 18;
                int dy = 18;

                // Always 16 entries, whatever aiCh is. On an 8-channel module, rows 8 to 15 still
                // exist but are disabled below.
                this.setCJC = new Button[16];
                this.upCJC = new Button[16];
                this.downCJC = new Button[16];
                this.txtCHCJC = new TextBox[16];
                // Creates all 16 rows. Indexes 0 to 15 of txtCHCJC, upCJC and downCJC always hold
                // a control afterwards.
                for (int ch = 0; ch < 16; ch++)
                {
                    // The row starts 10 px right of the offset header. Along the row come a 55 px
                    // box, a 5 px gap, then 20 px buttons each followed by a 1 px gap.
                    x = this.lbChCJC.Left + 10;
                    // Each row takes its y from the matching CJC temperature label, so moving a
                    // label in the designer moves its offset row too.
                    y = lbCJC[ch].Top;
                    this.txtCHCJC[ch] = new TextBox();
                    this.txtCHCJC[ch].Width = 55;
                    this.txtCHCJC[ch].Height = 20;

                    // Boxes are named CJC0 to CJC15, "+" buttons CP0 to CP15 and "-" buttons CN0
                    // to CN15. GetUIText records these names.
                    this.txtCHCJC[ch].Name = "CJC" + ch.ToString();
                    // This text stays on screen if the constructor's bulk offset read fails.
                    this.txtCHCJC[ch].Text = "+00.0";
                    this.txtCHCJC[ch].TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                    this.txtCHCJC[ch].Location = new Point(x, y);

                    // Added to this control's own Controls, so LoadUIText and GetUIText visit
                    // these controls as top-level children.
                    base.Controls.Add(this.txtCHCJC[ch]);
                    x = x + this.txtCHCJC[ch].Width + 5;

                    this.upCJC[ch] = new Button();
                    this.upCJC[ch].Width = 20;
                    this.upCJC[ch].Height = 20;

                    this.upCJC[ch].Name = "CP" + ch.ToString();
                    // Tag carries the channel index that upEvent and dwonEvent parse back.
                    this.upCJC[ch].Tag = ch;
                    this.upCJC[ch].Text = "+";
                    this.upCJC[ch].Font = new Font("Arial", 7, FontStyle.Regular);
                    this.upCJC[ch].Location = new Point(x, y);
                    base.Controls.Add(this.upCJC[ch]);
                    this.upCJC[ch].Click += new System.EventHandler(this.upEvent);
                    x = x + this.upCJC[ch].Width + 1;

                    this.downCJC[ch] = new Button();
                    this.downCJC[ch].Width = 20;
                    this.downCJC[ch].Height = 20;

                    this.downCJC[ch].Name = "CN" + ch.ToString();
                    this.downCJC[ch].Text = "-";
                    this.downCJC[ch].Font = new Font("Arial", 7, FontStyle.Regular);
                    this.downCJC[ch].Tag = ch;
                    this.downCJC[ch].Location = new Point(x, y);
                    base.Controls.Add(this.downCJC[ch]);
                    this.downCJC[ch].Click += new System.EventHandler(this.dwonEvent);
                    x = x + this.downCJC[ch].Width + 1;

                    // Unlike InitAI, which disables rows 8 to 15 for any count other than 16, only
                    // a count of exactly 8 disables them here. With a count of 12, the type rows
                    // would be off but these offset rows would stay on.
                    if (aiCh == 8)
                    {
                        if (ch >= 8)
                        {
                            this.txtCHCJC[ch].Enabled = false;
                            this.upCJC[ch].Enabled = false;
                            this.downCJC[ch].Enabled = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the loop. Rows after the failing one are not created, and
                // their array slots stay null.
                EventCenter.Raise(ex.Message, "InitAI failed ");
            }
        }

        /// <summary>
        /// Sends the offset typed for one channel, then reads it back so the box shows the stored
        /// value with one decimal. Values of 40 or more are sent as 40. Smaller values, including
        /// negative ones, pass unchanged.
        /// </summary>
        private void SetCJCEvent(short chIndex)
        {
            // The status from the set call is overwritten by the read-back status, and neither is
            // returned.
            short ret = 0;
            float value = 0;
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // Parses whatever the box holds, including text the user typed directly or that
                // upEvent and dwonEvent just wrote.
                value = Utility.Str2Float(this.txtCHCJC[chIndex].Text);
                // Example: 45.3 is sent as 40 and 40 stays 40. Nothing is capped at the low end,
                // so -45 passes unchanged.
                if (value >= 40) value = 40;
                ret = SetChCJCOffset(chIndex, value);
                // Runs even when the set failed, so the box then goes back to the module's stored
                // value.
                ret = GetChCJCOffset(chIndex);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Adds 0.1 to the box's value and sends it. float.ToString may show more digits than one
        /// decimal until the read-back reformats the box.
        /// </summary>
        private void upEvent(object sender, EventArgs e)
        {
            // Declared but never assigned anything other than 0 in this handler.
            short ret = 0;
            float value = 0;

            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // Parsed after waitReady succeeds, so a bad Tag throws while waitFlag is still
                // raised.
                short idx = Int16.Parse(((Button)sender).Tag.ToString());

                value = Utility.Str2Float(this.txtCHCJC[idx].Text);
                // Example: "+00.0" parses to 0, becomes 0.1, and is written back as "0.1" before
                // SetCJCEvent reads and sends it.
                value = value + 0.1F;
                this.txtCHCJC[idx].Text = value.ToString();
                // SetCJCEvent raises and then clears waitFlag itself, so the flag is already false
                // when this handler reaches its own reset.
                SetCJCEvent(idx);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Lowers one channel's cold-junction offset by 0.1 and sends it through SetCJCEvent, as
        /// upEvent does for the "+" button. Example: "+00.5" becomes 0.4 and is sent.
        /// </summary>
        private void dwonEvent(object sender, EventArgs e)
        {
            float value = 0;
            short ret = 0;

            // Unlike upEvent, the Tag is parsed before waiting, so a bad Tag throws before
            // waitFlag is raised.
            short idx = Int16.Parse(((Button)sender).Tag.ToString());
            Var.waitFlag = true;
            if (Var.waitReady() == true)
            {
                // The box text is parsed again inside SetCJCEvent, so what is sent is the value
                // written on the next lines, not this float.
                value = Utility.Str2Float(this.txtCHCJC[idx].Text);
                value = value - 0.1F;
                this.txtCHCJC[idx].Text = value.ToString();
                SetCJCEvent(idx);
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Reads one channel's offset into its box. The box is left unchanged on failure or
        /// exception.
        /// </summary>
        public short GetChCJCOffset(short chIndex)
        {
            // Returned to the caller. If the call throws, it stays 0.
            short ret = 0;
            float cjcOffset = 0.0f;
            string id = this.gIO.module.ID;
            CmdDebug cmdDebug = new CmdDebug("GetChCJC");
            try
            {
                // Reads one channel's offset. On failure the box keeps any value the user just
                // typed or stepped.
                ret = AIProtocol.GetCJCOffset(this.gIO, ref cmdDebug, chIndex, ref cjcOffset);
                if (ret == (short)ErrorCode.NoError)
                    this.txtCHCJC[chIndex].Text = Utility.Float2Str(cjcOffset, 1, 1);
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at GetChCJCOffset");
            }
            return ret;
        }

        /// <summary>
        /// Converts the offset to a scaled short based on the module ID. An ID containing "18" is
        /// checked first and sends tenths, rounding half away from zero before the cast truncates:
        /// 1.26 becomes 13 and -1.26 becomes -13. An ID containing "19" sends hundredths, truncated
        /// toward zero: 0.5 becomes 50. For any other ID nothing is sent and 0 is returned.
        /// </summary>
        public short SetChCJCOffset(short chIndex, float cjcOffset)
        {
            // Returned unchanged when the ID matches neither branch, so nothing reaches the module
            // and no error is reported.
            short ret = 0;
            CmdDebug cmdDebug = new CmdDebug("SetChCJC");
            string id = this.gIO.module.ID;
            // A plain substring test. An ID that contains both "18" and "19" takes this branch.
            if (id.IndexOf("18") >= 0)
            {
                // Tenths, for example 2.04 gives (2.04 + 0.05) * 10 = 20.9, which truncates to 20.
                // A value of exactly 0 takes the else branch: (0 - 0.05) * 10 = -0.5, which
                // truncates to 0.
                if (cjcOffset > 0)
                    ret = AIProtocol.SetCJCOffset(this.gIO, ref cmdDebug, chIndex, (short)(((float)cjcOffset + 0.05) * 10));
                else
                    ret = AIProtocol.SetCJCOffset(this.gIO, ref cmdDebug, chIndex, (short)(((float)cjcOffset - 0.05) * 10));
            }
            else if (id.IndexOf("19") >= 0)
            {
                // Hundredths, for example 1.234 becomes 123.4, which truncates to 123. Both
                // branches compute the same expression, so the sign test has no effect on the
                // value sent.
                if (cjcOffset > 0)
                    ret = AIProtocol.SetCJCOffset(this.gIO, ref cmdDebug, chIndex, (short)((float)cjcOffset * 100));
                else
                    ret = AIProtocol.SetCJCOffset(this.gIO, ref cmdDebug, chIndex, (short)((float)cjcOffset * 100));
            }
            return ret;
        }

        /// <summary>
        /// Wired to this control's Click event in InitializeComponent, and it does nothing.
        /// </summary>
        private void usbAICtrl_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Click handler for the channel checkboxes. It builds the mask from every active checkbox,
        /// not just the clicked one, sends it, then reads it back so the boxes show the module's
        /// state.
        /// </summary>
        private void SetChEnableStatus(object sender, EventArgs e)
        {
            // The status from the set is not checked. The read-back below runs either way and
            // resyncs the checkboxes with the module.
            short ret = 0;
            // Rebuilt from scratch on every click. This local hides the static channelStatus
            // field.
            uint channelStatus = 0;
            // Also stops a click from doing anything while another routine has cleared activated.
            if (!this.activated)
                return;
            Var.waitFlag = true;
            // If waitReady returns false, the clicked checkbox keeps its new state on screen, but
            // nothing is sent or read back.
            if (Var.waitReady() == true)
            {
                // Bit i is set for each checked box. Channels 0 and 2 checked gives 1 + 4 = 5.
                for (int i = 0; i < gIO.module.aiCh; i++)
                {
                    // Only the first aiCh boxes are read. Disabled rows 8 to 15 on an 8-channel
                    // module never add bits.
                    if (ckCh[i].Checked)
                        channelStatus += (uint)(1 << i);
                }
                // Sends the full mask, so a checkbox changed on screen without a later send has
                // its state sent now as well.
                ret = SetChannelStatus(channelStatus);
                // Rewrites every checkbox from the module, and this also undoes a click the module
                // did not accept.
                GetChannelStatus();
            }
            Var.waitFlag = false;
        }

        private void ckEnAll_CheckStateChanged(object sender, EventArgs e)
        {

        }

        private void ckEnAll_CheckStateChanged_1(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets every active channel's bit. 8 channels gives 0xFF and 16 gives 0xFFFF. Nothing is
        /// sent while activated is false.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            // Built as a sum of distinct powers of two, which for n channels equals 2^n - 1.
            uint channelStatus = 0;

            for (int i = 0; i < gIO.module.aiCh; i++)
            {
                // 1 << i is an int shift, giving 1, 2, 4 and so on up to 1 << 15 = 32768 on a
                // 16-channel module.
                channelStatus += (uint)(1 << i);
            }

            short ret = 0;

            // Checked after the mask is built, so a click while activated is false only computes
            // the mask and returns.
            if (this.activated)
            {
                Var.waitFlag = true;
                if (Var.waitReady())
                {
                    // The read-back runs whatever the set returned, so the checkboxes end up
                    // showing the module's actual mask.
                    ret = SetChannelStatus(channelStatus);
                    GetChannelStatus();
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// Designer-built layout. Each channel row has a checkbox, a type combo box and a reading
        /// label, and each Tag holds that row's channel number as text. Rows 8 to 15 and their CJC
        /// labels start disabled. Checkboxes are wired to Click, which code that sets Checked does
        /// not raise. Combo boxes are wired to SelectedIndexChanged, which code that sets the
        /// selection does raise, and that is why the activated guard exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.ckCh00 = new System.Windows.Forms.CheckBox();
            this.cboType00 = new System.Windows.Forms.ComboBox();
            this.lbVa00 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAvg = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbVa01 = new System.Windows.Forms.Label();
            this.cboType01 = new System.Windows.Forms.ComboBox();
            this.ckCh01 = new System.Windows.Forms.CheckBox();
            this.lbVa02 = new System.Windows.Forms.Label();
            this.cboType03 = new System.Windows.Forms.ComboBox();
            this.ckCh02 = new System.Windows.Forms.CheckBox();
            this.lbVa03 = new System.Windows.Forms.Label();
            this.cboType04 = new System.Windows.Forms.ComboBox();
            this.ckCh03 = new System.Windows.Forms.CheckBox();
            this.lbVa04 = new System.Windows.Forms.Label();
            this.cboType05 = new System.Windows.Forms.ComboBox();
            this.ckCh04 = new System.Windows.Forms.CheckBox();
            this.lbVa05 = new System.Windows.Forms.Label();
            this.cboType06 = new System.Windows.Forms.ComboBox();
            this.ckCh05 = new System.Windows.Forms.CheckBox();
            this.lbVa06 = new System.Windows.Forms.Label();
            this.cboType07 = new System.Windows.Forms.ComboBox();
            this.ckCh06 = new System.Windows.Forms.CheckBox();
            this.lbVa07 = new System.Windows.Forms.Label();
            this.cboType02 = new System.Windows.Forms.ComboBox();
            this.ckCh07 = new System.Windows.Forms.CheckBox();
            this.btnSetAll = new System.Windows.Forms.Button();
            this.lbVa15 = new System.Windows.Forms.Label();
            this.cboType10 = new System.Windows.Forms.ComboBox();
            this.ckCh15 = new System.Windows.Forms.CheckBox();
            this.lbVa14 = new System.Windows.Forms.Label();
            this.cboType15 = new System.Windows.Forms.ComboBox();
            this.ckCh14 = new System.Windows.Forms.CheckBox();
            this.lbVa13 = new System.Windows.Forms.Label();
            this.cboType14 = new System.Windows.Forms.ComboBox();
            this.ckCh13 = new System.Windows.Forms.CheckBox();
            this.lbVa12 = new System.Windows.Forms.Label();
            this.cboType13 = new System.Windows.Forms.ComboBox();
            this.ckCh12 = new System.Windows.Forms.CheckBox();
            this.lbVa11 = new System.Windows.Forms.Label();
            this.cboType12 = new System.Windows.Forms.ComboBox();
            this.ckCh11 = new System.Windows.Forms.CheckBox();
            this.lbVa10 = new System.Windows.Forms.Label();
            this.cboType11 = new System.Windows.Forms.ComboBox();
            this.ckCh10 = new System.Windows.Forms.CheckBox();
            this.lbVa09 = new System.Windows.Forms.Label();
            this.cboType09 = new System.Windows.Forms.ComboBox();
            this.ckCh09 = new System.Windows.Forms.CheckBox();
            this.lbVa08 = new System.Windows.Forms.Label();
            this.cboType08 = new System.Windows.Forms.ComboBox();
            this.ckCh08 = new System.Windows.Forms.CheckBox();
            this.btnAvg = new System.Windows.Forms.Button();
            this.lbCJCV15 = new System.Windows.Forms.Label();
            this.lbCJCV14 = new System.Windows.Forms.Label();
            this.lbCJCV13 = new System.Windows.Forms.Label();
            this.lbCJCV12 = new System.Windows.Forms.Label();
            this.lbCJCV11 = new System.Windows.Forms.Label();
            this.lbCJCV10 = new System.Windows.Forms.Label();
            this.lbCJCV09 = new System.Windows.Forms.Label();
            this.lbCJCV08 = new System.Windows.Forms.Label();
            this.lbCJCV07 = new System.Windows.Forms.Label();
            this.lbCJCV06 = new System.Windows.Forms.Label();
            this.lbCJCV05 = new System.Windows.Forms.Label();
            this.lbCJCV04 = new System.Windows.Forms.Label();
            this.lbCJCV03 = new System.Windows.Forms.Label();
            this.lbCJCV02 = new System.Windows.Forms.Label();
            this.lbCJCV01 = new System.Windows.Forms.Label();
            this.lbCJCV00 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.lbChCJC = new System.Windows.Forms.Label();
            this.btnAll = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ckCh00
            // 
            this.ckCh00.Location = new System.Drawing.Point(22, 37);
            this.ckCh00.Name = "ckCh00";
            this.ckCh00.Size = new System.Drawing.Size(78, 22);
            this.ckCh00.TabIndex = 0;
            this.ckCh00.Tag = "0";
            this.ckCh00.Text = "CH:00";
            this.ckCh00.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // cboType00
            // 
            this.cboType00.Location = new System.Drawing.Point(99, 37);
            this.cboType00.Name = "cboType00";
            this.cboType00.Size = new System.Drawing.Size(139, 23);
            this.cboType00.TabIndex = 1;
            this.cboType00.Tag = "0";
            this.cboType00.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // lbVa00
            // 
            this.lbVa00.BackColor = System.Drawing.Color.White;
            this.lbVa00.Location = new System.Drawing.Point(247, 39);
            this.lbVa00.Name = "lbVa00";
            this.lbVa00.Size = new System.Drawing.Size(113, 20);
            this.lbVa00.Text = "-";
            this.lbVa00.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Gray;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(14, 547);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 22);
            this.label2.Text = "Moving Average";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtAvg
            // 
            this.txtAvg.Location = new System.Drawing.Point(140, 547);
            this.txtAvg.Name = "txtAvg";
            this.txtAvg.Size = new System.Drawing.Size(100, 23);
            this.txtAvg.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(247, 548);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 21);
            this.label3.Text = "1 ~ 128";
            // 
            // lbVa01
            // 
            this.lbVa01.BackColor = System.Drawing.Color.White;
            this.lbVa01.Location = new System.Drawing.Point(247, 68);
            this.lbVa01.Name = "lbVa01";
            this.lbVa01.Size = new System.Drawing.Size(113, 20);
            this.lbVa01.Text = "-";
            this.lbVa01.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType01
            // 
            this.cboType01.Location = new System.Drawing.Point(99, 66);
            this.cboType01.Name = "cboType01";
            this.cboType01.Size = new System.Drawing.Size(139, 23);
            this.cboType01.TabIndex = 9;
            this.cboType01.Tag = "1";
            this.cboType01.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh01
            // 
            this.ckCh01.Location = new System.Drawing.Point(22, 66);
            this.ckCh01.Name = "ckCh01";
            this.ckCh01.Size = new System.Drawing.Size(78, 22);
            this.ckCh01.TabIndex = 8;
            this.ckCh01.Tag = "1";
            this.ckCh01.Text = "CH:01";
            this.ckCh01.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa02
            // 
            this.lbVa02.BackColor = System.Drawing.Color.White;
            this.lbVa02.Location = new System.Drawing.Point(247, 97);
            this.lbVa02.Name = "lbVa02";
            this.lbVa02.Size = new System.Drawing.Size(113, 20);
            this.lbVa02.Text = "-";
            this.lbVa02.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType03
            // 
            this.cboType03.Location = new System.Drawing.Point(99, 122);
            this.cboType03.Name = "cboType03";
            this.cboType03.Size = new System.Drawing.Size(139, 23);
            this.cboType03.TabIndex = 13;
            this.cboType03.Tag = "3";
            this.cboType03.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh02
            // 
            this.ckCh02.Location = new System.Drawing.Point(22, 95);
            this.ckCh02.Name = "ckCh02";
            this.ckCh02.Size = new System.Drawing.Size(78, 22);
            this.ckCh02.TabIndex = 12;
            this.ckCh02.Tag = "2";
            this.ckCh02.Text = "CH:02";
            this.ckCh02.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa03
            // 
            this.lbVa03.BackColor = System.Drawing.Color.White;
            this.lbVa03.Location = new System.Drawing.Point(247, 126);
            this.lbVa03.Name = "lbVa03";
            this.lbVa03.Size = new System.Drawing.Size(113, 20);
            this.lbVa03.Text = "-";
            this.lbVa03.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType04
            // 
            this.cboType04.Location = new System.Drawing.Point(99, 152);
            this.cboType04.Name = "cboType04";
            this.cboType04.Size = new System.Drawing.Size(139, 23);
            this.cboType04.TabIndex = 17;
            this.cboType04.Tag = "4";
            this.cboType04.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh03
            // 
            this.ckCh03.Location = new System.Drawing.Point(22, 124);
            this.ckCh03.Name = "ckCh03";
            this.ckCh03.Size = new System.Drawing.Size(78, 22);
            this.ckCh03.TabIndex = 16;
            this.ckCh03.Tag = "3";
            this.ckCh03.Text = "CH:03";
            this.ckCh03.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa04
            // 
            this.lbVa04.BackColor = System.Drawing.Color.White;
            this.lbVa04.Location = new System.Drawing.Point(247, 155);
            this.lbVa04.Name = "lbVa04";
            this.lbVa04.Size = new System.Drawing.Size(113, 20);
            this.lbVa04.Text = "-";
            this.lbVa04.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType05
            // 
            this.cboType05.Location = new System.Drawing.Point(99, 181);
            this.cboType05.Name = "cboType05";
            this.cboType05.Size = new System.Drawing.Size(139, 23);
            this.cboType05.TabIndex = 21;
            this.cboType05.Tag = "5";
            this.cboType05.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh04
            // 
            this.ckCh04.Location = new System.Drawing.Point(22, 153);
            this.ckCh04.Name = "ckCh04";
            this.ckCh04.Size = new System.Drawing.Size(78, 22);
            this.ckCh04.TabIndex = 20;
            this.ckCh04.Tag = "4";
            this.ckCh04.Text = "CH:04";
            this.ckCh04.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa05
            // 
            this.lbVa05.BackColor = System.Drawing.Color.White;
            this.lbVa05.Location = new System.Drawing.Point(247, 184);
            this.lbVa05.Name = "lbVa05";
            this.lbVa05.Size = new System.Drawing.Size(113, 20);
            this.lbVa05.Text = "-";
            this.lbVa05.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType06
            // 
            this.cboType06.Location = new System.Drawing.Point(99, 210);
            this.cboType06.Name = "cboType06";
            this.cboType06.Size = new System.Drawing.Size(139, 23);
            this.cboType06.TabIndex = 25;
            this.cboType06.Tag = "6";
            this.cboType06.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh05
            // 
            this.ckCh05.Location = new System.Drawing.Point(22, 182);
            this.ckCh05.Name = "ckCh05";
            this.ckCh05.Size = new System.Drawing.Size(78, 22);
            this.ckCh05.TabIndex = 24;
            this.ckCh05.Tag = "5";
            this.ckCh05.Text = "CH:05";
            this.ckCh05.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa06
            // 
            this.lbVa06.BackColor = System.Drawing.Color.White;
            this.lbVa06.Location = new System.Drawing.Point(247, 213);
            this.lbVa06.Name = "lbVa06";
            this.lbVa06.Size = new System.Drawing.Size(113, 20);
            this.lbVa06.Text = "-";
            this.lbVa06.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType07
            // 
            this.cboType07.Location = new System.Drawing.Point(99, 239);
            this.cboType07.Name = "cboType07";
            this.cboType07.Size = new System.Drawing.Size(139, 23);
            this.cboType07.TabIndex = 29;
            this.cboType07.Tag = "7";
            this.cboType07.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh06
            // 
            this.ckCh06.Location = new System.Drawing.Point(22, 211);
            this.ckCh06.Name = "ckCh06";
            this.ckCh06.Size = new System.Drawing.Size(78, 22);
            this.ckCh06.TabIndex = 28;
            this.ckCh06.Tag = "6";
            this.ckCh06.Text = "CH:06";
            this.ckCh06.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa07
            // 
            this.lbVa07.BackColor = System.Drawing.Color.White;
            this.lbVa07.Location = new System.Drawing.Point(247, 242);
            this.lbVa07.Name = "lbVa07";
            this.lbVa07.Size = new System.Drawing.Size(113, 20);
            this.lbVa07.Text = "-";
            this.lbVa07.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType02
            // 
            this.cboType02.Location = new System.Drawing.Point(99, 94);
            this.cboType02.Name = "cboType02";
            this.cboType02.Size = new System.Drawing.Size(139, 23);
            this.cboType02.TabIndex = 33;
            this.cboType02.Tag = "2";
            this.cboType02.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh07
            // 
            this.ckCh07.Location = new System.Drawing.Point(22, 240);
            this.ckCh07.Name = "ckCh07";
            this.ckCh07.Size = new System.Drawing.Size(78, 22);
            this.ckCh07.TabIndex = 32;
            this.ckCh07.Tag = "7";
            this.ckCh07.Text = "CH:07";
            this.ckCh07.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // btnSetAll
            // 
            this.btnSetAll.Location = new System.Drawing.Point(115, 499);
            this.btnSetAll.Name = "btnSetAll";
            this.btnSetAll.Size = new System.Drawing.Size(281, 27);
            this.btnSetAll.TabIndex = 43;
            this.btnSetAll.Text = "Set All Channel Type Code as CH:00";
            this.btnSetAll.Click += new System.EventHandler(this.btnSetAll_Click);
            // 
            // lbVa15
            // 
            this.lbVa15.BackColor = System.Drawing.Color.White;
            this.lbVa15.Enabled = false;
            this.lbVa15.Location = new System.Drawing.Point(247, 473);
            this.lbVa15.Name = "lbVa15";
            this.lbVa15.Size = new System.Drawing.Size(113, 20);
            this.lbVa15.Text = "-";
            this.lbVa15.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType10
            // 
            this.cboType10.Enabled = false;
            this.cboType10.Location = new System.Drawing.Point(98, 325);
            this.cboType10.Name = "cboType10";
            this.cboType10.Size = new System.Drawing.Size(139, 23);
            this.cboType10.TabIndex = 77;
            this.cboType10.Tag = "10";
            this.cboType10.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh15
            // 
            this.ckCh15.Enabled = false;
            this.ckCh15.Location = new System.Drawing.Point(22, 471);
            this.ckCh15.Name = "ckCh15";
            this.ckCh15.Size = new System.Drawing.Size(78, 22);
            this.ckCh15.TabIndex = 76;
            this.ckCh15.Tag = "15";
            this.ckCh15.Text = "CH:15";
            this.ckCh15.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa14
            // 
            this.lbVa14.BackColor = System.Drawing.Color.White;
            this.lbVa14.Enabled = false;
            this.lbVa14.Location = new System.Drawing.Point(247, 444);
            this.lbVa14.Name = "lbVa14";
            this.lbVa14.Size = new System.Drawing.Size(113, 20);
            this.lbVa14.Text = "-";
            this.lbVa14.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType15
            // 
            this.cboType15.Enabled = false;
            this.cboType15.Location = new System.Drawing.Point(98, 470);
            this.cboType15.Name = "cboType15";
            this.cboType15.Size = new System.Drawing.Size(139, 23);
            this.cboType15.TabIndex = 75;
            this.cboType15.Tag = "15";
            this.cboType15.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh14
            // 
            this.ckCh14.Enabled = false;
            this.ckCh14.Location = new System.Drawing.Point(22, 442);
            this.ckCh14.Name = "ckCh14";
            this.ckCh14.Size = new System.Drawing.Size(78, 22);
            this.ckCh14.TabIndex = 74;
            this.ckCh14.Tag = "14";
            this.ckCh14.Text = "CH:14";
            this.ckCh14.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa13
            // 
            this.lbVa13.BackColor = System.Drawing.Color.White;
            this.lbVa13.Enabled = false;
            this.lbVa13.Location = new System.Drawing.Point(247, 415);
            this.lbVa13.Name = "lbVa13";
            this.lbVa13.Size = new System.Drawing.Size(113, 20);
            this.lbVa13.Text = "-";
            this.lbVa13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType14
            // 
            this.cboType14.Enabled = false;
            this.cboType14.Location = new System.Drawing.Point(98, 441);
            this.cboType14.Name = "cboType14";
            this.cboType14.Size = new System.Drawing.Size(139, 23);
            this.cboType14.TabIndex = 73;
            this.cboType14.Tag = "14";
            this.cboType14.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh13
            // 
            this.ckCh13.Enabled = false;
            this.ckCh13.Location = new System.Drawing.Point(22, 413);
            this.ckCh13.Name = "ckCh13";
            this.ckCh13.Size = new System.Drawing.Size(78, 22);
            this.ckCh13.TabIndex = 72;
            this.ckCh13.Tag = "13";
            this.ckCh13.Text = "CH:13";
            this.ckCh13.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa12
            // 
            this.lbVa12.BackColor = System.Drawing.Color.White;
            this.lbVa12.Enabled = false;
            this.lbVa12.Location = new System.Drawing.Point(247, 386);
            this.lbVa12.Name = "lbVa12";
            this.lbVa12.Size = new System.Drawing.Size(113, 20);
            this.lbVa12.Text = "-";
            this.lbVa12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType13
            // 
            this.cboType13.Enabled = false;
            this.cboType13.Location = new System.Drawing.Point(98, 412);
            this.cboType13.Name = "cboType13";
            this.cboType13.Size = new System.Drawing.Size(139, 23);
            this.cboType13.TabIndex = 71;
            this.cboType13.Tag = "13";
            this.cboType13.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh12
            // 
            this.ckCh12.Enabled = false;
            this.ckCh12.Location = new System.Drawing.Point(22, 384);
            this.ckCh12.Name = "ckCh12";
            this.ckCh12.Size = new System.Drawing.Size(78, 22);
            this.ckCh12.TabIndex = 70;
            this.ckCh12.Tag = "12";
            this.ckCh12.Text = "CH:12";
            this.ckCh12.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa11
            // 
            this.lbVa11.BackColor = System.Drawing.Color.White;
            this.lbVa11.Enabled = false;
            this.lbVa11.Location = new System.Drawing.Point(247, 357);
            this.lbVa11.Name = "lbVa11";
            this.lbVa11.Size = new System.Drawing.Size(113, 20);
            this.lbVa11.Text = "-";
            this.lbVa11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType12
            // 
            this.cboType12.Enabled = false;
            this.cboType12.Location = new System.Drawing.Point(98, 383);
            this.cboType12.Name = "cboType12";
            this.cboType12.Size = new System.Drawing.Size(139, 23);
            this.cboType12.TabIndex = 69;
            this.cboType12.Tag = "12";
            this.cboType12.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh11
            // 
            this.ckCh11.Enabled = false;
            this.ckCh11.Location = new System.Drawing.Point(22, 355);
            this.ckCh11.Name = "ckCh11";
            this.ckCh11.Size = new System.Drawing.Size(78, 22);
            this.ckCh11.TabIndex = 68;
            this.ckCh11.Tag = "11";
            this.ckCh11.Text = "CH:11";
            this.ckCh11.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa10
            // 
            this.lbVa10.BackColor = System.Drawing.Color.White;
            this.lbVa10.Enabled = false;
            this.lbVa10.Location = new System.Drawing.Point(247, 328);
            this.lbVa10.Name = "lbVa10";
            this.lbVa10.Size = new System.Drawing.Size(113, 20);
            this.lbVa10.Text = "-";
            this.lbVa10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType11
            // 
            this.cboType11.Enabled = false;
            this.cboType11.Location = new System.Drawing.Point(98, 353);
            this.cboType11.Name = "cboType11";
            this.cboType11.Size = new System.Drawing.Size(139, 23);
            this.cboType11.TabIndex = 67;
            this.cboType11.Tag = "11";
            this.cboType11.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh10
            // 
            this.ckCh10.Enabled = false;
            this.ckCh10.Location = new System.Drawing.Point(22, 326);
            this.ckCh10.Name = "ckCh10";
            this.ckCh10.Size = new System.Drawing.Size(78, 22);
            this.ckCh10.TabIndex = 66;
            this.ckCh10.Tag = "10";
            this.ckCh10.Text = "CH:10";
            this.ckCh10.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa09
            // 
            this.lbVa09.BackColor = System.Drawing.Color.White;
            this.lbVa09.Enabled = false;
            this.lbVa09.Location = new System.Drawing.Point(247, 299);
            this.lbVa09.Name = "lbVa09";
            this.lbVa09.Size = new System.Drawing.Size(113, 20);
            this.lbVa09.Text = "-";
            this.lbVa09.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType09
            // 
            this.cboType09.Enabled = false;
            this.cboType09.Location = new System.Drawing.Point(98, 297);
            this.cboType09.Name = "cboType09";
            this.cboType09.Size = new System.Drawing.Size(139, 23);
            this.cboType09.TabIndex = 65;
            this.cboType09.Tag = "9";
            this.cboType09.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh09
            // 
            this.ckCh09.Enabled = false;
            this.ckCh09.Location = new System.Drawing.Point(22, 297);
            this.ckCh09.Name = "ckCh09";
            this.ckCh09.Size = new System.Drawing.Size(78, 22);
            this.ckCh09.TabIndex = 64;
            this.ckCh09.Tag = "9";
            this.ckCh09.Text = "CH:09";
            this.ckCh09.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // lbVa08
            // 
            this.lbVa08.BackColor = System.Drawing.Color.White;
            this.lbVa08.Enabled = false;
            this.lbVa08.Location = new System.Drawing.Point(247, 270);
            this.lbVa08.Name = "lbVa08";
            this.lbVa08.Size = new System.Drawing.Size(113, 20);
            this.lbVa08.Text = "-";
            this.lbVa08.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cboType08
            // 
            this.cboType08.Enabled = false;
            this.cboType08.Location = new System.Drawing.Point(98, 268);
            this.cboType08.Name = "cboType08";
            this.cboType08.Size = new System.Drawing.Size(139, 23);
            this.cboType08.TabIndex = 63;
            this.cboType08.Tag = "8";
            this.cboType08.SelectedIndexChanged += new System.EventHandler(this.SetChannelTypeCode);
            // 
            // ckCh08
            // 
            this.ckCh08.Enabled = false;
            this.ckCh08.Location = new System.Drawing.Point(22, 268);
            this.ckCh08.Name = "ckCh08";
            this.ckCh08.Size = new System.Drawing.Size(78, 22);
            this.ckCh08.TabIndex = 62;
            this.ckCh08.Tag = "8";
            this.ckCh08.Text = "CH:08";
            this.ckCh08.Click += new System.EventHandler(this.SetChEnableStatus);
            // 
            // btnAvg
            // 
            this.btnAvg.Location = new System.Drawing.Point(313, 543);
            this.btnAvg.Name = "btnAvg";
            this.btnAvg.Size = new System.Drawing.Size(83, 27);
            this.btnAvg.TabIndex = 95;
            this.btnAvg.Text = "Set";
            this.btnAvg.Click += new System.EventHandler(this.btnAvg_Click);
            // 
            // lbCJCV15
            // 
            this.lbCJCV15.BackColor = System.Drawing.Color.White;
            this.lbCJCV15.Enabled = false;
            this.lbCJCV15.Location = new System.Drawing.Point(383, 473);
            this.lbCJCV15.Name = "lbCJCV15";
            this.lbCJCV15.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV15.Text = "-";
            this.lbCJCV15.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV14
            // 
            this.lbCJCV14.BackColor = System.Drawing.Color.White;
            this.lbCJCV14.Enabled = false;
            this.lbCJCV14.Location = new System.Drawing.Point(383, 444);
            this.lbCJCV14.Name = "lbCJCV14";
            this.lbCJCV14.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV14.Text = "-";
            this.lbCJCV14.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV13
            // 
            this.lbCJCV13.BackColor = System.Drawing.Color.White;
            this.lbCJCV13.Enabled = false;
            this.lbCJCV13.Location = new System.Drawing.Point(383, 415);
            this.lbCJCV13.Name = "lbCJCV13";
            this.lbCJCV13.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV13.Text = "-";
            this.lbCJCV13.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV12
            // 
            this.lbCJCV12.BackColor = System.Drawing.Color.White;
            this.lbCJCV12.Enabled = false;
            this.lbCJCV12.Location = new System.Drawing.Point(383, 386);
            this.lbCJCV12.Name = "lbCJCV12";
            this.lbCJCV12.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV12.Text = "-";
            this.lbCJCV12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV11
            // 
            this.lbCJCV11.BackColor = System.Drawing.Color.White;
            this.lbCJCV11.Enabled = false;
            this.lbCJCV11.Location = new System.Drawing.Point(383, 357);
            this.lbCJCV11.Name = "lbCJCV11";
            this.lbCJCV11.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV11.Text = "-";
            this.lbCJCV11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV10
            // 
            this.lbCJCV10.BackColor = System.Drawing.Color.White;
            this.lbCJCV10.Enabled = false;
            this.lbCJCV10.Location = new System.Drawing.Point(383, 328);
            this.lbCJCV10.Name = "lbCJCV10";
            this.lbCJCV10.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV10.Text = "-";
            this.lbCJCV10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV09
            // 
            this.lbCJCV09.BackColor = System.Drawing.Color.White;
            this.lbCJCV09.Enabled = false;
            this.lbCJCV09.Location = new System.Drawing.Point(383, 299);
            this.lbCJCV09.Name = "lbCJCV09";
            this.lbCJCV09.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV09.Text = "-";
            this.lbCJCV09.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV08
            // 
            this.lbCJCV08.BackColor = System.Drawing.Color.White;
            this.lbCJCV08.Enabled = false;
            this.lbCJCV08.Location = new System.Drawing.Point(383, 270);
            this.lbCJCV08.Name = "lbCJCV08";
            this.lbCJCV08.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV08.Text = "-";
            this.lbCJCV08.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV07
            // 
            this.lbCJCV07.BackColor = System.Drawing.Color.White;
            this.lbCJCV07.Location = new System.Drawing.Point(383, 242);
            this.lbCJCV07.Name = "lbCJCV07";
            this.lbCJCV07.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV07.Text = "-";
            this.lbCJCV07.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV06
            // 
            this.lbCJCV06.BackColor = System.Drawing.Color.White;
            this.lbCJCV06.Location = new System.Drawing.Point(383, 213);
            this.lbCJCV06.Name = "lbCJCV06";
            this.lbCJCV06.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV06.Text = "-";
            this.lbCJCV06.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV05
            // 
            this.lbCJCV05.BackColor = System.Drawing.Color.White;
            this.lbCJCV05.Location = new System.Drawing.Point(383, 184);
            this.lbCJCV05.Name = "lbCJCV05";
            this.lbCJCV05.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV05.Text = "-";
            this.lbCJCV05.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV04
            // 
            this.lbCJCV04.BackColor = System.Drawing.Color.White;
            this.lbCJCV04.Location = new System.Drawing.Point(383, 155);
            this.lbCJCV04.Name = "lbCJCV04";
            this.lbCJCV04.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV04.Text = "-";
            this.lbCJCV04.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV03
            // 
            this.lbCJCV03.BackColor = System.Drawing.Color.White;
            this.lbCJCV03.Location = new System.Drawing.Point(383, 126);
            this.lbCJCV03.Name = "lbCJCV03";
            this.lbCJCV03.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV03.Text = "-";
            this.lbCJCV03.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV02
            // 
            this.lbCJCV02.BackColor = System.Drawing.Color.White;
            this.lbCJCV02.Location = new System.Drawing.Point(383, 97);
            this.lbCJCV02.Name = "lbCJCV02";
            this.lbCJCV02.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV02.Text = "-";
            this.lbCJCV02.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV01
            // 
            this.lbCJCV01.BackColor = System.Drawing.Color.White;
            this.lbCJCV01.Location = new System.Drawing.Point(383, 68);
            this.lbCJCV01.Name = "lbCJCV01";
            this.lbCJCV01.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV01.Text = "-";
            this.lbCJCV01.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCJCV00
            // 
            this.lbCJCV00.BackColor = System.Drawing.Color.White;
            this.lbCJCV00.Location = new System.Drawing.Point(383, 39);
            this.lbCJCV00.Name = "lbCJCV00";
            this.lbCJCV00.Size = new System.Drawing.Size(113, 20);
            this.lbCJCV00.Text = "-";
            this.lbCJCV00.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.Gray;
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(103, 9);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(132, 22);
            this.label19.Text = "Type ";
            this.label19.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label20
            // 
            this.label20.BackColor = System.Drawing.Color.Gray;
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(239, 9);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(128, 22);
            this.label20.Text = "Temperature (C)";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label21
            // 
            this.label21.BackColor = System.Drawing.Color.Gray;
            this.label21.ForeColor = System.Drawing.Color.White;
            this.label21.Location = new System.Drawing.Point(373, 9);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(143, 22);
            this.label21.Text = "CJC Temperature (C)";
            // 
            // lbChCJC
            // 
            this.lbChCJC.BackColor = System.Drawing.Color.Gray;
            this.lbChCJC.ForeColor = System.Drawing.Color.White;
            this.lbChCJC.Location = new System.Drawing.Point(522, 9);
            this.lbChCJC.Name = "lbChCJC";
            this.lbChCJC.Size = new System.Drawing.Size(129, 22);
            this.lbChCJC.Text = "CJC Offset (0.1 C)";
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(13, 499);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(96, 27);
            this.btnAll.TabIndex = 153;
            this.btnAll.Text = "Enable All";
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Gray;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(13, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 22);
            this.label1.Text = "Channel";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // usbAICtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnAll);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.lbCJCV15);
            this.Controls.Add(this.lbCJCV14);
            this.Controls.Add(this.lbCJCV13);
            this.Controls.Add(this.lbCJCV12);
            this.Controls.Add(this.lbCJCV11);
            this.Controls.Add(this.lbCJCV10);
            this.Controls.Add(this.lbCJCV09);
            this.Controls.Add(this.lbCJCV08);
            this.Controls.Add(this.lbCJCV07);
            this.Controls.Add(this.lbCJCV06);
            this.Controls.Add(this.lbCJCV05);
            this.Controls.Add(this.lbCJCV04);
            this.Controls.Add(this.lbCJCV03);
            this.Controls.Add(this.lbCJCV02);
            this.Controls.Add(this.lbCJCV01);
            this.Controls.Add(this.lbCJCV00);
            this.Controls.Add(this.lbChCJC);
            this.Controls.Add(this.btnAvg);
            this.Controls.Add(this.lbVa15);
            this.Controls.Add(this.cboType10);
            this.Controls.Add(this.ckCh15);
            this.Controls.Add(this.lbVa14);
            this.Controls.Add(this.cboType15);
            this.Controls.Add(this.ckCh14);
            this.Controls.Add(this.lbVa13);
            this.Controls.Add(this.cboType14);
            this.Controls.Add(this.ckCh13);
            this.Controls.Add(this.lbVa12);
            this.Controls.Add(this.cboType13);
            this.Controls.Add(this.ckCh12);
            this.Controls.Add(this.lbVa11);
            this.Controls.Add(this.cboType12);
            this.Controls.Add(this.ckCh11);
            this.Controls.Add(this.lbVa10);
            this.Controls.Add(this.cboType11);
            this.Controls.Add(this.ckCh10);
            this.Controls.Add(this.lbVa09);
            this.Controls.Add(this.cboType09);
            this.Controls.Add(this.ckCh09);
            this.Controls.Add(this.lbVa08);
            this.Controls.Add(this.cboType08);
            this.Controls.Add(this.ckCh08);
            this.Controls.Add(this.btnSetAll);
            this.Controls.Add(this.lbVa07);
            this.Controls.Add(this.cboType02);
            this.Controls.Add(this.ckCh07);
            this.Controls.Add(this.lbVa06);
            this.Controls.Add(this.cboType07);
            this.Controls.Add(this.ckCh06);
            this.Controls.Add(this.lbVa05);
            this.Controls.Add(this.cboType06);
            this.Controls.Add(this.ckCh05);
            this.Controls.Add(this.lbVa04);
            this.Controls.Add(this.cboType05);
            this.Controls.Add(this.ckCh04);
            this.Controls.Add(this.lbVa03);
            this.Controls.Add(this.cboType04);
            this.Controls.Add(this.ckCh03);
            this.Controls.Add(this.lbVa02);
            this.Controls.Add(this.cboType03);
            this.Controls.Add(this.ckCh02);
            this.Controls.Add(this.lbVa01);
            this.Controls.Add(this.cboType01);
            this.Controls.Add(this.ckCh01);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtAvg);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbVa00);
            this.Controls.Add(this.cboType00);
            this.Controls.Add(this.ckCh00);
            this.Name = "usbAICtrl";
            this.Size = new System.Drawing.Size(663, 595);
            this.Click += new System.EventHandler(this.usbAICtrl_Click);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Module firmware value converted by Utility.ToFirmware.
        /// </summary>
        public int Firmware
        {
            get
            {
                // Computed on each access from gIO.module.Firmware. Nothing is cached here.
                return Utility.ToFirmware(gIO.module.Firmware);
            }
        }

        /// <summary>
        /// Also the string SetChCJCOffset searches for "18" or "19" to choose the offset scaling.
        /// </summary>
        public string ID
        {
            get
            {
                return gIO.module.ID;
            }
        }

        /// <summary>
        /// Read from the module description. This control builds no digital output controls from
        /// it.
        /// </summary>
        public short DOCh
        {
            get
            {
                return gIO.module.doCh;
            }
        }

        /// <summary>
        /// Read from the module description, like DOCh.
        /// </summary>
        public short DICh
        {
            get
            {
                return gIO.module.diCh;
            }
        }

        /// <summary>
        /// The active channel count. The constructor's offset loop uses it as its bound.
        /// </summary>
        public short AICh
        {
            get
            {
                return gIO.module.aiCh;
            }
        }

        /// <summary>
        /// Replaces control texts with translations. A control's trimmed text is looked up in
        /// gIO.uiName, and the uiValue at the same index is used, so the two lists must stay
        /// parallel. The first match wins. Combo boxes, text boxes, numeric boxes and list boxes
        /// keep their text. Labels, buttons and checkboxes that get a new text have their height
        /// reset.
        /// </summary>
        private void LoadUIText()
        {
            // Called first, ahead of the reads of Var.fontStype, Var.fontSize and Var.fontType in
            // the loop below.
            Document.LoadSystemPara();
            FontStyle fontSyle = FontStyle.Regular;
            float fontSize = 10.0F;
            int idx = 0;
            // Passes gIO by reference before any of the name and value lists below are read.
            Document.LoadUIText(ref gIO);
            try
            {
                // Visits only this control's direct children. Panel and TabControl children are
                // reached through the nested branches below, up to three levels inside a tab page.
                foreach (Control ctrl in this.Controls)
                {
                    // fontStype 0 means regular and any other value bold. fontType 0 means Arial
                    // and any other value Tahoma.
                    if (Var.fontStype == 0)
                        fontSyle = FontStyle.Regular;
                    else
                        fontSyle = FontStyle.Bold;

                    // The same size and style apply to every top-level control, so one setting
                    // change restyles the whole panel.
                    fontSize = Var.fontSize;

                    if (Var.fontType == 0)
                    {
                        // The font is set on every top-level control, including the combo boxes
                        // skipped just below.
                        ctrl.Font = new Font("Arial", fontSize, fontSyle);
                    }
                    else
                    {
                        ctrl.Font = new Font("Tahoma", fontSize, fontSyle);
                    }
 

                    // Skipped only after its font was set, so the type items keep their "[XX]
                    // name" text, which the hex parsing relies on.
                    if (ctrl is ComboBox)
                    {
                        continue;
                    }
                    else if (ctrl is Panel)
                    {
                        // Controls inside a panel get no font change. Only their texts are looked
                        // up.
                        Panel panel = (Panel)ctrl;
                        foreach (Control c in panel.Controls)
                        {
                            if (c is ComboBox)
                            {
                                continue;
                            }
                            else if (c is TextBox)
                            {
                                continue;
                            }
                            else if (c is NumericUpDown)
                            {
                                continue;
                            }
                            else if (c is ListBox)
                            {
                                continue;
                            }
                            else
                            {

                                // idx counts the position in uiName, so it must restart at 0 for
                                // each control searched.
                                idx = 0;
                                // Example: if uiName is {"Channel", "Enable All"} and a button's
                                // trimmed text is "Enable All", idx reaches 1 and the button gets
                                // uiValue[1].
                                foreach (string name in this.gIO.uiName)
                                {
                                    if (c.Text.Trim() == name)
                                    {
                                        c.Text = this.gIO.uiValue[idx];

                                        // A fixed height per kind of control once a text is
                                        // replaced. Controls whose text has no match keep their
                                        // height.
                                        if (c is Label)
                                            c.Height = 20;

                                        else if (c is Button)
                                            c.Height = 26;

                                        else if (c is CheckBox)
                                            c.Height = 25;

                                        break;
                                    }
                                    idx++;
                                }
                            }
                        }
                    }
                    else if (ctrl is TabControl)
                    {
                        // Each tab page's own caption is looked up before its child controls.
                        TabControl tabCtrl = (TabControl)ctrl;
                        for (int i = 0; i < tabCtrl.TabPages.Count; i++)
                        {
                            // Restarted for every page, so the uiValue index matches the position
                            // in uiName.
                            idx = 0;
                            foreach (string name in this.gIO.uiName)
                            {
                                if (tabCtrl.TabPages[i].Text.Trim() == name)
                                {
                                    tabCtrl.TabPages[i].Text = this.gIO.uiValue[idx];
                                    break;
                                }
                                idx++;
                            }
                            foreach (Control c in tabCtrl.TabPages[i].Controls)
                            {
                                if (c is ComboBox)
                                {
                                    continue;
                                }
                                else if (c is TextBox)
                                {
                                    continue;
                                }
                                else if (c is NumericUpDown)
                                {
                                    continue;
                                }
                                else if (c is ListBox)
                                {
                                    continue;
                                }
                                else if (c is Panel)
                                {
                                    Panel panel = (Panel)c;
                                    // A panel inside a tab page. A panel inside that panel is
                                    // searched one more level down, and deeper nesting is not
                                    // searched.
                                    foreach (Control ck in panel.Controls)
                                    {
                                        if (ck is ComboBox)
                                        {
                                            continue;
                                        }
                                        else if (ck is TextBox)
                                        {
                                            continue;
                                        }
                                        else if (ck is NumericUpDown)
                                        {
                                            continue;
                                        }
                                        else if (ck is ListBox)
                                        {
                                            continue;
                                        }
                                        else if (ck is Panel)
                                        {
                                            Panel pcsck = (Panel)ck;
                                            // The deepest level searched. Children of panels
                                            // nested further are left as they are.
                                            foreach (Control cckk in pcsck.Controls)
                                            {
                                                if (cckk is ComboBox)
                                                {
                                                    continue;
                                                }
                                                else if (cckk is TextBox)
                                                {
                                                    continue;
                                                }
                                                else if (cckk is NumericUpDown)
                                                {
                                                    continue;
                                                }
                                                else if (cckk is ListBox)
                                                {
                                                    continue;
                                                }
                                                else
                                                {
                                                    idx = 0;
                                                    foreach (string name in this.gIO.uiName)
                                                    {
                                                        if (cckk.Text.Trim() == name)
                                                        {
                                                            cckk.Text = this.gIO.uiValue[idx];
                                                            if (cckk is Label)
                                                                cckk.Height = 20;

                                                            else if (cckk is Button)
                                                                cckk.Height = 26;

                                                            else if (cckk is CheckBox)
                                                                cckk.Height = 25;

                                                            break;
                                                        }
                                                        idx++;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            idx = 0;
                                            foreach (string name in this.gIO.uiName)
                                            {
                                                if (ck.Text.Trim() == name)
                                                {
                                                    ck.Text = this.gIO.uiValue[idx];

                                                    if (ck is Label)
                                                        ck.Height = 20;

                                                    else if (ck is Button)
                                                        ck.Height = 26;

                                                    else if (ck is CheckBox)
                                                        ck.Height = 25;

                                                    break;
                                                }
                                                idx++;
                                            }
                                        }
                                    }
                                }

                                else if (c is TabControl)
                                {
                                    // A TabControl inside a tab page. Its pages are handled like
                                    // the outer pages, with one more level of panels.
                                    TabControl tc = (TabControl)c;
                                    for (int idx1 = 0; idx1 < tc.TabPages.Count; idx1++)
                                    {
                                        idx = 0;
                                        foreach (string name in this.gIO.uiName)
                                        {
                                            if (tc.TabPages[idx1].Text.Trim() == name)
                                            {
                                                tc.TabPages[idx1].Text = this.gIO.uiValue[idx];
                                                break;
                                            }
                                            idx++;
                                        }
                                        foreach (Control ck in tc.TabPages[idx1].Controls)
                                        {
                                            if (ck is ComboBox)
                                            {
                                                continue;
                                            }
                                            else if (ck is TextBox)
                                            {
                                                continue;
                                            }
                                            else if (ck is NumericUpDown)
                                            {
                                                continue;
                                            }
                                            else if (ck is ListBox)
                                            {
                                                continue;
                                            }
                                            else if (ck is Panel)
                                            {
                                                Panel pcs = (Panel)ck;
                                                // Controls inside a panel on an inner tab page. Here
                                                // a matched checkbox is set to height 26, while the
                                                // other branches use 25.
                                                foreach (Control k in pcs.Controls)
                                                {
                                                    if (k is ComboBox)
                                                    {
                                                        continue;
                                                    }
                                                    else if (k is TextBox)
                                                    {
                                                        continue;
                                                    }
                                                    else if (k is NumericUpDown)
                                                    {
                                                        continue;
                                                    }
                                                    else if (k is ListBox)
                                                    {
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        idx = 0;
                                                        foreach (string name in this.gIO.uiName)
                                                        {
                                                            if (k.Text.Trim() == name)
                                                            {
                                                                k.Text = this.gIO.uiValue[idx];
                                                                if (k is Label)
                                                                    k.Height = 20;

                                                                else if (k is Button)
                                                                    k.Height = 26;

                                                                else if (k is CheckBox)
                                                                    k.Height = 26;

                                                                break;
                                                            }
                                                            idx++;
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                idx = 0;
                                                // Plain controls directly on an inner tab page,
                                                // matched by trimmed text in the same way.
                                                foreach (string name in this.gIO.uiName)
                                                {
                                                    if (ck.Text.Trim() == name)
                                                    {
                                                        ck.Text = this.gIO.uiValue[idx];

                                                        if (ck is Label)
                                                            ck.Height = 20;

                                                        else if (ck is Button)
                                                            ck.Height = 26;

                                                        else if (ck is CheckBox)
                                                            ck.Height = 25;

                                                        break;
                                                    }
                                                    idx++;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    idx = 0;
                                    // Plain controls directly on an outer tab page.
                                    foreach (string name in this.gIO.uiName)
                                    {
                                        if (c.Text.Trim() == name)
                                        {
                                            c.Text = this.gIO.uiValue[idx];
                                            if (c is Label)
                                                c.Height = 20;

                                            else if (c is Button)
                                                c.Height = 26;

                                            else if (c is CheckBox)
                                                c.Height = 25;

                                            break;
                                        }
                                        idx++;
                                    }
                                }
                            }
                        }
                    }
                    else if (ctrl is ListBox)
                    {
                        // Reached after the list box's font was set, so only its text is kept.
                        continue;
                    }
                    else
                    {
                        // At this top level only combo boxes and list boxes are skipped. Text
                        // boxes such as txtAvg and the run-time offset boxes are searched too, and
                        // one whose trimmed text matches a uiName entry gets the translation.
                        idx = 0;
                        foreach (string name in this.gIO.uiName)
                        {
                            if (ctrl.Text.Trim() == name)
                            {
                                // Indexes uiValue by the match position, so uiValue must have at
                                // least as many entries as the position matched in uiName.
                                ctrl.Text = this.gIO.uiValue[idx];

                                if (ctrl is Label)
                                    ctrl.Height = 20;

                                else if (ctrl is Button)
                                    ctrl.Height = 26;

                                else if (ctrl is CheckBox)
                                    ctrl.Height = 25;

                                break;
                            }
                            idx++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part way leaves the controls already handled translated and the rest
                // unchanged.
                EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Records name, position, size and text of the controls into gIO.ui, registers non-empty
        /// texts through AddUITextToIO, then saves the configuration. An exception anywhere skips
        /// the save.
        /// </summary>
        private void GetUIText()
        {
            // Reused across all branches and overwritten before each record, so no value carries
            // over between controls.
            string ctrlName = String.Empty;
            string ctrlText = String.Empty;
            string ctrlType = String.Empty;
            try
            {
                // Cleared first, so the list holds only this pass's entries.
                this.gIO.ui.Clear();

                // Visits this control's direct children, including the boxes and buttons InitCJC
                // added at run time.
                foreach (Control ctrl in this.Controls)
                {

                    // Added before the type checks, so combo boxes and text boxes are recorded
                    // too. Other top-level controls get a second entry further down.
                    UIConfig uiCfg = new UIConfig();
                    uiCfg.name = ctrl.Name;
                    uiCfg.x = ctrl.Location.X;
                    uiCfg.y = ctrl.Location.Y;
                    uiCfg.w = ctrl.Size.Width;
                    uiCfg.h = ctrl.Size.Height;
                    uiCfg.text = ctrl.Text;
                    this.gIO.ui.Add(uiCfg);

                    // Combo boxes and text boxes get only the untrimmed entry added above, and no
                    // text registration.
                    if (ctrl is ComboBox)
                    {
                        continue;
                    }
                    else if (ctrl is TextBox)
                    {
                        continue;
                    }
                    // A plain if rather than else if. The two branches above always continue, so
                    // the result is the same.
                    if (ctrl is Panel)
                    {
                        // Panel children are recorded and registered with no type filter, so combo
                        // boxes and text boxes inside a panel are included.
                        foreach (Control c in ctrl.Controls)
                        {
                            ctrlName = c.Name.Trim();
                            ctrlText = c.Text.Trim();

                            UIConfig uiCfg1 = new UIConfig();
                            uiCfg1.name = ctrlName;
                            uiCfg1.x = c.Location.X;
                            uiCfg1.y = c.Location.Y;
                            uiCfg1.w = c.Size.Width;
                            uiCfg1.h = c.Size.Height;
                            uiCfg1.text = ctrlText;
                            this.gIO.ui.Add(uiCfg1);
                            // Skips empty text. After Trim, a control whose text is only spaces is
                            // skipped too.
                            if ((ctrlText != "") && (ctrlText != null))
                            {
                                Document.AddUITextToIO(ctrlName, ctrlText, this.gIO);
                            }
                        }
                    }
                    else if (ctrl is TabControl)
                    {
                        TabControl tabCtrl = (TabControl)ctrl;
                        // Every page gets a record and a registration, then its child controls are
                        // walked with the same type filter used in LoadUIText.
                        for (int i = 0; i < tabCtrl.TabPages.Count; i++)
                        {
                            ctrlName = tabCtrl.TabPages[i].Name.Trim();
                            ctrlText = tabCtrl.TabPages[i].Text.Trim();

                            UIConfig uiCfg1 = new UIConfig();
                            uiCfg1.name = ctrlName;
                            // Tab pages are recorded with their TabControl's position and size,
                            // not their own.
                            uiCfg1.x = tabCtrl.Location.X;
                            uiCfg1.y = tabCtrl.Location.Y;
                            uiCfg1.w = tabCtrl.Size.Width;
                            uiCfg1.h = tabCtrl.Size.Height;
                            uiCfg1.text = ctrlText;
                            this.gIO.ui.Add(uiCfg1);
                            // Tab page texts are registered even when empty. Other controls are
                            // registered only when they have text.
                            Document.AddUITextToIO(ctrlName, ctrlText, this.gIO);

                            // Combo boxes, text boxes, numeric boxes and list boxes directly on a
                            // tab page are left out of the list.
                            foreach (Control c in tabCtrl.TabPages[i].Controls)
                            {

                                if (c is ComboBox)
                                {
                                    continue;
                                }
                                else if (c is TextBox)
                                {
                                    continue;
                                }
                                else if (c is NumericUpDown)
                                {
                                    continue;
                                }
                                else if (c is ListBox)
                                {
                                    continue;
                                }
                                else if (c is Panel)
                                {
                                    // Panel children on a tab page are recorded with no type
                                    // filter, as for top-level panels.
                                    foreach (Control p in c.Controls)
                                    {
                                        ctrlName = p.Name.Trim();
                                        ctrlText = p.Text.Trim();

                                        UIConfig uiCfg2 = new UIConfig();
                                        uiCfg2.name = ctrlName;
                                        uiCfg2.x = p.Location.X;
                                        uiCfg2.y = p.Location.Y;
                                        uiCfg2.w = p.Size.Width;
                                        uiCfg2.h = p.Size.Height;
                                        uiCfg2.text = ctrlText;
                                        this.gIO.ui.Add(uiCfg2);
                                        if ((ctrlText != "") && (ctrlText != null))
                                        {
                                            Document.AddUITextToIO(ctrlName, ctrlText, this.gIO);
                                        }
                                    }
                                }
                                else if (c is TabControl)
                                {
                                    // An inner TabControl's pages are recorded with the inner
                                    // control's position and size, like the outer pages.
                                    TabControl tc = (TabControl)c;
                                    for (int j = 0; j < tc.TabPages.Count; j++)
                                    {
                                        ctrlName = tc.TabPages[j].Name.Trim();
                                        ctrlText = tc.TabPages[j].Text.Trim();

                                        UIConfig uiCfg2 = new UIConfig();
                                        uiCfg2.name = ctrlName;
                                        uiCfg2.x = tc.Location.X;
                                        uiCfg2.y = tc.Location.Y;
                                        uiCfg2.w = tc.Size.Width;
                                        uiCfg2.h = tc.Size.Height;
                                        uiCfg2.text = ctrlText;
                                        this.gIO.ui.Add(uiCfg2);
                                        Document.AddUITextToIO(ctrlName, ctrlText, this.gIO);

                                        // Children of an inner tab page. The same four control
                                        // kinds are skipped.
                                        foreach (Control k in tc.TabPages[j].Controls)
                                        {

                                            if (k is ComboBox)
                                            {
                                                continue;
                                            }
                                            else if (k is TextBox)
                                            {
                                                continue;
                                            }
                                            else if (k is NumericUpDown)
                                            {
                                                continue;
                                            }
                                            else if (k is ListBox)
                                            {
                                                continue;
                                            }
                                            else if (k is Panel)
                                            {
                                                // A panel on an inner tab page. Its children are
                                                // recorded, but panels nested inside it are not
                                                // searched further.
                                                foreach (Control p in k.Controls)
                                                {
                                                    ctrlName = p.Name.Trim();
                                                    ctrlText = p.Text.Trim();


                                                    UIConfig uiCfg3 = new UIConfig();
                                                    uiCfg3.name = ctrlName;
                                                    uiCfg3.x = p.Location.X;
                                                    uiCfg3.y = p.Location.Y;
                                                    uiCfg3.w = p.Size.Width;
                                                    uiCfg3.h = p.Size.Height;
                                                    uiCfg3.text = ctrlText;
                                                    this.gIO.ui.Add(uiCfg3);
                                                    if ((ctrlText != "") && (ctrlText != null))
                                                    {
                                                        Document.AddUITextToIO(ctrlName, ctrlText, this.gIO);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Any other control on an inner page, recorded with
                                                // its own position and registered only when it has
                                                // text.
                                                ctrlName = k.Name.Trim();
                                                ctrlText = k.Text.Trim();
                                                UIConfig uiCfg4 = new UIConfig();
                                                uiCfg4.name = ctrlName;
                                                uiCfg4.x = k.Location.X;
                                                uiCfg4.y = k.Location.Y;
                                                uiCfg4.w = k.Size.Width;
                                                uiCfg4.h = k.Size.Height;
                                                uiCfg4.text = ctrlText;
                                                this.gIO.ui.Add(uiCfg4);
                                                if ((ctrlText != "") && (ctrlText != null))
                                                {
                                                    Document.AddUITextToIO(ctrlName, ctrlText, this.gIO);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other control directly on an outer tab page, handled the
                                    // same way.
                                    ctrlName = c.Name.Trim();
                                    ctrlText = c.Text.Trim();
                                    UIConfig uiCfg5 = new UIConfig();
                                    uiCfg5.name = ctrlName;
                                    uiCfg5.x = c.Location.X;
                                    uiCfg5.y = c.Location.Y;
                                    uiCfg5.w = c.Size.Width;
                                    uiCfg5.h = c.Size.Height;
                                    uiCfg5.text = ctrlText;
                                    this.gIO.ui.Add(uiCfg5);
                                    if ((ctrlText != "") && (ctrlText != null))
                                    {
                                        Document.AddUITextToIO(ctrlName, ctrlText, this.gIO);
                                    }
                                }
                            }
                        }
                    }
                    else if (ctrl is ListBox)
                    {
                        // List boxes keep only the entry added at the top of the loop.
                        continue;
                    }
                    else
                    {
                        // Labels, buttons and checkboxes added directly to this control end up
                        // with two records in gIO.ui. Example: btnAll gets one record with "Enable
                        // All" from the top of the loop and a second one here with the trimmed
                        // name and text.
                        ctrlName = ctrl.Name.Trim();
                        ctrlText = ctrl.Text.Trim();
                        UIConfig uiCfg1 = new UIConfig();
                        uiCfg1.name = ctrlName;
                        uiCfg1.x = ctrl.Location.X;
                        uiCfg1.y = ctrl.Location.Y;
                        uiCfg1.w = ctrl.Size.Width;
                        uiCfg1.h = ctrl.Size.Height;
                        uiCfg1.text = ctrlText;
                        this.gIO.ui.Add(uiCfg1);
                        if ((ctrlText != "") && (ctrlText != null))
                        {
                            Document.AddUITextToIO(ctrlName, ctrlText, this.gIO);
                        }
                    }
                }
                // Reached only if the whole walk finished. It saves gIO.ui together with the texts
                // registered through AddUITextToIO.
                this.gIO.SaveUIConfig();
            }
            catch (Exception ex)
            {
                // The report names a language save even though it comes from this method. Any
                // entries added before the failure stay in gIO.ui, unsaved.
                EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
            }
        }
    }

}
