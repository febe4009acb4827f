/*
 * A shared text-input popup. ShowInputField sets the title, content type and length bounds, clears
 * the text, stores the callback and shows the panel. OnClick_inputOk checks the typed text, and
 * only text that passes hides the panel and reaches the callback. Awake registers Jui.ins and
 * hides the panel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Jui : MonoBehaviour
{
    public static Jui ins;
    public AudioSource aSource;

    [SerializeField]
    GameObject pn_input;
    [SerializeField]
    Text txt_inputTitle;
    [SerializeField]
    InputField inputField;

    int minLength;
    int maxLength;
    System.Action<string> onOk;

    private void Awake()
    {
        ins = this;
        pn_input.SetActive(false);
    }

    public void ShowInputField(string _title, InputField.ContentType _contentType, int _min, int _max, System.Action<string> _onOk)
    {
        txt_inputTitle.text = _title;
        inputField.contentType = _contentType;
        inputField.text = string.Empty;
        minLength = _min;
        maxLength = _max;
        onOk = _onOk;
        pn_input.SetActive(true);
    }

    /// <summary>
    /// The input popup's OK button: only a text that fits closes the popup.
    /// </summary>
    public void OnClick_inputOk()
    {
        string str = inputField.text;
        // The bounds are inclusive: with min 2 and max 10, lengths 2 through 10 pass.
        if (str.Length < minLength || str.Length > maxLength)
        {
            return;
        }
        // Alphanumeric allows only ASCII letters and digits here, so "abc1" passes and "é" fails
        // the c < 128 test.
        if (inputField.contentType == InputField.ContentType.Alphanumeric && !str.All(c => c < 128 && char.IsLetterOrDigit(c)))
        {
            return;
        }
        pn_input.SetActive(false);
        onOk(str);
    }
}
