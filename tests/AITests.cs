using System;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    public class AITests
    {
        static AITests() { EventCenter.doActivateUIEvent += io => { }; }

        private static void Dump(Plugin p)
        {
            Console.WriteLine("IO tt=" + p.IO.TT + " n=" + p.IO.totalSupportAITypeCode + " hv=" + p.IO.module.hVersion + " mt=" + p.IO.module.moduleType + " id=" + p.IO.module.ID);
            Console.WriteLine("WINDOW " + p.Window.GetType().Name + " msgs: " + string.Join(" | ", p.Messages));
            ComboBox cbo = p.Get<ComboBox>("cboTypeCode");
            Console.WriteLine("types " + cbo.Items.Count + " sel=" + cbo.SelectedIndex + " " + cbo.Text);
            AICtrl ai = p.Get<AICtrl>("ai"); if (ai == null) return;
            foreach (object o in Utility.objList) Console.WriteLine("update " + ((IPlugin)o).Update());
            foreach (Label l in p.Get<Label[]>("lbAI", ai)) Console.WriteLine("  ai " + l.Text);
            ComboBox[] ch = p.Get<ComboBox[]>("cboChType", ai);
            if (ch != null) foreach (ComboBox c in ch) Console.WriteLine("  ch " + c.Items.Count + " " + c.Text);
        }

        [Fact]
        public void Explore()
        {
            foreach (short a in new short[] { 8, 1 })
                Plugin.Run(() =>
                {
                    using (Plugin p = new Plugin(a))
                    {
                        typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(p.Window, new object[] { EventArgs.Empty });
                        p.Pump(3000);
                        Dump(p);
                    }
                });
        }
    }
}
