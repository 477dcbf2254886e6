using UnityEngine;

public class SoundPlay : MonoBehaviour {
	public string audioName;
	public static bool isPlay = false;

	void OnEnable() {
        //로딩씬일때
		if(transform.position.x == 1000) {
			return;
		}
		//오디오 on
		if(!isPlay) {
			return;
		}
        //오디오의 이름이 없으면
		if(string.IsNullOrEmpty(audioName)) {
			return;
		}
        //오디오 실행
		AudioController.Play(audioName);

	}

	public void Play(string audioName)
	{
		if(string.IsNullOrEmpty(audioName)) {
			return;
		}
        //오디오 실행
		AudioController.Play(audioName);
	}
}
