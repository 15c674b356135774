using System.Reflection;

namespace LANNOTRA
{
    public static partial class Protocol
    {
        /// <summary>Name and version of the assembly that holds the protocol code (for the About lists).</summary>
        public static string assemName = Assembly.GetExecutingAssembly().GetName().Name;
        public static string assemVer = Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }
}
