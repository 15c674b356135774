// IOStruct: the members that only IOStruct.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;
using System.Collections;

namespace LANNOTRA
{
    public partial class IOStruct
    {
		public bool hardwareConfigBit = false;

		public Int16 preDataFormat = -1;

		public int diCnt32Ver = -1;

    }
}
