/*
 * Value struct pairing a title with a command string, its reply string and a flag.
 */
namespace LANNOTRA
{
    public struct patternStruc
    {
        public string title;
        public string cmd;
        public string rec;
        public bool flag;
    }
}
