using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stat boosts that rewarded ads grant. The ad service is not part of this project, so nothing here fills them.
/// </summary>
public class AdRewardManager : MonoBehaviour
{
    public static AdRewardManager ins;
    public Dictionary<StatType, float> statBoosts = new Dictionary<StatType, float>();

    private void Awake()
    {
        ins = this;
    }
}
