/*
 * Plain value structs hold per-channel and per-module settings (analog input and output, digital
 * output, pulse input, alarms, and command and reply patterns), plus enums for the link type and
 * data width. They carry no behaviour. As structs they are copied on assignment, so changing a
 * field on a copy leaves the original unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace LANNOTRA
{
    public struct patternStruc
    {
        public string title;
        public string cmd;
        public string rec;
        public bool flag;
    }

    public struct AI_AlarmStruc
    {
        public string alarmMode;
        public float alarmLimit;
        public Int16 alarmDOCh;
    }

    public struct AIChPattern
    {
        public bool ChEnable;       //Use this Channel?
        public Int16 TypeCode;        //Which thermocouple type or other setting have been set
        public string TypeDesc;
        public Int16 HexBytes;
        public Int16 DataFormat;
        public Int16 ModbusEngineerScale;
    }

    public struct AOChPattern
    {
        public short TypeCode;
        public short SlewRate;
        public String TypeDesc;
        public String SlewDesc;
        public Int16 ModbusEngineerScale;
        public Int16 DataFormat;
        /// <summary>
        /// Each start-up and safe value is kept twice, once in a float field and once in an int
        /// field, and nothing here keeps the two in step.
        /// </summary>
        public float fPowerOnValue;
        public float fSafeValue;
        public int hPowerOnValue;
        public int hSafeValue;
    }

    public struct DOPattern
    {
        public uint DOValue;
        public uint PowerOnValue;
        public uint SafeValue;
    }

    public struct PIChPattern
    {
        public bool ChEnable;       //Use this Channel?
        public Int16 TypeCode;        //Which thermocouple type or other setting have been set
        public string TypeDesc;
        public Int16 CounterBits;
        public bool UseHexFormat;
        public Int16 HexBytes;
    }

    /// <summary>
    /// Backed by short, so its values are stored in 16 bits.
    /// </summary>
    public enum InterfaceType : short
    {
        COMPORT = 0,
        TCP = 1,
        UDP = 2,
    }

    public enum UseDataType
    {
        typeByte = 1,
        typeInt = 2,
        typeLong = 3,
        typeFloat = 4
    }
}
