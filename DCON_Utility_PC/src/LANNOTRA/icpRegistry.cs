/*
 * Makes the embedded web page run at a chosen browser emulation level by writing a DWORD, named
 * after the executable, under the local-machine FEATURE_BROWSER_EMULATION key. FixReigstry takes
 * the 32-bit or Wow6432Node path from If64bit, which asks WMI for processor address widths. It
 * then reads the key and writes a value only if none exists yet. Errors inside the try are printed
 * to the console rather than thrown.
 */
using System;
using System.Security.AccessControl;
using Microsoft.Win32;
using System.IO;
using System.Management;

namespace LANNOTRA
{
    /// <summary>
    /// 處理 Registry
    /// </summary>
    public static class icpRegistry
    {
        #region FixReigstry (修正 IE8 相容問題)
        /// <summary>
        /// FixReigstry
        /// 本程式執行中的嵌入式網頁需使用 IE 6~8 相容模式運行， 
        /// 所以需修改 Registry 內的 IE6~8 設定( IE 8 => 8000 ,  IE 9 => 9000 ) ，
        /// 改完 Registry 之後， IE 即使用 IE8 方式讀取網頁 ( 在 Win7 之前都可使用 IE8 的讀取模式 ) 
        /// More detail =>  http://msdn.microsoft.com/en-us/library/ee330730(VS.85).aspx#browser_emulation
        /// </summary>
        public static void FixReigstry(string name)
        {
            String RegPath = "";
            // A true result selects the Wow6432Node branch of the same key path; otherwise the
            // plain SOFTWARE path is used.
            if (If64bit())
            {
                // 64 bit
                RegPath = "SOFTWARE\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
            }
            else
            {
                // 32 bit 
                RegPath = "SOFTWARE\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
            }
            try
            {
                // Inside the try: under Mono the account name maps to no SID and this throws.
                string LoginUser = Environment.UserDomainName + "\\" + Environment.UserName;
                RegistrySecurity rs = new RegistrySecurity();
                rs.AddAccessRule(new RegistryAccessRule(LoginUser, RegistryRights.SetValue | RegistryRights.CreateSubKey | RegistryRights.ReadPermissions | RegistryRights.ChangePermissions, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
                // 先讀取試試看， 但是不寫入  http://support.microsoft.com/?scid=kb%3Ben-us%3B950099&x=9&y=19
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey(RegPath, false);
                // The key opened read-only above may not exist. Creating it needs write access to
                // the local-machine hive, and a refusal throws into the catch below.
                if (regkey == null)
                {
                    regkey = Registry.LocalMachine.CreateSubKey(RegPath);
                }
                if (regkey != null)
                {
                    // DCON_Utility_Pro_PC.exe
                    String exeName = "DCON_Utility_Pro_PC.exe";
                    // Path.GetFileName leaves a bare file name unchanged, so the value name is
                    // exactly the executable name.
                    String valueName = Path.GetFileName(exeName);
                    object readkey = regkey.GetValue(valueName);
                    // Only a missing value is written. An existing value, whatever its number, is
                    // left as it is.
                    if (readkey == null)
                    {
                        // Reopened for writing because the handle from the read-only open cannot
                        // take SetValue.
                        regkey = Registry.LocalMachine.OpenSubKey(RegPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                        readkey = Registry.LocalMachine.CreateSubKey(RegPath, RegistryKeyPermissionCheck.ReadWriteSubTree);

                        Version v = Environment.OSVersion.Version;
                        // The value depends on the OS version: 6.1 gives 9000, 6.2 gives 10000 and
                        // 5.1 gives 8000. Any other version, for example 10.0, writes nothing.
                        if (v.Major == 6 && v.Minor == 1)
                        {
                            regkey.SetValue(valueName, (UInt32)9000, RegistryValueKind.DWord);
                        }
                        else if (v.Major == 6 && v.Minor == 2)
                        {
                            regkey.SetValue(valueName, (UInt32)10000, RegistryValueKind.DWord);
                        }
                        else if (v.Major == 5 && v.Minor == 1) // Windows XP
                        {
                            regkey.SetValue(valueName, (UInt32)8000, RegistryValueKind.DWord);
                        }
                        regkey.Close();
                    }
                }
            }
            catch (Exception err)
            {
                // Failures such as denied registry access end here, and the program continues
                // without the emulation value.
                System.Console.WriteLine(err);
            }
        }
        #endregion

        #region If64bit ( 偵測 OS 是否為 64 Bit )
        /// <summary>
        /// Connects to the local root\cimv2 WMI namespace, and a failed Connect throws to the
        /// caller. It returns true as soon as any Win32_Processor reports an AddressWidth of 64. If
        /// no processors are returned, the result stays false.
        /// </summary>
        private static bool If64bit()
        {
            bool ReturnValue;

            // Query Processor 
            ConnectionOptions CO = new ConnectionOptions();
            CO.Username = "";
            CO.Password = "";
            CO.Authentication = AuthenticationLevel.Default;

            ManagementScope MS = new ManagementScope();
            MS.Path = new ManagementPath(@"\\.\root\cimv2");
            MS.Connect();

            ObjectQuery OQ = new ObjectQuery("SELECT * FROM Win32_Processor");

            ManagementObjectSearcher searcher = new ManagementObjectSearcher(MS, OQ);

            // defaults value and typee
            ReturnValue = false;

            // Query 
            foreach (ManagementObject mo in searcher.Get())
            {
                // AddressWidth is compared as trimmed text, so "64" matches while "32" keeps the
                // loop going.
                if (mo.GetPropertyValue("AddressWidth").ToString().Trim() == "64")
                {
                    ReturnValue = true;
                    break;
                }
            }
            return ReturnValue;
        }
        #endregion
    }
}
