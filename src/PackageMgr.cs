/*
 * Runs the gift-pack panel, which has three tabs. Each tab shows its own panel, its effect object,
 * and either its buy button or a shared already-bought button, chosen by a stored purchase flag.
 * Start wires every listener and opens the TeHui tab first. Each tab handler hides the other two
 * tabs' panel, effect and buy button, so only one tab shows at a time. Buy buttons find a
 * PurchaseProxy in the scene and request billing with a fixed code for each pack.
 */
using UnityEngine;

public class PackageMgr : MonoBehaviour {

    #region 礼包界面
    /// <summary>
    /// m_PackageBtn opens the panel and stays hidden while the panel is open. m_CloseBtn reverses
    /// this.
    /// </summary>
    public GameObject m_PackageBtn;
    public GameObject m_CloseBtn;
    public GameObject m_PackagePanel;

    public GameObject m_ShouZhanBtn;
    public GameObject m_HuangJinBtn;
    public GameObject m_ShouZhanBuyBtn;
    public GameObject m_HuangJinBuyBtn;
    /// <summary>
    /// All three tabs share this one already-bought button, and each tab handler sets it from its
    /// own flag.
    /// </summary>
    public GameObject m_YiGouBuyBtn;
    public GameObject m_ShouZhanPanle;
    public GameObject m_HuangJinPanle;
    public GameObject m_SZFX;
    public GameObject m_HJFX;
    public GameObject m_TeHuiBtn;
    public GameObject m_TeHuiBuyBtn;
    public GameObject m_TeHuiPanle;
    public GameObject m_THFX;
    #endregion

	// Use this for initialization
	void Start () {
        UIEventListener.Get(m_CloseBtn).onClick = CloseOnClick;
        UIEventListener.Get(m_PackageBtn).onClick = PackageOnClick;
        UIEventListener.Get(m_ShouZhanBtn).onClick = ShouZhanOnClick;
        UIEventListener.Get(m_ShouZhanBuyBtn).onClick = ShouZhanBuyOnClick;
        UIEventListener.Get(m_HuangJinBtn).onClick = HuangJinOnClick;
        UIEventListener.Get(m_HuangJinBuyBtn).onClick = HuangJinBuyOnClick;
        UIEventListener.Get(m_TeHuiBtn).onClick = TeHuiOnClick;
        UIEventListener.Get(m_TeHuiBuyBtn).onClick = TeHuiBuyOnClick;
        // Called directly with null because the handlers ignore their argument. This sets the
        // initial tab state.
        TeHuiOnClick(null);
	}

    /// <summary>
    /// 黄金礼包购买
    /// </summary>
    /// <param name="go"></param>
    void HuangJinBuyOnClick(GameObject go)
    {
        Debug.Log("黄金礼包购买...");
        // An active PurchaseProxy must be in the scene at click time. Each pack has its own code:
        // "003" here, "002" for ShouZhan and "001" for TeHui.
        PurchaseProxy PProxy = FindObjectOfType<PurchaseProxy>();
        PProxy.Billing("003");
    }

    /// <summary>
    /// 黄金礼包
    /// </summary>
    /// <param name="go"></param>
    void HuangJinOnClick(GameObject go) 
    {
        // Only a flag of exactly 1 marks the pack as bought. Any other value shows the buy button,
        // including a missing key, which reads as 0.
        if (PlayerPrefs.GetInt("YiGouLBHJ") == 1)
        {
            m_YiGouBuyBtn.SetActive(true);
            m_HuangJinBuyBtn.SetActive(false);
        }
        else
        {
            //购买界面按钮--已购买状态flag=0
            m_YiGouBuyBtn.SetActive(false);
            m_HuangJinBuyBtn.SetActive(true);
        }
        m_HuangJinPanle.SetActive(true);
        m_HJFX.SetActive(true);
        m_ShouZhanPanle.SetActive(false);
        m_ShouZhanBuyBtn.SetActive(false);
        m_SZFX.SetActive(false);
        Debug.Log("黄金礼包...");

        m_TeHuiBuyBtn.SetActive(false);
        m_TeHuiPanle.SetActive(false);
        m_THFX.SetActive(false);
    }

    /// <summary>
    /// 首战礼包购买
    /// </summary>
    /// <param name="go"></param>
    void ShouZhanBuyOnClick(GameObject go)
    {
        PurchaseProxy PProxy = FindObjectOfType<PurchaseProxy>();
        PProxy.Billing("002");
        Debug.Log("首战礼包购买...");
    }

    /// <summary>
    /// 特惠礼包购买
    /// </summary>
    /// <param name="go"></param>
    void TeHuiBuyOnClick(GameObject go)
    {
        PurchaseProxy PProxy = FindObjectOfType<PurchaseProxy>();
        PProxy.Billing("001");
        Debug.Log("特惠礼包购买...");
    }

    /// <summary>
    /// 首战礼包
    /// </summary>
    /// <param name="go"></param>
    void ShouZhanOnClick(GameObject go) 
    {
        m_HuangJinBuyBtn.SetActive(false);
        m_HuangJinPanle.SetActive(false);
        m_HJFX.SetActive(false);
        if (PlayerPrefs.GetInt("YiGouLBSZ") == 1)
        {
            m_YiGouBuyBtn.SetActive(true);
            m_ShouZhanBuyBtn.SetActive(false);
        }
        else
        {
            //购买界面按钮--已购买状态flag=0
            m_YiGouBuyBtn.SetActive(false);
            m_ShouZhanBuyBtn.SetActive(true);
        }
        
        m_ShouZhanPanle.SetActive(true);
        m_SZFX.SetActive(true);
        Debug.Log("首战礼包...");
        m_TeHuiBuyBtn.SetActive(false);
        m_TeHuiPanle.SetActive(false);
        m_THFX.SetActive(false);
    }

    /// <summary>
    /// 特惠礼包
    /// </summary>
    /// <param name="go"></param>
    void TeHuiOnClick(GameObject go)
    {
        m_HuangJinBuyBtn.SetActive(false);
        m_HuangJinPanle.SetActive(false);
        m_HJFX.SetActive(false);
        m_ShouZhanPanle.SetActive(false);
        m_ShouZhanBuyBtn.SetActive(false);
        m_SZFX.SetActive(false);
        // Same rule as the other tabs, read from the "YiGouLBTH" key.
        if (PlayerPrefs.GetInt("YiGouLBTH") == 1)
        {
            m_YiGouBuyBtn.SetActive(true);
            m_TeHuiBuyBtn.SetActive(false);
        }
        else
        {
            //购买界面按钮--已购买状态flag=0
            m_YiGouBuyBtn.SetActive(false);
            m_TeHuiBuyBtn.SetActive(true);
        }
        m_TeHuiPanle.SetActive(true);
        m_THFX.SetActive(true);
    }

	void CloseOnClick(GameObject go)
    {
        m_PackageBtn.SetActive(true);
        m_PackagePanel.SetActive(false);
    }

	public void PackageOnClick(GameObject go)
    {
        m_PackageBtn.SetActive(false);
        m_PackagePanel.SetActive(true);
    }
}
