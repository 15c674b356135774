/*
 * Holds two parallel eight-entry Int16 arrays, id and type, zero-filled on creation.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;

// 綜合後的 Module config Info
namespace LANNOTRA
{
    public class SlotIO
    {
        public Int16[] id = new Int16[8];
        public Int16[] type = new Int16[8];
    }

}
