/*
 * Checks the stat helpers on SlotItemS, StatS and lists of StatS and StatR. These build stats from
 * an item's StatR list, re-level a list against new references with ad boosts, apply level,
 * condition and masteries, find stats by type, and format a stat as text. The helper R builds a
 * StatR from t, i and f so each expected number can be traced by hand. Several tests set static
 * state, AdRewardManager.statBoosts or Application.systemLanguage, which the asserted numbers and
 * strings depend on.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StatTests : GameTest
{
    /// <summary>
    /// f defaults to 0 for stats given no per-level step.
    /// </summary>
    static StatR R(StatType _t, float _i, float _f = 0) => new StatR { t = _t, i = _i, f = _f };

    [Fact]
    public void InitStatSs_makes_an_items_stats_from_its_reference_stats()
    {
        var siS = new SlotItemS
        {
            p = new SlotItem { statRs = new List<StatR> { R(StatType.Hp, 100, 10), R(StatType.CoolTime, 5), R(StatType.Str, 10, 2) } },
            stats = new List<StatS> { new StatS { t = StatType.Str, l = 3 } },
        };
        // The rebuilt list follows the order of p.statRs. The existing Str entry keeps its l of 3,
        // and Hp and CoolTime start at l 1.
        siS.InitStatSs();
        Assert.Equal(new[] { StatType.Hp, StatType.CoolTime, StatType.Str }, siS.stats.ConvertAll(x => x.t));
        Assert.Equal((1, 100f, 100f), (siS.stats[0].l, siS.stats[0].m, siS.stats[0].c));
        Assert.Equal(0, siS.stats[1].c);
        // Str with i 10 and f 2 at l 3 expects 14, which matches 10 + 2 × (3 − 1).
        Assert.Equal((3, 14f, 14f), (siS.stats[2].l, siS.stats[2].m, siS.stats[2].c));
        // The rebuilt stat holds the very StatR instance from p.statRs.
        Assert.Same(siS.p.statRs[2], siS.stats[2].r);
    }

    [Fact]
    public void UpdateStatSs_levels_old_stats_adds_new_ones_and_applies_ad_boosts()
    {
        AdRewardManager ad = new GameObject("ad").AddComponent<AdRewardManager>();
        ad.statBoosts[StatType.Hp] = 1.5f;
        ad.statBoosts[StatType.Str] = 2;
        ad.statBoosts[StatType.Dex] = 2;
        var old = new List<StatS> { new StatS { t = StatType.Hp, l = 2 }, new StatS { t = StatType.Str, l = 3 }, new StatS { t = StatType.Mp, l = 2 } };
        // Mp has no StatR in the new list and is dropped, and Dex and Con are added, leaving 4
        // stats.
        List<StatS> stats = old.UpdateStatSs(new List<StatR> { R(StatType.Hp, 100, 10), R(StatType.Str, 10, 2), R(StatType.Dex, 10, 1), R(StatType.Con, 50, 5) });

        Assert.Equal(4, stats.Count);
        // Hp at l 2 gives 110, and the 1.5 boost makes 165 for both m and c.
        Assert.Equal((165f, 165f), (stats[0].m, stats[0].c));
        // The Str boost of 2 shows only in c: m stays 14 and c becomes 28.
        Assert.Equal((14f, 28f), (stats[1].m, stats[1].c));
        // Dex is new, so it starts at l 1 with 10, doubled to 20 by its boost.
        Assert.Equal((1, 20f, 20f), (stats[2].l, stats[2].m, stats[2].c));
        // Con has no boost entry and keeps its base 50.
        Assert.Equal((1, 50f, 50f), (stats[3].l, stats[3].m, stats[3].c));
    }

    /// <summary>
    /// Each row gives t, i, m, c and the text expected from GetStatString(2). For Condition the
    /// percent is c over m (60/120 = 50%) and the bracket shows m − i. A row with no difference
    /// prints no bracket.
    /// </summary>
    [Theory]
    [InlineData(StatType.CrtChance, 0.5f, 0, 0.75f, "Criitcal : 75 (+50) %")]
    [InlineData(StatType.CrtChance, 0.5f, 0, 0.25f, "Criitcal : 25 (-50) %")]
    [InlineData(StatType.CrtChance, 0.5f, 0, 0.5f, "Criitcal : 50 %")]
    [InlineData(StatType.Condition, 100, 120, 60, "Condition : 50% (60/100+20)")]
    [InlineData(StatType.Condition, 100, 80, 40, "Condition : 50% (40/100-20)")]
    [InlineData(StatType.Condition, 100, 100, 50, "Condition : 50% (50/100)")]
    [InlineData(StatType.Mass, 5, 6, 0, "Mass : 10 (+2) ")]
    [InlineData(StatType.Mass, 5, 4, 0, "Mass : 10 (-2) ")]
    [InlineData(StatType.Mass, 5, 5, 0, "Mass : 10 ")]
    [InlineData(StatType.Hp, 100, 0, 120, "HP : 100 (+20) ")]
    [InlineData(StatType.Hp, 100, 0, 90, "HP : 100 (-10) ")]
    [InlineData(StatType.Hp, 100, 0, 100, "HP : 100 ")]
    public void GetStatString_shows_each_kind_with_its_gain_or_loss(StatType _t, float _i, float _m, float _c, string _expected)
    {
        // r is built from t and i alone, so f is 0.
        var stat = new StatS { t = _t, m = _m, c = _c, r = R(_t, _i) };
        Assert.Equal(_expected, stat.GetStatString(2));
    }

    [Fact]
    public void GetStatString_takes_given_refs_first_and_names_a_stat_with_none()
    {
        var stat = new StatS { t = StatType.Hp, c = 100, r = R(StatType.Hp, 100) };
        var refs = new Dictionary<StatType, StatRef> { { StatType.Hp, new StatRef("Life", "생명", "pt", StatRefType.Default) } };
        // Given refs take the place of the stat's own title, and their unit is printed after the
        // value.
        Assert.Equal("Life : 100 pt", stat.GetStatString(1, refs));
        Application.systemLanguage = SystemLanguage.Korean;
        Assert.Equal("생명 : 100 pt", stat.GetStatString(1, refs));
        // A type with no ref yields a message carrying its numeric value.
        Assert.Equal("99 statRef not exist", new StatS { t = (StatType)99 }.GetStatString());
    }

    [Fact]
    public void Get_finds_a_stat_by_type_in_StatS_and_StatR_lists()
    {
        var statSs = new List<StatS> { new StatS { t = StatType.Hp }, new StatS { t = StatType.Str } };
        var statRs = new List<StatR> { R(StatType.Hp, 1), R(StatType.Str, 2) };
        Assert.Same(statSs[1], statSs.Get(StatType.Str));
        Assert.Same(statRs[1], statRs.Get(StatType.Str));
        Assert.Null(statSs.Get(StatType.Dex));
        // Get on a null list returns null rather than throwing, for both list kinds.
        Assert.Null(((List<StatS>)null).Get(StatType.Hp));
        Assert.Null(((List<StatR>)null).Get(StatType.Hp));
        Assert.Equal("HP", StatType.Hp.GetRef().title.en);
        Assert.Null(((StatType)99).GetRef());
    }

    [Fact]
    public void ApplyLvAndCondition_prices_by_level_and_levels_each_stat()
    {
        var price = new StatS { t = StatType.Price, l = 3, r = R(StatType.Price, 100, 2) };
        var str = new StatS { t = StatType.Str, l = 3, r = R(StatType.Str, 10, 2) };
        var hp = new StatS { t = StatType.Hp, l = 2, c = 50, r = R(StatType.Hp, 100, 10) };
        // Price is passed apart from the list and expects 400 from l 3, i 100 and f 2.
        new List<StatS> { str, hp }.ApplyLvAndCondition(price);
        Assert.Equal((400f, 400f), (price.m, price.c));
        Assert.Equal((14f, 14f), (str.m, str.c));
        // Hp m rises to 110 while a c already set at 50 is kept.
        Assert.Equal((110f, 50f), (hp.m, hp.c));

        var one = new StatS { t = StatType.Str, r = R(StatType.Str, 10, 2.5f) };
        // The call sets l to 3. With i 10, f 2.5 and 0.5 it expects 11.25 for m and c.
        one.ApplyLvAndCondition(3, 0.5f);
        Assert.Equal((3, 11.25f, 11.25f), (one.l, one.m, one.c));
    }

    [Fact]
    public void ApplyLvAndCondition_weighs_masteries_and_scales_by_condition()
    {
        var str = new StatS { t = StatType.Str, l = 3, r = R(StatType.Str, 10, 2) };
        var hp = new StatS { t = StatType.Hp, l = 2, c = 50, r = R(StatType.Hp, 100, 10) };
        var condition = new StatS { t = StatType.Condition, c = 50, r = R(StatType.Condition, 100) };
        var crt = new StatS { t = StatType.CrtChance, l = 3, r = R(StatType.CrtChance, 0.05f, 0.01f) };
        var price = new StatS { t = StatType.Price, r = R(StatType.Price, 100, 2) };
        // With Warrior, str 21 and hp m 165 are 1.5 times the 14 and 110 expected without a
        // mastery.
        new List<StatS> { str, hp, condition, crt }.ApplyLvAndCondition(price, new List<Mastery> { Mastery.Warrior });
        Assert.Equal((21f, 21f), (str.m, str.c));
        Assert.Equal((165f, 50f), (hp.m, hp.c));
        Assert.Equal((100f, 50f), (condition.m, condition.c));
        // 0.0525 is 0.75 times 0.07, the value of 0.05 + 0.01 × (3 − 1).
        Assert.Equal(0.0525f, crt.m, 0.0001f);
    }
}
