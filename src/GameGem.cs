/*
 * Plays a gem pop animation and reports back through FinishAction when it ends.
 */
using UnityEngine;
using DG.Tweening;

public class GameGem : MonoBehaviour
{
    public System.Action<GameGem> FinishAction;

    public void Play()
    {
        Vector3 targetPos = gameObject.transform.localPosition;
        targetPos.x += Random.Range(-100.0f, 100.0f);
        targetPos.y += 100.0f;

        float blockPosY = -200.0f;

        // The gem drifts up to 100 sideways over 0.5s while rising 100 in 0.3s, then from 0.3s
        // falls to a y of -200 over 0.3s. The whole sequence lasts 0.6s before OnComplete.
        Sequence seq = DOTween.Sequence();
        Tweener tween1 = transform.DOLocalMoveX(targetPos.x, 0.5f).SetEase(Ease.InSine);
        Tweener tween2 = transform.DOLocalMoveY(targetPos.y, 0.3f).SetEase(Ease.OutSine);
        Tweener tween3 = transform.DOLocalMoveY(blockPosY, 0.3f).SetEase(Ease.InSine);
        seq.Append(tween2);
        seq.Insert(0, tween1);
        seq.Insert(0.3f, tween3);
        seq.Play();
        seq.OnComplete(OnComplete);
    }

    void OnComplete()
    {
        if (FinishAction != null)
        {
            FinishAction(this);
        }
    }
}
