/*
 * Appends messages to a child Text, one per line; AddMsg adds a newline only between messages, and
 * Clear empties the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiChatText : MonoBehaviour
{
    Text txt;

    private void Awake()
    {
        txt = GetComponentInChildren<Text>();
    }

    public void Clear()
    {
        txt.text = string.Empty;
    }

    public void AddMsg(string _msg)
    {
        txt.text += (txt.text.Length > 0 ? "\n" : string.Empty) + _msg;
    }
}
