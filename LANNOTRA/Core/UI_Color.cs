/// <summary>
/// 以物件方式, 儲存顏色在 user interface 使用的 R,G,B
/// </summary>
namespace LANNOTRA
{
    /// <summary>
    /// 以內部class物件, 組成較直覺化的 UI_Color[ARR].R 表示法
    /// 而非舊的 UIRed[]; UIGreen[]; UIBlue[]這種陣列表示法
    /// </summary>
    public class UI_Color
    {
        public int _R;
        public int _G;
        public int _B;

        #region creator
        /// <summary>
        /// Stores the three components as given; no range check or clamping is done here.
        /// </summary>
        public UI_Color(int r, int g, int b)
        {
            _R = r;
            _G = g;
            _B = b;
        }
        #endregion
    }
}
