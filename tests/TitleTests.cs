/*
 * Drives a new TitleScene through its title, selector and jui parts and checks the panels, buttons
 * and texts it exposes. The flow runs from the loading image to the start button. From there it
 * goes to the creation browser when there are no pawns, or to the character list when there are
 * some, and then through name input to a save that a later TitleScene reads back. The pawn count
 * in User.ins.s.pawnSs decides which panel opens and whether the add button shows, so tests add
 * pawns before acting. Slot, grade and thing type info lookups are checked last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    readonly TitleScene scene;

    public TitleTests()
    {
        scene = new TitleScene();
    }

    /// <summary>
    /// Collects the text of every Text under liRoot in hierarchy order. Here each list entry
    /// contributes one.
    /// </summary>
    string[] Names() => System.Array.ConvertAll(scene.liRoot.GetComponentsInChildren<Text>(), x => x.text);

    [Fact]
    public void Title_shows_the_start_button_once_its_scene_is_loaded()
    {
        // The loading image still shows after the first frame, and the start button replaces it
        // after the second.
        Loop.Frame();
        Assert.True(scene.img_loading.activeSelf);
        Assert.False(scene.btn_start.activeSelf);
        Loop.Frame();
        Assert.False(scene.img_loading.activeSelf);
        Assert.True(scene.btn_start.activeSelf);
    }

    [Fact]
    public void Start_opens_the_browser_for_a_new_user_and_the_list_for_one_with_characters()
    {
        // With no pawns, start opens the creation browser after a frame. With one pawn it opens
        // the list at once, without a frame.
        scene.title.OnClick_start();
        Loop.Frame();
        Assert.True(scene.pn_create.activeInHierarchy);
        Assert.False(scene.pn_list.activeInHierarchy);
        User.ins.s.pawnSs.Add(new PawnS { name = "Alice" });
        scene.title.OnClick_start();
        Assert.True(scene.pn_list.activeInHierarchy);
        Assert.False(scene.pn_create.activeInHierarchy);
    }

    [Fact]
    public void Character_list_shows_an_entry_a_character_titled_by_mode()
    {
        User.ins.s.pawnSs = new List<PawnS> { new PawnS { name = "Alice" }, new PawnS { name = "Bob" } };
        scene.selector.ShowPawnSelect(PawnSelector.Mode.Select, User.ins.s.pawnSs);
        Assert.Equal(new[] { "Alice", "Bob" }, Names());
        Assert.Equal("Select a character", scene.txt_listTitle.text);
        Assert.True(scene.btn_add.activeSelf);

        Application.systemLanguage = SystemLanguage.Korean;
        // View mode gives its own title, here in Korean, and hides the add button.
        scene.selector.ShowPawnSelect(PawnSelector.Mode.View, User.ins.s.pawnSs);
        Assert.Equal(new[] { "Alice", "Bob" }, Names());
        Assert.Equal("현재 접속중인 캐릭터", scene.txt_listTitle.text);
        Assert.False(scene.btn_add.activeSelf);

        scene.selector.OnClick_closePawnSelectPopup();
        Assert.False(scene.pn_list.activeInHierarchy);
    }

    [Fact]
    public void The_add_character_button_hides_at_five_characters()
    {
        // Five pawns are enough to hide the add button.
        for (int i = 0; i < 5; i++)
        {
            User.ins.s.pawnSs.Add(new PawnS { name = "Pawn" + i });
        }
        scene.selector.ShowPawnSelect(PawnSelector.Mode.Select, User.ins.s.pawnSs);
        Assert.False(scene.btn_add.activeSelf);
    }

    [Fact]
    public void Creation_browser_shows_one_reference_pawn_at_a_time()
    {
        scene.selector.TryAddNewCharacter();
        Loop.Frame();
        // Only one Pawn object exists at a time, and it carries a single Renderer. The first is
        // Knight, with prev hidden.
        Pawn shown = Assert.Single(Object.FindObjectsOfType<Pawn>());
        Assert.Equal("Knight", shown.fullName.en);
        Assert.Single(shown.GetComponentsInChildren<Renderer>());
        Assert.Equal("Knight", scene.txt_pawnName.text);
        // The tagline is followed by a blank line and then one line per stat, each in the
        // GetStatString format.
        Assert.Equal("Holds the line.\n\n- HP : 120 \n- Str. : 12 \n- Max Speed : 5 \n- Accuracy : 70 %", scene.txt_pawnDescription.text);
        Assert.Equal((false, true), (scene.btn_prev.activeSelf, scene.btn_next.activeSelf));

        scene.selector.OnClick_showPawnToBeCreated_next();
        Assert.Equal(("Ranger", true, true), (scene.txt_pawnName.text, scene.btn_prev.activeSelf, scene.btn_next.activeSelf));
        scene.selector.OnClick_showPawnToBeCreated_next();
        // At Scout, next hides, so three reference pawns are browsed.
        Assert.Equal(("Scout", true, false), (scene.txt_pawnName.text, scene.btn_prev.activeSelf, scene.btn_next.activeSelf));
        scene.selector.OnClick_showPawnToBeCreated_prev();
        // Going back replaces the shown pawn rather than adding another.
        Assert.Equal("Ranger", Assert.Single(Object.FindObjectsOfType<Pawn>()).fullName.en);
    }

    [Fact]
    public void Create_character_adds_the_pawn_on_show_under_the_typed_name_and_saves_it()
    {
        scene.title.OnClick_start();
        Loop.Frame();
        // One step forward shows Ranger, so the created pawn is Ranger, whose Hp c is expected to
        // be 90.
        scene.selector.OnClick_showPawnToBeCreated_next();
        scene.selector.OnClick_createPawn();
        Assert.True(scene.pn_input.activeInHierarchy);
        scene.input.text = "Alice";
        scene.jui.OnClick_inputOk();

        Assert.False(scene.pn_input.activeInHierarchy);
        PawnS alice = Assert.Single(User.ins.s.pawnSs);
        Assert.Equal(("Alice", 90f), (alice.name, alice.statSs.Get(StatType.Hp).c));
        Assert.Equal(new[] { "Alice" }, Names());
        Assert.False(scene.pn_create.activeInHierarchy);

        // After Loop.Reset a new TitleScene loads the saved pawn.
        Loop.Reset();
        new TitleScene();
        Assert.Equal("Alice", Assert.Single(User.ins.s.pawnSs).name);
    }

    [Theory]
    [InlineData("")]
    [InlineData("Abcdefghijk")]
    [InlineData("Al ice")]
    public void A_name_input_refuses_a_name_that_does_not_fit(string _name)
    {
        scene.selector.TryAddNewCharacter();
        Loop.Frame();
        scene.selector.OnClick_createPawn();
        scene.input.text = _name;
        scene.jui.OnClick_inputOk();
        Assert.True(scene.pn_input.activeInHierarchy);
        Assert.Empty(User.ins.s.pawnSs);
    }

    [Fact]
    public void Cancel_returns_from_the_browser_to_the_list_unchanged()
    {
        User.ins.s.pawnSs.Add(new PawnS { name = "Alice" });
        scene.selector.TryAddNewCharacter();
        Loop.Frame();
        // Cancel closes the browser and leaves the existing list as it was.
        scene.selector.OnClick_createPawn_cancle();
        Assert.False(scene.pn_create.activeInHierarchy);
        Assert.Equal(new[] { "Alice" }, Names());
    }

    [Fact]
    public void Type_infos_give_names_colours_and_icons()
    {
        SlotTypeInfo slot = Slot.Type.WeaponA.GetInfo();
        Assert.Equal(("Small Weapon", "소형무기", true), (slot.name.en, slot.name.ko, slot.isShortcutAvailable));
        Assert.Equal(new Color(0, 0, 1), Grade.Rare.GetInfo().color);
        Assert.Equal("장비", Thing.Type.Equipment.GetInfo().name.ko);
        Assert.NotNull(SlotItemManager.ins.GetThingTypeInfo(Thing.Type.Equipment).icon);
    }
}
