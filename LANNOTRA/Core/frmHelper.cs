using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The help window of the configuration control's response-delay field ("?" beside it): it
    /// shows the two response-delay notes of the language file (Var.msg_ResponseDelay0 and 1).
    /// </summary>
    public class frmHelper : Form
    {
        public frmHelper()
        {
            this.Text = "Response Delay";
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(460, 240);

            TextBox txt = new TextBox();
            txt.Multiline = true;
            txt.ReadOnly = true;
            txt.ScrollBars = ScrollBars.Vertical;
            txt.Dock = DockStyle.Fill;
            txt.Font = new Font("Tahoma", 10F);
            txt.Text = (Var.msg_ResponseDelay0 + "\n\n" + Var.msg_ResponseDelay1).Trim().Replace("\n", Environment.NewLine);

            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.Click += delegate { this.Close(); };

            this.Controls.Add(txt);
            this.Controls.Add(ok);
            this.AcceptButton = ok;
        }
    }
}
