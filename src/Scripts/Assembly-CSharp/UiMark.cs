using UnityEngine;

public class UiMark : MonoBehaviour
{
    public Transform targetTr;
    public UiMarkCtrl uiMarkCtrl;
    /// <summary>
    /// The angle between the main camera's view and the direction to the target.
    /// </summary>
    [HideInInspector]
    public float losAng = 180;

    private void OnEnable()
    {
        LockOnMark.uiMark_enemies.Add(this);
    }

    private void OnDisable()
    {
        LockOnMark.uiMark_enemies.Remove(this);
    }

    private void Update()
    {
        if (targetTr == null)
        {
            losAng = 180;
            return;
        }
        Transform camTr = Camera.main.transform;
        losAng = Vector3.Angle(camTr.forward, targetTr.position - camTr.position);
    }
}
