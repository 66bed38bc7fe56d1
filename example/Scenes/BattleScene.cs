using UnityEngine;

namespace Example
{
	public static class BattleScene
	{
		public static void Build()
		{
		}
	}
}
