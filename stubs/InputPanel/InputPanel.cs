// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the Windows CE soft keyboard (a host API not
// available on the desktop or Mono). It only keeps Enabled and raises EnabledChanged; no keyboard
// is shown. Used by 066 frmTerminal and 035 frm_Logger.
using System;
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        bool enabled;
        public event EventHandler EnabledChanged;

        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value) return;
                enabled = value;
                if (EnabledChanged != null) EnabledChanged(this, EventArgs.Empty);
            }
        }
    }
}
