/// <summary>
/// The player's coins and items.
/// </summary>
public class PlayerData {

    private int _coinCount;

    /// <summary>
    /// The coin total: the sum of every ModifyCoinCount amount.
    /// </summary>
    public int Coins {
        get { return _coinCount; }
    }

    public int CoinDoublerCount { get; set; }

    /// <summary>
    /// Nothing is recorded here yet: every stage gives an empty record.
    /// </summary>
    public Statistics.StageRecord GetStageRecord(string stageId)
    {
        return default(Statistics.StageRecord);
    }

    /// <summary>
    /// amount may be negative.
    /// </summary>
    public void ModifyCoinCount(int amount, bool notify)
    {
        _coinCount += amount;
    }
}

public enum PowerUpType {
}
