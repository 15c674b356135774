namespace LANNOTRA
{
    /**
     * Delay time class
     * Using CPU eat the delay time.
     */
    public class DelayT
    {
        //**
         //* delay time
         //* unit: ms
        // */
        public double ms = 0;
        //**
         //* Intsance High Performance Timer
         //* @see HiPerfTimer
        // */
        private HiPerfTimer ht = new HiPerfTimer();

        /// <summary>
        /// m is taken as given, with no range check.
        /// </summary>
        public DelayT(double m)
        {
            ms = m;
        }

        /**
         * Delay function 
         *  
         * Busy-waits until ms milliseconds have elapsed.
        */
        public void Delay()
        {
            {
                double ts = 0;
                ts = ht.GetTicks();
                while (true)     /* wait infinite loop */
                {
                    // Holds only if GetTicks returns milliseconds, the unit of ms. A zero or
                    // negative ms returns on the first check; the loop never yields, so the
                    // calling thread stays busy throughout.
                    if ((ht.GetTicks() - ts) >= ms)
                    {
                        return;
                    }
                }
            }

        }
    }
}
