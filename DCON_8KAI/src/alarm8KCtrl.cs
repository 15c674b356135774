/*
 * Builds a details list with one row per analog input channel of the module, and fills each row's
 * high and low alarm columns whenever UpdateAlarmStatus is called. The rows are created once, in
 * the constructor, and later only their text changes. The caller's enableBit array decides which
 * channels are queried on each pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// Alarm page of an I-8K analog input module: each enabled channel's high/low alarm status,
    /// read from the module on every monitor pass.
    /// </summary>
    public class alarm8KCtrl : UserControl
    {
        CIO gIO;
        ListView lvAlarm;

        public alarm8KCtrl(CIO io)
        {
            gIO = io;
            Size = new Size(460, 300);
            lvAlarm = new ListView();
            lvAlarm.View = View.Details;
            lvAlarm.Dock = DockStyle.Fill;
            lvAlarm.Columns.Add("Channel", 80);
            lvAlarm.Columns.Add("High Alarm", 100);
            lvAlarm.Columns.Add("Low Alarm", 100);
            // The row count is fixed here from aiCh, and UpdateAlarmStatus indexes rows by channel
            // number, so row i is always channel i.
            for (int i = 0; i < gIO.module.aiCh; i++)
                lvAlarm.Items.Add(new ListViewItem(new string[] { "CH" + i, "", "" }));
            Controls.Add(lvAlarm);
        }

        /// <summary>Reads each enabled channel's alarm status ($AASiCnS).</summary>
        public void UpdateAlarmStatus(float[] fArr, short[] hArr, byte[] typeCode, byte[] enableBit)
        {
            CmdDebug cc = new CmdDebug("Get_8K_AlarmStatus");
            // The loop stops at the shorter of the row list and enableBit, so a short enable array
            // leaves the later rows as they were.
            for (short i = 0; i < lvAlarm.Items.Count && i < enableBit.Length; i++)
            {
                // A set quit flag ends the pass before the next channel's query is sent.
                if (gIO.quit) break;
                ListViewItem item = lvAlarm.Items[i];
                short hi = 0, lo = 0;
                // A disabled channel is never queried. Both a disabled channel and one whose query
                // returns nonzero get blank cells, so no old ON/OFF text is left behind.
                if (enableBit[i] == 0 || i8KProtocol.Get_8K_AlarmStatus(gIO, ref cc, i, ref hi, ref lo) != 0)
                {
                    item.SubItems[1].Text = item.SubItems[2].Text = "";
                    continue;
                }
                // Only a status of exactly 1 reads ON; any other value, such as 0 or 2, shows OFF.
                item.SubItems[1].Text = hi == 1 ? "ON" : "OFF";
                item.SubItems[2].Text = lo == 1 ? "ON" : "OFF";
            }
        }
    }
}
