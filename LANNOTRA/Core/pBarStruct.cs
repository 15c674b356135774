/*
 * Value struct of a maximum, a current integer value and status text.
 */
namespace LANNOTRA
{
    public struct pBarStruct
    {
        public int maxVal;
        public int val;
        public string statusStr;
    }
}
