/*
 * Linear-scan lookups that filter a GameObject array or list by tag, name, layer number or layer
 * name. Each filter comes in two forms: one returns the first match, the other returns all
 * matches. Every method walks the input in index order, so a first-match call returns the
 * lowest-index match. The class-level static fields are scratch storage that each call overwrites
 * before it uses them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lookup helpers for arrays and lists of GameObjects. Each call answers for itself only.
/// </summary>
public static class GameObjectsEx {
	
	/// <summary>
	/// Scratch fields shared by all methods. Each call resets them at its start, so their contents
	/// between calls mean nothing, and callers should hold the returned value rather than read
	/// these fields.
	/// </summary>
	private static int s_Length = 0;
	private static GameObject s_GameObject = new GameObject();
	private static List<GameObject> s_GameObjects = new List<GameObject>();
	
	/// <summary>
	/// Returns the first match, or null if nothing matches.
	/// </summary>
	public static GameObject GetGameObjectByTag (this GameObject[] gos, string tag)
	{
		// The reset matters: without it, a call that finds nothing would return the previous
		// call's match.
		s_GameObject = null;
		// A null array throws here. The length is read once, and the loop never changes the array.
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			// Plain string equality, so the tag must match exactly, including case.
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
		s_GameObject = null;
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
		s_GameObject = null;
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			// NameToLayer runs on every pass. For a name not defined in the project it returns -1,
			// which no object's layer (0 to 31) equals, so nothing matches.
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
		s_GameObject = null;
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
	/// Returns a new list of this call's matches, empty if nothing matches.
	/// </summary>
	public static List<GameObject> GetGameObjectsByTag (this GameObject[] gos, string tag)
	{
		// A fresh list each call, so a list returned by an earlier call is not altered by this
		// call's matches.
		s_GameObjects = new List<GameObject>();
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			if(tag == gos[i].tag)
			{
				// An object that appears more than once in the input is added once for each
				// occurrence.
				s_GameObjects.Add(gos[i]);
			}
		}
		
		return s_GameObjects;
	}
	
	public static List<GameObject> GetGameObjectsByLayer (this GameObject[] gos, int layer)
	{
		s_GameObjects = new List<GameObject>();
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
		s_GameObjects = new List<GameObject>();
		s_Length = gos.Length;
		for (int i = 0; i < s_Length; i++)
		{
			// As in the single-match form, a layer name the project does not define yields an
			// empty list.
			if(LayerMask.NameToLayer(layerName) == gos[i].layer)
			{
				s_GameObjects.Add(gos[i]);
			}
		}
		return s_GameObjects;
	}
	
	public static List<GameObject> GetGameObjectsByName (this GameObject[] gos, string name)
	{
		s_GameObjects = new List<GameObject>();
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
	
	
	/// <summary>
	/// The list overloads mirror the array ones, reading Count instead of Length.
	/// </summary>
	public static GameObject GetGameObjectByTag (this List<GameObject> gos, string tag)
	{
		s_GameObject = null;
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
		s_GameObject = null;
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
		s_GameObject = null;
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
		s_GameObject = null;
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
		s_GameObjects = new List<GameObject>();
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
		s_GameObjects = new List<GameObject>();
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
		s_GameObjects = new List<GameObject>();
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
		s_GameObjects = new List<GameObject>();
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
