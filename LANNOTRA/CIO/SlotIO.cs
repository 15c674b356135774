/*
 * Holds eight id and signal-type pairs, matched by array index.
 */
namespace LANNOTRA
{
    public class SlotIO
    {
        public short[] id = new short[8];
        public short[] type = new short[8];      // 信号类型
    }
}
