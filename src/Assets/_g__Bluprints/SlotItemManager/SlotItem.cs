/*
 * Item vocabulary: grades, and slot and thing kinds as enums nested in Slot and Thing, plus
 * SlotItem, an item's reference stats, and SlotItemS, which pairs that reference with its own stat
 * list.
 */
using System.Collections.Generic;

public enum Grade
{
    Normal,
    Rare,
    Unique,
}

public class Slot
{
    public enum Type
    {
        WeaponA,
        WeaponB,
        HandL,
        HandR,
        Amor,
        Accesary,
        ActiveSkill,
        PassiveSkill,
        Consumable,
        Utility,
    }
}

public class Thing
{
    public enum Type
    {
        Equipment,
        Consumable,
        Material,
    }
}

/// <summary>
/// An item as it is made: its reference stats.
/// </summary>
[System.Serializable]
public class SlotItem
{
    public List<StatR> statRs;
}

[System.Serializable]
public class SlotItemS
{
    public SlotItem p;
    public List<StatS> stats;
}
