using UnityEngine;
using static Example.Kit;

namespace Example
{
	/// <summary>Scene 4 "Loading": Loading with its progress sprite and three backgrounds (the first shown).</summary>
	public static class LoadingScene
	{
		public static void Build()
		{
			GameObject go = Obj("Loading");
			go.Add<UISprite>().spriteName = "Loading";
			Loading l = go.Add<Loading>();
			l.m_CurBgs = new[] { Obj("Bg1", go), Obj("Bg2", go, null, false), Obj("Bg3", go, null, false) };
			Fill(l);
		}
	}
}
