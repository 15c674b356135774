/*
 * Value struct holding baud and protocol Int16 arrays, two checksum flags, and one flag each for
 * n81, e81, o81 and n82.
 */
using System;

namespace LANNOTRA
{
    // SearchTrace
    public struct SearchTrace
    {
	    public Int16[] baud;
        public Int16[] protocol;
        public bool checksmDisable; 
        public bool checkEnable; 
        public bool n81; 
        public bool e81; 
        public bool o81; 
        public bool n82;
    }
}
