namespace RENROREX.Misc {

    /// <summary>
    /// Counts with the engine's frame clock, UnityEngine.Time.time.
    /// </summary>
    public class AppClockManager : IAppClockManager {

        public float Time {
            get { return UnityEngine.Time.time; }
        }
    }
}
