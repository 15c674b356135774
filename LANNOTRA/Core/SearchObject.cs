/*
 * Plain data holders: tcpCOMObject pairs a remote COM number with its found modules, and
 * SearchObject holds search settings, with cc starting at 10.
 */
using System;
using System.Collections.Generic;

namespace LANNOTRA
{
    public class tcpCOMObject
    {
        public List<CIO> searchIOList = new List<CIO>();
        public Int16 remoteCOMNum;
    }
    public class SearchObject
    {
        public Int16 cc = 10;
        public Int16 aa;
        public Int16 parity;
        public Int16 checksum;
        public Int16 protocol;
        public bool searched;
        public bool secondSearch;
    }
}
