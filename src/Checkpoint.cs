/// <summary>
/// Data for one checkpoint: an id, a bought flag and a price that defaults to DEFAULT_COST, which
/// is 1. Only the class itself can change the price, while anyone can set the other two.
/// </summary>
public class Checkpoint {
    public const int DEFAULT_COST = 1;

    private int m_price;
    private bool m_isBought;
    private string m_id;

    public Checkpoint(string id, bool isBought, int price = DEFAULT_COST) {

    }

    public int Price {
        get { return m_price; }
        private set { m_price = value; }
    }

    public bool IsBought {
        get { return m_isBought; }
        set { m_isBought = value; }
    }

    public string CheckpointID {
        get { return m_id; }
        set { m_id = value; }
    }
}
