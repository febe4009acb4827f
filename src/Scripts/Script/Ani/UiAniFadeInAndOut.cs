/*
 * Drives a CanvasRenderer's alpha by an AnimationCurve sampled over 0–1, looping every 1 /
 * speedFactor seconds.
 */
using UnityEngine;

public class UiAniFadeInAndOut : MonoBehaviour
{
    public float speedFactor = 1f;
    public AnimationCurve alphaCurve;

    private float t;
    private CanvasRenderer cr;

    private void Awake()
    {
        cr = GetComponent<CanvasRenderer>();
    }
    private void Update()
    {
        t += Time.deltaTime * speedFactor;
        t = Mathf.Repeat(t, 1f);

        cr.SetAlpha(alphaCurve.Evaluate(t));
    }
}
