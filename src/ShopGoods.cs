using UnityEngine;

/// <summary>
/// This appends twelve fixed offers to BaseState.SGs each time Start runs, with no duplicate check,
/// so a second instance or a reload adds them again.
/// </summary>
public class ShopGoods : MonoBehaviour {
	private _ShopGoods goods;

	// Use this for initialization
	private void Start () {
		// A fresh object is made for each offer because the list holds references; reusing one
		// object would leave every entry equal to the last offer.
		goods = new _ShopGoods();
		// The 1xxx IDs are coin offers at a flat rate of 100 coins per unit of price, for example
		// 1000 for 10.
		goods.GoodsID = "1001";
		goods.GoodsType = "1"; //1=金币，2=元宝
		goods.GoodsNumber = 1000;
		goods.GoodsPrices = 10;

		
		BaseState.SGs.Add(goods) ;
		
		goods = new _ShopGoods();
		goods.GoodsID = "1002";
		goods.GoodsType = "1"; //1=金币，2=元宝
		goods.GoodsNumber = 2000;
		goods.GoodsPrices = 20;

		
		BaseState.SGs.Add(goods) ;

		goods = new _ShopGoods();
		goods.GoodsID = "1003";
		goods.GoodsType = "1"; //1=金币，2=元宝
		goods.GoodsNumber = 3000;
		goods.GoodsPrices = 30;

		
		BaseState.SGs.Add(goods) ;

		goods = new _ShopGoods();
		goods.GoodsID = "1004";
		goods.GoodsType = "1"; //1=金币，2=元宝
		goods.GoodsNumber = 5000;
		goods.GoodsPrices = 50;
		
		
		BaseState.SGs.Add(goods) ;

		goods = new _ShopGoods();
		goods.GoodsID = "1005";
		goods.GoodsType = "1"; //1=金币，2=元宝
		goods.GoodsNumber = 10000;
		goods.GoodsPrices = 100;
		
		
		BaseState.SGs.Add(goods) ;

		goods = new _ShopGoods();
		goods.GoodsID = "1006";
		goods.GoodsType = "1"; //1=金币，2=元宝
		goods.GoodsNumber = 20000;
		goods.GoodsPrices = 200;
		
		
		BaseState.SGs.Add(goods) ;

		
		//-----------------
		goods = new _ShopGoods();
		// The 2xxx IDs are gem offers; larger packs give more per unit of price, for example 2400
		// for 200 against 100 for 10.
		goods.GoodsID = "2001";
		goods.GoodsType = "2"; //1=金币，2=钻石
		goods.GoodsNumber = 100;
		goods.GoodsPrices = 10;
		
		
		BaseState.SGs.Add(goods) ;
		goods = new _ShopGoods();
		goods.GoodsID = "2002";
		goods.GoodsType = "2"; //1=金币，2=钻石
		goods.GoodsNumber = 210;
		goods.GoodsPrices = 20;
		
		
		BaseState.SGs.Add(goods) ;
		goods = new _ShopGoods();
		goods.GoodsID = "2003";
		goods.GoodsType = "2"; //1=金币，2=钻石
		goods.GoodsNumber = 320;
		goods.GoodsPrices = 30;
		
		
		BaseState.SGs.Add(goods) ;
		goods = new _ShopGoods();
		goods.GoodsID = "2004";
		goods.GoodsType = "2"; //1=金币，2=钻石
		goods.GoodsNumber = 550;
		goods.GoodsPrices = 50;
		
		
		BaseState.SGs.Add(goods) ;
		
		goods = new _ShopGoods();
		goods.GoodsID = "2005";
		goods.GoodsType = "2"; //1=金币，2=钻石
		goods.GoodsNumber = 1150;
		goods.GoodsPrices = 100;
		
		
		BaseState.SGs.Add(goods) ;

		goods = new _ShopGoods();
		goods.GoodsID = "2006";
		goods.GoodsType = "2"; //1=金币，2=钻石
		goods.GoodsNumber = 2400;
		goods.GoodsPrices = 200;
		
		
		BaseState.SGs.Add(goods) ;


	}

}
