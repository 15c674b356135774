/*
 * Lets the user pick a PAC model and one of its remote ports, then connects over TCP to the typed
 * IP address. On load the model list is read and the first entry selected, which fires
 * SelectedIndexChanged so LoadPacDetail fills the port list from that model's ini file. Connect
 * turns the chosen port into a TCP port, takes a pooled ClientPort or makes a new one, and pools
 * it once OpenTCP succeeds. backplaneCOM and remoteCOMList are filled by LoadPacDetail and read by
 * btnOK_Click.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace LANNOTRA
{
    public partial class frmRemoteTCP : Form
    {
        CIO gIO;
        public ClientPort clientP;
        /// <summary>
        /// Bare port names in the same order as cboRemoteCOM items, so btnOK_Click can index it
        /// with the combo's SelectedIndex.
        /// </summary>
        List<string> remoteCOMList = new List<string>();
        /// <summary>
        /// Folder holding PACList.txt and one ini file per model name.
        /// </summary>
        string pacPath = FileUtil.GetAppPath() + "\\system\\pac\\";
        string backplaneCOM = string.Empty;

        public frmRemoteTCP()
        {
            
            gIO = new CIO(clientP);
            InitializeComponent();
        }

        private void LoadPacList()
        {
            StreamReader sr = new StreamReader(pacPath + "PACList.txt", Encoding.UTF8);
            cboPAC.Items.Clear();
            while (!sr.EndOfStream)
            {
                // Each line, trimmed, becomes one model entry.
                cboPAC.Items.Add(sr.ReadLine().Trim());
            }            
        }


        private void cboPAC_SelectedIndexChanged(object sender, EventArgs e)
        {
            string pacName = cboPAC.Items[cboPAC.SelectedIndex].ToString();
            LoadPacDetail(pacName);
        }

        private void LoadPacDetail(string pac)
        {
            remoteCOMList.Clear();
            StreamReader sr = new StreamReader(pacPath + pac + ".ini", Encoding.UTF8);
            cboRemoteCOM.Items.Clear();
            while (!sr.EndOfStream)
            {
                string s = sr.ReadLine();
                // Lines are read as key=value, and lines whose key is none of these three are
                // skipped.
                switch (s.Split('=')[0].Trim()){
                    case "Model":
                        // On a mismatch the message is shown and reading stops, so ports not yet
                        // read stay unlisted.
                        if (s.Split('=')[1].Trim() != pac){
                            MessageBox.Show(pac + " model not match (" + s.Split('=')[1].Trim() + ")");
                            return;
                        }
                        break;
                    case "BackPlane":
                        // The marking below compares against this value as it stands then, so
                        // BackPlane must come before RemoteCOM in the file.
                        backplaneCOM = s.Split('=')[1].Trim();
                        break;
                    case "RemoteCOM":
                        // For example, "RemoteCOM=COM1, COM2" with BackPlane=COM2 lists "COM1" and
                        // "COM2[Backplane]".
                        string[] remoteCOM = s.Split('=')[1].Split(',');
                        if (remoteCOM.Length > 0)
                        {
                            for (int i = 0; i < remoteCOM.Length; i++)
                            {
                                if (remoteCOM[i].Trim() == backplaneCOM)
                                {
                                    cboRemoteCOM.Items.Add(remoteCOM[i].Trim() + "[Backplane]");
                                }else{
                                    cboRemoteCOM.Items.Add(remoteCOM[i].Trim());
                                } 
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
            // Setting the index fires SelectedIndexChanged, which loads the first model's ports.
            cboPAC.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {            
            string pac = cboPAC.Items[cboPAC.SelectedIndex].ToString();            
            if (cboRemoteCOM.SelectedIndex < 0)
            {
                // None overrides the button's OK result and keeps the dialog open.
                DialogResult = DialogResult.None;
                return;
            }
            string con = cboRemoteCOM.Items[cboRemoteCOM.SelectedIndex].ToString();
            string[] comParts = con.Split('[');
            // The number follows the first three characters: "COM2[Backplane]" splits to "COM2",
            // giving 2 and TCP port 10002.
            short port = System.Convert.ToInt16(comParts[0].Substring(3));
            // A matching pooled connection is reused.
            clientP = ClientPool.GetClientPort(pac, txtIP.Text, (short)(System.Convert.ToInt16(comParts[0].Substring(3)) + 10000));
            if (clientP == null)
                clientP = new ClientPort(txtIP.Text, (short)(System.Convert.ToInt16(comParts[0].Substring(3)) + 10000));
            clientP.remotePAC = pac;
            clientP.portNum = port;
            clientP.CommInterface = 1;
            // The selected port is the backplane when its bare name is the model's BackPlane port,
            // the port LoadPacDetail marks "[Backplane]".
            if (remoteCOMList[cboRemoteCOM.SelectedIndex] == backplaneCOM)
                clientP.backplaneCom = true;
            else
                clientP.backplaneCom = false;
            
            // A failed open leaves the dialog open.
            if (clientP.OpenTCP())
            {
                if (clientP.backplaneCom)
                {
                    // Only a backplane port gets this call, made after the TCP link is open.
                    clientP.AssignTCPBackplaneCOM(port);
                }

                ClientPool.AddClientPortToPool(clientP);
                DialogResult = DialogResult.OK;
            }
            else
            {
               DialogResult = DialogResult.None;
            }
        }        
    }
}
