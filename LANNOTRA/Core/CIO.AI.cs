namespace LANNOTRA
{
    public partial class CIO
    {
        /// <summary>
        /// The AI input wiring of a 17Z/17D module as AIProtocol.Get17ZSingleEnded last read it:
        /// true for single-ended, false for differential.
        /// </summary>
        public bool isSingleEnded = false;
    }
}
