/*
 * Builds each UI animation component on a bare GameObject with an Image, sets its curve or range
 * fields, and advances time with Loop.Run. The results are read from the CanvasRenderer colour or
 * alpha, or from the RectTransform. Rise is a linear 0-to-1 curve, so expected values follow
 * directly from elapsed time. Private fields are written through Loop.Set.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiAniTests : GameTest
{
    /// <summary>
    /// Adds the Image before T so the component under test has a graphic on the same object.
    /// </summary>
    static T Ui<T>() where T : Component, new()
    {
        var go = new GameObject(typeof(T).Name);
        go.AddComponent<Image>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A new curve is made on each read, so no component shares one.
    /// </summary>
    static AnimationCurve Rise => AnimationCurve.Linear(0, 0, 1, 1);

    [Fact]
    public void UiAniColorChanger_moves_the_colour_within_its_hsv_range()
    {
        UiAniColorChanger changer = Ui<UiAniColorChanger>();
        // With all three ranges collapsed, the colour after 1.5 s must be exactly HSV (0.5, 1, 1),
        // which is cyan (0, 1, 1).
        Loop.Set(changer, "varH", new MinMax { min = 0.5f, max = 0.5f });
        Loop.Set(changer, "varS", new MinMax { min = 1, max = 1 });
        Loop.Set(changer, "varV", new MinMax { min = 1, max = 1 });
        Loop.Run(1.5f);
        Assert.Equal(new Color(0, 1, 1), changer.GetComponent<CanvasRenderer>().GetColor());
    }

    [Fact]
    public void UiAniFadeInAndOut_repeats_its_alpha_curve()
    {
        UiAniFadeInAndOut fade = Ui<UiAniFadeInAndOut>();
        fade.alphaCurve = Rise;
        Loop.Run(0.5f);
        Assert.InRange(fade.GetComponent<CanvasRenderer>().GetAlpha(), 0.45f, 0.55f);
        // At 1.25 s in total the alpha is back near 0.25, so the curve is expected to repeat each
        // second.
        Loop.Run(0.75f);
        Assert.InRange(fade.GetComponent<CanvasRenderer>().GetAlpha(), 0.2f, 0.3f);
    }

    [Fact]
    public void UiAniImageEmphasize_grows_copies_of_the_image_while_on_screen()
    {
        UiAniImageEmphasize emphasize = Ui<UiAniImageEmphasize>();
        emphasize.curve_forTween = Rise;
        Loop.Run(0.5f);
        Image[] imgs = emphasize.GetComponentsInChildren<Image>();
        // The original Image plus three copies.
        Assert.Equal(4, imgs.Length);
        Assert.True(imgs[1].transform.localScale.x > 1);
        // Moving far off-screen is expected to stop the growth. Within 0.3 s the copies return to
        // scale 1 with alpha 0.75.
        emphasize.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
        Loop.Run(0.3f);
        Assert.Equal(1, imgs[1].transform.localScale.x);
        Assert.Equal(0.75f, imgs[1].color.a);
    }

    [Fact]
    public void UiAniRotation_turns_at_its_angular_velocity()
    {
        UiAniRotation rotation = Ui<UiAniRotation>();
        rotation.angVel = new Vector3(0, 0, 90);
        Loop.Run(1);
        // 90 degrees a second for 1 s turns the x axis onto the y axis.
        Assert.InRange((rotation.rt.rotation * new Vector3(1, 0, 0)).y, 0.99f, 1.01f);
    }

    [Fact]
    public void UiAniUpAndDown_moves_along_its_curve()
    {
        UiAniUpAndDown upAndDown = Ui<UiAniUpAndDown>();
        upAndDown.curve = Rise;
        Loop.Run(0.25f);
        Assert.InRange(upAndDown.GetComponent<RectTransform>().anchoredPosition.y, 4, 6);
    }

    [Fact]
    public void UiGloss_slides_between_its_positions()
    {
        UiGloss gloss = Ui<UiGloss>();
        Loop.Set(gloss, "curve", Rise);
        Loop.Run(0.5f);
        // About −30 at 0.5 s, and past −100 by 1.6 s.
        Assert.InRange(gloss.GetComponent<RectTransform>().anchoredPosition.x, -35, -25);
        Loop.Run(1.1f);
        Assert.True(gloss.GetComponent<RectTransform>().anchoredPosition.x < -100);
    }

    [Fact]
    public void UiEffectController_emphasize_adds_copies_of_its_image_when_started_on_start()
    {
        Image img = new GameObject("img").AddComponent<Image>();
        var effect = new UiEffectController.UiEffect.Emphasize();
        Loop.Set(effect, "img", img);
        UiEffectController on = new GameObject("on").AddComponent<UiEffectController>();
        Loop.Set(on, "uiEffect", effect);
        Loop.Set(on, "isStartOnStart", true);
        UiEffectController off = new GameObject("off").AddComponent<UiEffectController>();
        Loop.Set(off, "uiEffect", effect);
        // The copy is made before any frame runs. After one frame, both on and its copy hold the
        // image plus one copy, while off adds nothing and is disabled.
        UiEffectController placed = Object.Instantiate(on);
        Loop.Frame();
        Assert.Equal(2, placed.GetComponentsInChildren<Image>().Length);
        Assert.Equal(2, on.GetComponentsInChildren<Image>().Length);
        Assert.Empty(off.GetComponentsInChildren<Image>());
        Assert.False(off.enabled);
    }
}
