using UnityEngine;
using static Example.Kit;

namespace Example
{
	/// <summary>Scene 0 "Start": the intro movie (GameObjectMustFirst) and OnceIn with skip button, music and movie panel.</summary>
	public static class StartScene
	{
		public static void Build()
		{
			Obj("GameObjectMustFirst").Add<MobileMovieTexture>().length = 3f;
			Fill(Obj("OnceIn").Add<OnceIn>());
		}
	}
}
