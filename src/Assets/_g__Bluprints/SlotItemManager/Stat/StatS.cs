/*
 * Serializable stat entry; fields m and r are skipped by serialization and hidden in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class StatS : System.ICloneable
{
    public StatType t;
    public float    c;
    public int      l = 1;
    [System.NonSerialized]
    [HideInInspector]
    public float    m;
    [System.NonSerialized]
    [HideInInspector]
    public StatR    r;

    public object Clone()
    {
        // Shallow copy: the clone shares the same StatR object in r.
        return this.MemberwiseClone();
    }
}
