namespace RENROREX.Signals {

    /// <summary>
    /// Receives the messages dispatched on a BubbleSignal.
    /// </summary>
    public interface IChainListener {
        void Listen<T>(T message);
    }
}
