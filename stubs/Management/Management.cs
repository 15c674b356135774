// Stands in for System.Management (WMI on Windows; it does not work under Mono), with only what
// 082 calls. It answers two queries: Win32_Processor (AddressWidth) and Win32_USBControllerDevice
// (Dependent), the latter from the simulated USB modules in the device stand-in's module table
// (stubs/DeviceSim/modules.ini format): the file in DEVICESIM_MODULES, else modules.ini next to
// the exe. A line whose name field is one of the four USB models and that carries an extra
// port=COMn is a USB module on that port, e.g. "01 USB-4018H 00 0A 00 A1.00 8 0 0 0 0 0 RTU port=COM9".
// For each one its FriendlyName goes to HKLM\SYSTEM\CurrentControlSet\Enum\<device ID> in Mono's
// registry, where the program reads it.
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace System.Management
{
    public enum AuthenticationLevel { Default }

    public class ConnectionOptions
    {
        public string Username;
        public string Password;
        public AuthenticationLevel Authentication;
    }

    public class ManagementPath
    {
        public ManagementPath(string path) { }
    }

    public class ManagementScope
    {
        public ManagementPath Path;
        public void Connect() { }
    }

    public class ObjectQuery
    {
        public string QueryString;
        public ObjectQuery(string query) { QueryString = query; }
    }

    public class ManagementException : Exception { }

    public class ManagementObject
    {
        string name;
        object value;
        internal ManagementObject(string name, object value) { this.name = name; this.value = value; }
        public object this[string propertyName] { get { return GetPropertyValue(propertyName); } }
        public object GetPropertyValue(string propertyName) { return propertyName == name ? value : null; }
    }

    public class ManagementObjectCollection : List<ManagementObject> { }

    public class ManagementObjectSearcher
    {
        // Product IDs 0403..0406 of the program's four USB models, in this order.
        static readonly string[] models = { "USB-2018H", "USB-2018H-16", "USB-4018H", "USB-4018H-16" };
        string query;

        public ManagementObjectSearcher(string scope, string query) { this.query = query; }
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query) { this.query = query.QueryString; }

        public ManagementObjectCollection Get()
        {
            ManagementObjectCollection list = new ManagementObjectCollection();
            if (query.Contains("Win32_Processor"))
                list.Add(new ManagementObject("AddressWidth", Environment.Is64BitOperatingSystem ? "64" : "32"));
            if (!query.Contains("Win32_USBControllerDevice"))
                return list;
            string file = Environment.GetEnvironmentVariable("DEVICESIM_MODULES");
            if (string.IsNullOrEmpty(file))
                file = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "modules.ini");
            if (!File.Exists(file))
                return list;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] f = line.Split('#')[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int i = f.Length > 1 ? Array.IndexOf(models, f[1]) : -1;
                string com = Array.Find(f, x => x.StartsWith("port=COM"));
                if (i < 0 || com == null)
                    continue;
                com = com.Substring(5);
                string id = string.Format(@"USB\VID_1B5C&PID_{0:X4}&MI_00\{1}", 0x403 + i, com);
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Enum\" + id))
                    key.SetValue("FriendlyName", "Simulated " + f[1] + " Virtual Serial Port (" + com + ")");
                list.Add(new ManagementObject("Dependent", @"\\.\root\cimv2:Win32_PnPEntity.DeviceID=""" + id.Replace(@"\", @"\\") + @""""));
            }
            return list;
        }
    }
}
