namespace LANNOTRA
{
    partial class frmRemote8KAI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

private void InitializeComponent()
{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRemote8KAI));
            this.txtDSub = new System.Windows.Forms.TextBox();
            this.tabAI = new System.Windows.Forms.TabControl();
            this.tbConfiguration = new System.Windows.Forms.TabPage();
            this.lbDSub = new System.Windows.Forms.Label();
            this.btnSetting = new System.Windows.Forms.Button();
            this.ckSoftWDT = new System.Windows.Forms.CheckBox();
            this.lbDataFormat = new System.Windows.Forms.Label();
            this.cboDataFormat = new System.Windows.Forms.ComboBox();
            this.lbFastMode = new System.Windows.Forms.Label();
            this.cboFastMode = new System.Windows.Forms.ComboBox();
            this.lbFilter = new System.Windows.Forms.Label();
            this.cboInputFilter = new System.Windows.Forms.ComboBox();
            this.lbTypeCode = new System.Windows.Forms.Label();
            this.cboTypeCode = new System.Windows.Forms.ComboBox();
            this.tbAI = new System.Windows.Forms.TabPage();
            this.tabAlarm = new System.Windows.Forms.TabPage();
            this.tbEvent = new System.Windows.Forms.TabPage();
            this.tbSummary = new System.Windows.Forms.TabPage();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.lbSingleEnd = new System.Windows.Forms.Label();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnExit = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer();
            this.tmrRefresh = new System.Windows.Forms.Timer();
            this.tabAI.SuspendLayout();
            this.tbConfiguration.SuspendLayout();
            this.tbAbout.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtDSub
            // 
            this.txtDSub.Location = new System.Drawing.Point(114, 313);
            this.txtDSub.Name = "txtDSub";
            this.txtDSub.Size = new System.Drawing.Size(94, 23);
            this.txtDSub.TabIndex = 112;
            this.txtDSub.Text = "0";
            this.txtDSub.Visible = false;
            // 
            // tabAI
            // 
            this.tabAI.Controls.Add(this.tbConfiguration);
            this.tabAI.Controls.Add(this.tbAI);
            this.tabAI.Controls.Add(this.tabAlarm);
            this.tabAI.Controls.Add(this.tbEvent);
            this.tabAI.Controls.Add(this.tbSummary);
            this.tabAI.Controls.Add(this.tbAbout);
            this.tabAI.Location = new System.Drawing.Point(1, 1);
            this.tabAI.Name = "tabAI";
            this.tabAI.SelectedIndex = 0;
            this.tabAI.Size = new System.Drawing.Size(846, 433);
            this.tabAI.TabIndex = 60;
            // 
            // tbConfiguration
            // 
            this.tbConfiguration.Controls.Add(this.txtDSub);
            this.tbConfiguration.Controls.Add(this.lbDSub);
            this.tbConfiguration.Controls.Add(this.btnSetting);
            this.tbConfiguration.Controls.Add(this.ckSoftWDT);
            this.tbConfiguration.Controls.Add(this.lbDataFormat);
            this.tbConfiguration.Controls.Add(this.cboDataFormat);
            this.tbConfiguration.Controls.Add(this.lbFastMode);
            this.tbConfiguration.Controls.Add(this.cboFastMode);
            this.tbConfiguration.Controls.Add(this.lbFilter);
            this.tbConfiguration.Controls.Add(this.cboInputFilter);
            this.tbConfiguration.Controls.Add(this.lbTypeCode);
            this.tbConfiguration.Controls.Add(this.cboTypeCode);
            this.tbConfiguration.Location = new System.Drawing.Point(4, 25);
            this.tbConfiguration.Name = "tbConfiguration";
            this.tbConfiguration.Size = new System.Drawing.Size(838, 404);
            this.tbConfiguration.Text = "Configuration";
            // 
            // lbDSub
            // 
            this.lbDSub.Location = new System.Drawing.Point(8, 313);
            this.lbDSub.Name = "lbDSub";
            this.lbDSub.Size = new System.Drawing.Size(109, 19);
            this.lbDSub.Text = "DSub Connector";
            this.lbDSub.Visible = false;
            // 
            // btnSetting
            // 
            this.btnSetting.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.btnSetting.Location = new System.Drawing.Point(27, 147);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(234, 27);
            this.btnSetting.TabIndex = 106;
            this.btnSetting.Text = "Set Module Configurations";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // ckSoftWDT
            // 
            this.ckSoftWDT.Location = new System.Drawing.Point(7, 288);
            this.ckSoftWDT.Name = "ckSoftWDT";
            this.ckSoftWDT.Size = new System.Drawing.Size(292, 22);
            this.ckSoftWDT.TabIndex = 101;
            this.ckSoftWDT.Text = "Enable Check Command Received Timeout";
            this.ckSoftWDT.Visible = false;
            // 
            // lbDataFormat
            // 
            this.lbDataFormat.Location = new System.Drawing.Point(20, 24);
            this.lbDataFormat.Name = "lbDataFormat";
            this.lbDataFormat.Size = new System.Drawing.Size(90, 16);
            this.lbDataFormat.Text = "Data Format";
            // 
            // cboDataFormat
            // 
            this.cboDataFormat.Location = new System.Drawing.Point(137, 19);
            this.cboDataFormat.Name = "cboDataFormat";
            this.cboDataFormat.Size = new System.Drawing.Size(124, 23);
            this.cboDataFormat.TabIndex = 78;
            // 
            // lbFastMode
            // 
            this.lbFastMode.Location = new System.Drawing.Point(19, 101);
            this.lbFastMode.Name = "lbFastMode";
            this.lbFastMode.Size = new System.Drawing.Size(110, 16);
            this.lbFastMode.Text = "Fast Mode";
            // 
            // cboFastMode
            // 
            this.cboFastMode.Location = new System.Drawing.Point(136, 96);
            this.cboFastMode.Name = "cboFastMode";
            this.cboFastMode.Size = new System.Drawing.Size(124, 23);
            this.cboFastMode.TabIndex = 75;
            // 
            // lbFilter
            // 
            this.lbFilter.Location = new System.Drawing.Point(19, 50);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(110, 16);
            this.lbFilter.Text = "60/50 Hz";
            // 
            // cboInputFilter
            // 
            this.cboInputFilter.Location = new System.Drawing.Point(136, 45);
            this.cboInputFilter.Name = "cboInputFilter";
            this.cboInputFilter.Size = new System.Drawing.Size(124, 23);
            this.cboInputFilter.TabIndex = 72;
            // 
            // lbTypeCode
            // 
            this.lbTypeCode.Location = new System.Drawing.Point(19, 75);
            this.lbTypeCode.Name = "lbTypeCode";
            this.lbTypeCode.Size = new System.Drawing.Size(76, 16);
            this.lbTypeCode.Text = "Type Code";
            // 
            // cboTypeCode
            // 
            this.cboTypeCode.Location = new System.Drawing.Point(136, 70);
            this.cboTypeCode.Name = "cboTypeCode";
            this.cboTypeCode.Size = new System.Drawing.Size(124, 23);
            this.cboTypeCode.TabIndex = 69;
            // 
            // tbAI
            // 
            this.tbAI.Location = new System.Drawing.Point(4, 25);
            this.tbAI.Name = "tbAI";
            this.tbAI.Size = new System.Drawing.Size(838, 404);
            this.tbAI.Text = "AI";
            // 
            // tabAlarm
            // 
            this.tabAlarm.Location = new System.Drawing.Point(4, 25);
            this.tabAlarm.Name = "tabAlarm";
            this.tabAlarm.Size = new System.Drawing.Size(838, 404);
            this.tabAlarm.Text = "DO/Alarm";
            // 
            // tbEvent
            // 
            this.tbEvent.Location = new System.Drawing.Point(4, 25);
            this.tbEvent.Name = "tbEvent";
            this.tbEvent.Size = new System.Drawing.Size(838, 404);
            this.tbEvent.Text = "Commands Log";
            // 
            // tbSummary
            // 
            this.tbSummary.Location = new System.Drawing.Point(4, 25);
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(838, 404);
            this.tbSummary.Text = "Summary";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 25);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(838, 404);
            this.tbAbout.Text = "About";
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(8, 8);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(535, 338);
            this.lstAbout.TabIndex = 0;
            // 
            // lbSingleEnd
            // 
            this.lbSingleEnd.Location = new System.Drawing.Point(85, 440);
            this.lbSingleEnd.Name = "lbSingleEnd";
            this.lbSingleEnd.Size = new System.Drawing.Size(108, 20);
            this.lbSingleEnd.Text = "SingleEnd";
            this.lbSingleEnd.Visible = false;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 470);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(850, 24);
            this.statusBar.ParentChanged += new System.EventHandler(this.statusBar_ParentChanged);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(5, 440);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(74, 24);
            this.btnExit.TabIndex = 59;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // frmRemote8KAI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(850, 494);
            this.Controls.Add(this.tabAI);
            this.Controls.Add(this.lbSingleEnd);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemote8KAI";
            this.Text = "frmRemote8KAI";
            this.Load += new System.EventHandler(this.frmRemote8KAI_Load);
            this.Activated += new System.EventHandler(this.frmRemote8KAI_Activated);
            this.Click += new System.EventHandler(this.frmRemote8KAI_Click);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRemote8KAI_Closing);
            this.tabAI.ResumeLayout(false);
            this.tbConfiguration.ResumeLayout(false);
            this.tbAbout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
