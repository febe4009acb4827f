/*
 * Rebuilds and rescales lists of StatS from their StatR entries and turns them into display text.
 * UpdateStatSs, which InitStatSs calls, walks the StatR list in order. It reuses a StatS of the
 * same type or creates one at level 1, then applies any AdRewardManager boost for that type.
 * ApplyLvAndCondition recomputes m from JMethod.GetArithmeticSequence on r.i, r.f and l,
 * multiplies in mastery weights, then scales every non-Condition stat by a factor lerped from 0.5
 * to 1 by the Condition stat's c over m. GetStatString picks a layout from the StatRef type,
 * looked up first in a passed dictionary and then in StatManager.
 */
using UnityEngine;
using System.Collections.Generic;

public static class StatStatic
{
    /// <summary>
    /// SiS의 Init함수를 호출할 때 Stat의 초기값을 세팅해줌.
    /// </summary>
    public static void InitStatSs(this SlotItemS _siS)
    {
        // The returned list replaces stats, so any stat whose type is not in the item's statRs is
        // dropped.
        _siS.stats = UpdateStatSs(_siS.stats, _siS.p.statRs);
    }

    /// <summary>
    /// Output order and membership follow _statRs exactly: a type missing from _statSs gets a fresh
    /// StatS, and a StatS whose type is absent from _statRs is left out.
    /// </summary>
    public static List<StatS> UpdateStatSs(this List<StatS> _statSs, List<StatR> _statRs)
    {
        List<StatS> updatedStatSs = new List<StatS>();
        if (_statSs == null)
        {
            _statSs = new List<StatS>();
        }


        for (int i = 0; i < _statRs.Count; i++)
        {
            // Find returns the first match, so with duplicate types in _statSs only the first is
            // reused, and a type repeated in _statRs adds the same object twice.
            StatS statS = _statSs.Find(x => x.t == _statRs[i].t);
            // The boost stays 1 when there is no AdRewardManager or it has no entry for this type.
            float statBoost = 1;
            if(statS != null)
            {
                if (AdRewardManager.ins && AdRewardManager.ins.statBoosts.ContainsKey(statS.t))
                {
                    statBoost = AdRewardManager.ins.statBoosts[statS.t];
                }
                statS.r = _statRs[i];
                // The existing level l is kept, and m is recomputed against the new StatR.
                statS.m = JMethod.GetArithmeticSequence(statS.r.i, statS.r.f, statS.l);
                switch (statS.t)
                {
                    // CoolTime's c is reset to 0 for both reused and new stats.
                    case StatType.CoolTime: statS.c = 0; break;
                    case StatType.Hp:
                    case StatType.Stamina:
                        // For Hp and Stamina the boost goes into m, and c is set equal to it.
                        // Other types keep m unboosted, and only c carries the boost. Example: m
                        // 100 with boost 1.5 gives Hp m 150 and c 150, but Str m 100 and c 150.
                        statS.m *= statBoost;
                        statS.c = statS.m; break;
                    default:
                        statS.c = statS.m * statBoost; break;
                }

                updatedStatSs.Add(statS);
            }
            else
            {
                StatS st = new StatS();
                st.t = _statRs[i].t;
                if (AdRewardManager.ins && AdRewardManager.ins.statBoosts.ContainsKey(st.t))
                {
                    statBoost = AdRewardManager.ins.statBoosts[st.t];
                }
                st.r = _statRs[i];
                st.l = 1;
                // A new stat starts at level 1 with m set straight from r.i times the boost, for
                // every type, without calling GetArithmeticSequence.
                st.m = _statRs[i].i * statBoost;
                switch (st.t)
                {
                    case StatType.CoolTime: st.c = 0; break;
                    default:
                        st.c = _statRs[i].i * statBoost; break;
                }
                updatedStatSs.Add(st);
            }
        }

        // Reassigning the parameter does not reach the caller; callers must use the return value.
        _statSs = updatedStatSs;
        return updatedStatSs;
    }

