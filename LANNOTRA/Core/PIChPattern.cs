/*
 * Value struct of a channel's enable flag, type code and text, counter bit count and hex format
 * settings.
 */
using System;

namespace LANNOTRA
{
    public struct PIChPattern
    {
        public bool ChEnable;
        public Int16 TypeCode;
        public string TypeDesc;
        public Int16 CounterBits;
        public bool UseHexFormat;
        public Int16 HexBytes;
    }
}
