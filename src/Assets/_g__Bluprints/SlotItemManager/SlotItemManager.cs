/*
 * Holds display data for slot types, item grades and thing types, and exposes it through GetInfo
 * extension methods. Slot-type data is a static dictionary built when the type initialises, so it
 * can be read before any scene object wakes. Grade and thing-type lists are serialized on the
 * SlotItemManager registered as ins in Awake, and are searched linearly, so those lookups need
 * that Awake to have run first.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GradeInfo
{
    public Grade grade;
    public JLang.Data name;
    public Color color;
}

[System.Serializable]
public class SlotTypeInfo
{
    public JLang.Data name = new JLang.Data();
    public bool isShortcutAvailable;

    /// <summary>
    /// Writes both language strings into the name object created by the field initializer, so name
    /// is never null for instances built here.
    /// </summary>
    public SlotTypeInfo(string _en, string _ko, bool _isShortcutAvailable)
    {
        name.en = _en;
        name.ko = _ko;
        isShortcutAvailable = _isShortcutAvailable;
    }
}

[System.Serializable]
public class ThingTypeInfo
{
    public Thing.Type type;
    public JLang.Data name;
    public Sprite icon;
}

public static class SlotItemManagerStatic
{
    public static SlotTypeInfo GetInfo(this Slot.Type _slotType)
    {
        // Uses the dictionary indexer, so a Slot.Type with no entry throws KeyNotFoundException
        // instead of returning null.
        return SlotItemManager.slotTypes[_slotType];
    }

    public static GradeInfo GetInfo(this Grade _grade)
    {
        // Linear search over the inspector list that returns the first match, or null when none
        // matches; it needs SlotItemManager.ins to be set.
        return SlotItemManager.ins.grades.Find(x => x.grade == _grade);
    }

    public static ThingTypeInfo GetInfo(this Thing.Type _type)
    {
        return SlotItemManager.ins.thingTypes.Find(x => x.type == _type);
    }
}

public class SlotItemManager : MonoBehaviour
{
    public static SlotItemManager ins;
    public List<ThingTypeInfo> thingTypes;
    public List<GradeInfo> grades;

    private void Awake()
    {
        // Only the first instance to wake becomes ins; later instances keep running but are never
        // registered.
        if(ins)
        {
            return;
        }

        ins = this;
    }

    /// <summary>
    /// Same search as the Thing.Type extension, but on this instance's list rather than on ins.
    /// </summary>
    public ThingTypeInfo GetThingTypeInfo(Thing.Type _thingType)
    {
        return thingTypes.Find(x => x.type == _thingType);
    }

    /// <summary>
    /// GetInfo(Slot.Type) depends on every slot type it is called with having an entry in this
    /// table.
    /// </summary>
    public static Dictionary<Slot.Type, SlotTypeInfo> slotTypes = new Dictionary<Slot.Type, SlotTypeInfo>
    {
        { Slot.Type.WeaponA,        new SlotTypeInfo("Small Weapon","소형무기",      true)},
        { Slot.Type.WeaponB,        new SlotTypeInfo("Medium Weapon","중형무기",     true)},
        { Slot.Type.HandL,          new SlotTypeInfo("Left Hand","왼손",             true)},
        { Slot.Type.HandR,          new SlotTypeInfo("Right Hand","오른손",          true)},
        { Slot.Type.Amor,           new SlotTypeInfo("Amor","장갑",                 false)},
        { Slot.Type.Accesary,       new SlotTypeInfo("Accesary","액세서리",          false)},
        { Slot.Type.ActiveSkill,    new SlotTypeInfo("Active Skill","액티브스킬",     true)},
        { Slot.Type.PassiveSkill,   new SlotTypeInfo("Passive Skill","패시브스킬",    false)},
        { Slot.Type.Consumable,     new SlotTypeInfo("Consumalbe","소모품",           true)},
        { Slot.Type.Utility,        new SlotTypeInfo("Utility","유틸리티",          false)},
    };
}
