/*
 * Fills each shop slot from the BaseState.SGs entry at the same index, so SGs needs at least as
 * many entries as m_GoodsItem.
 */
using UnityEngine;

public class ShopMgr : MonoBehaviour {

    public Transform[] m_GoodsItem;

	void Start () 
	{   
        for (int i = 0; i < m_GoodsItem.Length; i++)
        {
            //代表物件的价格
            m_GoodsItem[i].FindChild("jiage").GetComponent<UILabel>().text = "￥" + BaseState.SGs[i].GoodsPrices.ToString();
            // The "name" label shows the goods amount.
            m_GoodsItem[i].FindChild("name").GetComponent<UILabel>().text = BaseState.SGs[i].GoodsNumber.ToString();
            //设置图标
            UISprite icon = null;
            // Type "1" gets a 48×48 gold icon and type "2" gets a 40×40 "Label_Power" icon. Type
            // "3" keeps the icon as set in the scene.
            if (BaseState.SGs[i].GoodsType == "1")//gold
            {
                icon = m_GoodsItem[i].FindChild("Tex_Sprite").GetComponent<UISprite>();
                icon.spriteName = "Label_Gold";
                icon.width = 48;
                icon.height = 48;
            }
            if (BaseState.SGs[i].GoodsType == "2")//钻石
            {
                m_GoodsItem[i].FindChild("Tex_Sprite").GetComponent<UISprite>().spriteName = "Label_Power";
                icon = m_GoodsItem[i].FindChild("Tex_Sprite").GetComponent<UISprite>();
                icon.width = 40;
                icon.height = 40;
            }
            if (BaseState.SGs[i].GoodsType == "3")//道具
            {
            }
            
        }  
	}
}
