/// <summary>
/// Data for one coin: a string id and a collected flag, both readable and writable.
/// </summary>
public class Coin {
    private bool m_isCollected;
    private string m_id;

    public Coin(string id, bool isCollected) {

    }

    public bool IsCollected {
        get { return m_isCollected; }
        set { m_isCollected = value; }
    }

    public string CoinID {
        get { return m_id; }
        set { m_id = value; }
    }
}
