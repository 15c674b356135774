// Property: the members that only ClientPort.3.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace LANNOTRA
{
    public partial class Property : System.Collections.CollectionBase
    {
        public short Add(Pair pI)
        {
            List.Add(pI);
            return (short)List.Count;
        }

        /// <summary>
        /// Only index &gt; Count is refused; index == Count or a negative index reaches
        /// List.RemoveAt, which throws ArgumentOutOfRangeException.
        /// </summary>
        public short RemoveAt(short index)
        {
            if (index > List.Count)
                return -1;
            List.RemoveAt(index);
            return (short)List.Count;
        }

        public Pair this[short index]
        {
            get { return ((Pair)List[index]); }
            set { List[index] = value; }
        }

    }
}
