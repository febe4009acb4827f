/*
 * Math and transform helpers. The sequence terms are 1-based, so a=2, d=3, n=4 gives 11 and a=2,
 * r=3, n=4 gives 54. AttachTo reparents an object and sets its local pose.
 */
using UnityEngine;

public static class JMethod
{
    public static float GetArithmeticSequence(float _a, float _d, int _n)
    {
        return _a + _d * (_n - 1);
    }

    public static float GetGeometricSequence(float _a, float _r, int _n)
    {
        return _a * Mathf.Pow(_r, _n - 1);
    }

    public static Transform AttachTo(GameObject _go, Transform _parent, Vector3 _localPos)
    {
        Transform tr = _go.transform;
        tr.parent = _parent;
        tr.localPosition = _localPos;
        return tr;
    }

    public static Transform AttachTo(GameObject _go, Transform _parent, Vector3 _localPos, Vector3 _localEuler, Vector3 _localScale)
    {
        Transform tr = AttachTo(_go, _parent, _localPos);
        tr.localRotation = Quaternion.Euler(_localEuler);
        tr.localScale = _localScale;
        return tr;
    }
}
