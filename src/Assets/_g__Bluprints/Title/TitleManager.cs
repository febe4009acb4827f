/*
 * Title screen: keeps the screen awake, loads the "1_title_additive" scene additively, then swaps
 * the loading image for the start button. Pressing start opens pawn selection if the user has
 * pawns, otherwise begins adding a new character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleManager : MonoBehaviour
{
    public GameObject btnGo_start;
    public GameObject imgGo_loading;
    public AudioClip ac_bgm;

    AudioSource as_master;

    IEnumerator Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        AsyncOperation operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("1_title_additive", UnityEngine.SceneManagement.LoadSceneMode.Additive);
        while (!operation.isDone)
        {
            // Yielding null resumes the coroutine next frame, so waiting never blocks the main
            // thread.
            yield return null;
        }
        imgGo_loading.SetActive(false);
        btnGo_start.SetActive(true);
    }

    public void OnClick_start()
    {
        if (User.ins.s.pawnSs.Count > 0)
        {
            PawnSelector.ins.ShowPawnSelect(PawnSelector.Mode.Select, User.ins.s.pawnSs);
        }
        else
        {
            PawnSelector.ins.TryAddNewCharacter();
        }
    }
}
