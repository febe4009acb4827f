/*
 * Fades a CanvasRenderer's colour between random HSV colours, each picked within the serialized
 * hue, saturation and value ranges. Start picks the first pair, and Update begins a new fade every
 * changeInterval seconds from whatever colour is showing.
 */
using UnityEngine;

public class UiAniColorChanger : MonoBehaviour
{
    [SerializeField]
    private float changeInterval = 1;
    private float changeIntervalI;
    [SerializeField]
    private MinMax varH;
    [SerializeField]
    private MinMax varS;
    [SerializeField]
    private MinMax varV;

    private CanvasRenderer cr;
    private float t;
    private float t0;
    private Color startColor, endColor;
    private void Awake()
    {
        cr = GetComponent<CanvasRenderer>();
        // Stored reciprocal makes t0 reach 1 after changeInterval seconds; with an interval of 2,
        // t0 grows by half of deltaTime each frame.
        changeIntervalI = 1f / changeInterval;
    }
    private void Start()
    {
        startColor = Color.HSVToRGB(
            Random.Range(varH.min, varH.max),
            Random.Range(varS.min, varS.max),
            Random.Range(varV.min, varV.max)
        );
        endColor = Color.HSVToRGB(
            Random.Range(varH.min, varH.max),
            Random.Range(varS.min, varS.max),
            Random.Range(varV.min, varV.max)
        );
    }
    private void Update()
    {
        t += Time.deltaTime;
        if (t > changeInterval)
        {
            t = 0;
            t0 = 0;
            // The new fade starts from the displayed colour, so there is no jump between fades.
            startColor = cr.GetColor();
            endColor = Color.HSVToRGB(
            Random.Range(varH.min, varH.max),
            Random.Range(varS.min, varS.max),
            Random.Range(varV.min, varV.max)
        );
        }

        t0 += Time.deltaTime * changeIntervalI;
        // Lerp clamps t0 to 1, so the colour holds at endColor if t0 overshoots before the reset.
        cr.SetColor(Color.Lerp(startColor, endColor, t0));
    }
}
