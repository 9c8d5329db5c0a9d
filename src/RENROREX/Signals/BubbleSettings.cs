namespace RENROREX.Signals {

    /// <summary>
    /// Ids of the signals on BubbleChain.global.
    /// </summary>
    public static class BubbleSettings {
        public const string GUI_SIGNAL = "GUI_SIGNAL";
        public const string SHOP_SIGNAL = "SHOP_SIGNAL";
        public const string STAGE_SIGNAL = "STAGE_SIGNAL";
    }
}
