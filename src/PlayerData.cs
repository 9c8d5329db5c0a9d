using RENROREX.Misc;
using RENROREX.Signals;

/// <summary>
/// The player's coins and items.
/// </summary>
public class PlayerData : IChainListener {

    /// <summary>
    /// Listens on the game's signal for AddCurrencyEvent.
    /// </summary>
    public PlayerData()
    {
        DefaultInjections.injector.GetInstance<BubbleSignal>().AddListener(this);
    }

    /// <summary>
    /// The saved coin total: the sum of every ModifyCoinCount amount.
    /// </summary>
    public int Coins {
        get { return DefaultSave.GetSaveValue<int>("Coins"); }
    }

    public int CoinDoublerCount { get; set; }

    /// <summary>
    /// The stage's record as Statistics keeps it.
    /// </summary>
    public Statistics.StageRecord GetStageRecord(string stageId)
    {
        return Statistics.Instance.GetStageRecord(stageId);
    }

    /// <summary>
    /// amount may be negative.
    /// </summary>
    public void ModifyCoinCount(int amount, bool notify)
    {
        DefaultSave.SaveValue("Coins", Coins + amount);
    }

    /// <summary>
    /// An AddCurrencyEvent adds its coins and bolts to the saved totals.
    /// </summary>
    public void Listen<T>(T message)
    {
        AddCurrencyEvent add = message as AddCurrencyEvent;
        if (add != null) {
            ModifyCoinCount(add.Currency.Coins, false);
            DefaultSave.SaveValue("Bolts", DefaultSave.GetSaveValue<int>("Bolts") + add.Currency.Bolts);
        }
    }
}

public enum PowerUpType {
}
