/*
 * Starts a purchase for the shop entry whose index is this button's GameObject name. When a
 * payment succeeds, it adds the coin or gold reward.
 */
using UnityEngine;

public class ShopBtn_Buy : MonoBehaviour 
{
	void OnClick () 
	{
        _ShopGoods thisGoods = BaseState.SGs[int.Parse(transform.name)];
        Debug.Log("---------GoodsID-----------" + thisGoods.GoodsID + "-------GoodsID-----");
        if (thisGoods.GoodsType == "1")
        {
            Debug.Log(" 购买金币的数量: " + thisGoods.GoodsNumber + "价格:" + thisGoods.GoodsPrices);
        }
        if (thisGoods.GoodsType == "2")
        {
            Debug.Log(" 购买钻石的数量: " + thisGoods.GoodsNumber + "价格:" + thisGoods.GoodsPrices);
        }
        if (thisGoods.GoodsType == "3")
        {
            //购买道具
        }

        PurchaseProxy purchaseProxy = FindObjectOfType<PurchaseProxy>();
        // Passes characters 1 to 3 of GoodsID, so "A123" gives "123". GoodsID therefore needs at
        // least four characters.
        purchaseProxy.Billing(thisGoods.GoodsID.Substring(1, 3));       
	}

    void Pay_Success(int type, int number)
    {
        // Type 1 adds to GameCoin and type 2 adds to GameGold, each saved at once. Other types
        // change nothing.
        if (type == 1)
        {
            BaseState.GameCoin += number;
            PlayerPrefs.SetInt("GameCoin", BaseState.GameCoin);
        }
        else if (type == 2)
        {
            BaseState.GameGold += number;
            PlayerPrefs.SetInt("GameGold", BaseState.GameGold);
        }
    }

    void Pay_Failed()
    {
        Debug.Log("对不起，支付失败");
    }
}
