using UnityEngine;

namespace Example
{
	public static class LoadingScene
	{
		public static void Build()
		{
		}
	}
}
