/*
 * Builds a Wi-Fi settings page row by row and moves its values to and from a module through
 * WiFiProtocol. Each AddRow call in the constructor advances a shared row counter, which
 * afterwards also sets the page height. LoadConfig fills a control only when its read returns 0.
 * UpdateWiFiConfig writes the fields in a fixed chain that stops at the first nonzero result and
 * ends with a reset. In offline mode both methods return at once without any command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    /// <summary>
    /// The Wi-Fi settings page of the WF modules' windows: mode (station or access point), SSID,
    /// security and password, the station's IP mode, the address, mask and gateway, the access
    /// point's DHCP server and channel, and the Modbus TCP port. LoadConfig reads them through
    /// WiFiProtocol; UpdateWiFiConfig writes them and restarts the Wi-Fi so that they take effect.
    /// </summary>
    public class wifiConfig : UserControl
    {
        private CIO gIO;
        private bool OfflineFlag;
        public string assemName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        public string assemVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        // Register values of the modes: station 0, access point 2.
        private static readonly short[] ModeValue = { 0, 2 };
        private ComboBox cboMode, cboSecurity, cboIPMode;
        private TextBox txtSSID, txtPassword, txtIP, txtMask, txtGateway, txtStartIP, txtPort;
        private CheckBox chkDHCP;
        private NumericUpDown nudChannel;
        /// <summary>
        /// Index of the next row. AddRow places a label and a control from it and then increments
        /// it, so the order of the constructor's calls is the top-to-bottom order on screen.
        /// </summary>
        private int row;

        public wifiConfig(CIO io, bool ifOffline)
        {
            gIO = io;
            OfflineFlag = ifOffline;
            cboMode = AddCombo("Mode", "Station", "AP");
            txtSSID = AddText("SSID");
            cboSecurity = AddCombo("Security", "Open", "WEP", "WPA");
            txtPassword = AddText("Password");
            cboIPMode = AddCombo("IP Mode", "static IP", "DHCP");
            txtIP = AddText("IP");
            txtMask = AddText("Mask");
            txtGateway = AddText("Gateway");
            chkDHCP = new CheckBox();
            chkDHCP.Text = "DHCP Server";
            AddRow("", chkDHCP);
            txtStartIP = AddText("DHCP Start IP");
            nudChannel = new NumericUpDown();
            nudChannel.Minimum = 1;
            nudChannel.Maximum = 13;
            AddRow("Channel", nudChannel);
            txtPort = AddText("Modbus Port");
            // After the twelve rows, row is 12, so the height is 10 + 26 * 12 = 322 pixels.
            this.Size = new Size(330, 10 + 26 * row);
        }

        private void AddRow(string title, Control c)
        {
            Label lb = new Label();
            lb.Text = title;
            // Labels sit 3 pixels below their control (13 against 10) so the caption lines up with
            // the control's text.
            lb.Location = new Point(5, 13 + 26 * row);
            lb.Size = new Size(110, 20);
            c.Location = new Point(120, 10 + 26 * row);
            c.Size = new Size(200, 20);
            this.Controls.Add(lb);
            this.Controls.Add(c);
            row++;
        }

        private TextBox AddText(string title)
        {
            TextBox t = new TextBox();
            AddRow(title, t);
            return t;
        }

        /// <summary>
        /// The items keep the given order because LoadConfig and UpdateWiFiConfig use the selected
        /// index itself as the register value for security and IP mode.
        /// </summary>
        private ComboBox AddCombo(string title, params string[] items)
        {
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Items.AddRange(items);
            AddRow(title, c);
            return c;
        }

        /// <summary>Reads the module's Wi-Fi settings into the page.</summary>
        public void LoadConfig()
        {
            if (OfflineFlag) return;
            // One CmdDebug is shared by every read in this pass.
            CmdDebug p = new CmdDebug("WiFi");
            short mode = 0, security = 0, ipMode = 0, dhcp = 0, channel = 1, port = 0;
            string s = string.Empty;
            // The reverse of ModeValue: register 2 selects AP (index 1), and every other value
            // shows as Station.
            if (WiFiProtocol.GetWiFi_Mode(gIO, ref p, ref mode) == 0) cboMode.SelectedIndex = mode == 2 ? 1 : 0;
            // Trailing NUL characters are trimmed, so padding after the SSID does not appear in
            // the box or get written back later.
            if (WiFiProtocol.GetWifi_SSID(gIO, ref p, ref s) == 0) txtSSID.Text = s.TrimEnd('\0');
            // The upper-bound check keeps SelectedIndex from throwing for an unknown security
            // code. A failed or out-of-range read leaves the previous choice.
            if (WiFiProtocol.GetWifi_Security(gIO, ref p, ref security) == 0 && security < cboSecurity.Items.Count) cboSecurity.SelectedIndex = security;
            // s is emptied so the password read does not start with the SSID still in it.
            s = string.Empty;
            // The password is read only when security is not 0 (Open), and the security code is
            // passed along with it. For Open the box keeps whatever text it had.
            if (security != 0 && WiFiProtocol.GetWifi_Password(gIO, ref p, security, ref s) == 0) txtPassword.Text = s;
            if (WiFiProtocol.GetWifi_StationIPMode(gIO, ref p, ref ipMode) == 0 && ipMode < cboIPMode.Items.Count) cboIPMode.SelectedIndex = ipMode;
            if (WiFiProtocol.GetWifi_AP_StaticIP(gIO, ref p, ref s) == 0) txtIP.Text = s;
            if (WiFiProtocol.GetWifi_AP_Mask(gIO, ref p, ref s) == 0) txtMask.Text = s;
            if (WiFiProtocol.GetWifi_AP_Gateway(gIO, ref p, ref s) == 0) txtGateway.Text = s;
            if (WiFiProtocol.GetWifi_AP_DHCPEnStatus(gIO, ref p, ref dhcp) == 0) chkDHCP.Checked = dhcp != 0;
            if (WiFiProtocol.GetWifi_AP_DHCPStartIP(gIO, ref p, ref s) == 0) txtStartIP.Text = s;
            // NumericUpDown.Value throws outside its range, so the channel is clamped to 1..13
            // first; e.g. 0 shows as 1 and 14 shows as 13.
            if (WiFiProtocol.GetWifi_AP_Channel(gIO, ref p, ref channel) == 0) nudChannel.Value = Math.Max(nudChannel.Minimum, Math.Min(nudChannel.Maximum, channel));
            // The port register is a short. Casting to ushort shows ports above 32767 as positive
            // numbers; e.g. -32768 shows as 32768.
            if (WiFiProtocol.GetWifi_AP_ModbusPort(gIO, ref p, ref port) == 0) txtPort.Text = ((ushort)port).ToString();
        }

        /// <summary>
        /// Writes the page's settings and restarts the Wi-Fi. Returns 0, or the error code of the
        /// first write that failed (nothing after it is written).
        /// </summary>
        public short UpdateWiFiConfig()
        {
            if (OfflineFlag) return 0;
            CmdDebug p = new CmdDebug("WiFi");
            // With no selection the index -1 is sent as 0.
            short security = (short)Math.Max(0, cboSecurity.SelectedIndex);
            // Index 0 or 1 maps through ModeValue to register 0 or 2. With no selection, index 0
            // (Station) is used.
            short ret = WiFiProtocol.SetWiFi_Mode(gIO, ref p, ModeValue[Math.Max(0, cboMode.SelectedIndex)]);
            if (ret == 0) ret = WiFiProtocol.SetWifi_SSID(gIO, ref p, txtSSID.Text);
            if (ret == 0) ret = WiFiProtocol.SetWiFi_Security(gIO, ref p, security);
            // As in LoadConfig, no password is written for security 0. ret stays 0 in that case,
            // so the chain goes on.
            if (ret == 0 && security != 0) ret = WiFiProtocol.SetWifi_Password(gIO, ref p, security, txtPassword.Text);
            if (ret == 0) ret = WiFiProtocol.SetWifi_StationIPMode(gIO, ref p, (short)Math.Max(0, cboIPMode.SelectedIndex));
            if (ret == 0) ret = WiFiProtocol.SetWifi_AP_StaticIP(gIO, ref p, txtIP.Text);
            if (ret == 0) ret = WiFiProtocol.SetWifi_AP_Mask(gIO, ref p, txtMask.Text);
            if (ret == 0) ret = WiFiProtocol.SetWifi_AP_Gateway(gIO, ref p, txtGateway.Text);
            if (ret == 0) ret = WiFiProtocol.SetWifi_AP_DHCPEnStatus(gIO, ref p, (short)(chkDHCP.Checked ? 1 : 0));
            if (ret == 0) ret = WiFiProtocol.SetWifi_AP_DHCPStartIP(gIO, ref p, txtStartIP.Text);
            if (ret == 0) ret = WiFiProtocol.SetWifi_AP_Channel(gIO, ref p, (short)nudChannel.Value);
            // Convert.ToUInt16 throws on empty, non-numeric or out-of-range text (above 65535).
            // The exception reaches the caller after the earlier writes have already been sent.
            // The cast to short keeps the 16 bits; e.g. 502 goes as 502 and 40000 goes as -25536.
            if (ret == 0) ret = WiFiProtocol.SetWifi_AP_ModbusPort(gIO, ref p, (short)Convert.ToUInt16(txtPort.Text));
            // The reset is sent only when every write succeeded, so the module restarts only with
            // the complete new settings.
            if (ret == 0) ret = WiFiProtocol.SetWifi_Reset(gIO, ref p);
            return ret;
        }
    }
}
