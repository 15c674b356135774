/*
 * Value struct of channel settings: type and slew codes with descriptions, format fields, and
 * power-on and safe values held in both float and Int32 fields.
 */
using System;

namespace LANNOTRA
{
    public struct AOChPattern
    {
        public Int16 TypeCode;
        public Int16 SlewRate;
        public string TypeDesc;
        public string SlewDesc;
        public Int16 ModbusEngineerScale;
        public Int16 DataFormat;
        
        public float fPowerOnValue;
        public float fSafeValue;
        public Int32 hPowerOnValue;
        public Int32 hSafeValue;
    }
}
