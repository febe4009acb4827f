/*
 * Runs a character popup with two panels: a list of saved characters, and a create panel that
 * previews template pawns in 3D. ShowPawnSelect sets the mode and rebuilds the list through
 * UpdateLis. TryAddNewCharacter builds the preview instances once, and ShowSelectedPawn shows the
 * one at idx_ctrlToBeCreated, which the prev and next handlers step. OnClick_createPawn asks for a
 * name, appends a copy of the previewed template to the user's saved characters, saves, and
 * returns to the list in Select mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PawnSelector : MonoBehaviour
{
    public static PawnSelector ins;
    [SerializeField]
    private GameObject root;
    [SerializeField]
    private Transform root_3d;
    [SerializeField]
    private GameObject pn_pawnSelect;
    [SerializeField]
    private GameObject pn_pawnCreate;

    [SerializeField]
    Text txt_title;

    [SerializeField]
    Button btn_addNewCharacter;

    public UiCharacterLi p_li;
    /// <summary>
    /// Rows currently under liRoot, kept so the next UpdateLis can destroy them before building new
    /// ones.
    /// </summary>
    List<UiCharacterLi> i_lis;
    public Transform liRoot;

    // pawn ins
    [SerializeField]
    Text txt_pawnName;
    [SerializeField]
    Text txt_pawnDescription;

    [SerializeField]
    private Button btn_pawnPrev;
    [SerializeField]
    private Button btn_pawnNext;

    [SerializeField]
    List<Pawn> refPawns;
    /// <summary>
    /// Preview instances in refPawns order, created on the first TryAddNewCharacter and reused
    /// afterwards.
    /// </summary>
    List<Pawn> ins_pawns = new List<Pawn>();

    /// <summary>
    /// Index of the previewed template; it is not reset, so reopening the create panel shows the
    /// last choice.
    /// </summary>
    int idx_ctrlToBeCreated = 0;

    Mode mode;

    private void Awake()
    {
        ins = this;
        i_lis = new List<UiCharacterLi>();
        // p_li stays a hidden template; only its clones are activated.
        p_li.gameObject.SetActive(false);
        root.SetActive(false);
    }

    public void ShowPawnSelect(Mode _mode, List<PawnS> pawnSs)
    {
        root.SetActive(true);
        pn_pawnSelect.SetActive(true);
        pn_pawnCreate.SetActive(false);
        root_3d.gameObject.SetActive(false);
        mode = _mode;
        // UpdateLis reads mode, so mode has to be set first.
        UpdateLis(pawnSs);
    }
    public void UpdateLis(List<PawnS> pawnSs)
    {
        switch (mode)
        {
            case Mode.Select:
                // The add button is hidden once the user's saved list, not the passed list, holds
                // five or more characters.
                if (User.ins.s.pawnSs.Count >= 5)
                {
                    btn_addNewCharacter.gameObject.SetActive(false);
                }
                else
                {
                    btn_addNewCharacter.gameObject.SetActive(true);
                }

                txt_title.text = JLang.Get("Select a character", "캐릭터를 선택하세요.");
                break;
            case Mode.View:
                btn_addNewCharacter.gameObject.SetActive(false);
                txt_title.text = JLang.Get("Connected Character list", "현재 접속중인 캐릭터");
                break;
            default:
                break;
        }


        // destroy existed
        for (int i = 0; i < i_lis.Count; i++)
        {
            Destroy(i_lis[i].gameObject);
        }
        // Destroy takes effect at frame end, but the list is emptied now so the old rows are not
        // tracked again.
        i_lis.Clear();




        for (int i = 0; i < pawnSs.Count; i++)
        {
            UiCharacterLi ui_li = Instantiate(p_li);
            ui_li.gameObject.SetActive(true);
            JMethod.AttachTo(ui_li.gameObject, liRoot, Vector3.zero, Vector3.zero, Vector3.one);
            ui_li.Init(pawnSs[i], mode);

            i_lis.Add(ui_li);
        }
    }


    public void TryAddNewCharacter()
    {
        StartCoroutine("IEnum_tryAddNewCharacter");
    }
    private IEnumerator IEnum_tryAddNewCharacter()
    {
        pn_pawnSelect.SetActive(false);
        pn_pawnCreate.SetActive(true);
        root_3d.gameObject.SetActive(true);
        // Preview instances are built only when none exist; later calls go straight to hiding and
        // repositioning them.
        if (ins_pawns.Count == 0)
        {
            for (int i = 0; i < refPawns.Count; i++)
            {
                Pawn pawn = Instantiate(refPawns[i]);
                // Kinematic, so physics does not move the previews.
                pawn.rg.isKinematic = true;
                Transform pawnTf = JMethod.AttachTo(pawn.gameObject, root_3d, new Vector3(0, 100, 0), Vector3.zero, Vector3.one);
                LODGroup lodGroup = pawnTf.GetComponentInChildren<LODGroup>();
                // Starting at j = 1 keeps LOD0 renderers and switches off every coarser level, and
                // the LODGroup is then disabled, so a preview always shows its most detailed mesh.
                for (int j = 1; j < lodGroup.GetLODs().Length; j++)
                {
                    for (int k = 0; k < lodGroup.GetLODs()[j].renderers.Length; k++)
                    {
                        lodGroup.GetLODs()[j].renderers[k].gameObject.SetActive(false);
                    }
                }
                lodGroup.enabled = false;
                ins_pawns.Add(pawn);
            }
            // Waits one frame, and only after the first build.
            yield return null;
        }
        for (int i = 0; i < ins_pawns.Count; i++)
        {
            ins_pawns[i].gameObject.SetActive(false);
            ins_pawns[i].tr.position = Vector3.zero;
        }
        ShowSelectedPawn();
    }
    private void ShowSelectedPawn()
    {
        for (int i = 0; i < ins_pawns.Count; i++)
        {
            ins_pawns[i].gameObject.SetActive(i == idx_ctrlToBeCreated);
        }
        Pawn pawn = ins_pawns[idx_ctrlToBeCreated];
        txt_pawnName.text = JLang.ToStr(pawn.fullName);
        txt_pawnDescription.text = JLang.ToStr(pawn.description);
        // The stats follow a blank line, one "- " line each; with two stats the text becomes the
        // description, then "\n\n- A\n- B".
        string t = "\n";
        for (int i = 0; i < pawn.s.statSs.Count; i++)
        {
            StatS _ss = pawn.s.statSs[i];
            t += "\n- " + StatStatic.GetStatString(_ss);
        }
        txt_pawnDescription.text += t;

        // show or hide buttons
        if (idx_ctrlToBeCreated < 1)
        {
            btn_pawnPrev.gameObject.SetActive(false);
            btn_pawnNext.gameObject.SetActive(true);
        }
        else if (idx_ctrlToBeCreated > ins_pawns.Count - 2)
        {
            btn_pawnPrev.gameObject.SetActive(true);
            btn_pawnNext.gameObject.SetActive(false);
        }
        else
        {
            btn_pawnPrev.gameObject.SetActive(true);
            btn_pawnNext.gameObject.SetActive(true);
        }
    }
    public void OnClick_closePawnSelectPopup()
    {
        root.SetActive(false);
    }
    public void OnClick_createPawn()
    {
        Jui.ins.ShowInputField("aaa", InputField.ContentType.Alphanumeric, 3, 10, (str) =>
        {
            Pawn pawn = ins_pawns[idx_ctrlToBeCreated];
            // Each StatS is cloned, so the saved character shares no stat objects with the preview
            // template.
            User.ins.s.pawnSs.Add(new PawnS { name = str, lv = pawn.s.lv, statSs = pawn.s.statSs.ConvertAll(x => (StatS)x.Clone()) });
            User.ins.SaveAllAndSync();
            pn_pawnCreate.SetActive(false);
            root_3d.gameObject.SetActive(false);
            // Rebuilds the list from the saved characters, which now include the new one.
            ShowPawnSelect(Mode.Select, User.ins.s.pawnSs);
        });
    }
    public void OnClick_createPawn_cancle()
    {
        ShowPawnSelect(Mode.Select, User.ins.s.pawnSs);
    }
    public void OnClick_showPawnToBeCreated_prev()
    {
        // The index range is kept only by ShowSelectedPawn hiding prev at index 0 and next at the
        // last index.
        idx_ctrlToBeCreated--;
        ShowSelectedPawn();
    }
    public void OnClick_showPawnToBeCreated_next()
    {
        idx_ctrlToBeCreated++;
        ShowSelectedPawn();
    }

    public enum Mode
    {
        Select,
        View
    }
}
