using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps instances of one prefab under this object; inactive ones are handed out again.
/// </summary>
public class PoolManager : MonoBehaviour
{
	public GameObject prefab;

	List<GameObject> list = new List<GameObject>();

	public GameObject GetObject()
	{
		list.RemoveAll(g => g == null);
		GameObject go = list.Find(g => !g.activeSelf);
		if (go == null)
		{
			go = NGUITools.AddChild(gameObject, prefab);
			list.Add(go);
		}
		go.SetActive(true);
		return go;
	}

	public void DeActive(GameObject go)
	{
		go.SetActive(false);
	}
}
