/*
 * Drives a three-state lock-on reticle (Deactivated, Activated, LockedOn). Every 0.1 s
 * UpdateFindTarget either picks a candidate from the shared uiMark_enemies list whose losAng is
 * under 15, or, while the tracked mark stays under 15, raises progress by 0.03, deactivating as
 * soon as it leaves that cone. LateUpdate beeps at a rate that rises with progress, flickers the
 * triangle line and keeps the root placed toward the target. Once a beep finds progress at 1,
 * LockedOn publishes the target's actor through the static lockedOnActor after 0.4 s. Start must
 * run before Activate or Deactivate, since both use the lines it creates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LockOnMark : MonoBehaviour
{
    [SerializeField]
    private Transform root_lockOnMark;
    [SerializeField]
    private Text txt_lockOnInfo;
    public State state;
    private UiMark trackingUiMark;
    /// <summary>
    /// Shared by every instance: candidate marks scanned each tick while deactivated.
    /// </summary>
    public static List<UiMark> uiMark_enemies = new List<UiMark>();
    /// <summary>
    /// Set only after the 0.4 s delay in LockedOn; Deactivate cancels that pending call.
    /// </summary>
    public static Actor lockedOnActor;

    /// <summary>
    /// Lock progress from 0 to 1, rising 0.03 per tick, so roughly 34 ticks (about 3.4 s) of
    /// keeping the target inside the cone.
    /// </summary>
    private float _progress;
    [SerializeField]
    private AudioClip ac_progress;
    [SerializeField]
    private AudioClip ac_lockedOn;

    private AudioSource aSource;

    public float progress
    {
        get
        {
            return _progress;
        }
        set
        {
            _progress = value;
        }
    }

    private void Awake()
    {
        aSource = GetComponent<AudioSource>();
    }

    private void Start()
    {
        // The lines are created here rather than in Awake, so Activate or Deactivate must not run
        // before Start.
        line_circle = new GameObject("line_circle").AddComponent<JLine_circle>();
        JMethod.AttachTo(line_circle.gameObject, root_lockOnMark, Vector3.zero);
        line_lockOn = new GameObject("line_lockOn").AddComponent<JLine_triangle>();
        JMethod.AttachTo(line_lockOn.gameObject, root_lockOnMark, Vector3.zero);
    }

    public void Activate(UiMark _uiMark)
    {
        state = State.Activated;
        trackingUiMark = _uiMark;
        // Resetting progress and the beep timer restarts the lock from zero on every new target.
        progress = 0;
        t = 0;
        line_circle.SetWidth(0.1f);
        line_lockOn.SetWidth(0.15f);

        line_circle.SetColor(new Color(1, 0, 0, 1));
        // Stays hidden until LateUpdate's DrawLockOnMark shows it and positions it on the same
        // frame.
        root_lockOnMark.gameObject.SetActive(false);
    }

    public void Deactivate()
    {
        // Cancels pending flicker toggles and any pending LockedOn callback, so a lost target
        // never becomes lockedOnActor.
        LeanTween.cancel(gameObject);
        state = State.Deactivated;

        line_circle.SetWidth(0.1f);
        line_lockOn.SetWidth(0.15f);
        line_circle.SetColor(new Color(0, 1, 0, 0.3f));
        root_lockOnMark.gameObject.SetActive(false);
    }

    public void LockedOn()
    {

        state = State.LockedOn;
        // The state switches at once, which stops further beeps, while the text, line widths,
        // sound and actor follow 0.4 s later.
        LeanTween.delayedCall(gameObject, 0.4f, () =>
        {
            txt_lockOnInfo.text = "Locked On";
            line_circle.SetWidth(0.15f);
            line_lockOn.SetWidth(0.35f);

            aSource.PlayOneShot(ac_lockedOn);
            lockedOnActor = trackingUiMark.uiMarkCtrl.actor;

        });
    }

    /// <summary>
    /// t accumulates toward the next beep; t2 counts toward the next 0.1 s target-search tick.
    /// </summary>
    float t = 0;
    float t2 = 0;
    private void LateUpdate()
    {
        t2 += Time.deltaTime;
        // Searching on a fixed 0.1 s tick keeps the progress rate independent of frame rate.
        if (t2 > 0.1f)
        {
            t2 = 0;
            UpdateFindTarget(0.1f);
        }

        switch (state)
        {
            case State.Deactivated:

                break;
            case State.Activated:

                // The target object can vanish while tracked; deactivating here keeps
                // DrawLockOnMark from dereferencing it.
                if (trackingUiMark.targetTr == null)
                {
                    Deactivate();
                    return;
                }
                // The beep rate goes from 1 per second at progress 0 to 7 per second at 1; at 0.5
                // it is 4 per second, one beep every 0.25 s.
                t += Mathf.Lerp(1, 7, progress) * Time.deltaTime;
                if (t > 1)
                {
                    t = 0;
                    // Drops toggles still pending from the previous beep so they cannot overlap
                    // the new ones.
                    LeanTween.cancel(gameObject);
                    aSource.PlayOneShot(ac_progress);
                    // Mathf.Lerp clamps its factor, so the line is off after 0.105 s at progress 0
                    // and immediately from progress 0.7 on; it comes back 0.1 s after going off.
                    LeanTween.delayedCall(gameObject, Mathf.Lerp(0.15f, 0, progress + 0.3f), () =>
                    {
                        line_lockOn.lr.enabled = false;
                    });
                    LeanTween.delayedCall(gameObject, Mathf.Lerp(0.15f, 0, progress + 0.3f) + 0.1f, () =>
                    {
                        line_lockOn.lr.enabled = true;
                    });

                    // Locking happens only on a beep, so reaching 1 can lag by up to one beep
                    // interval.
                    if (progress >= 1)
                    {
                        LockedOn();
                    }

                }
                DrawLockOnMark();
                break;
            case State.LockedOn:
                if (trackingUiMark.targetTr == null)
                {
                    Deactivate();
                    return;
                }
                DrawLockOnMark();
                break;
            default:
                break;
        }
    }

    private void UpdateFindTarget(float deltaT)
    {
        if (state == State.Deactivated)
        {
            UiMark bestUiMark = null;
            for (int i = 0; i < uiMark_enemies.Count; i++)
            {
                // Keeps the last qualifying entry in list order, not the smallest angle.
                if (uiMark_enemies[i].losAng < 15)
                {
                    bestUiMark = uiMark_enemies[i];
                }
            }
            if (bestUiMark)
            {
                Activate(bestUiMark);
            }
        }
        else
        {
            // In LockedOn the cone is still checked, so looking away drops the lock, but progress
            // no longer changes.
            if (trackingUiMark.losAng < 15)
            {
                if (state == State.Activated)
                {

                    progress += 0.03f;
                    // Clamped so the text never shows more than 100%.
                    progress = Mathf.Min(progress, 1);
                    txt_lockOnInfo.text = (progress * 100).ToString("0") + "%";
                }
            }
            else
            {
                Deactivate();
            }

        }
    }

    private void DrawLockOnMark()
    {
        root_lockOnMark.gameObject.SetActive(true);
        root_lockOnMark.position = GetCanvasPos(trackingUiMark.targetTr.position);
    }

    private Vector3 GetCanvasPos(Vector3 pos)
    {
        // Places the mark 35 units from the camera along the direction to the target; a camera at
        // the origin and a target at (0,0,100) give (0,0,35).
        return camTr.position + ((pos - camTr.position).normalized * 35f);
    }

    #region Outside
    public Canvas canvas;
    public Transform ctrl;
    public Transform camTr;
    private JLine_circle line_circle;
    private JLine_triangle line_lockOn;
    public JLine jline;
    #endregion
    public enum State
    {
        Deactivated,
        Activated,
        LockedOn,
    }
}
