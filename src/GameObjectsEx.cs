using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lookup helpers for arrays and lists of GameObjects. They share static state, so results carry
/// over between calls.
/// </summary>
public static class GameObjectsEx {
	
	private static int s_Length = 0;
	private static GameObject s_GameObject = new GameObject();
	private static List<GameObject> s_GameObjects = new List<GameObject>();
	
	/// <summary>
	/// If nothing matches, this returns whatever an earlier call found, or the object created when
	/// the class loaded, never null.
	/// </summary>
	public static GameObject GetGameObjectByTag (this GameObject[] gos, string tag)
	{
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			if(tag == gos[i].tag)
			{
				s_GameObject = gos[i];
				break;
			}
		}
		return s_GameObject;
	}
	
	public static GameObject GetGameObjectByLayer (this GameObject[] gos, int layer)
	{
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			if(layer == gos[i].layer)
			{
				s_GameObject = gos[i];
				break;
			}
		}
		return s_GameObject;
	}
	
	public static GameObject GetGameObjectByLayerName (this GameObject[] gos, string layerName)
	{
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			if(LayerMask.NameToLayer(layerName) == gos[i].layer)
			{
				s_GameObject = gos[i];
				break;
			}
		}
		return s_GameObject;
	}
	
	public static GameObject GetGameObjectByName (this GameObject[] gos, string name)
	{
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			if(name == gos[i].name)
			{
				s_GameObject = gos[i];
				break;
			}
		}
		return s_GameObject;
	}
	
	
	/// <summary>
	/// Matches are appended to one shared static list, so results pile up across calls, and every
	/// call returns the same list instance.
	/// </summary>
	public static List<GameObject> GetGameObjectsByTag (this GameObject[] gos, string tag)
	{
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			if(tag == gos[i].tag)
			{
				s_GameObjects.Add(gos[i]);
			}
		}
		
		return s_GameObjects;
	}
	
	public static List<GameObject> GetGameObjectsByLayer (this GameObject[] gos, int layer)
	{
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			if(layer == gos[i].layer)
			{
				s_GameObjects.Add(gos[i]);
			}
		}
		return s_GameObjects;
	}
	
	public static List<GameObject> GetGameObjectsByLayerName (this GameObject[] gos, string layerName)
	{
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			if(LayerMask.NameToLayer(layerName) == gos[i].layer)
			{
				s_GameObjects.Add(gos[i]);
			}
		}
		return s_GameObjects;
	}
	
	public static List<GameObject> GetGameObjectsByName (this GameObject[] gos, string name)
	{
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			if(name == gos[i].name)
			{
				s_GameObjects.Add(gos[i]);
			}
		}
		return s_GameObjects;
	}
	
	
	public static GameObject GetGameObjectByTag (this List<GameObject> gos, string tag)
	{
		s_Length = gos.Count;
		for (int i = 0; i < s_Length; i++)
		{
			if(tag == gos[i].tag)
			{
				s_GameObject = gos[i];
				break;
			}
		}
		return s_GameObject;
	}
	
	public static GameObject GetGameObjectByLayer (this List<GameObject> gos, int layer)
	{
		s_Length = gos.Count;
		for (int i = 0; i < s_Length; i++)
		{
			if(layer == gos[i].layer)
			{
				s_GameObject = gos[i];
				break;
			}
		}
		return s_GameObject;
	}
	
	public static GameObject GetGameObjectByLayerName (this List<GameObject> gos, string layerName)
	{
		s_Length = gos.Count;
		for (int i = 0; i < s_Length; i++)
		{
			if(LayerMask.NameToLayer(layerName) == gos[i].layer)
			{
				s_GameObject = gos[i];
				break;
			}
		}
		return s_GameObject;
	}
	
	public static GameObject GetGameObjectByName (this List<GameObject> gos, string name)
	{
		s_Length = gos.Count;
		for (int i = 0; i < s_Length; i++)
		{
			if(name == gos[i].name)
			{
				s_GameObject = gos[i];
				break;
			}
		}
		return s_GameObject;
	}
	
	
	public static List<GameObject> GetGameObjectsByTag (this List<GameObject> gos, string tag)
	{
		s_Length = gos.Count;
		for (int i = 0; i < s_Length; i++)
		{
			if(tag == gos[i].tag)
			{
				s_GameObjects.Add(gos[i]);
			}
		}
		return s_GameObjects;
	}
	
	public static List<GameObject> GetGameObjectsByLayer (this List<GameObject> gos, int layer)
	{
		s_Length = gos.Count;
		for (int i = 0; i < s_Length; i++)
		{
			if(layer == gos[i].layer)
			{
				s_GameObjects.Add(gos[i]);
			}
		}
		return s_GameObjects;
	}
	
	public static List<GameObject> GetGameObjectsByLayerName (this List<GameObject> gos, string layerName)
	{
		s_Length = gos.Count;
		for (int i = 0; i < s_Length; i++)
		{
			if(LayerMask.NameToLayer(layerName) == gos[i].layer)
			{
				s_GameObjects.Add(gos[i]);
			}
		}
		return s_GameObjects;
	}
	
	public static List<GameObject> GetGameObjectsByName (this List<GameObject> gos, string name)
	{
		s_Length = gos.Count;
		for (int i = 0; i < s_Length; i++)
		{
			if(name == gos[i].name)
			{
				s_GameObjects.Add(gos[i]);
			}
		}
		return s_GameObjects;
	}
	
}
