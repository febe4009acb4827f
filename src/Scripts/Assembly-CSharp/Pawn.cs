/*
 * A character: Awake caches its Rigidbody and Transform and rebuilds its saved stats from the
 * reference statRs through UpdateStatSs. PawnS is the saved part and starts at level 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pawn : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody rg;
    [HideInInspector]
    public Transform tr;
    public JLang.Data fullName;
    public JLang.Data description;
    public List<StatR> statRs;
    public PawnS s = new PawnS();

    private void Awake()
    {
        rg = GetComponent<Rigidbody>();
        tr = transform;
        s.statSs = s.statSs.UpdateStatSs(statRs);
    }
}

[System.Serializable]
public class PawnS
{
    public string name;
    public int lv = 1;
    public List<StatS> statSs;
    public bool isStoryShown;
    public int storyIdx;
}
