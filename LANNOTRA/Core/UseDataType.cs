/*
 * Data type choices numbered from 1 (byte) to 4 (float); the default 0 matches no member.
 */
namespace LANNOTRA
{
    public enum UseDataType
    {
        typeByte = 1,
        typeInt = 2,
        typeLong = 3,
        typeFloat = 4
    }
}
