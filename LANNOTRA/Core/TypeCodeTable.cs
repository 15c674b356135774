/*
 * Wraps one byte key whose text form is the Var.gsRangeCode entry at that index.
 */
namespace LANNOTRA
{
    public class TypeCodeTable
    {
        public byte _type;     // key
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
