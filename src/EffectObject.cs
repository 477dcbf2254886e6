using UnityEngine;
using System;

public class EffectObject : MonoBehaviour {
	public bool isPlay {get; set;}
	public Action<EffectObject> Finish;
	ParticleSystem[] pss = null;
	ParticleEmitter[] pes = null;
	bool isEmit = false;

	void Start () {
		if(pss == null) {
			pss = gameObject.GetComponentsInChildren<ParticleSystem>(true);
		}
		if(pes == null) {
			pes = gameObject.GetComponentsInChildren<ParticleEmitter>(true);
		}
	}

	public float liveTime = -1;

	/// <summary>
	/// Clears any timed lifetime and resets isEmit so Update waits for particles before treating
	/// the effect as alive.
	/// </summary>
	public void Play() {
		liveTime = -1;
		PlayEmit();
		isEmit = false;
	}

    /// <summary>
    /// 이펙트가 아직 살아있는지 체크 하는 함수
    /// </summary>
    /// <returns></returns>
	bool CheckLiveEmit() {
		// Runs before Start has filled the arrays would fail, so Update must not run before Start.
		if(pss.Length > 0) {
			foreach(ParticleSystem iter in pss) {
				if(iter != null && iter.particleCount != 0) {
					return true;
				}
			}
		}
		if(pes.Length > 0) {
			foreach(ParticleEmitter iter in pes) {
				if(iter != null && iter.particleCount != 0) {
					return true;
				}
			}
		}
		return false;
	}
    /// <summary>
    /// 이팩트 재생
    /// </summary>
	public void PlayEmit() {
		if(pss == null || pes == null) {
			return;
		}
		foreach(ParticleSystem ps in pss) {
			if(ps == null) {
				continue;
			}

			ps.enableEmission = true;
		}
		foreach(ParticleEmitter pe in pes) {
			if(pe == null) {
				continue;
			}

			pe.emit = true;
		}
	}
    /// <summary>
    /// 이팩트 내보내는거 정지 하는 함수
    /// </summary>
	public void StopEmit() {
		if(pss == null || pes == null) {
			return;
		}
		foreach(ParticleSystem ps in pss) {
			if(ps == null) {
				continue;
			}

			ps.enableEmission = false;
		}
		foreach(ParticleEmitter pe in pes) {
			if(pe == null) {
				continue;
			}

			pe.emit = false;
		}
	}
    /// <summary>
    /// 이펙트 업데이트
    /// </summary>
	void Update() {
		// isPlay turns on only after the first particles appear, so an effect is not stopped
		// before it has emitted.
		if(!isEmit && CheckLiveEmit()) {
			isEmit = true;
			isPlay = true;
		}

		if(!isPlay) {
			return;
		}

		if(!CheckLiveEmit()) {
			Stop();
		}

		// A positive liveTime counts down in game time and then stops emission; remaining
		// particles are left to die out.
		if(liveTime > 0) {
			liveTime -= Defines.timeScale;
			// Once emission stops and the count reaches zero, CheckLiveEmit ends the effect.
			if(liveTime <= 0) {
				StopEmit();
			}
		}
	}
    /// <summary>
    /// 오브젝트 활성화
    /// </summary>
	void OnEnable() {
		isEmit = false;
		isPlay = false;
	}
	/// <summary>
	/// 이펙트 정지하는 함수
	/// </summary>
	public void Stop() {
		// Finish is cleared after calling, so later stops do not deactivate the object again.
		isPlay = false;
		isEmit = false;
		liveTime = -1;
		if(Finish != null) {
			Finish(this);
			Finish = null;
		}
	}
}
