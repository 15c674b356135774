/*
 * Wraps a byte code and displays it as its entry in Var.gsRangeCode.
 */
namespace LANNOTRA
{
    public class TypeCodeTable
    {
        public byte _type;
        public TypeCodeTable(byte type)
        {
            _type = type;
        }
        public override string ToString()
        {
            return Var.gsRangeCode[_type];
        }
    }
}
