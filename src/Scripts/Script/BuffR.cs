using UnityEngine;

[System.Serializable]
public class BuffR
{
    public Sprite icon;
}
