/*
 * Handles in-app billing through CmBillingAndroid. Awake initialises it on Android, and Billing
 * starts a purchase whose result comes back to OnBillingResult. That handler maps the returned
 * code to a BaseState.SGs entry and credits gold, diamonds or plane unlocks.
 */
using UnityEngine;

/////////////////////////////////////购买处理类///////////////////////////////////////////////
public class PurchaseProxy: MonoBehaviour
{
	private static PurchaseProxy _instance;
    private static string m_Id = string.Empty;

    void Awake()
    {
		if (Application.platform == RuntimePlatform.Android)
		{
			CmBillingAndroid.Instance.InitializeApp();
		}
    }
    public static bool CheckGameBackgroundMusic()
    {
		// Starts as true, so every platform other than Android reports music as enabled.
		bool back = true;
		//判断屏幕平台是否为Android
		if (Application.platform == RuntimePlatform.Android)
		{
			if (CmBillingAndroid.Instance.IsMusicEnabled())
			{
				Debug.Log("IsMusicEnabled=true");
				back = true;
			}
			else
			{
				Debug.Log("IsMusicEnabled=false");
				back = false;
			}
		}
		return back;
    }

	private void OnBillingResult(string result)
	{
		Debug.Log ("BillingResult=" + result);
		// The second '|' field must be "1" for the purchase to be applied; any other value leaves
		// everything unchanged. A result with no '|' has no second field to read.
		string[] br = result.Split ('|');
		if ("1" == br [1]) 
		{
			//商品ID
			string goodsType=string.Empty;
			//商品数量
			int buyType=0;
		//截取商品ID；
		string code = result.Substring (1,2);
		//字符串转整型
		int number0=int.Parse (code);
			// number0 is parsed from the two characters at indexes 1 and 2 of the raw result, so
			// "07" gives 7. Codes 1 to 3 read SGs[10] to SGs[12]. Any other code n reads SGs[n-4],
			// so 7 reads SGs[3], and 0 would give index -4.
			Debug.Log (" codecodecodecode: "+number0);
			//因为Android那边用的商品ID与我这里不一样，所以此处有此判断//
			if (number0 == 3 || number0 == 2 || number0 == 1)
			{
			//商品数量
			buyType=BaseState.SGs[number0+9].GoodsNumber;
			//商品种类
			goodsType=BaseState.SGs[number0+9].GoodsType;
			} 
			else
			{
			//商品数量
			buyType=BaseState.SGs[number0 -4].GoodsNumber;
			//商品种类
			goodsType=BaseState.SGs[number0 -4].GoodsType;
			}
			//商品种类为金币的时候//
		if (goodsType=="1") 
		{
			Debug.Log("--------OnPaySuccess------金币------");
			Global.UpdateGoldCount (buyType);
		}
		//商品种类为钻石的时候//
		if (goodsType=="2")
		{
			Global.UpdateDiamondsCount (buyType);
		}
			//商品种类为金币加钻石的时候//
			if (goodsType == "3") 
			{
			// For bundle goods the outcome depends on number0. Code 3 unlocks four planes, code 2
			// unlocks one, and code 1 credits 10000 gold and 500 diamonds. Each code also sets its
			// own PlayerPrefs flag.
			UnLockMgr mUnLockMgr= FindObjectOfType<UnLockMgr> ();
			//已解锁战机//
			string unLockStr = UnLockMgr.GetUnLockPlane ();
			//战机已经购买//
			string buyOKStr = UnLockMgr.GetBuyOKPlane ();
			string unLockAppend=string.Empty;
			Debug.Log ("  code2code2code2code2code2口的而: "+number0);
			// New IDs are appended with a leading comma to the stored unlocked and bought strings,
			// so both stay comma-separated lists. Buying the same bundle again appends the IDs a
			// second time.
			if (number0 == 3) {
				//拼接后的战机//
				unLockAppend = ",10010,10011,10012,10013";
				//存储以解锁战机//
				PlayerPrefs.SetString ("UnLockPlane", unLockStr + unLockAppend);
				//存储已购买战机//	
				PlayerPrefs.SetString ("BuyOKPlane", buyOKStr + unLockAppend);

				PlayerPrefs.SetInt("YiGouLBHJ",1);

				// ShowBuyBtnByID and ShowLockIconByID are called for each new ID so the scene's
				// UnLockMgr can refresh that plane's display.
				mUnLockMgr.ShowBuyBtnByID ("10010");
				mUnLockMgr.ShowLockIconByID ("10010");

				mUnLockMgr.ShowBuyBtnByID ("10011");
				mUnLockMgr.ShowLockIconByID ("10011");

				mUnLockMgr.ShowBuyBtnByID ("10012");
				mUnLockMgr.ShowLockIconByID ("10012");

				mUnLockMgr.ShowBuyBtnByID ("10013");
				mUnLockMgr.ShowLockIconByID ("10013");
			} 
			else if (number0 == 2) {
				unLockAppend = ",10011";
				PlayerPrefs.SetString ("UnLockPlane", unLockStr + unLockAppend);
				PlayerPrefs.SetString ("BuyOKPlane", buyOKStr + unLockAppend);

				PlayerPrefs.SetInt("YiGouLBSZ",1);

				mUnLockMgr.ShowBuyBtnByID ("10011");
				mUnLockMgr.ShowLockIconByID ("10011");
			}
			else if(number0==1)
			{
				PlayerPrefs.SetInt("YiGouLBTH",1);
				Global.UpdateGoldCount(10000);
				Global.UpdateDiamondsCount(500);
			}
			}
	}
	}
	
	private void OnLoginResult(string result){
		Debug.Log("LoginResult=" + result);
	}
	
	public void Billing(string index)
	{
		// A purchase starts only when GetActivateFlag reports the item as inactive. The callback
		// targets the object named "Main Camera" and the method OnBillingResult, so this component
		// must sit on that object to receive results.
		if (!CmBillingAndroid.Instance.GetActivateFlag (index)) {
			CmBillingAndroid.Instance.DoBilling(true, true, index, string.Empty, "Main Camera", "OnBillingResult");
		}
	}

    public void Message(string content)
    {
		Debug.Log ("--------------------" + content+"--------------------");
    }
}
