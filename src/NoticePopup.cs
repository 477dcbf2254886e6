using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 공지용 팝업.
/// 얘를 띄우면 예와 확인 버튼이 존재하여 누르면 람다 및 펑션을 실행하고 지우는 팝업이다.
/// 아이템 사용 했을때 혹은 게임 초기화 할때마다 물어보는 확인용으로 사용된다.
/// </summary>
public class NoticePopup : MonoBehaviour {

	public GameObject buttonYes;
	public GameObject buttonNo;
	public GameObject buttonOk;
	public UISprite board;
	public GameObject buttons;
	public UILabel lb_text;

	public enum TYPE {
		YesOrNo,
		Confirm,
	}

	NoticeInfo noticeInfo;
	List<NoticeInfo> queueList = new List<NoticeInfo>();

	public TYPE type {get; set;}
	public string msg {get; set;}
	public bool timeStop {get; set;}
	public bool isActive {get; set;}

	void Update() {
		CheckBackSpace();
	}

	void CheckBackSpace() {
		if(Application.platform != RuntimePlatform.Android) {
			return;
		}

		// The Android back key maps to OK on a confirm popup and to No on a yes/no popup, but is
		// ignored while loading.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(LoadingUI.isActive) {
				return;
			}
			if(type == TYPE.Confirm) {
				ClickButton(buttonYes);
			} else if(type == TYPE.YesOrNo) {
				ClickButton(buttonNo);
			}
		}
	}

	void Awake() {
		SetButton();
	}

	void SetButton() {
		UIEventListener.Get(buttonYes).onClick = ClickButton;
		UIEventListener.Get(buttonNo).onClick = ClickButton;
		UIEventListener.Get(buttonOk).onClick = ClickButton;
	}

	void ClickButton(GameObject go) {
		AudioController.Play("Click");
		
		if(go == buttonYes || go == buttonOk) {

			//확인을 누르면 완료를 넣는 값을 실행시킨다.
			if(noticeInfo.YesFunction != null) {
				noticeInfo.YesFunction();
			}
		} else if(go == buttonNo) {

			//취소를 누르면 취소를 넣는 값을 실행시킨다.
			if(noticeInfo.NoFunction != null) {
				noticeInfo.NoFunction();
			}
		}

		Close();
	}

	public NoticeInfo Open(NoticeInfo queue) {
		// The caller's NoticeInfo is queued itself, so its yes and no functions run.
		queueList.Add(queue);
		if(isActive == false) {
			Show();
		}
		return queue;
	}

	public NoticeInfo Open(NoticePopup.TYPE type, string msg) {

		NoticeInfo queue = new NoticeInfo();
		queue.type = type;
		queue.msg = msg;
		queueList.Add(queue);

		// Requests made while one popup is showing are queued and shown in order after each Close.
		if(isActive == false) {
			Show();
		}

		return queue;
	}

	void Show() {
		isActive = true;

		noticeInfo = queueList[0];
		queueList.Remove(noticeInfo);

		gameObject.SetActive(true);
		type = noticeInfo.type;
		msg = noticeInfo.msg;
		UILocalize localize = NGUITools.AddMissingComponent<UILocalize>(lb_text.gameObject);
		if(Localization.Exists(msg)) {
			localize.ChangeKey(msg);
		} else {
			// Raw messages are painted white; localized keys keep the label's own colour.
			lb_text.color = Color.white;
			lb_text.text = msg;
		}
		ActiveButton();
	}

	public void Close() {
		isActive = false;

		// Shows the next queued request, if any, instead of hiding.
		if(queueList.Count == 0) {
			gameObject.SetActive(false);
		}else {
			Show();
		}
	}

	void ActiveButton() {
		buttonYes.SetActive(type == TYPE.YesOrNo);
		buttonNo.SetActive(type == TYPE.YesOrNo);
		buttonOk.SetActive(type == TYPE.Confirm);
	}
}

public class NoticeInfo {
	public NoticePopup.TYPE type {get; set;}
	public string msg {get; set;}
	public System.Action YesFunction;
	public System.Action NoFunction;
}
