using UnityEngine;

namespace Example
{
	public static class StartScene
	{
		public static void Build()
		{
		}
	}
}
