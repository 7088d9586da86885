/*
 * Adds the named prefab as a child of this object, either at Start when IsStartLoad is set or when
 * LoadPrefab is called. An empty name or a failed load adds nothing.
 */
using UnityEngine;

public class LoadPrefabMgr : MonoBehaviour
{
	public string PrefabName;

	public bool IsStartLoad;

	private void Start()
	{
		if (IsStartLoad)
		{
			LoadPrefab();
		}
	}

	public void LoadPrefab()
	{
		if (string.IsNullOrEmpty(PrefabName))
		{
			return;
		}
		GameObject prefab = GameAssetCache.LoadPrefab(PrefabName, false, true, true) as GameObject;
		if (prefab == null)
		{
			return;
		}
		GameObject child = NGUITools.AddChild(gameObject, prefab);
		// The child keeps the prefab's own local position instead of the one AddChild gives it.
		child.transform.localPosition = prefab.transform.localPosition;
	}
}
