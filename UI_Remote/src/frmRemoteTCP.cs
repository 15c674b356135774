/*
 * Dialog that picks a PAC model, a remote COM port and an IP address, then opens or reuses a TCP
 * client connection for them. On load it fills the model list from PACList.txt. Selecting a model
 * reads that model's .ini file, which fills the remote port list and records its backplane port.
 * Connect parses the chosen port's number and looks for a pooled connection, creating one if none
 * exists. It then sets the model, port and backplane flag, opens the connection over TCP and adds
 * it to the pool on success, leaving it in clientP for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace LANNOTRA
{
    public class frmRemoteTCP : Form
    {
        private System.Windows.Forms.ComboBox cboRemoteCOM;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboPAC;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.IContainer components = null;

        private List<string> remoteCOMList = new List<string>();//remote com list contain only com name, comment may reside in cboRemoteCOM.Items.
        private string pacPath = FileUtil.GetAppPath() + @"\system\pac\";
        /// <summary>
        /// Comes from the model's BackPlane entry and is compared against bare remote port names,
        /// so it holds a name without the [Backplane] tag.
        /// </summary>
        private string backplaneCOM = String.Empty;
        private CIO gIO;

        public ClientPort clientP;

        public frmRemoteTCP()
        {
            gIO = new LANNOTRA.CIO(clientP);

            InitializeComponent();
        }

        private void LoadPacList()
        {
            // Each line of PACList.txt becomes one trimmed model entry, and that text is later
            // used as the base name of the model's .ini file.
            StreamReader sr = new StreamReader(pacPath + "PACList.txt", Encoding.UTF8);

            cboPAC.Items.Clear();
            while (!sr.EndOfStream)
            {
                cboPAC.Items.Add(sr.ReadLine().Trim());
            }

        }

        private void cboPAC_SelectedIndexChanged(object sender, EventArgs e)
        {
            string pacString;

            pacString = (string)cboPAC.Items[cboPAC.SelectedIndex];
            LoadPacDetail(pacString);

        }

        //load [Pac].ini
        //if [Pac].ini model not match [Pac].txt model->Error
        //if RemotePort exist -> attach to available com list
        //if backplane -> attach to available com list
        private void LoadPacDetail(string pac)
        {
            remoteCOMList.Clear();
            StreamReader sr = new StreamReader(pacPath + pac + ".ini",Encoding.UTF8);
            
            cboRemoteCOM.Items.Clear();
            while (!sr.EndOfStream)
            {
                string data = sr.ReadLine();

                // Lines are read as key=value; keys not listed below are ignored.
                string[] tmp = data.Split('=');
                switch (tmp[0].Trim())
                {
                    case "Model":
                        // On a mismatch the rest of the file is not read, so the port list keeps
                        // only entries added before this line.
                        if (tmp[1].Trim() != pac)
                        {
                            MessageBox.Show(pac + " model not match (" + tmp[1].Trim() + ")");
                            return;
                        }

                        break;
                    case "Platform":
                        break;
                    // BackPlane must appear before RemoteCOM in the file, because the [Backplane]
                    // tag is decided while the RemoteCOM line is read.
                    case "BackPlane":
                        backplaneCOM = tmp[1].Trim();
                        break;
                    case "RemoteCOM":
                        string[] remoteCOM = tmp[1].Split(',');
                        if (remoteCOM.Length >0)
                        {
                            for (int i = 0; i < remoteCOM.Length; i++)
                            {
                                if (remoteCOM[i].Trim() == backplaneCOM)//add comment to com port which is backplane, to separate from normal remote port (can not treate as backplane)
                                    cboRemoteCOM.Items.Add(remoteCOM[i].Trim() + "[Backplane]");
                                else
                                    cboRemoteCOM.Items.Add(remoteCOM[i].Trim());

                                // Filled in the same loop and order as cboRemoteCOM.Items, so a
                                // combo index also picks the bare name here.
                                remoteCOMList.Add(remoteCOM[i].Trim());
                            }
                        }
                        break;
                }

            }
        }

        private void frmRemoteTCP_Load(object sender, EventArgs e)
        {
            LoadPacList();
            // Moving from no selection to the first model raises SelectedIndexChanged, which loads
            // that model's port list.
            cboPAC.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string pac = (string)cboPAC.Items[cboPAC.SelectedIndex];
            if (cboRemoteCOM.SelectedIndex < 0)
            {
                // None keeps the dialog open, overriding the OK result the button would otherwise
                // return.
                this.DialogResult = DialogResult.None;
                return;
            }
            string port = (string)cboRemoteCOM.Items[cboRemoteCOM.SelectedIndex];
            // Example: "COM3[Backplane]" splits to "COM3", and Substring(3) gives "3", so shPort
            // is 3 and the TCP port wPort is 10003; the name needs exactly three characters before
            // its number.
            string[] comName = port.Split('[');
            short shPort = (short)(Convert.ToInt16(comName[0].Substring(3)));
            short wPort = (short)(Convert.ToInt16(comName[0].Substring(3)) + 10000);

            clientP = ClientPool.GetClientPort(pac, txtIP.Text, wPort);
            if (clientP == null)//no existing connection
            {
                clientP = new ClientPort(txtIP.Text, wPort);
            }

            // These fields are set on pooled and new connections alike, before the open attempt.
            clientP.remotePAC = pac;
            clientP.portNum =shPort;
            clientP.CommInterface = CommIF.TCP;

            // The selected entry is taken as the backplane port when its bare name matches the
            // model's backplane port.
            if (remoteCOMList[cboRemoteCOM.SelectedIndex] == backplaneCOM)//selected remote COM is backplane
            {
                clientP.backplaneCom = true;
            }
            else
            {
                clientP.backplaneCom = false;
            }

            Boolean bRZ = clientP.OpenTCP();

            if (bRZ == true)
            {
                if (clientP.backplaneCom == true)//selected remote COM is backplane
                {
                    // The backplane assignment happens only after the TCP open succeeds.
                    clientP.AssignTCPBackplaneCOM(shPort);
                }

                ClientPool.AddClientPortToPool(clientP);//create connection successful, add to pool. exist connection will not be issued
                this.DialogResult = DialogResult.OK;
            }
            else
                this.DialogResult = DialogResult.Cancel;//create connection failed
        }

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
            this.cboRemoteCOM = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cboPAC = new System.Windows.Forms.ComboBox();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cboRemoteCOM
            // 
            this.cboRemoteCOM.Location = new System.Drawing.Point(197, 41);
            this.cboRemoteCOM.Name = "cboRemoteCOM";
            this.cboRemoteCOM.Size = new System.Drawing.Size(151, 23);
            this.cboRemoteCOM.TabIndex = 129;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(20, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 17);
            this.label6.Text = "PAC Model";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(18, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(150, 17);
            this.label5.Text = "Connect Remote Port";
            // 
            // cboPAC
            // 
            this.cboPAC.Location = new System.Drawing.Point(197, 10);
            this.cboPAC.Name = "cboPAC";
            this.cboPAC.Size = new System.Drawing.Size(151, 23);
            this.cboPAC.TabIndex = 127;
            this.cboPAC.SelectedIndexChanged += new System.EventHandler(this.cboPAC_SelectedIndexChanged);
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(197, 72);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(151, 23);
            this.txtIP.TabIndex = 128;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(20, 75);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 17);
            this.label4.Text = "IP Address";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular);
            this.btnOK.Location = new System.Drawing.Point(369, 62);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(141, 33);
            this.btnOK.TabIndex = 133;
            this.btnOK.Text = "Connect";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmRemoteTCP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(526, 139);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cboRemoteCOM);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cboPAC);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.label4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRemoteTCP";
            this.Text = "frmRemoteTCP";
            this.Load += new System.EventHandler(this.frmRemoteTCP_Load);
            this.ResumeLayout(false);
        }
    }
}