    /// <summary>
    /// _quantity affects only the Mass layout. Example for Default: r.i 10 and c 13 give a gap of
    /// 3, shown as +3 after 10.
    /// </summary>
    public static string GetStatString(this StatS stat, int _quantity = 1, Dictionary<StatType, StatRef> _statRefs = null)
    {
        StatRef statRef = null;
        // A caller-supplied table takes priority; keys it lacks fall back to StatManager.statRefs.
        if (_statRefs != null && _statRefs.ContainsKey(stat.t))
        {
            statRef = _statRefs[stat.t];
        }

        if (statRef == null)
        {
            statRef = stat.t.GetRef();
        }

        if (statRef == null)
        {
            // A stat with no reference anywhere renders as its enum name plus a notice instead of
            // throwing.
            return stat.t.ToString() + " statRef not exist";
        }
        switch (statRef.type)
        {
            case StatRefType.Percent:
                // The bracket shows the relative change of c against r.i in percent, while the
                // headline value is c times 100. Example: r.i 0.2 and c 0.25 show 25 with +25. An
                // r.i of 0 makes the ratio infinite or NaN.
                float percentRatio = (stat.c - stat.r.i) / (stat.r.i) * 100;
                string txtTotalPercent = JLang.ToStr(statRef.title);
                if (percentRatio > 0)
                {
                    return $"{txtTotalPercent} : {(stat.c * 100).ToStr()} (+{percentRatio.ToStr()}) {statRef.unit}";
                }
                else if (percentRatio < 0)
                {
                    return $"{txtTotalPercent} : {(stat.c * 100).ToStr()} (-{(-percentRatio).ToStr()}) {statRef.unit}";
                }
                else
                {
                    return $"{txtTotalPercent} : {(stat.c * 100).ToStr()} {statRef.unit}";
                }
            case StatRefType.PercentRatio:
                float diff = stat.m - stat.r.i;

                // Shows c as a whole-percent share of m, and the bracket shows c over r.i plus how
                // far m departs from r.i. Example: m 120, r.i 100 and c 60 give 50% (60/100+20).
                string percentRatioRate = (stat.c / stat.m * 100).ToString("0");
                string txtTPR = JLang.ToStr(statRef.title);
                if (diff > 0)
                {
                    return $"{txtTPR} : {percentRatioRate}% ({stat.c}/{stat.r.i}+{diff})";
                }
                else if (diff < 0)
                {
                    return $"{txtTPR} : {percentRatioRate}% ({stat.c}/{stat.r.i}-{(-diff)})";
                }
                else
                {
                    return $"{txtTPR} : {percentRatioRate}% ({stat.c}/{stat.r.i})";
                }
            case StatRefType.Mass:
                // Shows r.i times the quantity, then the extra of m over r.i, also times the
                // quantity. Example: r.i 2, m 3 and quantity 4 give 8 (+4).
                float weight = (stat.r.i) * _quantity;
                float plusMass = (stat.m - stat.r.i) * _quantity;
                string txtTM = JLang.ToStr(statRef.title);
                if (plusMass > 0)
                {
                    return $"{txtTM} : {weight} (+{(plusMass)}) {statRef.unit}";
                }
                else if (plusMass < 0)
                {
                    return $"{txtTM} : {weight} (-{(-plusMass)}) {statRef.unit}";
                }
                else
                {
                    return $"{txtTM} : {weight} {statRef.unit}";
                }
            case StatRefType.Default:
            default:
                // Default compares c, not m, with r.i, so boosts and condition scaling show up in
                // the bracket.
                float gap = stat.c - stat.r.i;
                string txtTitle = JLang.ToStr(statRef.title);
                if (gap > 0)
                {
                    return $"{txtTitle} : {stat.r.i} (+{gap.ToStr()}) {statRef.unit}";
                }
                else if (gap < 0)
                {
                    return $"{txtTitle} : {stat.r.i} (-{(-gap).ToStr()}) {statRef.unit}";
                }
                else
                {
                    return $"{txtTitle} : {stat.r.i} {statRef.unit}";
                }
        }
    }

