using UnityEngine;

public class SelectBattleChild : MonoBehaviour {
public UILabel nameUI;
public UISprite[] Starts;
public UILabel planeHave;

public void initBattle(string n,int s,string h)
{
	this.nameUI.text = n;
	// Starts needs at least three sprites. s at or below 0 lights none, and s of 3 or more lights
	// all.
	for(int i=0;i<3;i++)
	{
		if(i<s)
		{
			Starts[i].spriteName = "LabelStarLight";
		}
		else
		{	
			Starts[i].spriteName= "LabelDark";
		}
	}
	if(h!=null)
	{
		 h="*完成关卡 解锁"+h;
	}
	 // A null h leaves the label text null.
	 planeHave.text = h;

}

}
