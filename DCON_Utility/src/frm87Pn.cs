/*
 * Lets the user pick one of four RU-87Pn models and opens that model's plug-in window without a
 * connected module. The click handler builds an offline CIO with fixed communication settings and
 * fills the module data from the INI entry for the chosen name. It then loads the DLL named there
 * and runs its entry class through IPlugin. Any failure along the way is reported through
 * EventCenter instead of being thrown.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;

namespace DCON_Utility
{
    /// <summary>
    /// RU offline: picks an RU-87Pn model and opens its plug-in window (part 033's frmRU, named
    /// by the module INI) in offline mode, with no module connected.
    /// </summary>
    public class frm87Pn : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ComboBox cboModel;
        private System.Windows.Forms.Button btnOpen;

        public frm87Pn()
        {
            this.cboModel = new System.Windows.Forms.ComboBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.cboModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboModel.Items.AddRange(new object[] { "RU-87P1", "RU-87P2", "RU-87P4", "RU-87P8" });
            // Index 2 preselects RU-87P4, so Open works without a choice.
            this.cboModel.SelectedIndex = 2;
            this.cboModel.Location = new System.Drawing.Point(10, 10);
            this.btnOpen.Location = new System.Drawing.Point(140, 10);
            this.btnOpen.Text = "Open";
            this.btnOpen.Click += new System.EventHandler(btnOpen_Click);
            this.ClientSize = new System.Drawing.Size(230, 44);
            this.Controls.Add(this.cboModel);
            this.Controls.Add(this.btnOpen);
            this.Text = "RU offline";
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            try
            {
                CIO io = new CIO(new ClientPort(1));
                // ID and Aliases both get the model name, and LoadModuleINI then looks the module
                // up by that ID.
                io.module.ID = io.module.Aliases = cboModel.Text;
                io.isOffline = true;
                io.netAddress = 0;
                // The communication settings of an offline module, as OffLineIO.Config gives them: DCON, 115200 (code 10), N,8,1.
                io.useProtocol = 0;
                io.useBaudrate = 10;
                io.useParity = 0;
                io.useDataBit = 8;
                io.useStopBit = 1;
                io.doModel = true;
                // moduleDLL, moduleNameSpace and moduleClass are read after this call, so it has
                // to come first.
                Document.LoadModuleINI(io.module.ID, ref io);
                // The DLL is taken from system\ioLib under the application path, and the type name
                // is the namespace plus the class. A missing file or type throws and ends in the
                // catch below.
                Assembly asm = Assembly.LoadFrom(Platform.GetAppPath() + @"\system\ioLib\" + io.module.moduleDLL + ".dll");
                ((IPlugin)asm.CreateInstance(io.module.moduleNameSpace + "." + io.module.moduleClass)).Execute(io, true, true);
            }
            catch (Exception ex)
            {
                EventCenter.Raise(ex.Message, "Can not open " + cboModel.Text + " offline");
            }
        }
    }
}
