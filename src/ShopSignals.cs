/// <summary>
/// Shop messages. ShopBuy carries the requested SHOP_ITEM, and ShopBuySuccess parses its item from
/// a string, ignoring case. ScreenShop grants currency by the lowercase name of that item, and
/// ShopBuyEnded marks the end of a purchase.
/// </summary>
public class RubberPlaneHit
{
    public RubberPlaneHit() {}
}

public class ShopBuy
{
	private ShopBuy.SHOP_ITEM	_item;
	
	public ShopBuy(ShopBuy.SHOP_ITEM item) { _item = item; }
	
	public enum SHOP_ITEM : int
	{
		coins1,
	    coins2,
        coindoubler,
        bolts1,
        bolts2,
        bundle1,
        bundle2
	}	
	
	/// <summary>
	/// Listed in enum order, so SHOP_ITEM_NAME[(int)SHOP_ITEM.bolts1], index 3, is "bolts1".
	/// </summary>
	public static string[] SHOP_ITEM_NAME = 
	{
	    "coins1",
	    "coins2",
        "coindoubler",
        "bolts1",
        "bolts2",
        "bundle1",
        "bundle2"   
        
	};
}

public class ShopBuySuccess
{
	private ShopBuy.SHOP_ITEM _item;
	private string _voucherId;
	private string _receiptId;
	
	public ShopBuySuccess(string item, string voucherId, string receiptId)
	{
		// An item the shop does not sell keeps a value outside SHOP_ITEM.
		if (!System.Enum.TryParse(item, true, out _item))
			_item = (ShopBuy.SHOP_ITEM)(-1);
		_voucherId = voucherId;
		_receiptId = receiptId;
	}

	public ShopBuy.SHOP_ITEM Item { get { return _item; } }
}

public class ShopBuyEnded
{
	public ShopBuyEnded() {}
}
