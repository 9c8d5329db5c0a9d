using RENROREX.Misc;

/// <summary>
/// Shop settings: the coins and bolts each pack gives.
/// </summary>
public static class Root {

    public const int COINS_COMMON_1 = 1000;
    public const int COINS_COMMON_2 = 3000;
    public const int COINS_COMMON_3 = 2000;
    public const int COINS_COMMON_4 = 5000;

    public const int COINS_BRANDED_1 = 100;
    public const int COINS_BRANDED_2 = 300;
    public const int COINS_BRANDED_3 = 200;
    public const int COINS_BRANDED_4 = 500;

    /// <summary>
    /// Whether the shop offers the boost items.
    /// </summary>
    public static bool _boosts;

    /// <summary>
    /// The wallet's money already turned into coins; saved, so it is paid only once.
    /// </summary>
    public static long _consumedCommonCoin {
        get { return DefaultSave.GetSaveValue<long>("CONSUMED_COMMON_COIN"); }
        set { DefaultSave.SaveValue("CONSUMED_COMMON_COIN", value); }
    }
}
