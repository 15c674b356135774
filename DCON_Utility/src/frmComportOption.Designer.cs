namespace DCON_Utility
{
    partial class frmComportOption
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmComportOption));
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtStart = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbStart = new System.Windows.Forms.Label();
            this.txtEnd = new System.Windows.Forms.TextBox();
            this.ckRUAddrMode = new System.Windows.Forms.CheckBox();
            this.txtTimeout = new System.Windows.Forms.TextBox();
            this.cboComport = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCloseTCP = new System.Windows.Forms.Button();
            this.tabOption = new System.Windows.Forms.TabControl();
            this.tbPAC = new System.Windows.Forms.TabPage();
            this.cboRemoteCOM = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cboPAC = new System.Windows.Forms.ComboBox();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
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
            this.ckLoadIOConfig = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.lbEnd = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tabOption.SuspendLayout();
            this.tbPAC.SuspendLayout();
            this.tbBaud.SuspendLayout();
            this.tbProtocol.SuspendLayout();
            this.tbChecksum.SuspendLayout();
            this.tbParity.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.btnCancel.Location = new System.Drawing.Point(383, 283);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 30);
            this.btnCancel.TabIndex = 89;
            this.btnCancel.Text = "Exit";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(409, 211);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 19);
            this.label1.Text = "ms";
            // 
            // txtStart
            // 
            this.txtStart.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtStart.Location = new System.Drawing.Point(286, 19);
            this.txtStart.Name = "txtStart";
            this.txtStart.Size = new System.Drawing.Size(47, 26);
            this.txtStart.TabIndex = 102;
            this.txtStart.Text = "0";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.label3.Location = new System.Drawing.Point(272, 211);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 21);
            this.label3.Text = " Timeout";
            // 
            // lbStart
            // 
            this.lbStart.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbStart.Location = new System.Drawing.Point(232, 25);
            this.lbStart.Name = "lbStart";
            this.lbStart.Size = new System.Drawing.Size(56, 22);
            this.lbStart.Text = "Start ";
            // 
            // txtEnd
            // 
            this.txtEnd.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtEnd.Location = new System.Drawing.Point(395, 21);
            this.txtEnd.Name = "txtEnd";
            this.txtEnd.Size = new System.Drawing.Size(50, 26);
            this.txtEnd.TabIndex = 105;
            this.txtEnd.Text = "255";
            // 
            // ckRUAddrMode
            // 
            this.ckRUAddrMode.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ckRUAddrMode.Location = new System.Drawing.Point(22, 209);
            this.ckRUAddrMode.Name = "ckRUAddrMode";
            this.ckRUAddrMode.Size = new System.Drawing.Size(233, 23);
            this.ckRUAddrMode.TabIndex = 104;
            this.ckRUAddrMode.Text = "Search RU-87PN Addr. Mode";
            // 
            // txtTimeout
            // 
            this.txtTimeout.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtTimeout.Location = new System.Drawing.Point(357, 207);
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Size = new System.Drawing.Size(46, 26);
            this.txtTimeout.TabIndex = 100;
            this.txtTimeout.Text = "200";
            // 
            // cboComport
            // 
            this.cboComport.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.cboComport.Location = new System.Drawing.Point(22, 19);
            this.cboComport.Name = "cboComport";
            this.cboComport.Size = new System.Drawing.Size(200, 26);
            this.cboComport.TabIndex = 107;
            this.cboComport.SelectedIndexChanged += new System.EventHandler(this.cboComport_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCloseTCP);
            this.panel1.Controls.Add(this.tabOption);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.ckLoadIOConfig);
            this.panel1.Controls.Add(this.cboComport);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.txtStart);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lbStart);
            this.panel1.Controls.Add(this.txtEnd);
            this.panel1.Controls.Add(this.ckRUAddrMode);
            this.panel1.Controls.Add(this.txtTimeout);
            this.panel1.Controls.Add(this.lbEnd);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(492, 334);
            // 
            // btnCloseTCP
            // 
            this.btnCloseTCP.Font = new System.Drawing.Font("Arial Narrow", 11.25F, System.Drawing.FontStyle.Regular);
            this.btnCloseTCP.Location = new System.Drawing.Point(174, 283);
            this.btnCloseTCP.Name = "btnCloseTCP";
            this.btnCloseTCP.Size = new System.Drawing.Size(192, 30);
            this.btnCloseTCP.TabIndex = 122;
            this.btnCloseTCP.Text = "Shutdown DCON_Gateway";
            this.btnCloseTCP.Visible = false;
            // 
            // tabOption
            // 
            this.tabOption.Controls.Add(this.tbPAC);
            this.tabOption.Controls.Add(this.tbBaud);
            this.tabOption.Controls.Add(this.tbProtocol);
            this.tabOption.Controls.Add(this.tbChecksum);
            this.tabOption.Controls.Add(this.tbParity);
            this.tabOption.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.tabOption.Location = new System.Drawing.Point(15, 59);
            this.tabOption.Name = "tabOption";
            this.tabOption.SelectedIndex = 0;
            this.tabOption.Size = new System.Drawing.Size(449, 142);
            this.tabOption.TabIndex = 117;
            // 
            // tbPAC
            // 
            this.tbPAC.Controls.Add(this.cboRemoteCOM);
            this.tbPAC.Controls.Add(this.label6);
            this.tbPAC.Controls.Add(this.label5);
            this.tbPAC.Controls.Add(this.cboPAC);
            this.tbPAC.Controls.Add(this.txtIP);
            this.tbPAC.Controls.Add(this.label4);
            this.tbPAC.Location = new System.Drawing.Point(4, 26);
            this.tbPAC.Name = "tbPAC";
            this.tbPAC.Size = new System.Drawing.Size(441, 112);
            this.tbPAC.Tag = "PAC";
            this.tbPAC.Text = "PAC Model";
            // 
            // cboRemoteCOM
            // 
            this.cboRemoteCOM.Location = new System.Drawing.Point(185, 43);
            this.cboRemoteCOM.Name = "cboRemoteCOM";
            this.cboRemoteCOM.Size = new System.Drawing.Size(151, 23);
            this.cboRemoteCOM.TabIndex = 123;
            this.cboRemoteCOM.SelectedIndexChanged += new System.EventHandler(this.cboRemoteCOM_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 17);
            this.label6.Text = "PAC Model";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 46);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(150, 17);
            this.label5.Text = "Connect Remote Port";
            // 
            // cboPAC
            // 
            this.cboPAC.Location = new System.Drawing.Point(185, 12);
            this.cboPAC.Name = "cboPAC";
            this.cboPAC.Size = new System.Drawing.Size(151, 23);
            this.cboPAC.TabIndex = 119;
            this.cboPAC.SelectedIndexChanged += new System.EventHandler(this.cboPAC_SelectedIndexChanged);
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(185, 74);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(151, 23);
            this.txtIP.TabIndex = 120;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 17);
            this.label4.Text = "IP Address";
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
            this.tbBaud.Location = new System.Drawing.Point(4, 26);
            this.tbBaud.Name = "tbBaud";
            this.tbBaud.Size = new System.Drawing.Size(441, 112);
            this.tbBaud.Tag = "BAUD";
            this.tbBaud.Text = "Baud Rate";
            // 
            // baud3
            // 
            this.baud3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.baud3.Location = new System.Drawing.Point(310, 65);
            this.baud3.Name = "baud3";
            this.baud3.Size = new System.Drawing.Size(80, 28);
            this.baud3.TabIndex = 34;
            this.baud3.Text = "1200";
            // 
            // baud4
            // 
            this.baud4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.baud4.Location = new System.Drawing.Point(217, 65);
            this.baud4.Name = "baud4";
            this.baud4.Size = new System.Drawing.Size(80, 28);
            this.baud4.TabIndex = 33;
            this.baud4.Text = "2400";
            // 
            // baud5
            // 
            this.baud5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.baud5.Location = new System.Drawing.Point(120, 65);
            this.baud5.Name = "baud5";
            this.baud5.Size = new System.Drawing.Size(80, 28);
            this.baud5.TabIndex = 32;
            this.baud5.Text = "4800";
            // 
            // baud6
            // 
            this.baud6.Checked = true;
            this.baud6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.baud6.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.baud6.Location = new System.Drawing.Point(25, 65);
            this.baud6.Name = "baud6";
            this.baud6.Size = new System.Drawing.Size(89, 28);
            this.baud6.TabIndex = 31;
            this.baud6.Text = "9600";
            // 
            // baud7
            // 
            this.baud7.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.baud7.Location = new System.Drawing.Point(310, 16);
            this.baud7.Name = "baud7";
            this.baud7.Size = new System.Drawing.Size(80, 28);
            this.baud7.TabIndex = 30;
            this.baud7.Text = "19200";
            // 
            // baud8
            // 
            this.baud8.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.baud8.Location = new System.Drawing.Point(217, 16);
            this.baud8.Name = "baud8";
            this.baud8.Size = new System.Drawing.Size(80, 28);
            this.baud8.TabIndex = 29;
            this.baud8.Text = "38400";
            // 
            // baud9
            // 
            this.baud9.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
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
            this.baud10.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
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
            this.tbProtocol.Location = new System.Drawing.Point(4, 26);
            this.tbProtocol.Name = "tbProtocol";
            this.tbProtocol.Size = new System.Drawing.Size(441, 112);
            this.tbProtocol.Tag = "PROTOCOL";
            this.tbProtocol.Text = "Protocol";
            // 
            // ascii
            // 
            this.ascii.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.ascii.Location = new System.Drawing.Point(262, 28);
            this.ascii.Name = "ascii";
            this.ascii.Size = new System.Drawing.Size(136, 28);
            this.ascii.TabIndex = 9;
            this.ascii.Text = "Modbus ASCII";
            // 
            // rtu
            // 
            this.rtu.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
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
            this.dcon.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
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
            this.tbChecksum.Location = new System.Drawing.Point(4, 26);
            this.tbChecksum.Name = "tbChecksum";
            this.tbChecksum.Size = new System.Drawing.Size(441, 112);
            this.tbChecksum.Tag = "CHECKSUM";
            this.tbChecksum.Text = "Checksum";
            // 
            // check1
            // 
            this.check1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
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
            this.check0.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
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
            this.tbParity.Location = new System.Drawing.Point(4, 26);
            this.tbParity.Name = "tbParity";
            this.tbParity.Size = new System.Drawing.Size(441, 112);
            this.tbParity.Tag = "PARITY";
            this.tbParity.Text = "Format";
            // 
            // o81
            // 
            this.o81.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.o81.Location = new System.Drawing.Point(314, 39);
            this.o81.Name = "o81";
            this.o81.Size = new System.Drawing.Size(63, 21);
            this.o81.TabIndex = 24;
            this.o81.Text = "O,8,1";
            // 
            // e81
            // 
            this.e81.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.e81.Location = new System.Drawing.Point(202, 39);
            this.e81.Name = "e81";
            this.e81.Size = new System.Drawing.Size(61, 21);
            this.e81.TabIndex = 23;
            this.e81.Text = "E,8,1";
            // 
            // n82
            // 
            this.n82.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.n82.Location = new System.Drawing.Point(110, 39);
            this.n82.Name = "n82";
            this.n82.Size = new System.Drawing.Size(61, 21);
            this.n82.TabIndex = 22;
            this.n82.Text = "N,8,2";
            // 
            // n81
            // 
            this.n81.Checked = true;
            this.n81.CheckState = System.Windows.Forms.CheckState.Checked;
            this.n81.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.n81.Location = new System.Drawing.Point(12, 39);
            this.n81.Name = "n81";
            this.n81.Size = new System.Drawing.Size(61, 21);
            this.n81.TabIndex = 21;
            this.n81.Text = "N,8,1";
            // 
            // ckLoadIOConfig
            // 
            this.ckLoadIOConfig.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.ckLoadIOConfig.Location = new System.Drawing.Point(22, 238);
            this.ckLoadIOConfig.Name = "ckLoadIOConfig";
            this.ckLoadIOConfig.Size = new System.Drawing.Size(275, 23);
            this.ckLoadIOConfig.TabIndex = 112;
            this.ckLoadIOConfig.Text = "Search And Get I/O Configurations\r\n";
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.btnOK.Location = new System.Drawing.Point(22, 283);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(133, 30);
            this.btnOK.TabIndex = 99;
            this.btnOK.Text = "Start Search";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lbEnd
            // 
            this.lbEnd.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lbEnd.Location = new System.Drawing.Point(342, 25);
            this.lbEnd.Name = "lbEnd";
            this.lbEnd.Size = new System.Drawing.Size(47, 21);
            this.lbEnd.Text = "End ";
            // 
            // frmComportOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(503, 367);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmComportOption";
            this.Text = "COM Port Option";
            this.Load += new System.EventHandler(this.ComportOption_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmComportOption_Closing);
            this.panel1.ResumeLayout(false);
            this.tabOption.ResumeLayout(false);
            this.tbPAC.ResumeLayout(false);
            this.tbBaud.ResumeLayout(false);
            this.tbProtocol.ResumeLayout(false);
            this.tbChecksum.ResumeLayout(false);
            this.tbParity.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtStart;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbStart;
        private System.Windows.Forms.TextBox txtEnd;
        private System.Windows.Forms.CheckBox ckRUAddrMode;
        private System.Windows.Forms.TextBox txtTimeout;
        private System.Windows.Forms.ComboBox cboComport;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lbEnd;
        private System.Windows.Forms.CheckBox ckLoadIOConfig;
        private System.Windows.Forms.TabControl tabOption;
        private System.Windows.Forms.TabPage tbPAC;
        private System.Windows.Forms.ComboBox cboRemoteCOM;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboPAC;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TabPage tbBaud;
        private System.Windows.Forms.CheckBox baud3;
        private System.Windows.Forms.CheckBox baud4;
        private System.Windows.Forms.CheckBox baud5;
        private System.Windows.Forms.CheckBox baud6;
        private System.Windows.Forms.CheckBox baud7;
        private System.Windows.Forms.CheckBox baud8;
        private System.Windows.Forms.CheckBox baud9;
        private System.Windows.Forms.CheckBox baud10;
        private System.Windows.Forms.TabPage tbProtocol;
        private System.Windows.Forms.CheckBox ascii;
        private System.Windows.Forms.CheckBox rtu;
        private System.Windows.Forms.CheckBox dcon;
        private System.Windows.Forms.TabPage tbChecksum;
        private System.Windows.Forms.CheckBox check1;
        private System.Windows.Forms.CheckBox check0;
        private System.Windows.Forms.TabPage tbParity;
        private System.Windows.Forms.CheckBox o81;
        private System.Windows.Forms.CheckBox e81;
        private System.Windows.Forms.CheckBox n82;
        private System.Windows.Forms.CheckBox n81;
        private System.Windows.Forms.Button btnCloseTCP;
    }
}
