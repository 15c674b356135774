// SectionGroup: the members that only ClientPort.3.cs, IOModule.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace LANNOTRA
{
    public partial class SectionGroup
    {
        private string sectionID;

        public Property pairList;


        public SectionGroup(string id)
        {
            sectionID = id;
            pairList = new Property();
        }

        public void Clear()
        {
            sectionID = string.Empty;
            pairList.Clear();
        }

        public short PairCount()
        {
            return (short)pairList.Count;
        }


        /// <summary>
        /// 返回分区名
        /// </summary>
        /// <returns></returns>
        public string Section()
        {
            return sectionID;
        }

    }
}
