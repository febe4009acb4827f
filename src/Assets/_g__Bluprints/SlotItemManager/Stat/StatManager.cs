/*
 * Maps each stat type to its display reference: an English and Korean title, a unit suffix and a
 * formatting style. StatStatic.GetRef reads this table, and GetStatString uses the style to choose
 * between the plain, percent, ratio and mass layouts. The table is static and built when the type
 * initialises, so it needs no scene object and is edited only in code.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A dictionary passed to GetStatString overrides these entries per key; any key it lacks falls
/// back to this table.
/// </summary>
public static class StatManager
{
    /// <summary>
    /// The style decides the layout. Percent shows c times 100 with its relative change from r.i.
    /// PercentRatio shows c as a share of m. Mass multiplies by the quantity. Default shows r.i
    /// plus the gap to c. A stat type with no entry here makes GetRef return null, and
    /// GetStatString then prints a fallback message.
    /// </summary>
    public static Dictionary<StatType, StatRef> statRefs = new Dictionary<StatType, StatRef>()
    {
        { StatType.Price,           new StatRef("Price",            "가격",             "G",    StatRefType.Default)},
        { StatType.Mass,            new StatRef("Mass",             "중량",             "",     StatRefType.Mass)},
        { StatType.Hp,              new StatRef("HP",               "HP",               "",     StatRefType.Default)},
        { StatType.Mp,              new StatRef("MP",               "MP",               "",     StatRefType.Default)},
        { StatType.Stamina,         new StatRef("Stamina",          "스테미너",         "",     StatRefType.Default)},
        { StatType.HpRegen,         new StatRef("Hp Regen.",        "초당 HP회복량",     "",     StatRefType.Default)},
        { StatType.MpRegen,         new StatRef("Mp Regen",         "초당 MP회복량",     "",     StatRefType.Default)},
        { StatType.StaminaRegen,    new StatRef("Stamina Regen.",   "초당 스테미너 회복량","",   StatRefType.Default)},
        { StatType.Str,             new StatRef("Str.",             "힘",               "",     StatRefType.Default)},
        { StatType.Dex,             new StatRef("Dex.",             "민첩",             "",     StatRefType.Default)},
        { StatType.Con,             new StatRef("Con.",             "건강",             "",     StatRefType.Default)},
        { StatType.Condition,       new StatRef("Condition",        "컨디션",           "%",    StatRefType.PercentRatio)},
        { StatType.CoolTime,        new StatRef("Cool time",        "쿨타임",           "sec",  StatRefType.Default)},
        { StatType.Speed,           new StatRef("Max Speed",        "최대속도",         "",     StatRefType.Default)},
        { StatType.Accel,           new StatRef("Accel",            "가속능력",         "",     StatRefType.Default)},
        { StatType.Brake,           new StatRef("Brake",            "감속능력",         "",     StatRefType.Default)},
        { StatType.Maneuver,        new StatRef("Maneuver",         "선회력",           "",     StatRefType.Default)},
        { StatType.Power,           new StatRef("Power",            "파워",             "",     StatRefType.Default)},
        { StatType.AccuracyFactor,  new StatRef("Accuracy",         "정확도",           "%",    StatRefType.Percent)},
        { StatType.CrtChance,       new StatRef("Criitcal",         "치명타",           "%",    StatRefType.Percent)},
        { StatType.CrtRate,         new StatRef("Criitcal Dmg",     "치명타데미지",     "%",    StatRefType.Percent)},
        { StatType.AtkInterval,     new StatRef("Atk. Interval",    "공격 인터벌",       "sec",  StatRefType.Default)},
        { StatType.AtkRate,         new StatRef("Atk. Rate",        "연사력",           "%",    StatRefType.Default)},
        { StatType.MagCapa,         new StatRef("Mag. Capa",        "탄창용량",         "",     StatRefType.Default)},
        { StatType.KnockBack,       new StatRef("Knockback",        "넉백",             "",     StatRefType.Default)},
        { StatType.AtkRange,        new StatRef("Attack Range",     "사정거리",         "m",    StatRefType.Default)},
        { StatType.StaminaConsume,  new StatRef("Stamina Consume",  "스테미너 소모량",   "",     StatRefType.Default)},
    };
}
