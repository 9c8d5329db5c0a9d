namespace RENROREX {

    /// <summary>
    /// Remembers when it was started and for how long.
    /// </summary>
    public class GuiTimer {

        private float _startTime;
        private float _duration;

        /// <summary>
        /// time: seconds; the start is read from UnityEngine.Time.time.
        /// </summary>
        public void Start(float time)
        {
            _startTime = UnityEngine.Time.time;
            _duration = time;
        }
    }
}
