/*
 * Spins a RectTransform by angVel degrees per second, defaulting to its own RectTransform.
 */
using UnityEngine;

public class UiAniRotation : MonoBehaviour
{

    public Vector3 angVel;


    public RectTransform rt;

    private void Awake()
    {
        if (rt == null)
        {
            rt = GetComponent<RectTransform>();
        }
    }


    private void Update()
    {
        rt.rotation *= Quaternion.Euler(angVel * Time.deltaTime);
    }
}
