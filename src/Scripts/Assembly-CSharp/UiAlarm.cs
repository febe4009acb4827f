/*
 * Blinks a CanvasGroup and repeats an alarm sound while switched on. Toggle enables or disables
 * Update and resets the timers.
 */
using UnityEngine;

public class UiAlarm : MonoBehaviour
{
    public static UiAlarm ins;
    [SerializeField]
    AudioClip aClip_alarm;
    CanvasGroup cg;
    float t;
    float t0;
    [HideInInspector]
    public bool isOn;
    private void Awake()
    {
        ins = this;
        cg = GetComponent<CanvasGroup>();
        cg.alpha = 0;
        enabled = false;
    }
    public void Toggle(bool _isOn)
    {
        if (_isOn)
        {
            // t = 2 makes the first Update play the sound at once; t0 = 2 gives PingPong 0, so the
            // fade starts from transparent.
            t = 2f;
            t0 = 2f;
        }
        else
        {
            cg.alpha = 0;
        }
        isOn = _isOn;
        enabled = _isOn;

    }
    void Update()
    {
        t += Time.deltaTime;
        if (t >= 2)
        {
            t = 0;
            Jui.ins.aSource.PlayOneShot(aClip_alarm);
        }

        // At double speed PingPong runs 0→1→0 in one second, so the panel blinks once for every
        // two-second sound interval.
        t0 += Time.deltaTime * 2f;
        cg.alpha = Mathf.PingPong(t0, 1f);
    }
}
