/*
 * Sweeps a UI element's anchored position between pos1 and pos2 along an animation curve, looping
 * about every 1.5 s.
 */
using UnityEngine;

public class UiGloss : MonoBehaviour
{
    [SerializeField]
    private float tOffset;
    [SerializeField]
    Vector2 pos1 = new Vector2(-150, 0);
    [SerializeField]
    Vector2 pos2 = new Vector2(150, 0);
    [SerializeField]
    AnimationCurve curve;
    RectTransform rt;
    private float t;

    private void Awake()
    {
        // tOffset lets several glosses start out of phase, both on load and on each re-enable.
        t = tOffset;
        rt = GetComponent<RectTransform>();
    }
    private void OnEnable()
    {
        t = tOffset;
    }
    private void Update()
    {
        // At 0.8 per second, t takes 1.5 s to pass 1.2, so curve values past 1 are sampled too.
        t += Time.deltaTime * 0.8f;
        rt.anchoredPosition = Vector2.Lerp(pos1, pos2, curve.Evaluate(t));
        if (t > 1.2f)
        {
            // Wraps to 0, not tOffset, so the offset applies only to the first cycle.
            t = 0;
        }
    }
}
