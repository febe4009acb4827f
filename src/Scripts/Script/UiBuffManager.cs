/*
 * Keeps a global instance that clones a hidden buff icon template under the object named
 * "pn_buffs" and starts its countdown.
 */
using UnityEngine;

public class UiBuffManager : MonoBehaviour
{

    public static UiBuffManager ins;

    [SerializeField]
    UiBuffIcon p_uiBuffItem;

    Transform iconRoot;
    private void Awake()
    {
        ins = this;
        // Hides the template, so each clone starts inactive as well.
        p_uiBuffItem.gameObject.SetActive(false);

    }
    private void Start()
    {
        GameObject go = GameObject.Find("pn_buffs");
        // If no such object exists, iconRoot stays null.
        if (go != null)
        {
            iconRoot = go.transform;
        }
    }

    public UiBuffIcon AddBuffIcon(BuffR _buffR, float _leftTime)
    {
        UiBuffIcon ubi = Instantiate(p_uiBuffItem);
        // Activated before Init, because the icon's coroutine cannot start on an inactive object.
        ubi.gameObject.SetActive(true);
        JMethod.AttachTo(ubi.gameObject, iconRoot, Vector2.zero);
        ubi.Init(_buffR, _leftTime);
        return ubi;
    }

    public void RemoveUiBuffIcon(UiBuffIcon _uiBuffIcon)
    {
        Destroy(_uiBuffIcon.gameObject);
    }
}
