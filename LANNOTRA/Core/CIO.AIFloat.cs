namespace LANNOTRA
{
    public partial class CIO
    {
        /// <summary>
        /// The last value read from each AI channel, indexed by channel: AIProtocol.ReadAI stores
        /// each reading here, and AICaliCtrl shows it. Windows that know the channel count
        /// replace it with new float[module.aiCh]; until then it holds room for 64 channels.
        /// </summary>
        public float[] AIFloat = new float[64];
    }
}
