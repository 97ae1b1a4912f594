// Stand-in for LeanTween, the tweening library: a small working replacement. Each tween moves its value
// from where it is to the target over the given seconds on the engine's frame loop, then completes.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal UnityEngine.Object target;
    internal Action<float> apply;
    internal float time, elapsed;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween() => Engine.lateUpdate += Update;

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.position;
        return Add(gameObject, t => gameObject.transform.position = from + (to - from) * t, time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        float from = gameObject.transform.localPosition.y;
        return Add(gameObject, t => gameObject.transform.localPosition.y = from + (to - from) * t, time);
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        float from = canvasGroup.alpha;
        return Add(canvasGroup, t => canvasGroup.alpha = from + (to - from) * t, time);
    }

    static LTDescr Add(UnityEngine.Object target, Action<float> apply, float time)
    {
        var tween = new LTDescr { target = target, apply = apply, time = time };
        tweens.Add(tween);
        return tween;
    }

    static void Update()
    {
        foreach (var tween in tweens.ToArray())
        {
            if (tween.target == null)
            {
                tweens.Remove(tween);
                continue;
            }
            tween.elapsed += Time.deltaTime;
            tween.apply(Math.Min(1, tween.elapsed / tween.time));
            if (tween.elapsed >= tween.time)
            {
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
