/*
 * A WinForms user control that shows one button for saving a module's configuration commands to an
 * INI file, with a hidden comment label and text box. It can also push a stored configuration to a
 * remote module. The constructor picks a ClientPort from ClientPool, fills the static status-text
 * tables, builds the controls and then loads localized UI text. A button click waits on the shared
 * Var flag, asks for input, reads the module configuration through Protocol and then runs SaveAs.
 * SaveAs picks a default folder and file name by where the module sits and records the chosen file
 * name in the static configFile, which ShowComment later reads. ToRemote opens the port, checks
 * the module's INIT* state, swaps gIO's serial settings for fixed values, runs the remote
 * configuration, restores the settings and reports through EventCenter.
 */
namespace LANNOTRA
{
    #region

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    #endregion

    public class iniComment : UserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance; SaveAs stores only the file-name part of the
        /// chosen path here, without the folder.
        /// </summary>
        private static string configFile = string.Empty;
        /// <summary>
        /// Sized 512 so ToRemote can index it directly with the RemoteConfig return code; only
        /// indexes 0 to 11 and 256 are given text, and the rest stay null.
        /// </summary>
        private static string[] ConfigStatusStr = new string[512];
        /// <summary>
        /// Text for command status codes 0 to 5, filled in the constructor.
        /// </summary>
        private static string[] CmdStatusStr = new string[6];
        #region 通用设置变量

        private TextBox txtComment;
        private SaveFileDialog saveDlg;
        private Label lbComments;
        public Button btnSaveAs;
        private IContainer components = null;

        #endregion

        #region OtherDefine

        private CIO gIO;
        private Microsoft.Win32.RegistryKey programName, start;
        private string pathString = null;
        private string keyPathString = @"SOFTWARE\Apps\Dcon_Utility";
        /// <summary>
        /// Picked once in the constructor; ToRemote opens and closes it itself only when its
        /// CommInterface is 0.
        /// </summary>
        private ClientPort clientP;
        private ComponentUICtrl uiCtrl;
        /// <summary>
        /// Filled in the constructor from the executing assembly's name and version.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;

        #endregion

        #region 加载UI并根据传入值对UI资源赋值

        /// <summary>
        /// Steps run in this order: port lookup, status tables, control creation, and only then the
        /// UI text controller, which is given the already built control.
        /// </summary>
        public iniComment(CIO io)
        {
            this.gIO = io;

            Assembly thisAssemName = Assembly.GetExecutingAssembly();
            AssemblyName myAssemName = thisAssemName.GetName();

            assemName = myAssemName.Name;
            assemVer = myAssemName.Version.ToString();

            // Interface 0 looks the port up by port number; any other value looks it up by PAC
            // name, IP address and TCP port.
            if (io.useInterface == 0)
            {
                clientP = ClientPool.GetClientPort(io.usePort);
            }
            else
            {
                clientP = ClientPool.GetClientPort(io.pacName, io.IP, io.tcpPort);
            }

            // The tables are static, so each new instance writes the same values again.
            ConfigStatusStr[0] = "OK";
            ConfigStatusStr[1] = "Module scanned in empty slot";
            ConfigStatusStr[2] = "Commands not compiable";
            ConfigStatusStr[3] = "Configuration failed";
            ConfigStatusStr[4] = "Configuration command wrong format";
            ConfigStatusStr[5] = "Set configuration failed";
            ConfigStatusStr[6] = "Can not find module, ";
            ConfigStatusStr[7] = "Incorrect module name";
            ConfigStatusStr[8] = "INIT* pin not shorted,connect INIT* to GND and reset the power";
            ConfigStatusStr[9] = "Module address over 255 (FFh)";
            ConfigStatusStr[10] = "Command count different";
            ConfigStatusStr[11] = "Set response delay time failed";
            ConfigStatusStr[256] = "Protocol not supported";

            CmdStatusStr[0] = "OK";
            CmdStatusStr[1] = "Failed";
            CmdStatusStr[2] = "No response";
            CmdStatusStr[3] = "Not executed";
            CmdStatusStr[4] = "Not supported";
            CmdStatusStr[5] = "Checksum error";

            this.InitializeComponent();

            this.uiCtrl = new ComponentUICtrl(gIO, this);
            this.uiCtrl.GetUIText();

            // When no language has been saved yet, the texts just read are stored as English
            // before LoadUIText applies the saved language.
            if (gIO.LangSaved == false)
                Document.SaveUILanguage(io, "English", io.uiName, io.uiValue, false);

            this.uiCtrl.LoadUIText();
        }

