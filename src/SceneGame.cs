/*
 * Destroys the scene's own camera when the shared manager already exists, and reactivates root
 * each time the scene is enabled.
 */
using UnityEngine;

public class SceneGame : SceneBase
{
    public GameObject goCamera;

    void Awake()
    {
        if (KiwiManager.Instance != null)
        {
            Destroy(goCamera);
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
