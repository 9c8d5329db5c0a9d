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
	
	public ShopBuySuccess(string item, string voucherId, string receiptId) { }
}

public class ShopBuyEnded
{
	public ShopBuyEnded() {}
}