    public static StatRef GetRef(this StatType _stat)
    {
        if (StatManager.statRefs.ContainsKey(_stat))
        {
            return StatManager.statRefs[_stat];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 스탯 케이스로 스탯리스트에서 값을 가져옴.
    /// </summary>
    public static StatS Get(this List<StatS> _stats, StatType _type)
    {
        // A null list returns null instead of throwing; otherwise it returns the first stat of
        // that type, or null.
        if (_stats != null)
        {
            return _stats.Find(x => x.t == _type);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 스탯 케이스로 스탯리스트에서 값을 가져옴.
    /// </summary>
    public static StatR Get(this List<StatR> _statRs, StatType _type)
    {
        if (_statRs != null)
        {
            return _statRs.Find(x => x.t == _type);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Steps run in a fixed order: level first, then masteries multiply the level-based m, and
    /// condition scaling comes last, on top of both. price is handled on its own and need not be in
    /// _stats.
    /// </summary>
    public static void ApplyLvAndCondition(this List<StatS> _stats, StatS price, List<Mastery> _masteries = null)
    {
        // Price uses JMethod.GetGeometricSequence rounded to a whole number, and its c is
        // overwritten with that m.
        price.m = Mathf.Round(JMethod.GetGeometricSequence(price.r.i, price.r.f, price.l));
        price.c = price.m;

        for(int i=0; i<_stats.Count; i++)
        {
            StatS stat = _stats[i];
            stat.m = JMethod.GetArithmeticSequence(stat.r.i, stat.r.f, stat.l);
            // Hp, Mp, Stamina and Condition keep their existing c; every other type has c reset to
            // the new m.
            switch(stat.t)
            {
                case StatType.Hp:
                case StatType.Mp:
                case StatType.Stamina:
                case StatType.Condition:
                    break;
                default:
                stat.c = stat.m;  break;
            }
        }

        if (_masteries != null)
        {
            for (int j=0; j<_masteries.Count; j++)
            {
                Mastery mastery = _masteries[j];
                // Each mastery's weight map multiplies m of the matching stats and skips types
                // missing from _stats. Several masteries compound by multiplication.
                MasteryInfo info = MasteryStatic.GetInfo(mastery);
                Debug.Log(JLang.ToStr(info.name));
                if (info != null && info.weight != null)
                {
                    foreach (var pair in info.weight)
                    {
                        StatS stat = _stats.Get(pair.Key);
                        if(stat != null)
                        {
                            stat.m *= pair.Value;
                            switch (pair.Key)
                            {
                                case StatType.Condition:
                                case StatType.Hp:
                                case StatType.Mp:
                                case StatType.Stamina:
                                    break;
                                default:
                                    {
                                        stat.c = stat.m;
                                        break;
                                    }
                            }
                            
                        }
                    }
                }
            }
        }

        StatS statCondition = _stats.Get(StatType.Condition);
        if (statCondition != null)
        {
            // The factor runs from 0.5 when Condition c is 0 to 1 when c equals m, and Lerp clamps
            // beyond that range. Example: c 30 and m 60 give 0.75, so a stat with m 200 becomes
            // 150 and its c is capped at 150.
            float mainCondition = Mathf.Lerp(0.5f, 1f, statCondition.c / statCondition.m);
            Debug.Log(mainCondition);
            for (int i=0; i<_stats.Count; i++)
            {
                StatS stat = _stats[i];
                switch (stat.t)
                {
                    case StatType.Condition: break;
                    default:
                        stat.m = stat.m * mainCondition;
                        // This only ever lowers c, so types whose c was kept above are clamped to
                        // the scaled m here.
                        stat.c = Mathf.Min(stat.c, stat.m);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Single-stat form: it sets the level, recomputes m and scales by _condition used directly as
    /// the lerp position between 0.5 and 1, not taken from a Condition stat. No masteries are
    /// applied.
    /// </summary>
    public static void ApplyLvAndCondition(this StatS _stat, int _lv, float _condition)
    {
        _stat.l = _lv;
        _stat.m = JMethod.GetArithmeticSequence(_stat.r.i, _stat.r.f, _stat.l);
        switch (_stat.t)
        {
            case StatType.Hp:
            case StatType.Mp:
            case StatType.Stamina:
            case StatType.Condition:
                break;
            default:
                _stat.c = _stat.m; break;
        }

        // Condition is never scaled by its own factor.
        if (_stat.t != StatType.Condition)
        {
            _stat.m = _stat.m * Mathf.Lerp(0.5f, 1f, _condition);
            _stat.c = Mathf.Min(_stat.c, _stat.m);
        }
    }
}
