using UnityEngine;

namespace Example
{
	/// <summary>The five scenes by build index and name, as the scripts load them.</summary>
	public static class Scenes
	{
		public static void Register()
		{
			Host.RegisterScene(0, "Start", StartScene.Build);
			Host.RegisterScene(1, "VisitPlane", HangarScene.Build);
			Host.RegisterScene(2, "moou", BattleScene.Build);
			Host.RegisterScene(3, "GameOver", ResultScene.Build);
			Host.RegisterScene(4, "Loading", LoadingScene.Build);
		}
	}
}
