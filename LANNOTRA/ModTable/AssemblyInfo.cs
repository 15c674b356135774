using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 1717
[assembly: System.Reflection.AssemblyTitle("Utility_4.1")]
[assembly: System.Reflection.AssemblyDescription("DCON Utility Pro3.0")]
[assembly: System.Reflection.AssemblyProduct("DCON Utility PRO3.0")]
[assembly: System.Reflection.AssemblyVersion("4.1.0.0")]
[assembly: System.Reflection.AssemblyFileVersion("4.1")]
[assembly: ComVisible(false)]
#pragma warning restore 1717
