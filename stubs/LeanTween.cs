// Stand-in for LeanTween (a tweening library that no registry serves): a small working replacement written from its
// callers. Tweens run linearly on the frames of a hidden object, as LeanTween's own does, and end exactly on `to`.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
    static readonly List<Tween> tweens = new List<Tween>();
    static Runner runner;

    /// <summary>
    /// This returns nothing, whereas LeanTween's own value returns an LTDescr that callers can
    /// chain settings such as easing onto.
    /// </summary>
    public static void value(GameObject gameObject, Action<float> onUpdate, float from, float to, float time)
    {
        Add(new Tween { gameObject = gameObject, onUpdate = onUpdate, from = from, to = to, time = time });
    }

    public static void delayedCall(float delayTime, Action callback)
    {
        delayedCall(null, delayTime, callback);
    }

    public static void delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        Add(new Tween { gameObject = gameObject, time = delayTime, onComplete = callback });
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(x => ReferenceEquals(x.gameObject, gameObject));
    }

    static void Add(Tween tween)
    {
        if (runner == null)
        {
            tweens.Clear();
            runner = new GameObject("~LeanTween").AddComponent<Runner>();
        }
        tweens.Add(tween);
    }

    class Tween
    {
        public GameObject gameObject;
        public Action<float> onUpdate;
        public Action onComplete;
        public float from, to, time, passed;
    }

    class Runner : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tweens.Contains(tween))
                {
                    continue;
                }
                tween.passed += Time.deltaTime;
                bool isDone = tween.passed >= tween.time;
                tween.onUpdate?.Invoke(isDone ? tween.to : tween.from + (tween.to - tween.from) * tween.passed / tween.time);
                if (isDone)
                {
                    tweens.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }
    }
}
