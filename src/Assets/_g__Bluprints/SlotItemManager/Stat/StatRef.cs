/*
 * Serializable description of a stat kind: its reference type, a title holding English and Korean
 * text, and a unit label.
 */
using UnityEngine;

[System.Serializable]
public class StatRef
{
    public StatRefType      type;
    public JLang.Data       title;
    public string           unit;

    public StatRef(string _en, string _ko, string _unit, StatRefType _refType)
    {
        type = _refType;
        title = new JLang.Data { ko = _ko, en = _en };
        unit = _unit;
    }
}
