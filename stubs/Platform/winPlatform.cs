// Stand-in for the Windows platform helpers of the controller library: the last system error
// code, and the decryption of password-protected search maps, which is not available here.
using System;

namespace LANNOTRA
{
    public static class winPlatform
    {
        public static int GetLastError()
        {
            return System.Runtime.InteropServices.Marshal.GetLastWin32Error();
        }

        public static string Decrypt(string password, string line)
        {
            throw new NotSupportedException("Password-protected search maps cannot be read here.");
        }
    }
}
