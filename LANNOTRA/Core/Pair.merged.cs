// Pair: the members that only ClientPort.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace LANNOTRA
{
    public partial class Pair
    {
        public string key;

        public string val;

        public Pair()
        {
        }

    }
}