        #endregion

        #region 释放程序资源

        /// <summary>
        /// Only the designer container is disposed here; child controls are released by the base
        /// UserControl.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

        #region 界面初始化

        /// <summary>
        /// The control starts at 257 by 31, so only the button at the top fits; the label and text
        /// box sit lower down and start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtComment = new TextBox();
            this.saveDlg = new SaveFileDialog();
            this.lbComments = new Label();
            this.btnSaveAs = new Button();
            this.SuspendLayout();
            // 
            // txtComment
            // 
            this.txtComment.AcceptsReturn = true;
            this.txtComment.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.txtComment.Location = new Point(3, 219);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new Size(309, 10);
            this.txtComment.TabIndex = 121;
            this.txtComment.Visible = false;
            // 
            // lbComments
            // 
            this.lbComments.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lbComments.Location = new Point(17, 232);
            this.lbComments.Name = "lbComments";
            this.lbComments.Size = new Size(236, 26);
            this.lbComments.Text = "Comments Of Configured File ";
            this.lbComments.TextAlign = ContentAlignment.TopRight;
            this.lbComments.Visible = false;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Location = new Point(1, 0);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new Size(254, 30);
            this.btnSaveAs.TabIndex = 124;
            this.btnSaveAs.Text = "Save configurations to the file";
            this.btnSaveAs.Click += new EventHandler(this.btnSaveAs_Click);
            // 
            // iniComment
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.lbComments);
            this.Controls.Add(this.txtComment);
            this.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.Name = "iniComment";
            this.Size = new Size(257, 31);
            this.ResumeLayout(false);
        }

        #endregion

        #region IO界面across相关

        /// <summary>
        /// Matches the save button's height to the given button and sizes the control around it
        /// with 2 pixels of height and 5 of width. With b.Height 30 and the default button width
        /// 254, the control becomes 32 high and 259 wide.
        /// </summary>
        public void AdjustUI(Button b)
        {
            this.btnSaveAs.Height = b.Height;
            this.Height = this.btnSaveAs.Height + 2;
            this.Width = this.btnSaveAs.Width + 5;
        }

        #endregion

        #region 设置界面顶部说明

        /// <summary>
        /// One flag sets the visibility of the label, the text box and the save button together, so
        /// passing false hides the button as well.
        /// </summary>
        public void ShowComment(bool s)
        {
            this.lbComments.Visible = s;
            this.txtComment.Visible = s;
            this.btnSaveAs.Visible = s;

            if (s)
            {
                this.txtComment.Text = "";
                // The shared comment list is replaced with an empty one each time the box is
                // shown, and SaveAs's search-result branch writes whatever this list holds.
                OffLineIO.INIComment = new System.Collections.Generic.List<string>();
                if (OffLineIO.useDefaultINI)
                {
                    // With the default INI, the box starts with a date line and an empty
                    // "Description=" line for the user to fill.
                    this.txtComment.Text = $"Date Time={System.DateTime.Now.ToShortDateString()}{Environment.NewLine}";
                    this.txtComment.Text += "Description=";
                }
                else
                {
                    System.Collections.Generic.List<string> temp = new System.Collections.Generic.List<string>();
                    // Uses the file name from the last SaveAs; if nothing has been saved in this
                    // process, configFile is still the empty string.
                    temp = OffLineIO.LoadRemoteComment(Document.remoteConfigPath, configFile);

                    if (temp.Count > 0)
                    {
                        foreach (string str in temp)
                        {
                            this.txtComment.Text += str + $"{Environment.NewLine}";
                        }
                    }
                }
            }
        }
        #endregion

        #region 保存配置资料到ini

        /// <summary>
        /// waitFlag is set before waiting and cleared on every path, including when the wait fails
        /// or the input dialog is cancelled.
        /// </summary>
        private void btnSaveAs_Click(object sender, System.EventArgs e)
        {
            InputBox ibf = new InputBox(gIO);
            Var.waitFlag = true;
            if (Var.waitReady())
            {
                if (ibf.ShowDialog() == DialogResult.OK)
                {
                    // These values go in by ref and may be changed by GetModuleConfig; they are
                    // not read again here.
                    byte cmdType = 0;
                    byte cmdLength = 6;
                    byte cmdStatus = 0;
                    CmdDebug debug = new CmdDebug("");
                    Protocol.GetModuleConfig(gIO, ref debug, ref cmdType, ref cmdLength, ref cmdStatus);

                    // Runs only after the module configuration has been read, so the offline
                    // command list can be filled first.
                    SaveAs();
                }
            }
            Var.waitFlag = false;
        }

        /// <summary>
        /// Has three branches: a remote module saves as R0_&lt;ID&gt;.ini under the remote config
        /// path, a module with slotLocate of 0 or more saves as S&lt;slot&gt;_&lt;ID&gt;.ini under
        /// the auto config path, and any other saves under the search-result path. Each branch
        /// writes nothing when offlineCmdList is empty, and any exception is only written to the
        /// console.
        /// </summary>
        private void SaveAs()
        {
            string defaultPath = string.Empty;
            string defaultFile = string.Empty;
            try
            {
                // A new dialog is created on each call and replaces the one made in
                // InitializeComponent.
                saveDlg = new SaveFileDialog();
                saveDlg.Filter = "INI ini files|*.ini";

                #region Save File in Dialog Selected Folder

                string defaultFolder;
                if (gIO.isRemote)
                {
                    defaultPath = Document.remoteConfigPath;
                    defaultFile = "R0_" + gIO.module.ID + ".ini";
                    saveDlg.InitialDirectory = Document.remoteConfigPath;
                    saveDlg.FileName = "R0_" + gIO.module.ID + ".ini";

                    defaultFolder = Document.remoteConfigPath;
                    if (saveDlg.ShowDialog() == DialogResult.OK)
                    {
                        #region Offline Save

                        if (gIO.offlineCmdList.Count > 0)
                        {
                            // save offline cmd to ini
                            string[] pathParts = saveDlg.FileName.Split('\\');
                            // The path is split on backslashes: the last part becomes configFile
                            // and the rest is joined again with a trailing backslash. For
                            // C:\cfg\R0_7017.ini this gives configFile R0_7017.ini and folder
                            // C:\cfg\.
                            configFile = pathParts[pathParts.Length - 1];
                            defaultFolder = string.Empty;
                            for (int i = 0; i < pathParts.Length - 1; i++)
                            {
                                defaultFolder += pathParts[i] + "\\";
                            }

                            // Both the in-memory path and the saved path are updated, so the next
                            // save opens in the folder chosen here.
                            Document.remoteConfigPath = defaultFolder;
                            Document.SetRemoteConfigPath(defaultFolder);

                            OffLineIO.SaveSlotConfig(gIO, defaultFolder, configFile);
                        }

                        #endregion
                    }
                }
                else
                {
                    if (gIO.slotLocate >= 0)
                    {
                        defaultPath = Document.autoConfigPath;
                        defaultFile = "S" + gIO.slotLocate.ToString() + "_" + gIO.module.ID + ".ini";
                        saveDlg.InitialDirectory = Document.autoConfigPath;
                        saveDlg.FileName = defaultFile;

                        defaultFolder = Document.autoConfigPath;
                        if (saveDlg.ShowDialog() == DialogResult.OK)
                        {
                            #region Offline Save

                            if (gIO.offlineCmdList.Count > 0)
                            {
                                // save offline cmd to ini
                                string[] pathParts = saveDlg.FileName.Split('\\');
                                configFile = pathParts[pathParts.Length - 1];
                                defaultFolder = string.Empty;
                                for (int i = 0; i < pathParts.Length - 1; i++)
                                {
                                    defaultFolder += pathParts[i] + @"\";
                                }

                                Document.autoConfigPath = defaultFolder + @"\";
                                Document.SetAutoConfigPath(Document.autoConfigPath);

                                // Unlike the remote branch, this call receives only gIO, not the
                                // chosen folder or file name.
                                OffLineIO.SaveSlotConfig(gIO);
                            }

                            #endregion
                        }
                    }
                    else
                    {
                        defaultPath = Document.searchResultPath;

                        defaultFile = Utility.ToIOParameter(gIO) + ".ini";
                        saveDlg.InitialDirectory = Document.searchResultPath;
                        saveDlg.FileName = defaultFile;

                        defaultFolder = Document.searchResultPath;
                        if (saveDlg.ShowDialog() == DialogResult.OK)
                        {
                            #region Offline Save

                            if (gIO.offlineCmdList.Count > 0)
                            {
                                configFile = saveDlg.FileName;

                                // save offline cmd to ini
                                string[] pathParts = saveDlg.FileName.Split('\\');
                                configFile = pathParts[pathParts.Length - 1];
                                defaultFolder = string.Empty;
                                for (int i = 0; i < pathParts.Length - 1; i++)
                                {
                                    defaultFolder += pathParts[i] + "\\";
                                }

                                // The log file name comes from ToIOParameter plus ".INI" inside
                                // the chosen folder, so a different name typed in the dialog
                                // changes only configFile.
                                Log l = new Log(defaultFolder, Utility.ToIOParameter(gIO) + ".INI");
                                l.OpenOverwrite("[SYSTEM]");

                                System.Collections.Generic.List<string> Comments = new System.Collections.Generic.List<string>();
                                // The written list holds the COMMENTS header, then the shared
                                // comment lines, then TOTAL, then one title=command line per
                                // offline command.
                                Comments.Add("[COMMENTS]");
                                foreach (string str in OffLineIO.INIComment)
                                {
                                    Comments.Add(str);
                                }

                                // The command count is written in hexadecimal, so 12 commands give
                                // TOTAL=C.
                                Comments.Add("TOTAL=" + string.Format("{0:X}", (gIO.offlineCmdList.Count)));

                                int cmdIndex = 0;
                                foreach (string s in gIO.offlineCmdList)
                                {
                                    // Titles and commands are paired by position, so
                                    // offlineTitleList must hold at least as many entries as
                                    // offlineCmdList.
                                    Comments.Add(string.Format("{0}={1}", gIO.offlineTitleList[cmdIndex], s));
                                    cmdIndex++;
                                }

                                l.Overwrite(Comments);
                            }

                            #endregion
                        }
                    }
                }                

                #endregion
            }
            catch (Exception err)
            {
                System.Console.WriteLine("Save Config File as " + configFile + " Failed  " + err);
            }
        }

        #endregion

        #region 配置模组

        /// <summary>
        /// Does nothing unless gIO.isRemote is set. Only the try block below is guarded against
        /// exceptions.
        /// </summary>
        public void ToRemote()
        {
            int baudrate = 9600;
            short ret = -1;
            short cmdCount = 0;

            if (gIO.isRemote)
            {
                short[] checkList = new short[256];
                string ID = gIO.module.ID;

                // Module IDs starting with 87 or containing ZT open at 115200 baud and all others
                // at 9600. Substring needs an ID of at least two characters, and this check runs
                // before the try block.
                if (ID.Substring(0, 2) == "87" || ID.IndexOf("ZT") >= 0)
                {
                    baudrate = 115200;
                }
                else
                {
                    baudrate = 9600;
                }

                // The port is opened here with 8 data bits, parity 0 and 1 stop bit only when
                // CommInterface is 0; for any other interface ret is set straight to 0 and nothing
                // is opened.
                if (clientP.CommInterface == 0)
                {
                    ret = clientP.Open(baudrate, 8, 0, 1);
                }
                else
                    ret = 0;

                if (ret == 0)
                {
                    try
                    {
                        int _code = 0;
                        string name = string.Empty;
                        gIO.isOffline = true;

                        bool isFound = false;
                        // A non-empty reName is handled with ReNameINIT; otherwise a search fills
                        // both name and _code.
                        if (gIO.module.reName != string.Empty)
                        {
                            name = gIO.module.reName;
                            isFound = Utility.ReNameINIT(gIO, name, ref _code);
                        }
                        else
                        {
                            isFound = Utility.SearchINITIO(ref gIO, ref name, ref _code);
                            gIO.isOffline = true;

                            string strError = string.Empty;
                            // When the search returns code 0 but a name that differs from the
                            // configured ID, the user is told, the port is closed and the method
                            // returns without raising a config event.
                            if (_code == 0)
                            {
                                if (name != ID)
                                {
                                    strError = "Searched Module found " + name + " is not the same as Configure ID " + ID + "\n";
                                    strError += "\n";
                                    strError += "Please select the correct module ID\n";
                                    strError += "And try again.";
                                    MessageBox.Show(strError, "Error " + _code.ToString());
                                    if (clientP.CommInterface == 0)
                                    {
                                        clientP.Close();
                                    }
                                    return;
                                }
                            }


                            // A failed search shows the INIT* message only when _code is non-zero;
                            // with code 0 it falls through and nothing more happens.
                            if (!isFound)
                            {
                                if (_code != 0)
                                {
                                    strError = "Module is not booted in INIT* to GND mode ,\n";
                                    strError += "Please check if INIT* is really grounded,\n";
                                    strError += "and power on again.";
                                    MessageBox.Show(strError);
                                }
                            }
                        }

                        if (isFound)
                        {
                            // The user's seven communication settings are saved here so they can
                            // be restored after the configuration runs with fixed values.
                            short netAddress = gIO.netAddress;
                            short parity = gIO.useParity;
                            short stopBit = gIO.useStopBit;
                            short dataBit = gIO.useDataBit;
                            int baudRate = gIO.useBaudrate;
                            short cksm = gIO.useChecksum;
                            short protocol = gIO.useProtocol;

                            // The timeout is changed to 300 and is not restored afterwards.
                            gIO.useTimeout = 300;

                            if (gIO.module.ID.Substring(0, 2) == "87" || gIO.module.ID.IndexOf("ZT") >= 0)
                            {
                                // The same ID families that open at 115200 get baud setting 10;
                                // all others get 6.
                                gIO.useBaudrate = 10;
                            }
                            else
                            {
                                gIO.useBaudrate = 6;
                            }
                            gIO.netAddress = 0;
                            gIO.useParity = 0;
                            gIO.useStopBit = 1;
                            gIO.useDataBit = 8;
                            gIO.useChecksum = 0;
                            gIO.useProtocol = 0;

                            // ret later indexes ConfigStatusStr, so a failure code must fall
                            // within 0 to 511 and should be one of the filled entries.
                            ret = OffLineIO.RemoteConfig(gIO, (byte)gIO.wantSetProtocol, ref cmdCount, ref checkList);

                            // Utility.objList must hold at least one plugin at this point.
                            IPlugin plugIO = Utility.objList[0];

                            // The protocol query is sent while the temporary settings are still in
                            // effect, before they are restored below.
                            if (gIO.supportedProtocol > 0)
                            {
                                short usedProtocol = 0;
                                short returnCode = 0;
                                string str = string.Empty;
                                CmdDebug debug = new CmdDebug("MODULE_PROTOCOL");
                                debug.cmdType = CmdDebug.CT_GET;
                                short result = gIO.doDCONCmd(debug, ref usedProtocol, "$00P", ref str, ref returnCode);
                            }

                            if (ret == 0)
                            {
                                if (gIO.isRemote)
                                {
                                    // The plugin is refreshed only after a successful
                                    // configuration.
                                    plugIO.DoRefresh();
                                }
                            }

                            // The settings are restored before the port is closed, whether the
                            // configuration succeeded or failed.
                            gIO.netAddress = netAddress;
                            gIO.useParity = parity;
                            gIO.useStopBit = stopBit;
                            gIO.useDataBit = dataBit;
                            gIO.useBaudrate = baudRate;
                            gIO.useChecksum = cksm;
                            gIO.useProtocol = protocol;

                            if (clientP.CommInterface == 0)
                            {
                                clientP.Close();
                            }
                            gIO.isOffline = true;
                            gIO.isRemote = true;

                            if (ret == 0)
                            {
                                // The event is raised with code 0 and the command count on
                                // success, or with code 1 and the status text for ret on failure.
                                EventCenter.OnIOConfigEvent(gIO, 0, "Configure " + gIO.module.ID + " OK", "Total Configure Command Count " + cmdCount.ToString());
                                MessageBox.Show(Var.msg_RemoteConfigInfo, "Configure " + gIO.module.ID + " OK");
                            }
                            else
                            {
                                EventCenter.OnIOConfigEvent(gIO, 1, "Configure " + gIO.module.ID + " Failed", ConfigStatusStr[ret]);
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // On an exception the port is closed only if this method opened it, and
                        // the message is reported as a code 1 event.
                        if (clientP.CommInterface == 0)
                        {
                            clientP.Close();
                        }
                        EventCenter.OnIOConfigEvent(gIO, 1, "Configure " + gIO.module.ID + " Exception", err.Message);
                    }
                }
                else
                {
                    // Reached only when Open returns a non-zero code, which is shown in the
                    // caption.
                    MessageBox.Show("Open COM Port failed ", "Error Code " + ret.ToString());
                }
            }
        }

        #endregion

        private void btnToIO_Click(object sender, EventArgs e)
        {

        }

    }
}
