/*
 * Keeps two top-ten score lists in preferences, a battle list and a King list, each stored as a
 * comma-separated string. ScoreStorage merges the pending score from "CurScoreLin" into one list,
 * saves it, clears the pending score and fills the labels. The two tab handlers swap sprites and
 * reload their list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreRankManager : MonoBehaviour 
{
    private string scoreManger;

	public GameObject battleRank;
	public GameObject kingRank;

	public UISprite BR;
	public UISprite KR;
	
	public UILabel[] UIL_Score;
	
	public bool f_King = false;
	
	string[] scores;
	
	void Start()
	{
		if(battleRank)
		{
			UIEventListener.Get(battleRank).onClick = BattleIn;
		}
		if(kingRank)
		{
			UIEventListener.Get(kingRank).onClick = KingIn;
		}
        
        if (f_King)
        {
            //JIN排行
            ScoreStorage(PlayerPrefs.GetInt("CurScoreLin"), true);
        }
        else
        {
            //战斗排行
            ScoreStorage(PlayerPrefs.GetInt("CurScoreLin"), false);
        }
        // Any exception here is caught and ignored, for example when BR or KR is not assigned.
        try
        {
            BR.spriteName = "Btn_Battle_D";
            KR.spriteName = "Btn_King_N"; 
        }
        catch (System.Exception ae) { }
	}

	
	

    string rankText = string.Empty;
    List<int> scoreValues = new List<int>();
    
    /// <summary>
    /// //score:传入值score，isKing:true->杰排行,false->战斗排行
    /// </summary>
    /// <param name="score"></param>
    /// <param name="isKing"></param>
    public void ScoreStorage(int score, bool isKing)
    {
        
        scoreManger = null;
        scores = null;
        // A missing key reads as an empty string. Its only split entry is empty and gets skipped,
        // so the list starts empty.
        scoreValues = new List<int>();
        if (isKing)
        {
            scoreManger = PlayerPrefs.GetString("scoreMangerKing");
        }
        else
        {
            scoreManger = PlayerPrefs.GetString("scoreManger");
        }
        scores = scoreManger.Split(',');
        
        for (int i = 0; i < scores.Length; i++)
        {
            
            if (!scores[i].Equals("--") && !scores[i].Equals(string.Empty))
            {
                scoreValues.Add(int.Parse(scores[i]));
            }
        }
        // The score is inserted before the first smaller value, then score becomes -1 so nothing
        // adds it again. For example, stored 500,300 with a score of 400 gives 500,400,300. An
        // equal value goes after the existing one, and a score of 0 adds nothing.
        for (int i = 0; i < scoreValues.Count; i++)
        {
            if (score > scoreValues[i])
            {
                scoreValues.Insert(i , score);
                score =- 1;
            }
        }
        if (score > 0)
        {
            scoreValues.Add(score);
        }
        rankText = string.Empty;
        // Writes exactly ten entries, padded with "--" and each followed by a comma, so the split
        // below yields eleven items with an empty last one.
        for (int i = 0; i < 10; i++)
        {
            if (i < scoreValues.Count)
            {
                rankText += scoreValues[i] + ",";
            }
            else
            {
                rankText += "--,";
            }
        }
        // With the pending score cleared, later tab switches pass 0 and only redisplay the list.
        PlayerPrefs.SetInt("CurScoreLin", 0);
        
        if (isKing)
        {
            PlayerPrefs.SetString("scoreMangerKing", rankText);
            
            scoreManger = PlayerPrefs.GetString("scoreMangerKing");
        }
        else
        {
            PlayerPrefs.SetString("scoreManger", rankText);
            
            scoreManger = PlayerPrefs.GetString("scoreManger");
        }
        scores = scoreManger.Split(',');

        if (UIL_Score != null)
        {
            for (int i = 0; i < UIL_Score.Length; i++)
            {
                if (UIL_Score[i])
                {
                    UIL_Score[i].text = scores[i] ;
                }
            }
        }
	}
	
	void BattleIn(GameObject GO)
	{
		BR.spriteName = "Btn_Battle_D";
		KR.spriteName = "Btn_King_N";
		ScoreStorage(PlayerPrefs.GetInt("CurScoreLin",0), false);
	}
	
	void KingIn(GameObject GO)
	{
		BR.spriteName = "Btn_Battle_N";
		KR.spriteName = "Btn_King_D";
		ScoreStorage(PlayerPrefs.GetInt("CurScoreLin",0), true);
	}
}
