/*
 * Adds twelve fixed shop entries to BaseState.SGs when the component starts: six of type "1" with
 * IDs 1001 to 1006 and six of type "2" with IDs 2001 to 2006. ReadDataInTxt.GetShopData also fills
 * this list, so when both run the list holds both sets.
 */
using UnityEngine;

public class ShopGoods : MonoBehaviour {
	private _ShopGoods sg;

	// Use this for initialization
	private void Start () {
		// A new object before each Add keeps every list entry distinct; reusing one instance would
		// leave all entries sharing the last values set.
		sg = new _ShopGoods();
		sg.GoodsID = "1001";
		sg.GoodsType = "1"; //1=金币，2=元宝
		sg.GoodsNumber = 1000;
		sg.GoodsPrices = 10;

		
		BaseState.SGs.Add(sg) ;
		
		sg = new _ShopGoods();
		sg.GoodsID = "1002";
		sg.GoodsType = "1"; //1=金币，2=元宝
		sg.GoodsNumber = 2000;
		sg.GoodsPrices = 20;

		
		BaseState.SGs.Add(sg) ;

		sg = new _ShopGoods();
		sg.GoodsID = "1003";
		sg.GoodsType = "1"; //1=金币，2=元宝
		sg.GoodsNumber = 3000;
		sg.GoodsPrices = 30;

		
		BaseState.SGs.Add(sg) ;

		sg = new _ShopGoods();
		sg.GoodsID = "1004";
		sg.GoodsType = "1"; //1=金币，2=元宝
		sg.GoodsNumber = 5000;
		sg.GoodsPrices = 50;
		
		
		BaseState.SGs.Add(sg) ;

		sg = new _ShopGoods();
		sg.GoodsID = "1005";
		sg.GoodsType = "1"; //1=金币，2=元宝
		sg.GoodsNumber = 10000;
		sg.GoodsPrices = 100;
		
		
		BaseState.SGs.Add(sg) ;

		sg = new _ShopGoods();
		sg.GoodsID = "1006";
		sg.GoodsType = "1"; //1=金币，2=元宝
		sg.GoodsNumber = 20000;
		sg.GoodsPrices = 200;
		
		
		BaseState.SGs.Add(sg) ;

		
		//-----------------
		sg = new _ShopGoods();
		// Type 2 amounts grow faster than price: 100 for 10 is 10 per unit and 2400 for 200 is 12
		// per unit, while type 1 stays at 100 per unit.
		sg.GoodsID = "2001";
		sg.GoodsType = "2"; //1=金币，2=钻石
		sg.GoodsNumber = 100;
		sg.GoodsPrices = 10;
		
		
		BaseState.SGs.Add(sg) ;
		sg = new _ShopGoods();
		sg.GoodsID = "2002";
		sg.GoodsType = "2"; //1=金币，2=钻石
		sg.GoodsNumber = 210;
		sg.GoodsPrices = 20;
		
		
		BaseState.SGs.Add(sg) ;
		sg = new _ShopGoods();
		sg.GoodsID = "2003";
		sg.GoodsType = "2"; //1=金币，2=钻石
		sg.GoodsNumber = 320;
		sg.GoodsPrices = 30;
		
		
		BaseState.SGs.Add(sg) ;
		sg = new _ShopGoods();
		sg.GoodsID = "2004";
		sg.GoodsType = "2"; //1=金币，2=钻石
		sg.GoodsNumber = 550;
		sg.GoodsPrices = 50;
		
		
		BaseState.SGs.Add(sg) ;
		
		sg = new _ShopGoods();
		sg.GoodsID = "2005";
		sg.GoodsType = "2"; //1=金币，2=钻石
		sg.GoodsNumber = 1150;
		sg.GoodsPrices = 100;
		
		
		BaseState.SGs.Add(sg) ;

		sg = new _ShopGoods();
		sg.GoodsID = "2006";
		sg.GoodsType = "2"; //1=金币，2=钻石
		sg.GoodsNumber = 2400;
		sg.GoodsPrices = 200;
		
		
		BaseState.SGs.Add(sg) ;


	}

}
