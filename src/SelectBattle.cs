/*
 * Fills each battle-selection row with a level name, the plane that level unlocks, and button
 * sprites that depend on whether the game is in battle state. Level data comes from
 * BaseState.dicInstance and plane names from BaseState.dicPlanes, both keyed by the id's string
 * form. Start walks the same id mapping over the instance dictionary, then fills the rows through
 * bianJorP.
 */
using UnityEngine;

public class SelectBattle : MonoBehaviour {
private string name;
private string havePlane;
private int starNum;
//先得到字典的长度
private int dicCount;
public GameObject []item;
private SelectBattleChild SBC;
int levelId;
int planeId;
private string linPlaneName=string.Empty;
void Start ()
{
	//先得到字典的长度
	dicCount=BaseState.dicInstance.Count;
	int instanceId = 1001;
	// Maps index i to a level id. 0–14 give 1001–1015, 15 gives 2001, and 16–30 give 3001–3015,
	// since 2985 + 16 = 3001. The loop stops at 31.
	for(int i = 0;i<dicCount;i++)
	{
		string havePlane;
		if(i<15)
		{
			 instanceId = 1001 + i;

		}
		else if(i==15)
		{
			instanceId = 2001 ;
		}
		else if(i<31)
		{
			instanceId = 2985 + i;
		}
		else if(i>=31)
		{break;}

		//限制条件

		_InstanceForm InsForm = BaseState.dicInstance[instanceId .ToString()];
		if(InsForm.UnLockPlane!=0)
		{
			havePlane =BaseState.dicPlanes[InsForm.UnLockPlane.ToString()].PlaneName;
		}
		else
		{
			havePlane =null;
		}
	}
	bianJorP(0);
}

public void bianJorP(int xiabiao)
{
	
	int initFor=0;
	int idScheme = 0;

	// idScheme picks the id scheme. 0 uses the mapping above. 15 means battle state, where row i shows
	// level 3001 + i.
	if(!BaseState.CurrentStateBattle)
	{
		idScheme = 0;
	}
	else if(BaseState.CurrentStateBattle)
	{
		idScheme = 15;
	}
	
	for(; initFor<item.Length; initFor++)
	{
		if(idScheme==0)
		{
			if(initFor<15)
			{
				levelId = 1001 + initFor;
				
			}
			else if(initFor==15)
			{
				levelId = 2001 ;
			}
			else if(initFor<31)
			{
				levelId = 2985 + initFor;
			}
			else if(initFor>=31)
			{break;}
		}
		else if(idScheme==15)
		{
			// The check below ends the loop once the id passes 3015. In battle state that is row
			// 15 (id 3016), so at most 15 rows get filled, against up to 31 otherwise.
			levelId=3001+initFor;
		}
		//难度系数扩大
		if(levelId>3015){break;}
		// Any failure inside, such as a missing dictionary key or child object, ends the loop and
		// leaves the later rows unchanged.
		try
		{
			planeId = BaseState.dicInstance[levelId.ToString()].UnLockPlane;
			// A nonzero UnLockPlane shows that plane's name with the description sprite. Zero
			// clears both labels and hides the sprite.
			if(planeId!=0)
			{
				linPlaneName=BaseState.dicPlanes[planeId.ToString()].PlaneName;
				item[initFor].transform.FindChild("Label_PlaneName").GetComponent<UILabel>().text=linPlaneName;
				//是否屏蔽
				item[initFor].transform.FindChild("Description_Sprite").gameObject.SetActive(true);
				item[initFor].transform.FindChild("Label_Description").GetComponent<UILabel>().text="完成关卡可购买";
			}
			else
			{
				item[initFor].transform.FindChild("Description_Sprite").gameObject.SetActive(false);
				
				item[initFor].transform.FindChild("Label_Description").GetComponent<UILabel>().text = string.Empty;
				item[initFor].transform.FindChild("Label_PlaneName").GetComponent<UILabel>().text = string.Empty;
				
				
			}
			item[initFor].transform.FindChild("Label_LevelName").GetComponent<UILabel>().text = BaseState.dicInstance[levelId.ToString()].InstanceName;
			
			//是否在出战.
			if(BaseState.CurrentStateBattle)
			{
				// Each row has a child named after its own index, such as "3" for row 3, and that
				// child holds the button whose sprites change here.
				item[initFor].transform.FindChild("Kuang").FindChild ("SpriteU").GetComponent<UISprite>().spriteName="Lable_Box_M";
				
				item[initFor].transform.FindChild(initFor.ToString()).FindChild("Background").GetComponent<UISprite>().spriteName = "btn_InBattle_Down";
				item[initFor].transform.FindChild(initFor.ToString()).GetComponent<UIButton>().normalSprite = "btn_InBattle_Down";
				item[initFor].transform.FindChild(initFor.ToString()).FindChild("Sprite_CanZhan").GetComponent<UISprite>().spriteName = "CZB";
			}else
			{
				item[initFor].transform.FindChild("Kuang").FindChild ("SpriteU").GetComponent<UISprite>().spriteName="Lable_Box_UD";
				
				item[initFor].transform.FindChild(initFor.ToString()).FindChild("Background").GetComponent<UISprite>().spriteName = "Btn_InBattle_Normal";
				item[initFor].transform.FindChild(initFor.ToString()).GetComponent<UIButton>().normalSprite = "Btn_InBattle_Normal";
				item[initFor].transform.FindChild(initFor.ToString()).FindChild("Sprite_CanZhan").GetComponent<UISprite>().spriteName = "CZY";
			}
				
		}catch(System.Exception ez)
		{
			//通过关卡大于所有总数
			break;
		}
	}


}

}
