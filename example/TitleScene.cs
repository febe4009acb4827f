// Unity's part for the title scene, as scenes are not written here: the objects that scene holds, with their
// serialized fields set as loading the scene sets them, then activated. Art is a blank placeholder.
// The example and the tests both build it.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleScene
{
    public TitleManager title;
    public SceneControl sceneControl;
    public PawnSelector selector;
    public Jui jui;
    public GameObject btn_start, img_loading, pn_list, pn_create, pn_input, btn_add, btn_prev, btn_next;
    public Text txt_listTitle, txt_pawnName, txt_pawnDescription;
    public Transform liRoot;
    public InputField input;

    public TitleScene()
    {
        // The root stays inactive while the tree is built, so no component's Awake runs before its
        // fields are set; Jui.Awake, for one, calls pn_input.SetActive and would throw on an unset
        // field.
        var scene = new GameObject("1_title");
        scene.SetActive(false);
        Transform root = scene.transform;

        GameObject sc = Go("SceneControl", root);
        sceneControl = sc.AddComponent<SceneControl>();
        sc.AddComponent<AudioSource>();
        sc.AddComponent<AudioSource>();
        Canvas cv = Add<Canvas>("cv", sc.transform);
        CanvasGroup cg_loading = Add<CanvasGroup>("cg_loading", cv.transform);
        // The full loading screen starts fully transparent.
        cg_loading.alpha = 0;
        // These are the loading-screen references SceneControl reads; cg_stroy is created inactive
        // and the other groups start active.
        var r = new SceneControl.R
        {
            cv = cv,
            cg_loading = cg_loading,
            cg_loadingMini = Add<CanvasGroup>("cg_loadingMini", cv.transform),
            cg_stroy = Add<CanvasGroup>("cg_stroy", cv.transform, false),
            cg_fadeScreen = Add<CanvasGroup>("cg_fadeScreen", cv.transform),
            img_progressBar = Add<Image>("img_progressBar", cg_loading.transform),
            txt_sceneTitle = Add<Text>("txt_sceneTitle", cg_loading.transform),
            txt_sceneDescription = Add<Text>("txt_sceneDescription", cg_loading.transform),
            txt_gameTip = Add<Text>("txt_gameTip", cg_loading.transform),
            progressTxt = Add<Text>("progressTxt", cg_loading.transform).gameObject.AddComponent<UiChatText>(),
        };
        // These two texts sit under canvas groups made in the initializer above, so they can only
        // be added once r exists.
        r.txt_loadingMiniMsg = Add<Text>("txt_loadingMiniMsg", r.cg_loadingMini.transform);
        r.txt_stroy = Add<Text>("txt_stroy", r.cg_stroy.transform);
        sceneControl.r = r;
        // Loop.Set fills serialized fields by name, as loading the scene would, including private
        // ones such as Jui's pn_input.
        Loop.Set(sceneControl, "lobbyStagePath", "2_lobby");
        Loop.Set(sceneControl, "tips", new List<JLang.LongData>
        {
            new JLang.LongData { en = "Tip: keep your condition up.", ko = "팁: 컨디션을 유지하세요." },
            new JLang.LongData { en = "Tip: masteries raise stats.", ko = "팁: 숙련이 스탯을 올립니다." },
        });

        // On activation, User.Awake reads user.json from the persistent data path if it exists, so
        // a save from an earlier run carries over.
        Go("User", root).AddComponent<User>();
        // Both stories require level 1, which a new PawnS (lv 1 by default) already meets.
        Go("StoryManager", root).AddComponent<StoryManager>().stories = new List<Story>
        {
            new Story { requirement = new Requirement { lv = 1 }, dials = new List<List<JLang.Data>> { new List<JLang.Data> { Lang("A new pilot arrives.", "새 조종사가 도착했다.") } } },
            new Story { requirement = new Requirement { lv = 1 }, dials = new List<List<JLang.Data>> { new List<JLang.Data> { Lang("The first battle.", "첫 전투.") } } },
        };
        SlotItemManager slotItemManager = Go("SlotItemManager", root).AddComponent<SlotItemManager>();
        slotItemManager.grades = new List<GradeInfo> { new GradeInfo { grade = Grade.Rare, name = Lang("Rare", "희귀"), color = new Color(0, 0, 1) } };
        slotItemManager.thingTypes = new List<ThingTypeInfo> { new ThingTypeInfo { type = Thing.Type.Equipment, name = Lang("Equipment", "장비"), icon = new Sprite() } };

        GameObject juiGo = Go("Jui", root);
        jui = juiGo.AddComponent<Jui>();
        jui.aSource = juiGo.AddComponent<AudioSource>();
        // pn_input is created active, but Jui.Awake hides it on activation; the example presses OK
        // by calling Jui.OnClick_inputOk directly.
        pn_input = Go("pn_input", juiGo.transform);
        input = Add<InputField>("inputField", pn_input.transform);
        Loop.Set(jui, "pn_input", pn_input);
        Loop.Set(jui, "txt_inputTitle", Add<Text>("txt_inputTitle", pn_input.transform));
        Loop.Set(jui, "inputField", input);
        Go("btn_ok", pn_input.transform).AddComponent<Button>();

        GameObject ps = Go("PawnSelector", root);
        selector = ps.AddComponent<PawnSelector>();
        GameObject pn_root = Go("pn_root", ps.transform);
        pn_list = Go("pn_pawnSelect", pn_root.transform);
        txt_listTitle = Add<Text>("txt_title", pn_list.transform);
        btn_add = Go("btn_addNewCharacter", pn_list.transform);
        liRoot = Go("liRoot", pn_list.transform).transform;
        // li is the row template given to p_li; its Text child is the one UiCharacterLi.Awake
        // finds for the name.
        GameObject li = Go("li", liRoot);
        Add<Text>("txt_name", li.transform);
        // The creation browser starts hidden behind the list panel.
        pn_create = Go("pn_pawnCreate", ps.transform, false);
        txt_pawnName = Add<Text>("txt_pawnName", pn_create.transform);
        txt_pawnDescription = Add<Text>("txt_pawnDescription", pn_create.transform);
        btn_prev = Go("btn_pawnPrev", pn_create.transform);
        btn_next = Go("btn_pawnNext", pn_create.transform);
        // Inactive, so the reference pawns under it stay out of the live scene and their Awake
        // does not run while they sit here.
        Transform prefabs = Go("prefabs", ps.transform, false).transform;
        Loop.Set(selector, "root", pn_root);
        Loop.Set(selector, "root_3d", Go("root_3d", ps.transform, false).transform);
        Loop.Set(selector, "pn_pawnSelect", pn_list);
        Loop.Set(selector, "pn_pawnCreate", pn_create);
        Loop.Set(selector, "txt_title", txt_listTitle);
        Loop.Set(selector, "btn_addNewCharacter", btn_add.AddComponent<Button>());
        selector.p_li = li.AddComponent<UiCharacterLi>();
        selector.liRoot = liRoot;
        Loop.Set(selector, "txt_pawnName", txt_pawnName);
        Loop.Set(selector, "txt_pawnDescription", txt_pawnDescription);
        Loop.Set(selector, "btn_pawnPrev", btn_prev.AddComponent<Button>());
        Loop.Set(selector, "btn_pawnNext", btn_next.AddComponent<Button>());
        // These are the reference pawns offered for creation: Knight, Ranger and Scout.
        Loop.Set(selector, "refPawns", new List<Pawn>
        {
            RefPawn(prefabs, Lang("Knight", "기사"), Lang("Holds the line.", "전선을 지킨다."), 120, 12, 5),
            RefPawn(prefabs, Lang("Ranger", "레인저"), Lang("Strikes from afar.", "멀리서 공격한다."), 90, 8, 7),
            RefPawn(prefabs, Lang("Scout", "정찰병"), Lang("Moves fast.", "빠르게 움직인다."), 70, 6, 9),
        });

        GameObject tm = Go("TitleManager", root);
        title = tm.AddComponent<TitleManager>();
        // btn_start starts inactive; the example runs frames until it becomes active, while
        // img_loading starts shown.
        title.btnGo_start = btn_start = Go("btn_start", tm.transform, false);
        title.imgGo_loading = img_loading = Go("img_loading", tm.transform);

        // Activating the root runs Awake on every component whose objects are active in the
        // hierarchy, now that all fields are set; objects under inactive parents wait.
        scene.SetActive(true);
    }

    /// <summary>
    /// Builds one reference pawn under _parent, named by its English name, with the given Hp, Str
    /// and Speed values and a fixed AccuracyFactor of 0.7.
    /// </summary>
    static Pawn RefPawn(Transform _parent, JLang.Data _name, JLang.Data _description, float _hp, float _str, float _speed)
    {
        GameObject go = Go(_name.en, _parent);
        // Pawn.Awake caches this Rigidbody with GetComponent, so it must be on the same object.
        go.AddComponent<Rigidbody>();
        Pawn pawn = go.AddComponent<Pawn>();
        pawn.fullName = _name;
        pawn.description = _description;
        pawn.statRs = new List<StatR>
        {
            new StatR { t = StatType.Hp, i = _hp, f = 10 },
            new StatR { t = StatType.Str, i = _str, f = 1 },
            new StatR { t = StatType.Speed, i = _speed },
            new StatR { t = StatType.AccuracyFactor, i = 0.7f },
        };
        // Gives the pawn a LODGroup of two levels, each with one renderer on its own child object.
        go.AddComponent<LODGroup>().SetLODs(new[]
        {
            new LOD { renderers = new[] { Add<Renderer>("lod0", go.transform) } },
            new LOD { renderers = new[] { Add<Renderer>("lod1", go.transform) } },
        });
        return pawn;
    }

    static JLang.Data Lang(string _en, string _ko)
    {
        return new JLang.Data { en = _en, ko = _ko };
    }

    /// <summary>
    /// _active is only the object's own flag; it shows only once every ancestor is active too.
    /// </summary>
    static GameObject Go(string _name, Transform _parent, bool _active = true)
    {
        var go = new GameObject(_name);
        go.transform.parent = _parent;
        go.SetActive(_active);
        return go;
    }

    /// <summary>
    /// Creates one child object carrying one new component T and returns the component for wiring.
    /// </summary>
    static T Add<T>(string _name, Transform _parent, bool _active = true) where T : Component, new()
    {
        return Go(_name, _parent, _active).AddComponent<T>();
    }
}
