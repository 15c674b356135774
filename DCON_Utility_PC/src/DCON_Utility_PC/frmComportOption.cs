/*
 * Lets the user choose a COM port, set its search options, and store them in the shared
 * ClientPool. The constructor builds a CIO around the given client and loads its tool settings.
 * Load fills the port combo from ClientPool.pacPortList and the port list from
 * ClientPool.clientList. It then selects an entry, which runs cboComport_SelectedIndexChanged to
 * swap clientP and reset the controls through LoadClientOption. Either button closes the form, and
 * FormClosing then calls SaveOptions and closes clientP. Screen texts are first collected by
 * GetUIText as the English set, and then replaced by LoadUIText through the parallel gIO.uiName
 * and gIO.uiValue lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LANNOTRA;

namespace DCON_Utility_PC
{
  /// <summary>
  /// Dialog that edits the search options of one COM port. The options are stored when the dialog
  /// closes, whichever button was used.
  /// </summary>
  public class frmComportOption : Form
  {
    private Button btnCancel;
    private ListBox lstPort;
    private Label label2;
    private ComboBox cboComport;
    private Button btnOK;
    private TabControl tabOption;
    private TabPage tbBaud;
    private CheckBox baud3;
    private CheckBox baud4;
    private CheckBox baud5;
    private CheckBox baud6;
    private CheckBox baud7;
    private CheckBox baud8;
    private CheckBox baud9;
    private CheckBox baud10;
    private TabPage tbParity;
    private CheckBox o81;
    private CheckBox e81;
    private CheckBox n82;
    private CheckBox n81;
    private Label label1;
    private TextBox txtStart;
    private Label label3;
    private Label lbStart;
    private TextBox txtEnd;
    private TextBox txtTimeout;
    private Label lbEnd;
    private TabPage tbProtocol;
    private CheckBox ascii;
    private CheckBox rtu;
    private CheckBox dcon;
    private TabPage tbChecksum;
    private CheckBox check1;
    private CheckBox check0;
    private CheckBox ckLoadIOConfig;
    private CheckBox ckRUAddrMode;
    /// <summary>
    /// Holds the UI text lists (uiName, uiValue) and the LangSaved flag that GetUIText, LoadUIText
    /// and the Load handler share.
    /// </summary>
    private CIO gIO;
    /// <summary>
    /// The port being edited. It starts as the constructor's client and is replaced on every combo
    /// selection change, so SaveOptions and FormClosing act on the port selected last.
    /// </summary>
    private ClientPort clientP;
    private IContainer components = null;

    /// <summary>
    /// Port number taken from the combo box when the dialog closes. It stays 1 until then.
    /// </summary>
    public Int16 activePort = 1;

    /// <summary>
    /// The module ID is set before gIO is passed to LoadToolINI, so it is already in place for that
    /// call. InitializeComponent runs last, so no control exists while the INI settings load.
    /// </summary>
    public frmComportOption(ClientPort client)
    {
      gIO = new CIO(client);
      clientP = client;
      gIO.module.ID = "ComportOption";
      Document.LoadToolINI(ref gIO);
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void frmComportOption_Load(object sender, EventArgs e)
    {
      String tStr = String.Empty;
      String tEvt = String.Empty;
      this.Text = "COM Port Search Options";
      bool isLast = false;
      Int16 pnum = 1;
      // pnum starts at 1 and is updated by reference. It is used only to choose which combo entry
      // gets selected.
      isLast = ClientPool.GetLastPort(ref pnum, ref tStr, ref tEvt);

      Int32 ndx = 0;
      Int32 count = 0;
      if (!(ClientPool.pacPortList.Count == 0))
      {
        foreach (pacCOM pac in ClientPool.pacPortList)
        {
          // If several entries share the number, the last one wins, because ndx is overwritten on
          // each match. For example, with COM1, COM3 and COM3:Backplane listed and pnum 3, ndx
          // ends as 2.
          if (pac.portNum == pnum)
            ndx = count;

          if (pac.isBackplaneCOM)
            cboComport.Items.Add(pac.portName + ":Backplane");
          else
            cboComport.Items.Add(pac.portName);
          count++;
        }
        // Setting SelectedIndex raises cboComport_SelectedIndexChanged, which loads the options
        // for that port. If no listed port matches the last used one, ndx stays 0 and the first
        // entry is chosen.
        cboComport.SelectedIndex = ndx;
      }
      else
      {
        // With no known ports, COM1 is offered so that a selection always exists.
        cboComport.Items.Add("COM1");
        cboComport.SelectedIndex = 0;
      }

      if (!(ClientPool.clientList.Count <= 0))
      {//load last use COM port list
        foreach (ClientPort cp in ClientPool.clientList)
        {
          // Entries use the plain "COMn" form, which is the same form SaveOptions adds and the
          // form its duplicate check parses.
          lstPort.Items.Add("COM" + cp.portNum.ToString());
        }
      }
      // Hidden, but SaveOptions still copies their Checked state in backplane mode.
      // LoadClientOption sets both to false.
      ckLoadIOConfig.Visible = false;
      ckRUAddrMode.Visible = false;
      // These tabs are removed, but their checkboxes are still read when saving in backplane mode.
      // Removed pages are also no longer reached by GetUIText and LoadUIText.
      tabOption.TabPages.Remove(tbProtocol); ;
      tabOption.TabPages.Remove(tbChecksum); ;

      // The texts must be collected from the controls before LoadUIText replaces them. Otherwise
      // the saved "English" set would hold translated strings.
      GetUIText();
      // The English texts are written only once, and the LangSaved flag stops later loads from
      // overwriting them.
      if (!gIO.LangSaved)
      {
        // The flag is set before saving, so a failing save does not trigger a retry on the next
        // load.
        gIO.LangSaved = true;
        Document.SaveUILanguage(gIO, "English", gIO.uiName, gIO.uiValue, false);
      }
      LoadUIText();
    }

    private void cboComport_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Without a selection or with the placeholder text there is no port number to parse.
      if (cboComport.SelectedIndex == -1
          || cboComport.Text == "No available COM Port")
        return;

      // Entries look like "COM3" or "COM3:Backplane", so a second part after ':' marks a backplane
      // port. Substring(3) drops the first three characters, so "COM3" gives 3. Any other shape
      // makes ToInt16 throw.
      string[] portFields = cboComport.Text.Split(':');
      Int16 portNum = Convert.ToInt16(portFields[0].Substring(3));
      // If no pooled port has this number, a new one is created here. SaveOptions adds it to the
      // pool later.
      clientP = ClientPool.GetClientPort(portNum);
      if (clientP == null)
        clientP = new ClientPort(portNum);

      // backplaneCom is set to true only here. Selecting a plain entry leaves the flag as the
      // pooled object already had it.
      if (portFields.Length == 2)
      {
        //backplane mode 
        clientP.backplaneCom = true;
        LoadClientOption(portNum, true);
      }
      else
        LoadClientOption(portNum, false);
    }

    /// <summary>
    /// Resets the controls to a fixed search profile: address 1 to 1, only the highest baud code,
    /// RTU and N,8,1. Timeout, checksum flags and odd parity come from clientP.sOption. In
    /// backplane mode the option boxes are disabled instead of enabled.
    /// </summary>
    private void LoadClientOption(Int16 portIndex, bool isBackplane)
    {
      bool isNormalMode = !isBackplane;
      // An opened port keeps whatever the controls currently show, and nothing is reloaded for it.
      if (!clientP.opened)
      {
        try
        {
          //for Serial Line Search
          txtStart.Text = "1";
          txtEnd.Text = "1";

          //for option
          CheckBox[] ckBaud = { null, null, null, baud3, baud4, baud5, baud6, baud7, baud8, baud9, baud10 };
          int i = 0;
          // Unlike the start and end addresses, the timeout is read back from the stored options,
          // so a saved timeout shows again on the next load.
          txtTimeout.Text = clientP.sOption.useTimeout.ToString();
          // All baud boxes are cleared first, so only code 10 is left checked after the next step,
          // whatever was checked before.
          for (i = 3; i <= 10; i++)
          {
            ckBaud[i].Checked = false;
            ckBaud[i].Enabled = isNormalMode;
          }
          ckBaud[10].Checked = true;

          check0.Checked = clientP.sOption.noChecksum;
          check0.Enabled = isNormalMode;

          check1.Checked = clientP.sOption.needChecksum;
          check1.Enabled = isNormalMode;

          dcon.Checked = false;
          dcon.Enabled = isNormalMode;
          rtu.Checked = true;
          rtu.Enabled = isNormalMode;
          ascii.Checked = false;
          ascii.Enabled = isNormalMode;

          n81.Checked = true;
          n81.Enabled = isNormalMode;
          n82.Checked = false;
          // N,8,2 stays disabled in both modes.
          n82.Enabled = false;
          e81.Checked = false;
          e81.Enabled = isNormalMode;
          o81.Checked = clientP.sOption.useOdd;

          ckRUAddrMode.Checked = false;
          ckLoadIOConfig.Checked = false;
          ckRUAddrMode.Enabled = false;
        }
        catch (Exception ex)
        {
          String tStr;
          clientP.lastError = winPlatform.GetLastError();
          clientP.errStr = ex.Message;
          tStr = String.Format("Exception when open COM{0} , ErrorCode = {1}"
                               , clientP.portNum, winPlatform.GetLastError());
          MessageBox.Show(ex.Message, tStr);
        }
      }
    }

    /// <summary>
    /// Closing runs frmComportOption_FormClosing, which saves the options and then closes clientP
    /// again. The button's DialogResult is OK.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      // A false result from Open shows nothing. Only an exception is reported, and the dialog
      // closes in every case.
      try
      {
        if (clientP.Open())
        {
        }
      }
      catch (Exception ex)
      {
        String tStr;
        clientP.lastError = winPlatform.GetLastError();
        clientP.errStr = ex.Message;
        tStr = String.Format("Exception when open COM{0} , ErrorCode = {1}"
                             , clientP.portNum, winPlatform.GetLastError());
        MessageBox.Show(ex.Message, tStr);
      }
      // Close raises FormClosing, which saves the options and then closes the port opened above.
      this.Close();
    }

    /// <summary>
    /// Copies the control state into clientP.sOption, writes it with SaveSearchOption, puts clientP
    /// into the pool and records the port in lstPort. tabOption and cboComport are created hidden,
    /// and nothing here shows them. So apart from the timeout text, the saved values are the ones
    /// LoadClientOption placed in the controls.
    /// </summary>
    private void SaveOptions()
    {
      // Uses the same code-indexed layout as in LoadClientOption, so ckBaud[i] is the box for baud
      // code i.
      CheckBox[] ckBaud = { null, null, null, baud3, baud4, baud5, baud6, baud7, baud8, baud9, baud10 };
      if (cboComport.SelectedIndex == -1
          || cboComport.Text == "No available COM Port")
        return;

      string[] portFields;
      Int16 portNum = 1;
      // Normal mode stores a fixed profile: baud code 10 only, RTU and N81 taken from their boxes,
      // and every other flag false. Addresses come from txtStart and txtEnd, which
      // LoadClientOption sets to "1".
      if (!clientP.backplaneCom)
      {//normal
        portFields = cboComport.Text.Split(':');
        portNum = Convert.ToInt16(portFields[0].Substring(3));
        // Convert.ToInt16 throws on non-numeric text and on values outside -32768 to 32767. The
        // exception reaches the catch in frmComportOption_FormClosing, so nothing after it is
        // saved.
        clientP.sOption.startAddress = Convert.ToInt16(txtStart.Text);
        clientP.sOption.endAddress = Convert.ToInt16(txtEnd.Text);
        clientP.sOption.baudrate.Clear();
        clientP.sOption.baudrate.Add(10);
        clientP.sOption.noChecksum = false;
        clientP.sOption.needChecksum = false;
        clientP.sOption.useDCON = false;
        clientP.sOption.useRTU = rtu.Checked;
        clientP.sOption.useASCII = false;

        clientP.sOption.useN81 = n81.Checked;
        clientP.sOption.useN82 = false;
        clientP.sOption.useEven = false;
        clientP.sOption.useOdd = false;
        clientP.sOption.needRUAddrMode = false;
        clientP.sOption.needLoadIOConfig = false;
        // The timeout text is parsed in the same way, so "200" gives 200, while an empty box
        // throws and stops the save before SaveSearchOption.
        clientP.sOption.useTimeout = Convert.ToInt16(txtTimeout.Text);
        //save to file
        clientP.SaveSearchOption();
      }
      else
      {
        // Platforms 1 and 5 count slots from 0, and platforms 2 to 4 count from 1. For any other
        // value, the previous startAddress is kept.
        if (Utility.OSPlatform == 1
            || Utility.OSPlatform == 5 )
          clientP.sOption.startAddress = 0;
        else if (Utility.OSPlatform == 2
                 || Utility.OSPlatform == 3
                 || Utility.OSPlatform == 4)
          clientP.sOption.startAddress = 1;

        // The search range ends at the slot count, narrowed to Int16.
        clientP.sOption.endAddress = (Int16)Platform.GetSlotCount();
        clientP.sOption.baudrate.Clear();
        // Codes are added from 10 down to 3, so the list is highest code first. For example,
        // baud10 and baud6 checked gives [10, 6]. The list is empty if nothing is checked.
        for (Int32 i = 10; i >= 3; i--)
        {
          if (ckBaud[i].Checked)
            clientP.sOption.baudrate.Add((Int16)i);
        }
        // In backplane mode every flag is taken from its checkbox, including those on the removed
        // Protocol and Checksum tabs and the hidden RU and IO boxes.
        clientP.sOption.noChecksum = check0.Checked;
        clientP.sOption.needChecksum = check1.Checked;
        clientP.sOption.useDCON = dcon.Checked;
        clientP.sOption.useRTU = rtu.Checked;
        clientP.sOption.useASCII = ascii.Checked; ;

        clientP.sOption.useN81 = n81.Checked;
        clientP.sOption.useN82 = n82.Checked;
        clientP.sOption.useEven = e81.Checked;
        clientP.sOption.useOdd = o81.Checked;
        clientP.sOption.needRUAddrMode = ckRUAddrMode.Checked;
        clientP.sOption.needLoadIOConfig = ckLoadIOConfig.Checked;
        clientP.sOption.useTimeout = Convert.ToInt16(txtTimeout.Text);
        clientP.SaveSearchOption();
      }
      // This runs on every successful save, so a port created in cboComport_SelectedIndexChanged
      // enters the pool here, after its options were written.
      ClientPool.AddClientPortToPool(clientP);

      // lstPort must hold each port number only once. Items are matched by the number before any
      // ':', so "COM3" and "COM3:Backplane" count as the same port.
      bool found = false;
      // Every lstPort item must start with "COM" followed by a number, or ToInt16 throws while the
      // list is searched.
      foreach (string s in lstPort.Items)
      {
        string[] itemFields = s.Split(':');
        if (Convert.ToInt16(itemFields[0].Substring(3)) == clientP.portNum)
        {
          found = true;
          break;
        }
      }
      if (!found)
      {
        string tStr=String.Empty;
        // Backplane ports are listed without the ":Backplane" suffix, so that all list entries
        // share the "COMn" form.
        if( clientP.backplaneCom)
        {
          string[] comboFields = cboComport.Text.Split(':'); 
          tStr = comboFields[0];
        }
        else
          tStr = cboComport.Text;
        lstPort.Items.Add(tStr);
      }
    }

    /// <summary>
    /// Unlike btnOK_Click, no Open is attempted before the form closes.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      if (lstPort.Items.Count > 0)
      {
        try
        {
        }
        catch (Exception ex)
        {
          Document.TLog("Test Exit", "Exit Exception " + ex.Message);
        }
      }
      // Exit also passes through FormClosing, so options are saved here too. The button's
      // DialogResult is No.
      this.Close();
    }

    #region load UI_Language
    /// <summary>
    /// Reloads the system parameters and the translation lists into gIO, then walks the controls.
    /// Each top-level control gets a font from Var settings: Arial when fontType is 0, Tahoma
    /// otherwise, Regular when fontStype is 0 and Bold otherwise, in the size fontSize. Texts that
    /// match an entry in uiName are then replaced.
    /// </summary>
    private void LoadUIText()
    {
      Document.LoadSystemPara();
      FontStyle myStyle = FontStyle.Regular;
      float fontsize = 10;
      int index = 0;

      Document.LoadUIText(ref gIO);
      try
      {
        foreach (Control item in this.Controls)
        {
          if (Var.fontStype == 0)
            myStyle = FontStyle.Regular;
          else
            myStyle = FontStyle.Bold;
          fontsize = Var.fontSize;
          if (Var.fontType == 0)
          {
            // A new Font object is built for each control, even when all controls get the same
            // settings.
            item.Font = new Font("Arial", fontsize, myStyle);
          }
          else
          {
            item.Font = new Font("Tahoma", fontsize, myStyle);
          }

          // Boxes that hold user data are skipped, so their contents are never replaced by
          // translations. Fonts are set only on top-level controls.
          if (item as ComboBox != null)
          {
          }
          else if (item as TextBox != null)
          {
          }
          else if (item as RichTextBox != null)
          {
          }
          else if (item as TabControl != null)
          {
            TabControl tc = (TabControl)item;

            // Tab pages are handled down to two levels of nested tab controls. Controls placed
            // deeper keep their text.
            for (int i = 0; i < tc.TabPages.Count; i++)
            {
              // index counts positions in uiName, so it is reset before each search to stay
              // aligned with uiValue.
              index = 0;
              // A match is looked up by the control's trimmed text in gIO.uiName, and the uiValue
              // at the same index is used. The two lists must stay parallel. The first match wins.
              foreach (string strUIText in gIO.uiName)
              {
                if ((tc.TabPages[i].Text.Trim() == strUIText))
                {
                  // For example, if uiName[2] is "Baud Rate", a page titled "Baud Rate " matches
                  // after trimming and takes uiValue[2] as its title.
                  tc.TabPages[i].Text = gIO.uiValue[index];
                  break;
                }
                index++;
              }

              // Inside a tab page, NumericUpDown and ListBox are skipped along with combo and text
              // boxes, while RichTextBox is not checked at this level.
              foreach (Control i_tc in tc.TabPages[i].Controls)
              {
                if (i_tc as ComboBox != null)
                {
                }
                else if (i_tc as TextBox != null
                         || i_tc as NumericUpDown != null
                         || i_tc as ListBox != null)
                {
                }
                else if (i_tc as TabControl != null)
                {
                  TabControl tc_g = (TabControl)i_tc;
                  for (int g = 0; g < tc_g.TabPages.Count; g++)
                  {
                    index = 0;
                    foreach (string strUIText in gIO.uiName)
                    {
                      if ((tc_g.TabPages[g].Text.Trim() == strUIText))
                      {
                        tc_g.TabPages[g].Text = gIO.uiValue[index];
                        break;
                      }
                      index++;
                    }

                    foreach (Control gitem_tc in tc_g.TabPages[g].Controls)
                    {
                      if (gitem_tc as ComboBox != null)
                      {
                      }
                      else if (gitem_tc as TextBox != null
                               || gitem_tc as NumericUpDown != null
                               || gitem_tc as ListBox != null)
                      {
                      }
                      else
                      {
                        index = 0;
                        foreach (string strUIText in gIO.uiName)
                        {
                          if ((gitem_tc.Text.Trim() == strUIText))
                          {
                            gitem_tc.Text = gIO.uiValue[index];
                            break;
                          }
                          index++;
                        }
                      }
                    }
                  }  //end g
                }
                else
                {
                  index = 0;
                  foreach (string strUIText in gIO.uiName)
                  {
                    if ((i_tc.Text.Trim() == strUIText))
                    {
                      i_tc.Text = gIO.uiValue[index];
                      break;
                    }
                    index++;
                  }
                }
              }
            }  //end i
          }
          else if (item as ListBox != null)
          {
          }
          else
          {
            index = 0;
            foreach (string strUIText in gIO.uiName)
            {
              if ((item.Text.Trim() == strUIText))
              {
                item.Text = gIO.uiValue[index];
                break;
              }
              index++;
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Translation stops at the failing control. Controls handled before it keep their new text
        // and font, and later ones keep the old.
        EventCenter.Raise(ex.Message, "Exception at LoadUILanguage");
      }
    }

    /// <summary>
    /// Walks the controls in the same order and with the same skip rules as LoadUIText, and passes
    /// each control's trimmed name and text to AddUITextToIO. Tab page titles are registered even
    /// when empty, but other controls only when they have text.
    /// </summary>
    private void GetUIText()
    {
      string c_name = string.Empty;
      string c_text = string.Empty;

      try
      {
        foreach (Control item in this.Controls)
        {
          if (item as ComboBox != null
              || item as TextBox != null
              || item as RichTextBox != null)
          {

          }
          else if (item as TabControl != null)
          {
            TabControl tc = (TabControl)item;
            for (int i = 0; i < tc.TabPages.Count; i++)
            {
              c_name = tc.TabPages[i].Name.Trim();
              c_text = tc.TabPages[i].Text.Trim();
              // The page's Name is registered along with its title, so each entry pairs an
              // identifier with the text shown at this point.
              Document.AddUITextToIO(c_name, c_text, gIO);

              foreach (Control i_tc in tc.TabPages[i].Controls)
              {
                if (i_tc as ComboBox != null)
                {
                }
                else if (i_tc as TextBox != null
                         || i_tc as NumericUpDown != null
                         || i_tc as ListBox != null)
                {
                }
                else if (i_tc as TabControl != null)
                {
                  TabControl tc1 = (TabControl)i_tc;
                  for (int g = 0; g < tc1.TabPages.Count; g++)
                  {
                    c_name = tc1.TabPages[g].Name.Trim();
                    c_text = tc1.TabPages[g].Text.Trim();
                    Document.AddUITextToIO(c_name, c_text, gIO);

                    foreach (Control g_tc in tc1.TabPages[g].Controls)
                    {
                      if (g_tc as ComboBox != null)
                      {
                      }
                      else if (g_tc as TextBox != null
                               || g_tc as NumericUpDown != null
                               || g_tc as ListBox != null)
                      {
                      }
                      else
                      {
                        c_name = g_tc.Name.Trim();
                        c_text = g_tc.Text.Trim();
                        // Controls with empty text are not registered, so they get no translation
                        // entry.
                        if ((c_text != "") && (c_text != null))
                        {
                          Document.AddUITextToIO(c_name, c_text, gIO);
                        }
                      }
                    }  //end g
                  }
                }
                else
                {
                  c_name = i_tc.Name.Trim();
                  c_text = i_tc.Text.Trim();
                  if ((c_text != "") && (c_text != null))
                  {
                    Document.AddUITextToIO(c_name, c_text, gIO);
                  }
                }
              }
            }
          }
          else if (item as ListBox != null)
          {
          }
          else
          {
            c_name = item.Name.Trim();
            c_text = item.Text.Trim();
            if ((c_text != "") && (c_text != null))
            {
              Document.AddUITextToIO(c_name, c_text, gIO);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Errors are passed to EventCenter.Raise, and pairs collected before the failure stay in
        // gIO.
        EventCenter.Raise(ex.Message, "Exception at SaveUILanguage");
      }
    }

    #endregion load UI_Language

    /// <summary>
    /// activePort is parsed before SaveOptions, so it is set even if saving throws. Any exception
    /// here, such as a non-numeric or out-of-range timeout, skips clientP.Close() and the reset of
    /// opened. It is only logged.
    /// </summary>
    private void frmComportOption_FormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        string[] portFields = cboComport.Text.Split(':');
        // For example, "COM3:Backplane" splits into "COM3" and "Backplane", and Substring(3) of
        // "COM3" gives activePort 3.
        activePort = Convert.ToInt16(portFields[0].Substring(3));
        SaveOptions();       
        // The port is closed only after its options are saved, so a port opened by btnOK_Click
        // stays open while SaveOptions runs.
        clientP.Close();
        clientP.opened = false;
      }
      catch (Exception ex)
      {
        Document.TLog("Test Exit", "Exit Exception " + ex.Message);
      }
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Builds the layout. The defaults set here, such as several checked format boxes and the
    /// timeout text "200", are overwritten by LoadClientOption when the selected port is not
    /// opened. The client area is 409 by 98, so tabOption at x 502 and lstPort at x 933 lie outside
    /// it. tabOption, cboComport and the start and end address fields are also created hidden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmComportOption));
      this.btnCancel = new System.Windows.Forms.Button();
      this.lstPort = new System.Windows.Forms.ListBox();
      this.label2 = new System.Windows.Forms.Label();
      this.cboComport = new System.Windows.Forms.ComboBox();
      this.btnOK = new System.Windows.Forms.Button();
      this.tabOption = new System.Windows.Forms.TabControl();
      this.tbBaud = new System.Windows.Forms.TabPage();
      this.baud3 = new System.Windows.Forms.CheckBox();
      this.baud4 = new System.Windows.Forms.CheckBox();
      this.baud5 = new System.Windows.Forms.CheckBox();
      this.baud6 = new System.Windows.Forms.CheckBox();
      this.baud7 = new System.Windows.Forms.CheckBox();
      this.baud8 = new System.Windows.Forms.CheckBox();
      this.baud9 = new System.Windows.Forms.CheckBox();
      this.baud10 = new System.Windows.Forms.CheckBox();
      this.tbProtocol = new System.Windows.Forms.TabPage();
      this.ascii = new System.Windows.Forms.CheckBox();
      this.rtu = new System.Windows.Forms.CheckBox();
      this.dcon = new System.Windows.Forms.CheckBox();
      this.tbChecksum = new System.Windows.Forms.TabPage();
      this.check1 = new System.Windows.Forms.CheckBox();
      this.check0 = new System.Windows.Forms.CheckBox();
      this.tbParity = new System.Windows.Forms.TabPage();
      this.o81 = new System.Windows.Forms.CheckBox();
      this.e81 = new System.Windows.Forms.CheckBox();
      this.n82 = new System.Windows.Forms.CheckBox();
      this.n81 = new System.Windows.Forms.CheckBox();
      this.label1 = new System.Windows.Forms.Label();
      this.txtStart = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.lbStart = new System.Windows.Forms.Label();
      this.txtEnd = new System.Windows.Forms.TextBox();
      this.txtTimeout = new System.Windows.Forms.TextBox();
      this.lbEnd = new System.Windows.Forms.Label();
      this.ckLoadIOConfig = new System.Windows.Forms.CheckBox();
      this.ckRUAddrMode = new System.Windows.Forms.CheckBox();
      this.tabOption.SuspendLayout();
      this.tbBaud.SuspendLayout();
      this.tbProtocol.SuspendLayout();
      this.tbChecksum.SuspendLayout();
      this.tbParity.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.No;
      this.btnCancel.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnCancel.Location = new System.Drawing.Point(225, 53);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(139, 33);
      this.btnCancel.TabIndex = 24;
      this.btnCancel.Text = "Exit";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // lstPort
      // 
      this.lstPort.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lstPort.FormattingEnabled = true;
      this.lstPort.ItemHeight = 17;
      this.lstPort.Location = new System.Drawing.Point(933, 34);
      this.lstPort.Name = "lstPort";
      this.lstPort.Size = new System.Drawing.Size(132, 208);
      this.lstPort.TabIndex = 88;
      // 
      // label2
      // 
      this.label2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.Location = new System.Drawing.Point(916, 9);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(132, 22);
      this.label2.TabIndex = 93;
      this.label2.Text = "Search COM Port";
      // 
      // cboComport
      // 
      this.cboComport.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cboComport.Location = new System.Drawing.Point(7, 8);
      this.cboComport.Name = "cboComport";
      this.cboComport.Size = new System.Drawing.Size(200, 25);
      this.cboComport.TabIndex = 107;
      this.cboComport.Visible = false;
      this.cboComport.SelectedIndexChanged += new System.EventHandler(this.cboComport_SelectedIndexChanged);
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnOK.Location = new System.Drawing.Point(12, 53);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(173, 33);
      this.btnOK.TabIndex = 99;
      this.btnOK.Text = "Start Search";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // tabOption
      // 
      this.tabOption.Controls.Add(this.tbBaud);
      this.tabOption.Controls.Add(this.tbProtocol);
      this.tabOption.Controls.Add(this.tbChecksum);
      this.tabOption.Controls.Add(this.tbParity);
      this.tabOption.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tabOption.Location = new System.Drawing.Point(502, 53);
      this.tabOption.Name = "tabOption";
      this.tabOption.SelectedIndex = 0;
      this.tabOption.Size = new System.Drawing.Size(429, 142);
      this.tabOption.TabIndex = 97;
      this.tabOption.Visible = false;
      // 
      // tbBaud
      // 
      this.tbBaud.Controls.Add(this.baud3);
      this.tbBaud.Controls.Add(this.baud4);
      this.tbBaud.Controls.Add(this.baud5);
      this.tbBaud.Controls.Add(this.baud6);
      this.tbBaud.Controls.Add(this.baud7);
      this.tbBaud.Controls.Add(this.baud8);
      this.tbBaud.Controls.Add(this.baud9);
      this.tbBaud.Controls.Add(this.baud10);
      this.tbBaud.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tbBaud.Location = new System.Drawing.Point(4, 26);
      this.tbBaud.Name = "tbBaud";
      this.tbBaud.Size = new System.Drawing.Size(421, 112);
      this.tbBaud.TabIndex = 0;
      this.tbBaud.Text = "Baud Rate";
      this.tbBaud.UseVisualStyleBackColor = true;
      // 
      // baud3
      // 
      this.baud3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.baud3.Location = new System.Drawing.Point(310, 65);
      this.baud3.Name = "baud3";
      this.baud3.Size = new System.Drawing.Size(80, 28);
      this.baud3.TabIndex = 34;
      this.baud3.Text = "1200";
      // 
      // baud4
      // 
      this.baud4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.baud4.Location = new System.Drawing.Point(217, 65);
      this.baud4.Name = "baud4";
      this.baud4.Size = new System.Drawing.Size(80, 28);
      this.baud4.TabIndex = 33;
      this.baud4.Text = "2400";
      // 
      // baud5
      // 
      this.baud5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.baud5.Location = new System.Drawing.Point(120, 65);
      this.baud5.Name = "baud5";
      this.baud5.Size = new System.Drawing.Size(80, 28);
      this.baud5.TabIndex = 32;
      this.baud5.Text = "4800";
      // 
      // baud6
      // 
      this.baud6.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.baud6.Location = new System.Drawing.Point(25, 65);
      this.baud6.Name = "baud6";
      this.baud6.Size = new System.Drawing.Size(89, 28);
      this.baud6.TabIndex = 31;
      this.baud6.Text = "9600";
      // 
      // baud7
      // 
      this.baud7.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.baud7.Location = new System.Drawing.Point(310, 16);
      this.baud7.Name = "baud7";
      this.baud7.Size = new System.Drawing.Size(80, 28);
      this.baud7.TabIndex = 30;
      this.baud7.Text = "19200";
      // 
      // baud8
      // 
      this.baud8.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.baud8.Location = new System.Drawing.Point(217, 16);
      this.baud8.Name = "baud8";
      this.baud8.Size = new System.Drawing.Size(80, 28);
      this.baud8.TabIndex = 29;
      this.baud8.Text = "38400";
      // 
      // baud9
      // 
      this.baud9.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.baud9.Location = new System.Drawing.Point(120, 16);
      this.baud9.Name = "baud9";
      this.baud9.Size = new System.Drawing.Size(80, 28);
      this.baud9.TabIndex = 28;
      this.baud9.Text = "57600";
      // 
      // baud10
      // 
      this.baud10.Checked = true;
      this.baud10.CheckState = System.Windows.Forms.CheckState.Checked;
      this.baud10.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.baud10.Location = new System.Drawing.Point(25, 16);
      this.baud10.Name = "baud10";
      this.baud10.Size = new System.Drawing.Size(89, 28);
      this.baud10.TabIndex = 27;
      this.baud10.Text = "115200";
      // 
      // tbProtocol
      // 
      this.tbProtocol.Controls.Add(this.ascii);
      this.tbProtocol.Controls.Add(this.rtu);
      this.tbProtocol.Controls.Add(this.dcon);
      this.tbProtocol.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tbProtocol.Location = new System.Drawing.Point(4, 26);
      this.tbProtocol.Name = "tbProtocol";
      this.tbProtocol.Size = new System.Drawing.Size(421, 112);
      this.tbProtocol.TabIndex = 1;
      this.tbProtocol.Text = "Protocol";
      this.tbProtocol.UseVisualStyleBackColor = true;
      // 
      // ascii
      // 
      this.ascii.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ascii.Location = new System.Drawing.Point(262, 28);
      this.ascii.Name = "ascii";
      this.ascii.Size = new System.Drawing.Size(136, 28);
      this.ascii.TabIndex = 9;
      this.ascii.Text = "Modbus ASCII";
      // 
      // rtu
      // 
      this.rtu.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.rtu.Location = new System.Drawing.Point(121, 28);
      this.rtu.Name = "rtu";
      this.rtu.Size = new System.Drawing.Size(120, 28);
      this.rtu.TabIndex = 8;
      this.rtu.Text = "Modbus RTU";
      // 
      // dcon
      // 
      this.dcon.Checked = true;
      this.dcon.CheckState = System.Windows.Forms.CheckState.Checked;
      this.dcon.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.dcon.Location = new System.Drawing.Point(12, 28);
      this.dcon.Name = "dcon";
      this.dcon.Size = new System.Drawing.Size(88, 28);
      this.dcon.TabIndex = 7;
      this.dcon.Text = "DCON";
      // 
      // tbChecksum
      // 
      this.tbChecksum.Controls.Add(this.check1);
      this.tbChecksum.Controls.Add(this.check0);
      this.tbChecksum.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tbChecksum.Location = new System.Drawing.Point(4, 26);
      this.tbChecksum.Name = "tbChecksum";
      this.tbChecksum.Size = new System.Drawing.Size(421, 112);
      this.tbChecksum.TabIndex = 2;
      this.tbChecksum.Text = "Checksum";
      this.tbChecksum.UseVisualStyleBackColor = true;
      // 
      // check1
      // 
      this.check1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.check1.Location = new System.Drawing.Point(202, 33);
      this.check1.Name = "check1";
      this.check1.Size = new System.Drawing.Size(180, 28);
      this.check1.TabIndex = 6;
      this.check1.Text = "Checksum Enabled";
      // 
      // check0
      // 
      this.check0.Checked = true;
      this.check0.CheckState = System.Windows.Forms.CheckState.Checked;
      this.check0.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.check0.Location = new System.Drawing.Point(16, 33);
      this.check0.Name = "check0";
      this.check0.Size = new System.Drawing.Size(180, 28);
      this.check0.TabIndex = 5;
      this.check0.Text = "Checksum Disabled";
      // 
      // tbParity
      // 
      this.tbParity.Controls.Add(this.o81);
      this.tbParity.Controls.Add(this.e81);
      this.tbParity.Controls.Add(this.n82);
      this.tbParity.Controls.Add(this.n81);
      this.tbParity.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tbParity.Location = new System.Drawing.Point(4, 26);
      this.tbParity.Name = "tbParity";
      this.tbParity.Size = new System.Drawing.Size(421, 112);
      this.tbParity.TabIndex = 3;
      this.tbParity.Text = "Format";
      this.tbParity.UseVisualStyleBackColor = true;
      // 
      // o81
      // 
      this.o81.AutoSize = true;
      this.o81.Checked = true;
      this.o81.CheckState = System.Windows.Forms.CheckState.Checked;
      this.o81.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.o81.Location = new System.Drawing.Point(314, 39);
      this.o81.Name = "o81";
      this.o81.Size = new System.Drawing.Size(63, 21);
      this.o81.TabIndex = 24;
      this.o81.Text = "O,8,1";
      this.o81.UseVisualStyleBackColor = true;
      // 
      // e81
      // 
      this.e81.AutoSize = true;
      this.e81.Checked = true;
      this.e81.CheckState = System.Windows.Forms.CheckState.Checked;
      this.e81.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.e81.Location = new System.Drawing.Point(202, 39);
      this.e81.Name = "e81";
      this.e81.Size = new System.Drawing.Size(61, 21);
      this.e81.TabIndex = 23;
      this.e81.Text = "E,8,1";
      this.e81.UseVisualStyleBackColor = true;
      // 
      // n82
      // 
      this.n82.AutoSize = true;
      this.n82.Checked = true;
      this.n82.CheckState = System.Windows.Forms.CheckState.Checked;
      this.n82.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.n82.Location = new System.Drawing.Point(110, 39);
      this.n82.Name = "n82";
      this.n82.Size = new System.Drawing.Size(61, 21);
      this.n82.TabIndex = 22;
      this.n82.Text = "N,8,2";
      this.n82.UseVisualStyleBackColor = true;
      // 
      // n81
      // 
      this.n81.AutoSize = true;
      this.n81.Checked = true;
      this.n81.CheckState = System.Windows.Forms.CheckState.Checked;
      this.n81.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.n81.Location = new System.Drawing.Point(12, 39);
      this.n81.Name = "n81";
      this.n81.Size = new System.Drawing.Size(61, 21);
      this.n81.TabIndex = 21;
      this.n81.Text = "N,8,1";
      this.n81.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(359, 10);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(35, 19);
      this.label1.TabIndex = 101;
      this.label1.Text = "ms";
      // 
      // txtStart
      // 
      this.txtStart.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtStart.Location = new System.Drawing.Point(589, 5);
      this.txtStart.Name = "txtStart";
      this.txtStart.Size = new System.Drawing.Size(47, 25);
      this.txtStart.TabIndex = 102;
      this.txtStart.Text = "0";
      this.txtStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtStart.Visible = false;
      // 
      // label3
      // 
      this.label3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.Location = new System.Drawing.Point(222, 10);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(79, 21);
      this.label3.TabIndex = 98;
      this.label3.Text = " Timeout";
      // 
      // lbStart
      // 
      this.lbStart.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbStart.Location = new System.Drawing.Point(535, 11);
      this.lbStart.Name = "lbStart";
      this.lbStart.Size = new System.Drawing.Size(56, 22);
      this.lbStart.TabIndex = 103;
      this.lbStart.Text = "Start ";
      this.lbStart.Visible = false;
      // 
      // txtEnd
      // 
      this.txtEnd.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtEnd.Location = new System.Drawing.Point(699, 7);
      this.txtEnd.Name = "txtEnd";
      this.txtEnd.Size = new System.Drawing.Size(49, 25);
      this.txtEnd.TabIndex = 105;
      this.txtEnd.Text = "255";
      this.txtEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
      this.txtEnd.Visible = false;
      // 
      // txtTimeout
      // 
      this.txtTimeout.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtTimeout.Location = new System.Drawing.Point(307, 6);
      this.txtTimeout.Name = "txtTimeout";
      this.txtTimeout.Size = new System.Drawing.Size(46, 25);
      this.txtTimeout.TabIndex = 100;
      this.txtTimeout.Text = "200";
      // 
      // lbEnd
      // 
      this.lbEnd.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lbEnd.Location = new System.Drawing.Point(645, 11);
      this.lbEnd.Name = "lbEnd";
      this.lbEnd.Size = new System.Drawing.Size(47, 21);
      this.lbEnd.TabIndex = 106;
      this.lbEnd.Text = "End ";
      this.lbEnd.Visible = false;
      // 
      // ckLoadIOConfig
      // 
      this.ckLoadIOConfig.AutoSize = true;
      this.ckLoadIOConfig.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ckLoadIOConfig.Location = new System.Drawing.Point(538, 268);
      this.ckLoadIOConfig.Name = "ckLoadIOConfig";
      this.ckLoadIOConfig.Size = new System.Drawing.Size(250, 21);
      this.ckLoadIOConfig.TabIndex = 108;
      this.ckLoadIOConfig.Text = "Search and Get I/O Configurations\r\n";
      this.ckLoadIOConfig.UseVisualStyleBackColor = true;
      // 
      // ckRUAddrMode
      // 
      this.ckRUAddrMode.AutoSize = true;
      this.ckRUAddrMode.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ckRUAddrMode.Location = new System.Drawing.Point(538, 242);
      this.ckRUAddrMode.Name = "ckRUAddrMode";
      this.ckRUAddrMode.Size = new System.Drawing.Size(215, 21);
      this.ckRUAddrMode.TabIndex = 104;
      this.ckRUAddrMode.Text = "Search RU-87PN Addr. Mode";
      this.ckRUAddrMode.UseVisualStyleBackColor = true;
      // 
      // frmComportOption
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(409, 98);
      this.Controls.Add(this.ckLoadIOConfig);
      this.Controls.Add(this.cboComport);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.tabOption);
      this.Controls.Add(this.lstPort);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.lbEnd);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.txtTimeout);
      this.Controls.Add(this.txtStart);
      this.Controls.Add(this.ckRUAddrMode);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.txtEnd);
      this.Controls.Add(this.lbStart);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "frmComportOption";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Comport Option";
      this.Load += new System.EventHandler(this.frmComportOption_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmComportOption_FormClosing);
      this.tabOption.ResumeLayout(false);
      this.tbBaud.ResumeLayout(false);
      this.tbProtocol.ResumeLayout(false);
      this.tbChecksum.ResumeLayout(false);
      this.tbParity.ResumeLayout(false);
      this.tbParity.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
