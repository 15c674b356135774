using System;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>
    /// The analog input windows: part 047's UI_Thermo for the 7018 at address 8 and part 056's
    /// frmAI_VC for the 7017 at address 1 (AI values and type codes from stubs/DeviceSim/modules.ini).
    /// </summary>
    public class AITests
    {
        static AITests()
        {
            // The main window handles this event; a window raises it on its first activation.
            EventCenter.doActivateUIEvent += io => { };
        }

        /// <summary>
        /// Activates the window as a click on it does and runs one monitor pass as the main
        /// window's loop does; returns the AI texts shown.
        /// </summary>
        private static string Monitor(Plugin p)
        {
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Window, new object[] { EventArgs.Empty });
            foreach (IPlugin plugin in Utility.objList) plugin.Update();
            p.Pump(300);
            string shown = "";
            foreach (Label l in p.Get<Label[]>("lbAI", p.Get<AICtrl>("ai"))) shown += l.Text + " ";
            return shown;
        }

        /// <summary>Picks a type code in the window, applies it and returns the code the module holds.</summary>
        private static byte ApplyTypeCode(Plugin p, string code)
        {
            ComboBox cbo = p.Get<ComboBox>("cboTypeCode");
            for (int i = 0; i < cbo.Items.Count; i++)
                if (((string)cbo.Items[i]).StartsWith("[" + code + "]")) cbo.SelectedIndex = i;
            p.Click(p.Get<Button>("btnSetting"));
            CmdDebug cmd = new CmdDebug("");
            byte tt = 0, cc = 0, ff = 0;
            Assert.Equal(0, Protocol.GetModuleConfig(p.IO, ref cmd, ref tt, ref cc, ref ff));
            return tt;
        }

        [Fact]
        public void UI_Thermo_ShowsTheTemperaturesAndWritesTheTypeCode()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(8))
                {
                    Assert.Equal("UI_Thermo", p.Window.GetType().Name);
                    Assert.StartsWith("[0E]", p.Get<ComboBox>("cboTypeCode").Text);
                    string shown = Monitor(p);
                    Assert.Contains("+024.500", shown);
                    Assert.Contains("+100.250", shown);
                    Assert.Equal(0x0F, ApplyTypeCode(p, "0F"));
                    Assert.Equal(0x0E, ApplyTypeCode(p, "0E"));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>Closed while a poll runs (its config event pumps messages), the window can be shut down once the poll has ended, and no longer hears the protocol event.</summary>
        [Fact]
        public void UI_Thermo_ClosedDuringAPollShutsDownWhenThePollEnds()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(8))
                {
                    IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
                    p.IO.updateFinished = false;
                    p.Window.Close();
                    p.Pump(300);
                    Assert.False(plugin.CanShutDown());
                    p.IO.updateFinished = true;
                    p.Pump(500);
                    Assert.True(plugin.CanShutDown());
                    Delegate handlers = (Delegate)typeof(EventCenter).GetField("ProtocolChangedEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                    Assert.DoesNotContain(handlers == null ? new Delegate[0] : handlers.GetInvocationList(), d => d.Target == p.Window);
                }
            });
        }

        /// <summary>Closed after a monitor pass threw (here with its AI control gone), the window can be shut down at once.</summary>
        [Fact]
        public void UI_Thermo_ClosedAfterAPassThrewShutsDown()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(8))
                {
                    IPlugin plugin = Utility.objList.Find(x => x.GetIO() == p.IO);
                    p.Window.GetType().GetField("ai", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(p.Window, null);
                    plugin.Update();
                    p.Window.Close();
                    p.Pump(300);
                    Assert.True(plugin.CanShutDown());
                }
            });
        }

        /// <summary>A CJC offset of -1.05 in the module, one step down: the module holds -1.10. Offline without an offline command list, the CJC calls send nothing and do not throw.</summary>
        [Fact]
        public void UI_Thermo_StepsANegativeCJCOffsetDown()
        {
            Plugin.Run(() =>
            {
                CmdDebug cmd = new CmdDebug("");
                using (Plugin p = new Plugin(8))
                    Assert.Equal(0, AIProtocol.SetCJCOffset(p.IO, ref cmd, -1, -105));
                using (Plugin p = new Plugin(8))
                {
                    p.Click(p.Get<Button>("btnDown", p.Get<mCJCCtrl>("moduleCJC")));
                    float offset = 0;
                    Assert.Equal(0, AIProtocol.GetCJCOffset(p.IO, ref cmd, -1, ref offset));
                    Assert.Equal(0, AIProtocol.SetCJCOffset(p.IO, ref cmd, -1, 0));
                    Assert.Equal(-1.1f, offset);
                    Assert.Empty(p.Messages);
                    p.IO.isOffline = true;
                    p.IO.hasOfflineCmdList = false;
                    short cjc = 0;
                    Assert.Equal(12, AIProtocol.GetCJCStatus(p.IO, ref cmd, ref cjc));
                    Assert.Equal(0, AIProtocol.SetCJCStatus(p.IO, ref cmd, 1));
                    Assert.Equal(0, AIProtocol.SetCJCOffset(p.IO, ref cmd, -1, 0));
                }
            });
        }

        /// <summary>A slot module on a COM port of its own (slotComportNumber above 0) steps its module CJC offset in tenths, of either sign: -1.3 down reads back as -1.4, 1.3 up as 1.4.</summary>
        [Fact]
        public void UI_Thermo_StepsTheCJCOffsetOfAModuleOnItsOwnSlotPortInTenths()
        {
            Plugin.Run(() =>
            {
                CmdDebug cmd = new CmdDebug("");
                using (Plugin p = new Plugin(8))
                {
                    p.IO.slotComportNumber = 1;
                    mCJCCtrl cjc = p.Get<mCJCCtrl>("moduleCJC");
                    TextBox text = p.Get<TextBox>("mtxtCJC", cjc);
                    text.Text = "-1.3";
                    p.Click(p.Get<Button>("btnDown", cjc));
                    Assert.Equal("-01.4", text.Text);
                    text.Text = "1.3";
                    p.Click(p.Get<Button>("btnUp", cjc));
                    Assert.Equal("01.4", text.Text);
                    Assert.Equal(0, AIProtocol.SetCJCOffset(p.IO, ref cmd, -1, 0));
                    Assert.Empty(p.Messages);
                }
            });
        }

        /// <summary>The 7018 at address 8 read as an 8018, whose window hides the input filter: the form loads to its end (its title set), with no exception there.</summary>
        [Fact]
        public void UI_Thermo_8018LoadsWithItsFilterHidden()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(8, id: "8018"))
                {
                    Assert.DoesNotContain(p.Messages, m => m.EndsWith("Exception at FormLoad"));
                    Assert.Equal("8018 Firmware[A210]", p.Window.Text);
                }
            });
        }

        [Fact]
        public void frmAI_VC_ShowsTheInputsAndWritesTheTypeCode()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(1))
                {
                    Assert.Equal("frmAI_VC", p.Window.GetType().Name);
                    Assert.StartsWith("[08]", p.Get<ComboBox>("cboTypeCode").Text);
                    string shown = Monitor(p);
                    Assert.Contains("+001.250", shown);
                    Assert.Contains("-002.500", shown);
                    Assert.Equal(0x09, ApplyTypeCode(p, "09"));
                    Assert.Equal(0x08, ApplyTypeCode(p, "08"));
                    Assert.Empty(p.Messages);
                    // Export Commands writes the commands sent (Mono cannot open the text then: README).
                    Record.Exception(() => p.Click(p.Get<Button>("btnShowCmd", p.Get<Control>("evLog"))));
                    string table = System.IO.File.ReadAllText(Platform.GetAppPath() + "/dcon/7017_DCONCmdTable.txt");
                    foreach (string cmd in new[] { "$01M", "$012", "#010" }) Assert.Contains(cmd, table);
                }
            });
        }

        /// <summary>
        /// Opened on the 7017 holding a type code that its list lacks (none selected), Set writes the module's own
        /// code back and clears the wait flag (the monitor goes on).
        /// </summary>
        [Fact]
        public void frmAI_VC_SetKeepsATypeCodeThatIsNotListed()
        {
            Plugin.Run(() =>
            {
                CmdDebug cmd = new CmdDebug("");
                byte tt = 0, cc = 0, ff = 0;
                using (Plugin p = new Plugin(1))
                    Assert.Equal(0, Protocol.SetModuleConfig(p.IO, ref cmd, 1, 0x30, (byte)p.IO.CC, (byte)p.IO.FF));
                using (Plugin p = new Plugin(1))
                {
                    try
                    {
                        Assert.Equal(-1, p.Get<ComboBox>("cboTypeCode").SelectedIndex);
                        p.Click(p.Get<Button>("btnSetting"));
                        Assert.False(Var.waitFlag);
                        Assert.Equal(0, Protocol.GetModuleConfig(p.IO, ref cmd, ref tt, ref cc, ref ff));
                        Assert.Equal(0x30, tt);
                    }
                    finally
                    {
                        Protocol.SetModuleConfig(p.IO, ref cmd, 1, 0x08, (byte)p.IO.CC, (byte)p.IO.FF);
                    }
                }
            });
        }

        /// <summary>
        /// Part 065's window UI_AO for the 87026P at address 0x35: under DO 0 on its DO page, AI 1's high alarm, which is on,
        /// shows the "on" icon (1) and its low alarm, which is idle, the idle icon (0).
        /// </summary>
        [Fact]
        public void UI_AO_87026P_ShowsTheHighAlarmOnBesideTheIdleLowAlarm()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x35))
                {
                    p.Update(1);
                    TreeNodeCollection alarms = p.Get<TreeView>("doAlarmView", p.Get<MultiDOAlarmCtrl>("alarmDO")).Nodes[0].Nodes[0].Nodes;
                    Assert.Equal("AI_1_High_Alarm(Momentary)", alarms[0].Text);
                    Assert.Equal("AI_1_Low_Alarm(Momentary)", alarms[1].Text);
                    Assert.Equal(new[] { 1, 0 }, new[] { alarms[0].ImageIndex, alarms[1].ImageIndex });
                }
            });
        }

        /// <summary>
        /// The 87026P at 0x35 with safe value 02 (DO 1): a power-on/safe read that gets no answer (the module at an
        /// address where none answers) keeps the values last read, so Set [Power On Value] on the DO page writes the
        /// power-on value and leaves the safe value 02 as it was.
        /// </summary>
        [Fact]
        public void UI_AO_87026P_SetPowerOnAfterAFailedReadKeepsTheSafeValue()
        {
            Plugin.Run(() =>
            {
                CmdDebug cmd = new CmdDebug("");
                using (Plugin p = new Plugin(0x35))
                    Assert.Equal(0, AIProtocol.SetPower_Safe_AI(p.IO, ref cmd, 0, 2));
                using (Plugin p = new Plugin(0x35))
                {
                    try
                    {
                        MultiDOAlarmCtrl alarmDO = p.Get<MultiDOAlarmCtrl>("alarmDO");
                        p.IO.netAddress = 0x3F;
                        alarmDO.ReadPowerON();
                        p.IO.netAddress = 0x35;
                        p.Update(1);
                        p.Click(p.Get<Button>("btnSetPowerOn", alarmDO));
                        ushort po = 9, sa = 9;
                        Assert.Equal(0, AIProtocol.GetPower_Safe_AI(p.IO, ref cmd, ref po, ref sa));
                        Assert.Equal(new[] { 0, 2 }, new[] { (int)po, (int)sa });
                    }
                    finally
                    {
                        p.IO.netAddress = 0x35;
                        AIProtocol.SetPower_Safe_AI(p.IO, ref cmd, 0, 0);
                    }
                }
            });
        }

        /// <summary>
        /// The 87026P at 0x35, whose AO channels are of type 33 (+/-10 V) beside AI channels of type 08: its window opens
        /// with type 33 selected for both AO channels and no "has not channel type" box (a box left open while the window
        /// is built lets the main window's poll reach the half-built window, which ends its polling).
        /// </summary>
        [Fact]
        public void UI_AO_87026P_OpensWithTheTypeOfItsAOChannels()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x35))
                {
                    foreach (ComboBox type in p.Get<ComboBox[]>("cboChType", p.Get<AOCtrl>("ao")))
                        Assert.StartsWith("[33]", type.Text);
                    Assert.DoesNotContain(p.Messages, m => m.Contains("has not channel type"));
                }
            });
        }

        /// <summary>
        /// The 87026P at 0x35: AI 1's high alarm set from Momentary to Latch on the AI alarm page is shown under DO 0
        /// as the one node "AI_1_High_Alarm(Latch)", beside the low alarm, with no stale Momentary node.
        /// </summary>
        [Fact]
        public void UI_AO_87026P_AlarmModeChangeRelabelsItsNode()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x35))
                {
                    MultiAIAlarmCtrl aiAlarm = p.Get<MultiAIAlarmCtrl>("aiAlarm");
                    try
                    {
                        p.Update(1);
                        p.Get<ComboBox>("cboHiAlarm1", aiAlarm).SelectedIndex = 2;
                        p.Click(p.Get<Button>("btnConfigAlarm", aiAlarm));
                        p.Update(1);
                        TreeNodeCollection alarms = p.Get<TreeView>("doAlarmView", p.Get<MultiDOAlarmCtrl>("alarmDO")).Nodes[0].Nodes[0].Nodes;
                        string shown = "";
                        foreach (TreeNode n in alarms) shown += n.Text + " ";
                        Assert.Equal("AI_1_High_Alarm(Latch) AI_1_Low_Alarm(Momentary) ", shown);
                    }
                    finally
                    {
                        p.Get<ComboBox>("cboHiAlarm1", aiAlarm).SelectedIndex = 1;
                        p.Click(p.Get<Button>("btnConfigAlarm", aiAlarm));
                    }
                }
            });
        }

        /// <summary>
        /// The 87026P at 0x35 with the window of a second 87026P (0x37, its alarms driving no DO) open beside it: each
        /// DO page shows its own module's alarms, AI 1's two under DO 0 at 0x35 and none at 0x37.
        /// </summary>
        [Fact]
        public void UI_AO_87026P_KeepsItsAlarmMapBesideASecondModule()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin(0x35))
                using (Plugin q = new Plugin(0x37))
                {
                    p.Update(1);
                    Assert.Equal(2, p.Get<TreeView>("doAlarmView", p.Get<MultiDOAlarmCtrl>("alarmDO")).Nodes[0].Nodes[0].Nodes.Count);
                    Assert.Equal(0, q.Get<TreeView>("doAlarmView", q.Get<MultiDOAlarmCtrl>("alarmDO")).Nodes[0].Nodes[0].Nodes.Count);
                }
            });
        }
    }
}
