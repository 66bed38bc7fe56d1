using UnityEngine;
using static Example.Kit;

namespace Example
{
	/// <summary>
	/// Scene 3 "GameOver": GameOver on Panel_JIA (labels, stars, buttons btnMain/btnSelect/btnRe, the extra camera),
	/// GameOverAnim with its star and win prefabs, the rank reveal MMO (VedioM, hidden until shown, holding Yes and
	/// Share), AudioBase (tag audio) and UI Root.
	/// </summary>
	public static class ResultScene
	{
		public static void Build()
		{
			Fill(Obj("AudioBase", null, "audio").Add<AudioBase>());
			GameObject root = Obj("UI Root");
			root.Add<UIRoot>();
			Camera cam = Obj("Camera", root).Add<Camera>();
			GameObject panel = Obj("Panel_JIA", root);
			panel.Child("Anchor").Add<UIAnchor>();
			GameObject mmo = Obj("MMO", panel, null, false);
			VedioM v = mmo.Add<VedioM>();
			v.MOHN = Obj("MOHN", mmo, null, false);
			v.Mat = new[] { Obj("Mat0", v.MOHN), Obj("Mat1", v.MOHN), Obj("Mat2", v.MOHN), Obj("Mat3", v.MOHN) };
			v.btnYes = Obj("Yes", mmo, null, false);
			v.btn_Share = Obj("Share", mmo, null, false);
			Fill(v);
			GameOver over = panel.Add<GameOver>();
			over.m_Camera = cam;
			over.MMO = mmo;
			over.Yes = v.btnYes;
			over.Share = v.btn_Share;
			Fill(over);
			over.Lose.gameObject.SetActive(false);
			over.King.gameObject.SetActive(false);
			GameObject prefabs = Holder();
			GameOverAnim anim = Obj("GameOverAnim", root).Add<GameOverAnim>();
			anim.m_ShakeCam = cam.gameObject;
			anim.m_PrefabXing = Obj("Xing", prefabs);
			anim.m_PrefabWin = Obj("WinBanner", prefabs);
			Fill(anim);
		}
	}
}
