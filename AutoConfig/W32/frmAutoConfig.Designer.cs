using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

namespace LANNOTRA
{
    /// <summary>
    /// 自動組態視窗
    /// 用來複製系統背板各模組內的組態設定
    /// 可以將先前儲存的相關組態讀回各模組
    /// 或者將目前的組態存下以用於複製組態設定
    /// </summary>
    public partial class frmAutoConfig : Form
    {
        /// <summary>
        /// 自動重設組態結果狀態表: OK
        /// </summary>
        public static readonly short SLOTOK = 0;

        /// <summary>
        /// 自動重設組態結果狀態表: Empty
        /// </summary>
        public static readonly short SLOTEMPTY = 1;

        /// <summary>
        /// 自動重設組態結果狀態表: None response
        /// </summary>
        public static readonly short SLOTFIRM = 2;

        /// <summary>
        /// 自動重設組態結果狀態表: Set configuraion failed
        /// </summary>
        public static readonly short SLOTCMDERR = 3;

        /// <summary>
        /// 自動重設組態結果狀態表: Command format failed
        /// </summary>
        public static readonly short SLOTCMDFORMATERR = 4;

        /// <summary>
        /// 自動重設組態結果狀態表: Reset failed
        /// </summary>
        public static readonly short SLOTCMDFAIL = 5;

        /// <summary>
        /// 自動重設組態結果狀態表:　Can not find module
        /// </summary>
        public static readonly short SLOTLOSTIO = 6;

        /// <summary>
        /// 自動重設組態結果狀態表: Module ID is different
        /// </summary>
        public static readonly short SLOTWRONGID = 7;

        /// <summary>
        /// 自動重設組態結果狀態表: INIT*.INIT* failed
        /// </summary>
        public static readonly short SLOTINITFAIL = 8;

        /// <summary>
        /// 自動重設組態結果狀態表: slot address is different
        /// </summary>
        public static readonly short SLOTADDRESSERR = 9;

        /// <summary>
        /// 自動重設組態結果狀態表: slot command count is different
        /// </summary>
        public static readonly short SLOTCMDCNTERR = 10;

        /// <summary>
        /// 自動重設組態結果狀態表: auto configure disabled
        /// </summary>
        public static readonly short AUTODISABLE = 128;

        /// <summary>
        /// 自動重設組態結果狀態表: fail to initialize
        /// </summary>
        public static readonly short AUTOINITFAIL = 129;

        /// <summary>
        /// 命令結果碼: OK
        /// </summary>
        public static readonly short CMDOK = 0;

        /// <summary>
        /// 命令結果碼: failed
        /// </summary>
        public static readonly short CMDFAILED = 1;

        /// <summary>
        /// 命令結果碼: no response
        /// </summary>
        public static readonly short CMDNORESPONSE = 2;

        /// <summary>
        /// 命令結果碼: not execute
        /// </summary>
        public static readonly short CMDNOEXECUTE = 3;

        /// <summary>
        /// 命令結果碼: not support
        /// </summary>
        public static readonly short CMDNOTSUPPORT = 4;

        /// <summary>
        /// 命令結果碼: check error
        /// </summary>
        public static readonly short CMDCHECKSUMERROR = 5;

        /// <summary>
        /// 命令結果碼: Protocol not support
        /// </summary>
        public static readonly short PROTOCOLNOTSUPPORT = 256;

        private System.Windows.Forms.Label lbScaned;
        private System.Windows.Forms.Label lbConfigStatus;
        private System.Windows.Forms.Label lbSlot;
        private System.Windows.Forms.OpenFileDialog opDlg;
        private System.Windows.Forms.CheckBox ckLogOption;
        private System.Windows.Forms.Label lbConfigIO;

        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;

        private System.Windows.Forms.ListBox lstEvent;
        private System.Windows.Forms.Button btnSaveEvent;
        private System.Windows.Forms.TabPage tbEvent;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.SaveFileDialog svDlg;
        private System.Windows.Forms.Button btnLoadConfig;

