namespace RENROREX.Misc {

    /// <summary>
    /// The app's clock: seconds since the app started.
    /// </summary>
    public interface IAppClockManager {
        float Time { get; }
    }
}
