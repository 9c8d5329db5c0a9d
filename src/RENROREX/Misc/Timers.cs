namespace RENROREX.Misc {

    public static class Timers {

        /// <summary>
        /// Each call gives a new timer.
        /// </summary>
        public static GuiTimer AllocateGuiTimer(bool realTime)
        {
            return new GuiTimer();
        }
    }
}
