using UnityEngine;

[ExecuteInEditMode]
/// <summary>
/// 이펙트 뒤로 나가게 하는 스크립트
/// </summary>

public class RenderQueueModifier : MonoBehaviour {

    #region 변수들
    //타깃
    public GameObject target;
	public enum renderType
	{
		front,
		back,
	}
	//타입
	public renderType type;

	Renderer[] _renderers;
	int _lastQueue;

	#endregion
    /// <summary>
    /// 랜더러 가지고 오기
    /// </summary>
    void Start () {
		// Renderers are collected once, so renderers added later keep their old queue.
		_renderers = GetComponentsInChildren<Renderer>();		
	}

    /// <summary>
    /// 랜더러 들고 와서 타깃 앞이나 뒤로 보내준다
    /// 1프레임 늦게 작용함
    /// </summary>
    void LateUpdate () {
		if(target == null) {
			return;
		}

		//노드에서 찾았을때
		UIWidget _widget = target.GetComponentInChildren<UIWidget>();
		int queue = 0;
		if(_widget != null) {
			if(_widget.drawCall == null) {
				return;
			}

			queue = _widget.drawCall.renderQueue;
		} else {
			//패널에서 찾았을때
			UIPanel _panel = target.GetComponentInParent<UIPanel>();
			if(_panel == null) {
				return;
			}

			queue = _panel.startingRenderQueue;
		}

		// Sits one queue above or below the target so effects draw over or under that UI.
		queue = queue + (type == renderType.front ? 1 : -1);

		// Materials are only touched when the queue changes; accessing .material makes
		// per-renderer copies.
		if(_lastQueue != queue) {
			_lastQueue = queue;
			foreach(Renderer _renderer in _renderers) {
				_renderer.material.renderQueue = _lastQueue;
			}
		}
	}
}
