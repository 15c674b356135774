/*
 * Stores red, green and blue components as plain ints, with no range check.
 */
namespace LANNOTRA
{
    public class UI_Color
    {
        public int _R;
        public int _G;
        public int _B;
        public UI_Color(int r, int g, int b)
        {
            _R = r;
            _G = g;
            _B = b;
        }
    }
}
