// CmdDebug: the members that only CmdDebug.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;

namespace LANNOTRA
{
    public partial class CmdDebug
    {
        /// <summary>The command type of a slot scan query (part 011).</summary>
        public const short ScanCmd = (short)Var.CmdType.GET;

		// invoke task event or request to update settings
		public int cmdJob = -1;

		public bool needUpdateSetCmd = false;

		public bool sendTwice = false;

		public bool unsignedData;

    }
}
