using UnityEngine;

namespace Example
{
	public static class HangarScene
	{
		public static void Build()
		{
		}
	}
}
