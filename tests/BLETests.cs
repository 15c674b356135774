using System.Net.Sockets;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

namespace DCON.Tests
{
    /// <summary>Part 022's Bluetooth page bleCtrl in the DL-110 window, for a DL-301-BLE on Modbus TCP (address 4C at the stand-in's TCP port 10007).</summary>
    public class BLETests
    {
        [Fact]
        public void DL301BLE_ShowsAndWritesTheBluetoothSettings()
        {
            Plugin.Run(() =>
            {
                using (Plugin p = new Plugin("DL-301-BLE", 0x4C, 10007))
                {
                    Assert.Equal("frmDL110", p.Window.GetType().Name);
                    bleCtrl ble = p.Get<bleCtrl>("ble");
                    Assert.Equal("00:11:22:33:44:55", p.Get<TextBox>("txtMasterMAC", ble).Text);
                    Assert.Equal("-60", p.Get<TextBox>("txtRSSI", ble).Text);
                    Assert.Equal("abcd", p.Get<TextBox>("txtPassword", ble).Text);
                    p.Get<TextBox>("txtDeviceNum", ble).Text = "17";
                    p.Click(p.Get<Button>("btnSetBLE", ble));
                    CmdDebug cmd = new CmdDebug("");
                    short num = 0;
                    Assert.Equal(0, BLEProtocol.GetBLE_Device_Num(p.IO, ref cmd, ref num));
                    Assert.Equal(17, num);
                    Assert.Empty(p.Messages);
                    p.Get<TextBox>("txtPassword", ble).Text = "toolong7";
                    p.Click(p.Get<Button>("btnSetBLE", ble));
                    p.Pump(500);
                    Assert.Equal(new[] { "BLE_PASSWORD: Error Code=4 (" + Var.ErrorCodeStr[4] + ")" }, p.Messages);
                }
            });
        }

        /// <summary>A module object built on a given TCP stream (no client of its own), with quit set as a closing
        /// window sets it: a Modbus TCP command closes the connection and reports the cancel (16).</summary>
        [Fact]
        public void ModbusTcp_QuitOnAGivenStreamClosesItAndCancels()
        {
            using (TcpClient client = new TcpClient("127.0.0.1", 10007))
            {
                NetworkStream stream = client.GetStream();
                CIO io = new CIO("127.0.0.1", 10007, stream) { useProtocol = 2, netAddress = 0x4C, quit = true };
                byte[] cmd = { 0x4C, 0x04, 0x00, 0x00, 0x00, 0x01 };
                byte[] rec = new byte[1024];
                short count = 0, time = 0;
                Assert.Equal((short)Var.ErrorCode.OperationCancel, io.doModbusCmd(new CmdDebug("AI"), 6, cmd, ref count, rec, ref time));
                Assert.False(stream.CanWrite);
            }
        }
    }
}
