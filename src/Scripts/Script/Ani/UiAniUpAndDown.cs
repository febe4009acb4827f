/*
 * Bobs a RectTransform vertically by a curve: it waits interval seconds, then plays the curve over
 * 1 / upAndDownSpeed seconds, scaled by amplitude, and repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiAniUpAndDown : MonoBehaviour
{
    public AnimationCurve curve;
    private RectTransform rtr;

    public float amplitude = 10f;
    public float upAndDownSpeed = 2f;

    public float interval;
    private float t;
    private float t_interval;

    private void Awake()
    {
        rtr = GetComponent<RectTransform>();
    }
    /// <summary>
    /// Start runs as a per-frame coroutine in place of Update.
    /// </summary>
    private IEnumerator Start()
    {
        while(true)
        {
            t_interval += Time.deltaTime;
            if (t_interval > interval)
            {
                t += Time.deltaTime * upAndDownSpeed;
                // x is forced to 0; with upAndDownSpeed 2 one bob takes half a second.
                rtr.anchoredPosition = new Vector2(0f, curve.Evaluate(t) * amplitude);
                if (t > 1)
                {
                    t = 0;
                    // Both timers reset, so the next bob waits a full interval again.
                    t_interval = 0;
                }
            }
            yield return null;
        }
    }

    private void Update()
    {

    }
}
