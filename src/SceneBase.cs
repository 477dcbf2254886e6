using UnityEngine;

/// <summary>
/// 기본 씬
/// Loading, Lobby, Main 씬을 관리하기위해서 하나로 기능을 묶었다
/// </summary>
public abstract class SceneBase : MonoBehaviour {
	public GameObject root;
	
	public virtual void OnEnable() {
	}

	public virtual void OnDisable() {
	}
}
