namespace LANNOTRA
{
    /// <summary>The font name and form scale of the [FONT] settings, as part 017's frmSensor reads them (design size 10).</summary>
    public static partial class Var
    {
        public static string fontName { get { return fontType == 0 ? "Arial" : "Tahoma"; } }
        public static float formHeight { get { return fontSize; } }
        public static float formWidth { get { return fontSize; } }
    }
}
