/*
 * Builds a small fixed-size modal confirmation in code. It uses the given CIO only to name the
 * module and its network address in the prompt. The answer comes back through the form's
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The question that iniComment asks before it saves a module's configuration to an INI file:
    /// OK goes on to read the configuration and open the save dialog, Cancel stops.
    /// </summary>
    public class InputBox : Form
    {
        private readonly Label lbPrompt;
        private readonly Button btnOK;
        private readonly Button btnCancel;

        public InputBox(CIO io)
        {
            this.Text = "Save As";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(320, 110);

            lbPrompt = new Label();
            lbPrompt.Location = new Point(12, 12);
            lbPrompt.Size = new Size(296, 48);
            // X2 writes the address as at least two uppercase hex digits, so address 10 appears as
            // 0A.
            lbPrompt.Text = string.Format("Read the configuration of {0} (address {1:X2}) and save it to an INI file?",
                io.module.ID, io.netAddress);

            btnOK = new Button();
            btnOK.Text = "OK";
            // Setting DialogResult on a button makes a click close the dialog opened with
            // ShowDialog and return that value.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(152, 72);
            btnOK.Size = new Size(75, 26);

            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(233, 72);
            btnCancel.Size = new Size(75, 26);

            this.Controls.Add(lbPrompt);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            // These let Enter act as OK and Esc act as Cancel.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }
    }
}
