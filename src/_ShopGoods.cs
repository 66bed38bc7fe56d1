using UnityEngine;

public class _ShopGoods  {
	public string GoodsID;							//货物ID
	public string GoodsType;						//货物类型
	public int GoodsNumber;							//货物数量
	/// <summary>
	/// GoodsType is a string code, "1" or "2", as set by ShopGoods.
	/// </summary>
	public int GoodsPrices;							//货物价格
}
