/*
 * Value struct grouping a channel's enable flag, type code with description, and format fields.
 */
using System;

namespace LANNOTRA
{
    public struct AIChPattern
    {
        public bool ChEnable;
        public Int16 TypeCode;
        public string TypeDesc;
        public Int16 HexBytes;
        public Int16 DataFormat;
        public Int16 ModbusEngineerScale;
    }
}
