/*
 * Registers itself as Stage.ins on Awake and holds background and ambient sounds, each a clip with
 * volume 1 by default.
 */
using UnityEngine;

public class Stage : MonoBehaviour
{
    public static Stage ins;
    public Sound sound_bgm;
    public Sound sound_ambient;

    private void Awake()
    {
        ins = this;
    }

    public enum Mode
    {
        Lobby,
        Battle,
    }

    [System.Serializable]
    public class Sound
    {
        public AudioClip aClip;
        public float vol = 1;
    }
}
