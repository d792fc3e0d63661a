/*
 * Restarts a list of tweens each time the object is enabled, each after its own delay, and, when
 * onFinished has a target, hooks it to the tween with the longest duration so it fires once that
 * tween ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SfUITweenPopup : MonoBehaviour
{
    [System.Serializable]
    public class TweenData
    {
        public UITweener Tween;
        public float Delay;
    }

    public EventDelegate onFinished;

    [SerializeField]
    private List<TweenData> tweenDataList = new List<TweenData>();

    public void OnEnable()
    {
        if (onFinished.target != null)
        {
            UITweener maxTweener = GetMaxDurationTweener();
            if (maxTweener != null)
            {
                maxTweener.onFinished.Add(onFinished);
            }
       }

        foreach (TweenData twData in tweenDataList)
        {
            if (twData.Tween == null)
            {
                continue;
            }
            twData.Tween.enabled = false;
            twData.Tween.ResetToBeginning();


            // A delay below float.Epsilon plays at once; others wait on a coroutine, which stops
            // if the GameObject is deactivated first.
            if (twData.Delay < float.Epsilon)
                twData.Tween.PlayForward();
            else
                StartCoroutine(DelayPlayForward(twData));
        }
    }

    UITweener GetMaxDurationTweener()
    {
        UITweener maxTweener = null;

        foreach (TweenData twData in tweenDataList)
        {
            if (twData.Tween == null)
                continue;

            // The strict comparison keeps the first tween on ties, and Delay plays no part in the
            // choice.
            if (maxTweener == null)
                maxTweener = twData.Tween;
            else if (twData.Tween.duration > maxTweener.duration)
                maxTweener = twData.Tween;
        }

        return maxTweener;
    }

    IEnumerator DelayPlayForward(TweenData twData)
    {
        yield return new WaitForSeconds(twData.Delay);
        twData.Tween.PlayForward();
    }
}
