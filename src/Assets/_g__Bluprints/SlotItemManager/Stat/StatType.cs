/// <summary>
/// Stat kinds that stats and mastery weights key on; StatRefType is a separate list of four
/// reference kinds.
/// </summary>
public enum StatType
{
    Price,
    Mass,
    Hp,
    Mp,
    Stamina,
    HpRegen,
    MpRegen,
    StaminaRegen,
    Str,
    Dex,
    Con,
    Condition,
    CoolTime,
    Speed,
    Accel,
    Brake,
    Maneuver,
    Power,
    AccuracyFactor,
    CrtChance,
    CrtRate,
    AtkInterval,
    AtkRate,
    MagCapa,
    KnockBack,
    AtkRange,
    StaminaConsume,
}

public enum StatRefType
{
    Default,
    Mass,
    Percent,
    PercentRatio,
}
