/*
 * Masteries and their stat weights: MasteryStatic builds one MasteryInfo per Mastery when the type
 * loads, each giving the mastery an English and Korean name and weighting two stats by 2.
 */
using System.Collections.Generic;

public enum Mastery
{
    Warrior,
    Ranger,
}

[System.Serializable]
public class MasteryInfo
{
    public JLang.Data name;
    public Dictionary<StatType, float> weight;

    public MasteryInfo(string _en, string _ko, Dictionary<StatType, float> _weight)
    {
        name = new JLang.Data { en = _en, ko = _ko };
        weight = _weight;
    }
}

public static class MasteryStatic
{
    public static Dictionary<Mastery, MasteryInfo> masteryInfos = new Dictionary<Mastery, MasteryInfo>()
    {
        { Mastery.Warrior,  new MasteryInfo("Warrior",  "전사",     new Dictionary<StatType, float> { { StatType.Hp, 2 }, { StatType.Str, 2 } })},
        { Mastery.Ranger,   new MasteryInfo("Ranger",   "레인저",   new Dictionary<StatType, float> { { StatType.Dex, 2 }, { StatType.AtkRange, 2 } })},
    };

    public static MasteryInfo GetInfo(Mastery _mastery)
    {
        // The indexer throws KeyNotFoundException for a Mastery without an entry; both current
        // values have one.
        return masteryInfos[_mastery];
    }
}
