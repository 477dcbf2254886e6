using UnityEngine;

/// <summary>
/// 로딩 UI를 관리한다.
/// </summary>
public class LoadingUI : MonoBehaviour {

	public enum EVENT {
		SHOW,
		HIDE,
	}

	public static bool isActive = false;
	public GameObject icon;
	public GameObject wall;

	void Awake() {
		// Hides in Awake so the overlay is never shown before any SHOW event.
		HideLoadingUI();
	}

	void Start() {
		EventManager.AddListener(EVENT.SHOW, ShowLoadingUI);
		EventManager.AddListener(EVENT.HIDE, HideLoadingUI);
	}

	void ShowLoadingUI() {
		// The static flag lets other scripts, such as NoticePopup's back key, check for an overlay
		// without a reference.
		isActive = true;
		icon.SetActive(true);
		wall.SetActive(true);
	}

	void HideLoadingUI() {
		isActive = false;
		icon.SetActive(false);
		wall.SetActive(false);
	}
}
