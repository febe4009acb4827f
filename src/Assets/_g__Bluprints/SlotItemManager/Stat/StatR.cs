/*
 * Serializable record pairing a StatType with two float values.
 */
using UnityEngine;

[System.Serializable]
public class StatR
{
    public StatType t;
    public float    i;
    public float    f;
}
