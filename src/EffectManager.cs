using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 전역으로 접근하는 이펙트 매니저
/// 이펙트데이터는 NAME에 등록된 이펙트를 Resources/Effect 폴더에서 불러온다.
/// Load는 NAME에 정한 이름으로 Prefab을 찾아서 로드한다.
/// </summary>
public class EffectManager : MonoBehaviour{
	#region singleton
	public enum NAME {
		ArcaneProjectileSmall,
	}
		
	private static EffectManager instance = null;
	public static EffectManager Instance {
		get {
			return instance;
		}
	}
	#endregion
	void Awake() {
		instance = this;
		preLoad();
	}

	void preLoad() {
		// Clears the static flag, so SoundPlay objects enabled during the preload stay silent.
		SoundPlay.isPlay = false;
        //게임 부하를 줄이기 위해 게임에 시작되기 전에 모든 이팩트들을 한번씩 재생하여 로드한다.
		
        Array effectArray = Enum.GetValues(typeof(EffectManager.NAME));
        foreach (EffectManager.NAME val in effectArray)
        {
            Play(val, new Vector3(0, 0, 0), null, RenderQueueModifier.renderType.front, true);
        }
		SoundPlay.isPlay = true;
	}

	GameObject Load(NAME name) {
		string path = string.Format("Effect/{0}", name.ToString());
		GameObject eff = Resources.Load<GameObject>(path);
		// A missing prefab makes this return null, and GetEffect then reads go.transform on null.
		GameObject go = NGUITools.AddChild(gameObject, eff);
		if(go == null) {
			return null;
		}
		go.SetActive(false);
		pool.Add(go);
		return go;
	}

	List<GameObject> pool = new List<GameObject>();

	public Transform GetParent(bool isPreload) {
		return gameObject.transform;
	}

	public GameObject GetEffect(NAME name, Vector3 pos, GameObject renderGO = null, RenderQueueModifier.renderType renderType = RenderQueueModifier.renderType.front, bool isPreload = false) {

		// Matches by name substring, so a name that contains another's name can reuse that
		// effect's pooled object.
		GameObject go = pool.Find(delegate(GameObject pooled) {
			return !pooled.activeInHierarchy && pooled.name.IndexOf(name.ToString()) != -1;
		});

		if(go == null) {
			go = Load(name);
		}
		go.transform.parent = GetParent(isPreload);
		go.transform.localPosition = Vector3.zero;
		RenderQueueModifier render = go.AddMissingComponent<RenderQueueModifier>();
		render.target = renderGO;
		render.type = renderType;
		return go;
	}
	
	void FinishEffect(EffectObject eff) {
		eff.gameObject.SetActive(false);
	}

	public EffectObject Play(NAME name, Vector3 pos, GameObject renderGO = null, RenderQueueModifier.renderType renderType = RenderQueueModifier.renderType.front, bool isPreload = false) {

		GameObject go = GetEffect(name, pos, renderGO, renderType);
		if(go == null) {
			return null;
		}

		go.transform.position = pos;
		EffectObject eff = go.AddMissingComponent<EffectObject>();
		// Finish is cleared after one call, so it must be set again on every Play for the effect
		// to return to the pool.
		eff.Finish = FinishEffect;
		eff.Play();
		go.SetActive(true);

		if(isPreload) {
			// Preloaded effects are stopped and deactivated at once, leaving them inactive in the
			// pool for reuse.
			Stop(eff);	
		}

		return eff;
	}

	/// <summary>
	/// 실행되고있는 이팩트를 찾아서 정지시킨다.
	/// </summary>
	/// <param name="go"></param>
	public void Stop(GameObject go) {
		if(go == null) {
			return;
		}
		EffectObject eff = go.GetComponent<EffectObject>();
		Stop(eff);
	}
	/// <summary>
	/// 실행되고있는 이팩트를 정지시킨다.
	/// </summary>
	/// <param name="eff"></param>
	public void Stop(EffectObject eff) {
		if(eff == null) {
			return;
		}
		eff.Stop();
		FinishEffect(eff);
	}
	/// <summary>
	/// 실행되고있는 모든 이팩트를 정지시킨다.
	/// </summary>
	public void StopAll() {
		for(int i = 0; i < pool.Count; ++i) {
			Stop(pool[i]);
		}
	}
}
