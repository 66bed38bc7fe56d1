/*
 * Shows and stores star ratings for a list of stages. Ratings live in PlayerPrefs as one
 * comma-separated string of "id_stars" entries, under one of two keys picked by
 * BaseState.CurrentStateBattle. After a win on a stage other than "99", MakeReadStart merges the
 * current battle's rating into that string and saves it. It then sets CurBattleCopyID to "-1" so
 * that a later call skips the merge. ReadStarRating reads the string back and colours three star
 * sprites under each stage object's parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StarRatingSync : MonoBehaviour {

	/// <summary>
	/// The key is used when BaseState.CurrentStateBattle is false; the King key is used when it is
	/// true.
	/// </summary>
	public const string StarRatingKey = "CurBattleStarRating";
	public const string StarRatingKeyKing = "CurBattleStarRatingKing";

	/// <summary>
	/// The names of these objects are compared with copy IDs, and each object's parent holds the
	/// Tex_Sprite1 to Tex_Sprite3 children.
	/// </summary>
	public GameObject[] m_CopyID;

	public IDictionary<string,Transform> m_Parent = new Dictionary<string, Transform>();

	public bool m_IsReset;

	private bool foundCurrent = false;

	void Start () {

		MakeReadStart();
	}

	public void MakeReadStart()
	{
		string CopyID = Global.s_Instance.CurBattleCopyID;
		for (int i = 0; i < m_CopyID.Length; i++) {

			// Each name is added only once, so a repeated call or a duplicate name does not throw.
			if(!m_Parent.ContainsKey(m_CopyID[i].name))
				m_Parent.Add(m_CopyID[i].name,m_CopyID[i].transform.parent);
		}

		// The stored string is read before any write, so the merge below starts from the saved
		// value.
		string savedRatings = string.Empty;

		if(BaseState.CurrentStateBattle)
		{
			savedRatings = PlayerPrefs.GetString(StarRatingKeyKing);
		}
		else
		{
			savedRatings = PlayerPrefs.GetString(StarRatingKey);
		}
		ReadStarRating();
		if(CopyID != "99" && Global.IsWin)
		{
			for (int i = 0; i < m_CopyID.Length; i++) {
				if(CopyID == m_CopyID[i].name)
				{
					ReadStarRating();
					// "-1" means the rating for this battle has already been saved.
					if(Global.s_Instance.CurBattleCopyID == "-1")
					{
					    return;
					}
					string StarRating = string.Empty;
					if(savedRatings != string.Empty)
					{

						// For example, "1_2,2_3" gives the entries "1_2" and "2_3", and splitting
						// each on '_' gives the ID and the star count.
						string[] strID = savedRatings.Split(new char[]{','},System.StringSplitOptions.RemoveEmptyEntries);

						foundCurrent = false;
						for (int k = 0; k < strID.Length; k++) {

							string k_ID = strID[k].Split(new char[]{'_'})[0];
							int k_StarNum = int.Parse(strID[k].Split(new char[]{'_'})[1]);
							if(Global.s_Instance.CurBattleCopyID.Equals(k.ToString()))
							{
								foundCurrent = true;
								Debug.Log(" A 的发生过的风格.King....................." + StarRating);
								// Keeps the higher count: with 2 stored and 3 from the new battle,
								// 3 is written.
								StarRating += "," + Global.s_Instance.CurBattleCopyID + "_" + (Global.s_Instance.CurBattleStarRating  > k_StarNum ? Global.s_Instance.CurBattleStarRating : k_StarNum);
							}
							else
							{
								StarRating += "," + k_ID + "_" + k_StarNum;
							}
						}
						// If no entry matched, the new rating is appended as a new entry.
						if(!foundCurrent)
						{
							StarRating += "," + Global.s_Instance.CurBattleCopyID + "_" + Global.s_Instance.CurBattleStarRating;
						}
					}
					else
					{
						Debug.Log("  的发生过的风格.King....................." + StarRating + "____ " + Global.s_Instance.CurBattleCopyID);
						if(Global.s_Instance.CurBattleCopyID.Equals(0.ToString()))
						{
							// With nothing stored, an entry is built only when the ID is "0".
							StarRating = "," + Global.s_Instance.CurBattleCopyID + "_" + Global.s_Instance.CurBattleStarRating;

							Debug.Log("  的发生过的风格.King....................." + Global.s_Instance.CurBattleCopyID + "____ " + Global.s_Instance.CurBattleStarRating);
						}
					}
					

					if(BaseState.CurrentStateBattle)
					{
						PlayerPrefs.SetString(StarRatingKeyKing,StarRating);
					}
					else
					{
						PlayerPrefs.SetString(StarRatingKey,StarRating);
					}



					Global.s_Instance.CurBattleCopyID = "-1";
				}
			}
			ReadStarRating();
		}
	}

	private void ReadStarRating()
	{

		string savedRatings = string.Empty;

		if(BaseState.CurrentStateBattle)
		{
			savedRatings = PlayerPrefs.GetString(StarRatingKeyKing);
		}
		else
		{
			savedRatings = PlayerPrefs.GetString(StarRatingKey);
		}

		// Entries are matched to m_CopyID by position, not by ID, so entry i colours object i.
		string[] strID = savedRatings.Split(new char[]{','},System.StringSplitOptions.RemoveEmptyEntries);
		
		for (int i = 0; i < m_CopyID.Length; i++) 
		{
			int D_StarRating = 0;
			string ID = string.Empty;
			int StarRating = 0;
			// Objects that have no entry at their position keep a count of 0, so all three of
			// their stars are dark.
			if(i < strID.Length && strID[i] != null)
			{
				ID = strID[i].Split(new char[]{'_'})[0];
				StarRating = int.Parse(strID[i].Split(new char[]{'_'})[1]);

			}
			// Stars 1 to StarRating are lit and the rest up to 3 are dark. For example, a count of
			// 2 lights Tex_Sprite1 and Tex_Sprite2 and darkens Tex_Sprite3.
			for (; D_StarRating < StarRating; D_StarRating++)
			{
				LogMgr.Log("m_CopyID[i].transform:" + m_CopyID[i].transform.parent.name);
				if(m_CopyID[i].transform.parent.FindChild("Tex_Sprite" + (D_StarRating + 1)))
				{
					m_CopyID[i].transform.parent.FindChild("Tex_Sprite" + (D_StarRating + 1)).GetComponent<UISprite>().spriteName = "LabelStarLight";
				}
				else
				{
					LogMgr.Log("未找到：Tex_Sprite" + (D_StarRating + 1));
				}
			}
			for(;D_StarRating < 3; D_StarRating ++)
			{
				LogMgr.Log("m_CopyID[i].transform:" + m_CopyID[i].transform.parent.name);
				if(m_CopyID[i].transform.parent.FindChild("Tex_Sprite" + (D_StarRating + 1)))
				{
					m_CopyID[i].transform.parent.FindChild("Tex_Sprite" + (D_StarRating + 1)).GetComponent<UISprite>().spriteName = "LabelDark";
				}
				else
				{
					LogMgr.Log("未找到：Tex_Sprite" + (D_StarRating + 1));
				}
			}


		}
	}
}
