using UnityEngine;

public class SelectBattleChild : MonoBehaviour {
public UILabel nameUI;
public UISprite[] Starts;
public UILabel planeHave;

public void initBattle(string battleName,int stars,string planeName)
{
	this.nameUI.text = battleName;
	// Starts needs at least three sprites. stars at or below 0 lights none, and stars of 3 or more lights
	// all.
	for(int i=0;i<3;i++)
	{
		if(i<stars)
		{
			Starts[i].spriteName = "LabelStarLight";
		}
		else
		{	
			Starts[i].spriteName= "LabelDark";
		}
	}
	if(planeName!=null)
	{
		 planeName="*完成关卡 解锁"+planeName;
	}
	 // A null planeName leaves the label text null.
	 planeHave.text = planeName;

}

}
