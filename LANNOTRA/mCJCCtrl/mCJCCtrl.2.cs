/*
 * A user control that reads a device's CJC enable status and CJC offset through AIProtocol, lets
 * the user toggle the status with a checkbox and step the offset with "+" and "-" buttons, and
 * shows a CJC temperature when UpdateCJCTemper is called. Each successful write is followed by a
 * read, so the checkbox and offset box show what the device reports rather than what the user
 * entered. The constructor reads both values before setting activated, so filling the checkbox at
 * start-up does not send a command back. It then records the controls' texts into gIO before
 * translating them. When the module is autoConfig and neither offline flag is set, the checkbox
 * and both buttons are disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA {
/// <summary>
/// =============================================================
/// AM401 UI 的 CJC，若io 為 autoConfig 且非 offline 時，不能設定
/// =============================================================
/// </summary>  


    public partial class mCJCCtrl : UserControl {
        /// <summary>
        /// Shared by every AIProtocol call in this control and also holding the uiName/uiValue
        /// arrays that the text translation searches.
        /// </summary>
        private CIO gIO;
        /// <summary>
        /// Stays false while the constructor runs; GetCJCStatus sets ckCJCEnable.Checked, which
        /// raises CheckStateChanged, and this flag stops that handler from sending SetCJCStatus
        /// during start-up.
        /// </summary>
        private bool activated;
        /// <summary>
        /// Filled with the executing assembly's name and version in the constructor.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        public string protoVer = string.Empty;
        /// <summary>
        /// Copied from the constructor's ifOffline; if either this or gIO.isOffline is true, the
        /// autoConfig lock in InitUI and UpdateCJCTemper does not apply.
        /// </summary>
        bool OffLineFlag = false;
        
        /// <summary>
        /// The call order matters: the designer controls must exist before updateRefresh writes
        /// into them, and activated must be set only after the first status read. GetUIText must
        /// also run before LoadUIText replaces the original texts.
        /// </summary>
        public mCJCCtrl(CIO io, bool ifOffline) {
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
            // This local shadows the assemName field, which is why the next line needs
            // this.assemName.
            System.Reflection.AssemblyName assemName = assem.GetName();
            this.assemName = assemName.Name;
            this.assemVer = assemName.Version.ToString();
            gIO = io;
            OffLineFlag = ifOffline;
            InitializeComponent();
            // Reads the status and offset from the device; on a nonzero error code the checkbox
            // and offset box keep their designer values.
            updateRefresh();
            InitUI();
            // From here on, any change to the checkbox state sends a SetCJCStatus command.
            activated = true;
            GetUIText();
            // If gIO reports no saved language yet, the names and values gathered by GetUIText are
            // saved under "English" before they are loaded back.
            if (!gIO.LangSaved) {
                Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false); ;
            }
            LoadUIText();
        }

        /// <summary>
        /// Replaces each control's text with a translation. It searches gIO.uiName for the
        /// control's current trimmed Text, not its Name, and takes uiValue at the same index. It
        /// descends into Panels, TabControl pages, panels nested two levels deep, and one nested
        /// TabControl. All controls added by InitializeComponent sit directly on this control, and
        /// none is a Panel or TabControl, so only the last else branch acts on them.
        /// </summary>
        private void LoadUIText() {
            Document.LoadSystemPara();
            FontStyle _fontstype = FontStyle.Regular;
            float _fontsize = 10;
            // Index into uiValue kept in step with the foreach over uiName; it is reset before
            // each control's search because it is reused.
            int j = 0;
            // Runs before the walk so the lookup below works on the texts this call puts into gIO.
            Document.LoadUIText(ref gIO);

            try {
                foreach (Control mCont in this.Controls) {
                    // Font settings come from Var: fontStype 0 gives Regular and any other value
                    // Bold; fontType 0 gives Arial and any other value Tahoma. Each top-level
                    // control gets the font before its type is checked, including combo boxes and
                    // list boxes.
                    if (Var.fontStype == (byte)0) _fontstype = FontStyle.Regular;
                    else _fontstype = FontStyle.Bold;
                    _fontsize = Var.fontSize;

                    if (Var.fontType == (byte)0) mCont.Font = new Font("Arial", _fontsize, _fontstype);
                    else mCont.Font = new Font("Tahoma", _fontsize, _fontstype);

                    // These branches are empty, so matching controls keep their text; the same
                    // skip list is repeated at each nesting depth.
                    if (mCont is ComboBox) { } // label上有combobox就會發生錯誤
                    else if (mCont is Panel) {
                        Panel _panel = (Panel)mCont;
                        foreach (Control _cont in _panel.Controls) {
                            if (_cont is ComboBox) { }
                            else if (_cont is TextBox) { }
                            else if (_cont is NumericUpDown) { }
                            else if (_cont is ListBox) { }
                            else {
                                j = 0;
                                foreach (string v in gIO.uiName) {
                                    // The first matching entry wins because every branch breaks.
                                    // Example: if a label reads "Temperature" and uiName[3] is
                                    // "Temperature", it becomes uiValue[3] and its height is set
                                    // to 20. A text that matches no entry is left as it is.
                                    if (_cont.Text.Trim() == v) {
                                        _cont.Text = gIO.uiValue[j];
                                        // After a match, heights are forced to 20 for a Label, 26
                                        // for a Button and 25 for a CheckBox; a RadioButton and
                                        // any other type keep their height.
                                        if (_cont is Label) { _cont.Height = 20; break; }
                                        else if (_cont is Button) { _cont.Height = 26; break; }
                                        else if (_cont is CheckBox) { _cont.Height = 25; break; }
                                        else if (_cont is RadioButton) { break; }
                                        else break;
                                    }
                                    j++;
                                }
                            }
                        }
                    } else if (mCont is TabControl) {
                        TabControl _tabContorl = (TabControl)mCont;
                        for (int i = 0; i < _tabContorl.TabPages.Count; i++) {
                            j = 0;
                            foreach (string s in gIO.uiName) {
                                // Tab page titles are matched the same way but get no height
                                // change.
                                if (_tabContorl.TabPages[i].Text.Trim() == s) {
                                    _tabContorl.TabPages[i].Text = gIO.uiValue[j];
                                    break;
                                }
                                j++;
                            }

                            foreach (Control _cont1 in _tabContorl.TabPages[i].Controls) {
                                if (_cont1 is ComboBox) { }
                                else if (_cont1 is TextBox) { }
                                else if (_cont1 is NumericUpDown) { }
                                else if (_cont1 is ListBox) { }
                                else {
                                    if (_cont1 is Panel) {
                                        Panel _panel1 = (Panel)_cont1;
                                        foreach (Control _cont2 in _panel1.Controls) {
                                            if (_cont2 is ComboBox) { }
                                            else if (_cont2 is TextBox) { }
                                            else if (_cont2 is NumericUpDown) { }
                                            else if (_cont2 is ListBox) { }
                                            else if (_cont2 is Panel) {
                                                Panel _panel2 = (Panel)_cont2;
                                                foreach (Control _cont3 in _panel2.Controls) {
                                                    if (_cont3 is ComboBox) { }
                                                    else if (_cont3 is TextBox) { }
                                                    else if (_cont3 is NumericUpDown) { }
                                                    else if (_cont3 is ListBox) { }
                                                    else {
                                                        j = 0;
                                                        foreach (string v in gIO.uiName) {
                                                            if (_cont3.Text.Trim() == v) {
                                                                _cont3.Text = gIO.uiValue[j];
                                                                if (_cont3 is Label) { _cont3.Height = 20; break; }
                                                                else if (_cont3 is Button) { _cont3.Height = 26; break; }
                                                                else if (_cont3 is CheckBox) { _cont3.Height = 25; break; }
                                                                else if (_cont3 is RadioButton) { break; }
                                                                else break;
                                                            }
                                                            j++;
                                                        }
                                                    }
                                                }
                                            } else {
                                                j = 0;
                                                foreach (string v in gIO.uiName) {
                                                    if (_cont2.Text.Trim() == v) {
                                                        _cont2.Text = gIO.uiValue[j];
                                                        if (_cont2 is Label) { _cont2.Height = 20; break; }
                                                        else if (_cont2 is Button) { _cont2.Height = 26; break; }
                                                        else if (_cont2 is CheckBox) { _cont2.Height = 25; break; }
                                                        else if (_cont2 is RadioButton) { break; }
                                                        else break;
                                                    }
                                                    j++;
                                                }
                                            }
                                        }
                                    } else if (_cont1 is TabControl) {
                                        TabControl _tabControl = (TabControl)_cont1;
                                        for (int k = 0; k < _tabControl.TabPages.Count; k++) {
                                            j = 0;
                                            foreach (string s in gIO.uiName) {
                                                if (_tabControl.TabPages[k].Text.Trim() == s) {
                                                    _tabControl.TabPages[k].Text = gIO.uiValue[j];
                                                    break;
                                                }
                                                j++;
                                            }
                                            foreach (Control _cont4 in _tabControl.TabPages[k].Controls) {
                                                if (_cont4 is ComboBox) { }
                                                else if (_cont4 is TextBox) { }
                                                else if (_cont4 is NumericUpDown) { }
                                                else if (_cont4 is ListBox) { }
                                                else {
                                                    if (_cont4 is Panel) {
                                                        Panel _panel = (Panel)_cont4;
                                                        foreach (Control _cont5 in _panel.Controls) {
                                                            if (_cont5 is ComboBox) { }
                                                            else if (_cont5 is TextBox) { }
                                                            else if (_cont5 is NumericUpDown) { }
                                                            else if (_cont5 is ListBox) { }
                                                            else {
                                                                j = 0;
                                                                foreach (string v in gIO.uiName) {
                                                                    if (_cont5.Text.Trim() == v) {
                                                                        _cont5.Text = gIO.uiValue[j];
                                                                        if (_cont5 is Label) { _cont5.Height = 20; break; }
                                                                        else if (_cont5 is Button) { _cont5.Height = 26; break; }
                                                                        else if (_cont5 is CheckBox) { _cont5.Height = 26; break; }
                                                                        else if (_cont5 is RadioButton) { break; }
                                                                        else break;
                                                                    }
                                                                    j++;
                                                                }
                                                            }
                                                        }
                                                    } else {
                                                        j = 0;
                                                        foreach (string v in gIO.uiName) {
                                                            if (_cont4.Text.Trim() == v) {
                                                                _cont4.Text = gIO.uiValue[j];
                                                                if (_cont4 is Label) { _cont4.Height = 20; break; }
                                                                else if (_cont4 is Button) { _cont4.Height = 26; break; }
                                                                else if (_cont4 is CheckBox) { _cont4.Height = 25; break; }
                                                                else if (_cont4 is RadioButton) { break; }
                                                                else break;
                                                            }
                                                            j++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    } else {
                                        j = 0;
                                        foreach (string v in gIO.uiName) {
                                            if (_cont1.Text.Trim() == v) {
                                                _cont1.Text = gIO.uiValue[j];
                                                if (_cont1 is Label) { _cont1.Height = 20; break; }
                                                else if (_cont1 is Button) { _cont1.Height = 26; break; }
                                                else if (_cont1 is CheckBox) { _cont1.Height = 25; break; }
                                                else if (_cont1 is RadioButton) { break; }
                                                else break;
                                            }
                                            j++;
                                        }
                                    }
                                }
                            }
                        }
                    } else if (mCont is ListBox) { }  //不知道為甚麼加上去就會發生錯誤
                    else {
                        // This branch handles every control shown in the designer, the two
                        // TextBoxes included. Top-level TextBoxes are not skipped here, so an
                        // offset or temperature text equal to a uiName entry would be replaced.
                        j = 0;
                        foreach (string s in gIO.uiName) {
                            if (mCont.Text.Trim() == s) {
                                mCont.Text = gIO.uiValue[j];
                                if (mCont is Label) { mCont.Height = 20; break; }
                                else if (mCont is Button) { mCont.Height = 26; break; }
                                else if (mCont is CheckBox) { mCont.Height = 25; break; }
                                else if (mCont is RadioButton) { break; }
                                else break;
                            }
                            j++;
                        }
                    }
                }
            }
            catch (Exception exc) {
                // Any exception ends the whole walk, leaving later controls untranslated, and is
                // reported through EventCenter with this caption.
                EventCenter.Raise(exc.Message, "Exception at LoadUILanguage");
            }
        }

        /// <summary>
        /// Records Name-to-Text pairs through Document.AddUITextToIO, which LoadUIText later
        /// searches by text. At top level it skips ComboBox, TextBox and ListBox, so the offset and
        /// temperature boxes are not recorded. Top-level Panels are not descended into; only their
        /// own text is recorded.
        /// </summary>
        private void GetUIText() {
            string uname = string.Empty;
            string utext = string.Empty;
            string exception = string.Empty;
            try {
                foreach (Control mCont in this.Controls) {
                    if (mCont is ComboBox) { }
                    else if (mCont is TextBox) { }
                    else if (mCont is TabControl) {
                        TabControl _tabContorl = (TabControl)mCont;
                        for (int i = 0; i < _tabContorl.TabPages.Count; i++) {
                            uname = _tabContorl.TabPages[i].Name.Trim();
                            utext = _tabContorl.TabPages[i].Text.Trim();
                            // Tab page titles are recorded even when empty, unlike controls, which
                            // need non-empty trimmed text.
                            Document.AddUITextToIO(uname, utext, gIO);
                            foreach (Control _cont1 in _tabContorl.TabPages[i].Controls) {
                                if (_cont1 is ComboBox) { }
                                else if (_cont1 is TextBox) { }
                                else if (_cont1 is NumericUpDown) { }
                                else if (_cont1 is ListBox) { }
                                else {
                                    if (_cont1 is TabControl) {
                                        TabControl _tabControl = (TabControl)_cont1;
                                        // Only the children of a nested TabControl's pages are
                                        // recorded; panels on those pages are recorded by their
                                        // own text and not entered.
                                        for (int k = 0; k < _tabControl.TabPages.Count; k++) {
                                            uname = _tabControl.TabPages[k].Name.Trim();
                                            utext = _tabControl.TabPages[k].Text.Trim();
                                            Document.AddUITextToIO(uname, utext, gIO);
                                            foreach (Control _cont4 in _tabControl.TabPages[k].Controls) {
                                                if (_cont4 is ComboBox) { }
                                                else if (_cont4 is TextBox) { }
                                                else if (_cont4 is NumericUpDown) { }
                                                else if (_cont4 is ListBox) { }
                                                else {
                                                    uname = _cont4.Name.Trim();
                                                    utext = _cont4.Text.Trim();
                                                    // Blank labels or buttons are not added, so they
                                                    // never take part in translation.
                                                    if (utext != "" && utext != null) {
                                                        Document.AddUITextToIO(uname, utext, gIO);
                                                    }
                                                }
                                            }
                                        }
                                    } else {
                                        uname = _cont1.Name.Trim();
                                        utext = _cont1.Text.Trim();
                                        if (utext != "" && utext != null) {
                                            Document.AddUITextToIO(uname, utext, gIO);
                                        }
                                    }
                                }
                            }
                        }
                    } else if (mCont is ListBox) { }  //不知道為甚麼加上去就會發生錯誤
                    else {
                        uname = mCont.Name.Trim();
                        utext = mCont.Text.Trim();
                        if (utext != "" && utext != null) {
                            Document.AddUITextToIO(uname, utext, gIO);
                        }
                    }
                }
            } catch (Exception exc) {
                // The caption reads SaveUILanguage although the method only collects texts.
                EventCenter.Raise(exc.Message, "Exception at SaveUILanguage");
            } 
        }


        /// <summary>
        /// updateRefresh
        /// 1. call GetCJCStatus();
        /// 2. call GetModuleCJC();
        /// </summary>
        public void updateRefresh() {
            // The status is read before the offset; each read catches its own exceptions and
            // ignores a nonzero error code, so a failure in one does not stop the other.
            GetCJCStatus();
            GetModuleCJC();
        }

        /// <summary> init UI
        /// 【若io 為 autoConfig 且非 offline 時，不能設定】
        /// </summary>
        private void InitUI() {
            // Example: autoConfig true, OffLineFlag false and gIO.isOffline false disables the
            // three controls. If either offline flag is true, the designer's enabled state stays.
            // This method never re-enables anything; UpdateCJCTemper does.
            if (gIO.module.autoConfig && !OffLineFlag && !gIO.isOffline) {
                ckCJCEnable.Enabled = false;
                btnDown.Enabled = false;
                btnUp.Enabled = false;
            }

        }


        #region  ckCJCEnable_CheckStateChanged   設定CJC
/// <summary>
///  CJC 的設定命令   1. set CJC disable or enable  2. GetCJCStatus()
/// </summary>

        private void ckCJCEnable_CheckStateChanged(object sender, EventArgs e) {

            // activated is false only during construction, so the checkbox update made by the
            // first status read does not write back to the device.
            if (activated == true) {
                // waitFlag is raised before asking Var.waitReady and cleared afterwards whether or
                // not the command was sent.
                Var.waitFlag = true;
                if (Var.waitReady()) {
                    // Checked sends 1 and unchecked sends 0, matching GetCJCStatus, which treats
                    // only 1 as enabled.
                    if (ckCJCEnable.Checked == true) SetCJCStatus(1);
                    else SetCJCStatus(0);
                }
                Var.waitFlag = false;
            }
        }

        /// <summary>
        /// On success the status is read back into the checkbox. If the device reports a different
        /// state, setting Checked raises CheckStateChanged again while the first handler is still
        /// running. The returned error code is not used by the handler.
        /// </summary>
        private Int16 SetCJCStatus(short status) {
            short err = 0;
            CmdDebug cmd = new CmdDebug("SetCJCStatus");
            err = AIProtocol.SetCJCStatus(gIO, ref cmd, status);
            if (err == 0) {
                GetCJCStatus();
            }
            return err;
        }
        #endregion

        #region   updateCJCTemper  顯示CJC溫度
/// <summary>
/// 【mode 】       1. read CJC temperature
/// 【指令】        1. GetCJCTemp(gIO, cmd, ref value)
/// </summary>
        public void UpdateCJCTemper(Boolean hasCjc) {
            // With hasCjc false, the three controls are disabled and the temperature box keeps its
            // previous text.
            if (hasCjc == true) {
                float value = 0;

                // Same lock condition as InitUI, but the else branch re-enables the controls, so
                // calling this with true undoes an earlier disable when the module is not locked.
                if (gIO.module.autoConfig && !OffLineFlag && !gIO.isOffline) {
                    ckCJCEnable.Enabled = false;
                    btnDown.Enabled = false;
                    btnUp.Enabled = false;
                } else {
                    ckCJCEnable.Enabled = true;
                    btnDown.Enabled = true;
                    btnUp.Enabled = true;
                }

                Int16 err = 0;
                CmdDebug cmd = new CmdDebug("Read CJC Temperature");
                // Unlike GetCJCStatus and GetModuleCJC, this read has no try/catch, so an
                // exception from GetCJCTemp reaches the caller.
                err = AIProtocol.GetCJCTemp(gIO, ref cmd, ref value);
                if (err == 0) {
                    // On success the value is formatted with Float2Str(value, 1, 3); any nonzero
                    // error code shows "Error" instead of a number.
                    txtCJCTemper.Text = Utility.Float2Str(value, 1, 3);
                } else {
                    txtCJCTemper.Text = "Error";
                }
            } else {
                ckCJCEnable.Enabled = false;
                btnDown.Enabled = false;
                btnUp.Enabled = false;
            }

            
        }

        #endregion

        #region    GetCJCStatus   CJC 的現在狀況
/// <summary>
/// 【指令】        AIProtocol.GetCJCStatus(gIO, cmd, ref status)       return  Int16    
/// 【修改】        1. if status==1: ckCJCEnable 勾選， else 不勾選。  （1-----enabled 其他---- disabled）
/// </summary>
        Int16 GetCJCStatus() {
            // On a nonzero error code the checkbox is left unchanged. A status of 1 checks it, and
            // 0 or any other value unchecks it.
            short err = 0;
            short status = 0x00;
            CmdDebug cmd = new CmdDebug("GetCJCStatus");
            try {
                err = AIProtocol.GetCJCStatus(gIO, ref cmd, ref status);
                if (err == 0) {
                    if (status == 1) {
                        ckCJCEnable.Checked = true;
                    } else {
                        ckCJCEnable.Checked = false;
                    }
                }
            } catch (Exception e) {
                // Exceptions are reported and swallowed, so err keeps its last value, 0 if the
                // call threw before returning.
                EventCenter.Raise(e.Message, "Exception at GetCJCStatus");
            }
            return err;
        }

        #endregion

        #region    btnUp_Click / btnDown_Click   調整 CJC offset
/// 【事由】 點 “+”，"mtxtCJC的值 ＋0.05";  點 “-”，"mtxtCJC的值 -0.05"
/// 【指令】            1. 讀取  mtxtCJC.Text
///                     2. 乘 100 後 ±5，用 SetModuleCJC(f_con) 設定

        private void btnUp_Click(object sender, EventArgs e) {
            // The displayed offset is scaled to hundredths before the step is applied. Example:
            // "-0.03" becomes -3, then -3 + 5 = 2, sent as 2 and shown again after the read-back,
            // typically as 0.02.
            float f_con = 0;
            Var.waitFlag = true;
            if (Var.waitReady()) {
                // The offset text is parsed as typed, so an edited but unsent value in mtxtCJC
                // becomes the base for the step.
                f_con = Utility.Str2Float(mtxtCJC.Text) * 100;
                f_con = f_con + (float)(5.0);
                SetModuleCJC(f_con);
            }
            Var.waitFlag = false;
        }

        private void btnDown_Click(object sender, EventArgs e) {
            float f_con = 0;
            Var.waitFlag = true;
            if (Var.waitReady()) {
                // Example: "0.50" becomes 50, then 50 - 5 = 45, sent as 45.
                f_con = Utility.Str2Float(mtxtCJC.Text) * 100;
                f_con = f_con - (float)(5.0);
                SetModuleCJC(f_con);
            }
            Var.waitFlag = false;
        }

        #endregion

        #region  SetModuleCJC   用 SetCJCOffset 去設定
/// <summary>
/// 【mode】      SetCJCOffset (gIO, cmd, -1, short value)                
/// </summary>
        Int16 SetModuleCJC(float cjcOffset) {
            short err = 0;
            CmdDebug cmd = new CmdDebug("SetModuleCJC");
            // -1 is passed through as given to both SetCJCOffset and GetCJCOffset.
            err = AIProtocol.SetCJCOffset(gIO, ref cmd, -1, (short)cjcOffset);
            if (err == 0) {
                // The offset is read back only after a successful write; on failure mtxtCJC keeps
                // the text the user stepped from.
                GetModuleCJC();
            }

            return err;
        }
        #endregion

        #region   GetModuleCJC   呼叫GetModuleCJC() function
/// <summary>
/// 【條件】    updateRefresh() 及 SetModuleCJC() 成功後呼叫
/// 【mode】    GetCJCOffset (gIO, cmd, -1, ref value)，結果顯示於 mtxtCJC
/// </summary>
        Int16 GetModuleCJC() {
            // Called from updateRefresh and after a successful SetModuleCJC. The device value is
            // written to mtxtCJC with Float2Str(value, 2, 2) only when err is 0, so a failed read
            // leaves the previous text.
            short err = 0;
            float value = 0;
            CmdDebug cmd = new CmdDebug("GetModuleCJC");
            try {
                err = AIProtocol.GetCJCOffset(gIO, ref cmd, -1, ref value);
                if (err == 0) {
                    mtxtCJC.Text = Utility.Float2Str(value, 2, 2);
                }
            } catch (Exception e) {
                // As in GetCJCStatus, exceptions are reported through EventCenter and not
                // rethrown.
                EventCenter.Raise(e.Message, "Exception at GetModuleCJC");
            }
            return err;
        }
        #endregion

    }
}
