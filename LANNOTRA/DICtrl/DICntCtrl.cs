using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The DI counter panel placed beside or under DICtrl on the plug-in windows: one column per DI
    /// channel (eight a row, as DICtrl) with its count, a button that clears it and, over Modbus,
    /// its counting edge. UpdateCnt reads every counter (DIOProtocol.ReadDICnt); a clear button sends
    /// DIOProtocol.ClearDICnt. CheckDICntBytes reads one counter to learn the width the module
    /// reports (16 or 32 bits, kept in module.piPattern) and sizes the count boxes to it.
    /// LoadCntEdgeUI reads the edge mode (DIOProtocol.Get_DICnt_Edge, one bit per channel: 0
    /// rising, 1 falling) and shows it; a change is written with DIOProtocol.Set_DICnt_Edge. The
    /// edge mode is kept in Modbus coils, so it is shown only when the module is used over Modbus.
    /// Offline, the counts stay 0 and nothing is sent.
    /// </summary>
    public class DICntCtrl : UserControl
    {
        public string assemName = String.Empty;
        public string assemVer = String.Empty;

        private static readonly string[] EdgeText = { "Rising", "Falling" };

        private readonly CIO gIO;
        private readonly bool OffLineFlag;
        private readonly bool showEdge;
        private readonly int diCh;
        private Label lbTitle;
        private Label lbWidth;
        private Label[] lbCh;
        private TextBox[] txtCnt;
        private Button[] btnClear;
        private ComboBox[] cbEdge;
        private Label lbEdge;
        private bool edgeLoading;

        /// <param name="io">The module.</param>
        /// <param name="ifOffline">True for a module opened offline.</param>
        /// <param name="edgeVisible">True to show the edge selectors from the start; otherwise
        /// LoadCntEdgeUI shows them.</param>
        public DICntCtrl(CIO io, bool ifOffline, bool edgeVisible)
        {
            AssemblyName an = Assembly.GetExecutingAssembly().GetName();
            assemName = an.Name;
            assemVer = an.Version.ToString();

            gIO = io;
            OffLineFlag = ifOffline;
            showEdge = edgeVisible;
            diCh = Math.Max((int)io.module.diCh, 0);
            // ReadDICnt records the counter format of each channel in piPattern.
            if (diCh > 0 && (io.module.piPattern == null || io.module.piPattern.Length < diCh))
            {
                io.module.piPattern = new PIChPattern[diCh];
            }
            InitUI();
        }

        private void InitUI()
        {
            this.SuspendLayout();
            lbTitle = new Label();
            lbTitle.Text = "DI Counter";
            lbTitle.AutoSize = true;
            lbTitle.Location = new Point(0, 2);
            this.Controls.Add(lbTitle);

            lbWidth = new Label();
            lbWidth.AutoSize = true;
            lbWidth.Location = new Point(110, 2);
            this.Controls.Add(lbWidth);

            lbEdge = new Label();
            lbEdge.Text = "Edge";
            lbEdge.AutoSize = true;
            lbEdge.Location = new Point(0, 95);
            lbEdge.Visible = showEdge;
            this.Controls.Add(lbEdge);

            const int top = 22;
            const int rowH = 96;
            lbCh = new Label[diCh];
            txtCnt = new TextBox[diCh];
            btnClear = new Button[diCh];
            cbEdge = new ComboBox[diCh];
            for (int i = 0; i < diCh; i++)
            {
                int x = 48 + (i % 8) * 80;
                int y = top + (i / 8) * rowH;
                lbCh[i] = new Label();
                lbCh[i].Text = "DI:" + i.ToString("D2");
                lbCh[i].Size = new Size(45, 20);
                lbCh[i].Location = new Point(x, y);
                this.Controls.Add(lbCh[i]);

                txtCnt[i] = new TextBox();
                txtCnt[i].ReadOnly = true;
                txtCnt[i].TextAlign = HorizontalAlignment.Right;
                txtCnt[i].Size = new Size(75, 20);
                txtCnt[i].Location = new Point(x, y + 20);
                txtCnt[i].Text = "0";
                this.Controls.Add(txtCnt[i]);

                btnClear[i] = new Button();
                btnClear[i].Text = "Clear";
                btnClear[i].Tag = i;
                btnClear[i].Size = new Size(75, 23);
                btnClear[i].Location = new Point(x, y + 44);
                btnClear[i].Enabled = !OffLineFlag;
                btnClear[i].Click += new EventHandler(btnClear_Click);
                this.Controls.Add(btnClear[i]);

                cbEdge[i] = new ComboBox();
                cbEdge[i].DropDownStyle = ComboBoxStyle.DropDownList;
                cbEdge[i].Items.AddRange(EdgeText);
                cbEdge[i].SelectedIndex = 0;
                cbEdge[i].Size = new Size(75, 21);
                cbEdge[i].Location = new Point(x, y + 70);
                cbEdge[i].Visible = showEdge;
                cbEdge[i].Enabled = !OffLineFlag;
                cbEdge[i].SelectedIndexChanged += new EventHandler(cbEdge_SelectedIndexChanged);
                this.Controls.Add(cbEdge[i]);
            }
            // Never narrower than the DI state row (DICtrl) that the windows place above it, sized
            // as DICtrl sizes itself: one lamp, 134 + its width; up to four, 430; else 323 + the
            // last lamp's column times (lamp + 15).
            int lamp = new ledPic(0, 0, Var.led_w, Var.led_h, Var.led_s).Width;
            int rowW = diCh == 1 ? 134 + lamp : diCh <= 4 ? 430 : 323 + (diCh - 1) % 8 * (lamp + 15);
            this.Size = new Size(Math.Max(48 + Math.Min(diCh, 8) * 80, rowW), top + (diCh + 7) / 8 * rowH);
            this.ResumeLayout(false);
        }

        /// <summary>Reads every DI counter and shows the counts.</summary>
        public void UpdateCnt()
        {
            for (int i = 0; i < diCh; i++)
            {
                uint cnt = 0;
                if (!OffLineFlag)
                {
                    CmdDebug cmd = new CmdDebug("ReadDICnt");
                    if (DIOProtocol.ReadDICnt(gIO, ref cmd, i, ref cnt) != 0)
                    {
                        continue;
                    }
                }
                txtCnt[i].Text = cnt.ToString();
            }
        }

        /// <summary>
        /// Reads the counter of channel ch once to learn the width the module reports and shows it:
        /// 32 bits when the module answers with 8 hex digits, 16 bits otherwise. Counts are then
        /// limited to 10 or 5 digits.
        /// </summary>
        public void CheckDICntBytes(int ch)
        {
            if (ch < 0 || ch >= diCh)
            {
                return;
            }
            if (!OffLineFlag)
            {
                uint cnt = 0;
                CmdDebug cmd = new CmdDebug("ReadDICnt");
                if (DIOProtocol.ReadDICnt(gIO, ref cmd, ch, ref cnt) == 0)
                {
                    txtCnt[ch].Text = cnt.ToString();
                }
            }
            bool wide = gIO.module.piPattern != null && ch < gIO.module.piPattern.Length
                && gIO.module.piPattern[ch].UseHexFormat && gIO.module.piPattern[ch].HexBytes >= 4;
            lbWidth.Text = wide ? "(32-bit)" : "(16-bit)";
            for (int i = 0; i < diCh; i++)
            {
                txtCnt[i].MaxLength = wide ? 10 : 5;
            }
        }

        /// <summary>Reads the counting edge of each channel and shows the edge selectors.</summary>
        public void LoadCntEdgeUI()
        {
            bool modbus = gIO.useProtocol >= 1;
            lbEdge.Visible = modbus || showEdge;
            for (int i = 0; i < diCh; i++)
            {
                cbEdge[i].Visible = modbus || showEdge;
            }
            if (OffLineFlag || !modbus)
            {
                return;
            }
            uint edge = 0;
            CmdDebug cmd = new CmdDebug("Get_DICnt_Edge");
            if (DIOProtocol.Get_DICnt_Edge(gIO, ref cmd, ref edge) != 0)
            {
                return;
            }
            edgeLoading = true;
            for (int i = 0; i < diCh && i < 32; i++)
            {
                cbEdge[i].SelectedIndex = (int)((edge >> i) & 1);
            }
            edgeLoading = false;
        }

        private void cbEdge_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (edgeLoading || OffLineFlag)
            {
                return;
            }
            uint edge = 0;
            for (int i = 0; i < diCh && i < 32; i++)
            {
                if (cbEdge[i].SelectedIndex == 1)
                {
                    edge |= 1u << i;
                }
            }
            Var.waitFlag = true;
            try
            {
                if (Var.waitReady())
                {
                    CmdDebug cmd = new CmdDebug("Set_DICnt_Edge");
                    DIOProtocol.Set_DICnt_Edge(gIO, ref cmd, edge);
                }
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at Set_DICnt_Edge");
            }
            Var.waitFlag = false;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            int ch = (int)((Button)sender).Tag;
            if (OffLineFlag)
            {
                return;
            }
            Var.waitFlag = true;
            try
            {
                if (Var.waitReady())
                {
                    CmdDebug cmd = new CmdDebug("ClearDICnt");
                    if (DIOProtocol.ClearDICnt(gIO, ref cmd, ch) == 0)
                    {
                        txtCnt[ch].Text = "0";
                    }
                }
            }
            catch (System.Exception ex)
            {
                EventCenter.Raise(ex.Message, "Exception at ClearDICnt");
            }
            Var.waitFlag = false;
        }
    }
}