        private System.Windows.Forms.TabControl tabAutoConfig;
        private System.Windows.Forms.TabPage tbAutoConfig;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ListBox lstComment;

        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.Button btnExit;

        private System.Windows.Forms.FolderBrowserDialog foldDlg;

        private System.Windows.Forms.TabPage tbResult;
        private System.Windows.Forms.ListBox lstResult;
        private System.Windows.Forms.TabPage tbDesc;
        private ListBox lstSettingDesc;
        private System.Windows.Forms.Button btnScan;


        private Microsoft.Win32.RegistryKey programName;
        private Microsoft.Win32.RegistryKey start;

        private Timer timer1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAutoConfig));
            this.lbScaned = new System.Windows.Forms.Label();
            this.lbConfigStatus = new System.Windows.Forms.Label();
            this.lbSlot = new System.Windows.Forms.Label();
            this.opDlg = new System.Windows.Forms.OpenFileDialog();
            this.ckLogOption = new System.Windows.Forms.CheckBox();
            this.lbConfigIO = new System.Windows.Forms.Label();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.lstEvent = new System.Windows.Forms.ListBox();
            this.btnSaveEvent = new System.Windows.Forms.Button();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.btnClear = new System.Windows.Forms.Button();
            this.svDlg = new System.Windows.Forms.SaveFileDialog();
            this.btnLoadConfig = new System.Windows.Forms.Button();
            this.tabAutoConfig = new System.Windows.Forms.TabControl();
            this.tbAutoConfig = new System.Windows.Forms.TabPage();
            this.btnScan = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lstComment = new System.Windows.Forms.ListBox();
            this.tbDesc = new System.Windows.Forms.TabPage();
            this.lstSettingDesc = new System.Windows.Forms.ListBox();
            this.tbResult = new System.Windows.Forms.TabPage();
            this.lstResult = new System.Windows.Forms.ListBox();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.foldDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tbAbout.SuspendLayout();
            this.tbEvent.SuspendLayout();
            this.tabAutoConfig.SuspendLayout();
            this.tbAutoConfig.SuspendLayout();
            this.tbDesc.SuspendLayout();
            this.tbResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbScaned
            // 
            this.lbScaned.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbScaned.Location = new System.Drawing.Point(6, 13);
            this.lbScaned.Name = "lbScaned";
            this.lbScaned.Size = new System.Drawing.Size(139, 28);
            this.lbScaned.TabIndex = 0;
            this.lbScaned.Text = "Scaned I/O";
            // 
            // lbConfigStatus
            // 
            this.lbConfigStatus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbConfigStatus.Location = new System.Drawing.Point(240, 13);
            this.lbConfigStatus.Name = "lbConfigStatus";
            this.lbConfigStatus.Size = new System.Drawing.Size(282, 28);
            this.lbConfigStatus.TabIndex = 1;
            this.lbConfigStatus.Text = " Configured Status";
            this.lbConfigStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbSlot
            // 
            this.lbSlot.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbSlot.Location = new System.Drawing.Point(171, 13);
            this.lbSlot.Name = "lbSlot";
            this.lbSlot.Size = new System.Drawing.Size(68, 28);
            this.lbSlot.TabIndex = 2;
            this.lbSlot.Text = "Slot";
            // 
            // opDlg
            // 
            this.opDlg.FileName = "Cmd_Config";
            this.opDlg.Filter = "*.txt | *.csv";
            // 
            // ckLogOption
            // 
            this.ckLogOption.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckLogOption.Location = new System.Drawing.Point(246, 468);
            this.ckLogOption.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ckLogOption.Name = "ckLogOption";
            this.ckLogOption.Size = new System.Drawing.Size(174, 41);
            this.ckLogOption.TabIndex = 116;
            this.ckLogOption.Text = "Log All Commands";
            // 
            // lbConfigIO
            // 
            this.lbConfigIO.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbConfigIO.Location = new System.Drawing.Point(572, 13);
            this.lbConfigIO.Name = "lbConfigIO";
            this.lbConfigIO.Size = new System.Drawing.Size(156, 28);
            this.lbConfigIO.TabIndex = 3;
            this.lbConfigIO.Text = "Setting details";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(958, 520);
            this.tbAbout.TabIndex = 2;
            this.tbAbout.Text = "About";
            this.tbAbout.UseVisualStyleBackColor = true;
            // 
            // lstAbout
            // 
            this.lstAbout.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstAbout.ItemHeight = 16;
            this.lstAbout.Location = new System.Drawing.Point(3, -1);
            this.lstAbout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(952, 484);
            this.lstAbout.TabIndex = 1;
            // 
            // lstEvent
            // 
            this.lstEvent.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstEvent.ItemHeight = 16;
            this.lstEvent.Location = new System.Drawing.Point(3, 4);
            this.lstEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lstEvent.Name = "lstEvent";
            this.lstEvent.Size = new System.Drawing.Size(949, 420);
            this.lstEvent.TabIndex = 114;
            // 
            // btnSaveEvent
            // 
            this.btnSaveEvent.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveEvent.Location = new System.Drawing.Point(3, 467);
            this.btnSaveEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSaveEvent.Name = "btnSaveEvent";
            this.btnSaveEvent.Size = new System.Drawing.Size(210, 41);
            this.btnSaveEvent.TabIndex = 115;
            this.btnSaveEvent.Text = "Save To path\\Log\\";
            this.btnSaveEvent.Click += new System.EventHandler(this.btnSaveEvent_Click);
            // 
            // tbEvent
            // 
            this.tbEvent.Controls.Add(this.ckLogOption);
            this.tbEvent.Controls.Add(this.lstEvent);
            this.tbEvent.Controls.Add(this.btnSaveEvent);
            this.tbEvent.Controls.Add(this.btnClear);
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(958, 520);
            this.tbEvent.TabIndex = 1;
            this.tbEvent.Text = "Commands Log";
            this.tbEvent.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(441, 467);
            this.btnClear.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(119, 41);
            this.btnClear.TabIndex = 113;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // svDlg
            // 
            this.svDlg.FileName = "Cmd_Config";
            this.svDlg.Filter = "*.txt | *.csv";
            // 
            // btnLoadConfig
            // 
            this.btnLoadConfig.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLoadConfig.Location = new System.Drawing.Point(156, 560);
            this.btnLoadConfig.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnLoadConfig.Name = "btnLoadConfig";
            this.btnLoadConfig.Size = new System.Drawing.Size(449, 45);
            this.btnLoadConfig.TabIndex = 41;
            this.btnLoadConfig.Text = "Load configured INI file";
            this.btnLoadConfig.Click += new System.EventHandler(this.btnLoadConfig_Click);
            // 
            // tabAutoConfig
            // 
            this.tabAutoConfig.Controls.Add(this.tbAutoConfig);
            this.tabAutoConfig.Controls.Add(this.tbDesc);
            this.tabAutoConfig.Controls.Add(this.tbResult);
            this.tabAutoConfig.Controls.Add(this.tbEvent);
            this.tabAutoConfig.Controls.Add(this.tbAbout);
            this.tabAutoConfig.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabAutoConfig.Location = new System.Drawing.Point(3, 3);
            this.tabAutoConfig.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabAutoConfig.Name = "tabAutoConfig";
            this.tabAutoConfig.SelectedIndex = 0;
            this.tabAutoConfig.Size = new System.Drawing.Size(966, 549);
            this.tabAutoConfig.TabIndex = 40;
            // 
            // tbAutoConfig
            // 
            this.tbAutoConfig.Controls.Add(this.btnScan);
            this.tbAutoConfig.Controls.Add(this.lbScaned);
            this.tbAutoConfig.Controls.Add(this.lbConfigStatus);
            this.tbAutoConfig.Controls.Add(this.lbSlot);
            this.tbAutoConfig.Controls.Add(this.lbConfigIO);
            this.tbAutoConfig.Controls.Add(this.btnCancel);
            this.tbAutoConfig.Controls.Add(this.btnOK);
            this.tbAutoConfig.Controls.Add(this.lstComment);
            this.tbAutoConfig.Location = new System.Drawing.Point(4, 25);
            this.tbAutoConfig.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbAutoConfig.Name = "tbAutoConfig";
            this.tbAutoConfig.Size = new System.Drawing.Size(958, 520);
            this.tbAutoConfig.TabIndex = 0;
            this.tbAutoConfig.Text = "Restore Configuration";
            this.tbAutoConfig.UseVisualStyleBackColor = true;
            this.tbAutoConfig.Click += new System.EventHandler(this.tbAutoConfig_Click);
            // 
            // btnScan
            // 
            this.btnScan.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScan.Location = new System.Drawing.Point(8, 381);
            this.btnScan.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(183, 45);
            this.btnScan.TabIndex = 43;
            this.btnScan.Text = "Scan backplane I/O";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(803, 327);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(119, 47);
            this.btnCancel.TabIndex = 28;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(8, 351);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(119, 47);
            this.btnOK.TabIndex = 27;
            this.btnOK.Text = "OK";
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lstComment
            // 
            this.lstComment.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstComment.ItemHeight = 16;
            this.lstComment.Location = new System.Drawing.Point(0, 45);
            this.lstComment.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lstComment.Name = "lstComment";
            this.lstComment.Size = new System.Drawing.Size(952, 228);
            this.lstComment.TabIndex = 26;
            this.lstComment.Visible = false;
            this.lstComment.SelectedIndexChanged += new System.EventHandler(this.lstComment_SelectedIndexChanged);
            // 
            // tbDesc
            // 
            this.tbDesc.Controls.Add(this.lstSettingDesc);
            this.tbDesc.Location = new System.Drawing.Point(4, 25);
            this.tbDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbDesc.Name = "tbDesc";
            this.tbDesc.Size = new System.Drawing.Size(958, 520);
            this.tbDesc.TabIndex = 4;
            this.tbDesc.Text = "Details of I/O Setting";
            this.tbDesc.UseVisualStyleBackColor = true;
            // 
            // lstSettingDesc
            // 
            this.lstSettingDesc.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstSettingDesc.ItemHeight = 16;
            this.lstSettingDesc.Location = new System.Drawing.Point(1, 4);
            this.lstSettingDesc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lstSettingDesc.Name = "lstSettingDesc";
            this.lstSettingDesc.Size = new System.Drawing.Size(951, 484);
            this.lstSettingDesc.TabIndex = 116;
            // 
            // tbResult
            // 
            this.tbResult.Controls.Add(this.lstResult);
            this.tbResult.Location = new System.Drawing.Point(4, 25);
            this.tbResult.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tbResult.Name = "tbResult";
            this.tbResult.Size = new System.Drawing.Size(958, 520);
            this.tbResult.TabIndex = 3;
            this.tbResult.Text = "Configured Result";
            this.tbResult.UseVisualStyleBackColor = true;
            // 
            // lstResult
            // 
            this.lstResult.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstResult.ItemHeight = 16;
            this.lstResult.Location = new System.Drawing.Point(3, 1);
            this.lstResult.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lstResult.Name = "lstResult";
            this.lstResult.Size = new System.Drawing.Size(957, 516);
            this.lstResult.TabIndex = 115;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 613);
            this.statusBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(969, 32);
            this.statusBar.TabIndex = 42;
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(8, 560);
            this.btnExit.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(121, 45);
            this.btnExit.TabIndex = 39;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmAutoConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(969, 645);
            this.Controls.Add(this.btnLoadConfig);
            this.Controls.Add(this.tabAutoConfig);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAutoConfig";
            this.Text = "Restore For Backplane I-87K I/O";
            this.Load += new System.EventHandler(this.frmAutoConfig_Load);
            this.Activated += new System.EventHandler(this.frmAutoConfig_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmAutoConfig_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAutoConfig_FormClosing);
            this.tbAbout.ResumeLayout(false);
            this.tbEvent.ResumeLayout(false);
            this.tabAutoConfig.ResumeLayout(false);
            this.tbAutoConfig.ResumeLayout(false);
            this.tbDesc.ResumeLayout(false);
            this.tbResult.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
