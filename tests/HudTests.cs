using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
    [Fact]
    public void Server_panel_writes_the_lobby_status_every_two_seconds()
    {
        ServerInfoPanel panel = new GameObject("panel").AddComponent<ServerInfoPanel>();
        panel.txt_info = panel.gameObject.AddComponent<Text>();
        PhotonNetwork.insideLobby = true;
        PhotonNetwork.countOfPlayers = 12;
        PhotonNetwork.countOfPlayersInRooms = 5;
        panel.Toggle_changeServer(true);
        Loop.Frame();
        Assert.Equal("Status >>\nPlayer in Server : 12\nPlayer on Gaming : 5\nSever : us", panel.txt_info.text);
        PhotonNetwork.insideLobby = false;
        Loop.Run(1.9f);
        Assert.StartsWith("Status >>\nPlayer", panel.txt_info.text);
        Loop.Run(0.2f);
        Assert.Equal("Status >>\nDisconnected", panel.txt_info.text);
    }

    (LockOnMark lockOn, Actor actor, Text txt) LockOnRig()
    {
        Camera cam = new GameObject("cam").AddComponent<Camera>();
        Actor actor = new GameObject("enemy").AddComponent<Actor>();
        actor.transform.position = new Vector3(0, 0, 10);
        UiMark mark = new GameObject("mark").AddComponent<UiMark>();
        mark.targetTr = actor.transform;
        mark.uiMarkCtrl = mark.gameObject.AddComponent<UiMarkCtrl>();
        mark.uiMarkCtrl.actor = actor;
        var go = new GameObject("lockOn");
        go.AddComponent<AudioSource>();
        LockOnMark lockOn = go.AddComponent<LockOnMark>();
        Loop.Set(lockOn, "root_lockOnMark", new GameObject("root").transform);
        Text txt = go.AddComponent<Text>();
        Loop.Set(lockOn, "txt_lockOnInfo", txt);
        lockOn.camTr = cam.transform;
        return (lockOn, actor, txt);
    }

    [Fact]
    public void Lock_on_counts_up_with_beeps_and_locks_the_target_in_view()
    {
        (LockOnMark lockOn, Actor actor, Text txt) = LockOnRig();
        Loop.Run(1);
        Assert.Equal(LockOnMark.State.Activated, lockOn.state);
        Assert.EndsWith("%", txt.text);
        Assert.NotEmpty(lockOn.GetComponent<AudioSource>().played);
        Loop.Run(5);
        Assert.Equal(LockOnMark.State.LockedOn, lockOn.state);
        Assert.Equal("Locked On", txt.text);
        Assert.Same(actor, LockOnMark.lockedOnActor);
    }

    [Fact]
    public void Lock_on_is_cancelled_when_the_target_leaves_the_angle_or_is_destroyed()
    {
        (LockOnMark lockOn, Actor actor, Text txt) = LockOnRig();
        Loop.Run(0.5f);
        actor.transform.position = new Vector3(10, 0, 0);
        Loop.Run(0.2f);
        Assert.Equal(LockOnMark.State.Deactivated, lockOn.state);
        actor.transform.position = new Vector3(0, 0, 10);
        Loop.Run(0.5f);
        Assert.Equal(LockOnMark.State.Activated, lockOn.state);
        Object.Destroy(actor.gameObject);
        Loop.Run(0.5f);
        Assert.Equal(LockOnMark.State.Deactivated, lockOn.state);
    }

    [Fact]
    public void Alarm_blinks_and_plays_every_two_seconds_until_turned_off()
    {
        AudioSource aSource = new TitleScene().jui.aSource;
        var go = new GameObject("alarm");
        CanvasGroup cg = go.AddComponent<CanvasGroup>();
        UiAlarm alarm = go.AddComponent<UiAlarm>();
        AudioClip clip = new AudioClip();
        Loop.Set(alarm, "aClip_alarm", clip);
        alarm.Toggle(true);
        Loop.Run(4.5f);
        Assert.Equal(3, aSource.played.Count(x => x == clip));
        Assert.True(cg.alpha > 0);
        alarm.Toggle(false);
        Loop.Run(2.5f);
        Assert.Equal(3, aSource.played.Count(x => x == clip));
        Assert.Equal(0, cg.alpha);
    }

    [Fact]
    public void Buff_icons_count_down_under_pn_buffs_and_remove_themselves()
    {
        var ui = new GameObject("ui");
        ui.SetActive(false);
        var pn_buffs = new GameObject("pn_buffs");
        pn_buffs.transform.parent = ui.transform;
        var item = new GameObject("buffIcon");
        item.transform.parent = ui.transform;
        item.AddComponent<Image>();
        new GameObject("txt_time").AddComponent<Text>().transform.parent = item.transform;
        UiBuffManager manager = ui.AddComponent<UiBuffManager>();
        Loop.Set(manager, "p_uiBuffItem", item.AddComponent<UiBuffIcon>());
        ui.SetActive(true);
        Loop.Frame();

        var buffR = new BuffR { icon = new Sprite() };
        UiBuffIcon shortOne = manager.AddBuffIcon(buffR, 1);
        UiBuffIcon longOne = manager.AddBuffIcon(buffR, 5);
        Assert.Equal(2, pn_buffs.GetComponentsInChildren<UiBuffIcon>().Length);
        Assert.Same(buffR.icon, shortOne.GetComponent<Image>().sprite);
        Loop.Run(0.5f);
        Assert.Equal("4", longOne.GetComponentInChildren<Text>().text);
        Loop.Run(1);
        Assert.True(shortOne == null);
        longOne.SetLeftTime(10);
        Loop.Run(0.2f);
        Assert.InRange(longOne.GetLeftTime(), 9.6f, 9.9f);
        manager.RemoveUiBuffIcon(longOne);
        Assert.Empty(pn_buffs.GetComponentsInChildren<UiBuffIcon>());
    }
}
