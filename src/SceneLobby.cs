/*
 * Lobby scene that destroys its own camera when a KiwiManager instance already exists, and
 * activates its root whenever it is enabled.
 */
using UnityEngine;

public class SceneLobby : SceneBase
{
	public GameObject goCamera;

	void Awake()
	{
		if(KiwiManager.Instance != null)
		{
			GameObject.Destroy(goCamera);
		}
	}
	public override void OnDisable()
	{
		base.OnDisable();
	}

	public override void OnEnable()
	{
		base.OnEnable();
		root.SetActive(true);
	}
}
