/*
 * One character-list row: Init writes the pawn's name into the Text found on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiCharacterLi : MonoBehaviour
{
    Text txt_name;

    private void Awake()
    {
        txt_name = GetComponentInChildren<Text>();
    }

    public void Init(PawnS _pawnS, PawnSelector.Mode _mode)
    {
        txt_name.text = _pawnS.name;
    }
}
