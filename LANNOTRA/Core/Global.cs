namespace LANNOTRA
{
    /// <summary>
    /// Settings shared by the shared controls. mCJCCtrl waits cmdDelay after a successful set
    /// before it reads the module's state back.
    /// </summary>
    public static class Global
    {
        /// <summary>Milliseconds between a set command and the read that checks it.</summary>
        public static int cmdDelay = 100;
    }
}
