using UnityEngine;

namespace Example
{
	/// <summary>The hangar's menu panels: tasks, achievements, shop, gift packs, rank, settings, golden-helmet info.</summary>
	public static class HangarPanels
	{
		public static void Build(GameObject uiRoot, GameObject mgr, GameObject mainCamera)
		{
		}
	}
}
