/*
 * Value struct holding power-on and safe values as unsigned integers.
 */
namespace LANNOTRA
{
    public struct DOPattern
    {
        public uint PowerOnValue;
        public uint SafeValue;
    }
}
