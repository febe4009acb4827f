/*
 * Builds a TitleScene, takes its SceneControl, advances simulated time with Loop.Run and
 * Loop.Frame, then reads the UI reached through r. The tests cover scene changes that drop the
 * Photon connection, the fade and mini-loading overlays, and story playback tied to a PawnS in
 * User.ins.s.pawnSs. They also cover stage background loading with its two audio sources and the
 * progress text log. The Loop.Run amounts bound the expected durations, so changing a delay or
 * fade length in SceneControl means changing the times here.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneControlTests : GameTest
{
    readonly SceneControl sc;
    readonly SceneControl.R r;

    public SceneControlTests()
    {
        // xUnit creates a new instance for each test, so each test gets its own TitleScene and
        // SceneControl.
        sc = new TitleScene().sceneControl;
        // Cached once so every assert reads the same object that sc holds.
        r = sc.r;
    }

    [Fact]
    public void ChangeScene_disconnects_shows_the_mini_loading_then_loads_after_the_delay()
    {
        // Connecting first shows that ChangeScene is expected to disconnect at once, before any of
        // the delay passes.
        PhotonNetwork.connected = true;
        sc.ChangeScene("2_lobby", 0.5f);
        Assert.False(PhotonNetwork.connected);
        Assert.Equal("Loading a stage...", r.txt_loadingMiniMsg.text);
        Assert.True(r.cg_loadingMini.gameObject.activeInHierarchy);
        // After exactly the 0.5 s delay the load is still incomplete, and another 0.1 s finishes
        // it, so loading is expected to end in a step after the delay.
        Loop.Run(0.5f);
        Assert.False(sc.isSceneLoadComplete);
        Loop.Run(0.1f);
        Assert.True(sc.isSceneLoadComplete);
    }

    [Fact]
    public void Fade_screen_shows_a_tip_and_fades_in_then_out_and_hides()
    {
        sc.ToggleFadeScreen(true);
        Assert.StartsWith("Tip: ", r.txt_gameTip.text);
        Assert.True(r.cg_fadeScreen.gameObject.activeSelf);
        // 1.1 s is expected to fully fade in, so the fade-in must take no longer than that.
        Loop.Run(1.1f);
        Assert.Equal(1, r.cg_fadeScreen.alpha);
        sc.ToggleFadeScreen(false);
        Loop.Run(0.5f);
        // About 0.5 s into the fade-out, alpha is expected near 0.5, which fits a fade of roughly
        // one second. Only at alpha 0 is the object switched off.
        Assert.InRange(r.cg_fadeScreen.alpha, 0.4f, 0.6f);
        Loop.Run(0.6f);
        Assert.Equal(0, r.cg_fadeScreen.alpha);
        Assert.False(r.cg_fadeScreen.gameObject.activeSelf);
    }

    [Fact]
    public void Mini_loading_shows_its_message_or_hides()
    {
        sc.ToggleLodingUiMini(true, "Wait");
        Assert.Equal("Wait", r.txt_loadingMiniMsg.text);
        Assert.True(r.cg_loadingMini.gameObject.activeInHierarchy);
        // activeSelf is checked here, not activeInHierarchy, so the overlay object itself must be
        // deactivated.
        sc.ToggleLodingUiMini(false, string.Empty);
        Assert.False(r.cg_loadingMini.gameObject.activeSelf);
    }

    [Fact]
    public void Story_shows_each_line_in_turn_then_marks_the_character()
    {
        var pawnS = new PawnS { name = "Alice" };
        User.ins.s.pawnSs.Add(pawnS);
        // Korean makes the story show the ko text of each JLang.Data.
        Application.systemLanguage = SystemLanguage.Korean;
        sc.ShowStory(new List<JLang.Data> { new JLang.Data { en = "One", ko = "하나" }, new JLang.Data { en = "Two", ko = "둘" } });
        Assert.True(r.cg_stroy.gameObject.activeSelf);
        // The first line is expected by 1.5 s and the second by 4.5 s in total. The overlay is
        // gone by 8.5 s.
        Loop.Run(1.5f);
        Assert.Equal("하나", r.txt_stroy.text);
        Loop.Run(3);
        Assert.Equal("둘", r.txt_stroy.text);
        Loop.Run(4);
        Assert.False(r.cg_stroy.gameObject.activeSelf);
        // After the last line the pawn is marked shown, and storyIdx stays 0.
        Assert.Equal((true, 0), (pawnS.isStoryShown, pawnS.storyIdx));
    }

    [Fact]
    public void SetBg_plays_the_next_story_then_loads_the_stage_and_its_sound()
    {
        var pawnS = new PawnS { name = "Alice", isStoryShown = true };
        User.ins.s.pawnSs.Add(pawnS);
        // The Stage must exist before SetBg so its bgm and ambient sounds can be found. The bgm is
        // expected on aSources[0] and the ambient on aSources[1].
        Stage stage = new GameObject("stage").AddComponent<Stage>();
        stage.sound_bgm = new Stage.Sound { aClip = new AudioClip(), vol = 0.8f };
        stage.sound_ambient = new Stage.Sound { aClip = new AudioClip(), vol = 0.5f };
        sc.stage = new SceneControl.StageInfo { path = "3_stage" };

        sc.SetBg("3_stage");
        Loop.Frame();
        Assert.StartsWith("Tip: ", r.txt_gameTip.text);
        // One frame after SetBg, user.json is expected under persistentDataPath.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "user.json")));
        Loop.Run(1.5f);
        // With isStoryShown already true, the next story plays, and storyIdx moves from 0 to 1.
        Assert.Equal("The first battle.", r.txt_stroy.text);
        Loop.Run(8);
        Assert.Equal(1, r.img_progressBar.fillAmount);
        Assert.Equal(new[] { stage.sound_bgm.aClip }, sc.aSources[0].played);
        Assert.Equal(new[] { stage.sound_ambient.aClip }, sc.aSources[1].played);
        Assert.Equal(1, sc.aSources[0].volume);
        Assert.False(r.cv.gameObject.activeSelf);
        Assert.Equal(1, pawnS.storyIdx);
    }

    [Fact]
    public void At_the_last_story_with_no_stage_ToLobby_shows_no_story_disconnects_and_hides_the_loading()
    {
        // At storyIdx 1 with no Stage present, ToLobby is expected to show no story.
        User.ins.s.pawnSs.Add(new PawnS { name = "Alice", isStoryShown = true, storyIdx = 1 });
        PhotonNetwork.connected = true;
        sc.ToLobby();
        Loop.Run(3);
        Assert.False(r.cg_stroy.gameObject.activeSelf);
        Assert.False(PhotonNetwork.connected);
        Assert.False(r.cv.gameObject.activeSelf);

        PhotonNetwork.connected = true;
        // Loop.Set writes the private lobbyStagePath. With it empty, ToLobby still disconnects at
        // once, with no time advanced.
        Loop.Set(sc, "lobbyStagePath", string.Empty);
        sc.ToLobby();
        Assert.False(PhotonNetwork.connected);
    }

    [Fact]
    public void Progress_text_adds_a_line_to_the_loading_screen()
    {
        sc.SetProgressText("Connecting");
        sc.SetProgressText("Loading");
        // Each call adds one line joined by "\n", with no trailing newline.
        Assert.Equal("Connecting\nLoading", r.progressTxt.GetComponent<Text>().text);
    }
}
