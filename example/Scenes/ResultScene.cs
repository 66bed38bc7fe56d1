using UnityEngine;

namespace Example
{
	public static class ResultScene
	{
		public static void Build()
		{
		}
	}
}
