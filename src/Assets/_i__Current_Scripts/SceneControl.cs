/*
 * Runs scene transitions and the loading, fade, mini-loading and story overlays on one canvas.
 * ChangeScene disconnects Photon, shows the mini loader and loads a scene asynchronously, raising
 * isSceneLoadComplete when done. SetBg, which ToLobby also calls, runs the full flow: it picks a
 * tip, may advance and play the first pawn's story and fades the audio out. It then loads the
 * stage scene, restarts stage sound or disconnects, and finally calls Hide. All overlays share
 * r.cv, which is switched off only when no other active descendant remains.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneControl : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged and skip their setup.
    /// </summary>
    public static SceneControl ins;

    public R r;
    /// <summary>
    /// Checked after a stage load: non-null restarts the stage sound, while null disconnects Photon
    /// and fades the loading screen out.
    /// </summary>
    public StageInfo stage;
    public List<StageInfo> stageInfos;

    [SerializeField]
    string lobbyStagePath;
    [SerializeField]
    List<JLang.LongData> tips;

    [HideInInspector]
    public string photonRoomName;
    [HideInInspector]
    public AudioSource[] aSources;
    [HideInInspector]
    public bool isSceneLoadComplete;

    /// <summary>
    /// Audio sources come from this object's components, and SetBg uses [0] for bgm and [1] for
    /// ambient, so at least two are needed when a stage loads.
    /// </summary>
    private void Awake()
    {
        if (ins == null)
        {
            aSources = GetComponents<AudioSource>();
            r.cg_fadeScreen.gameObject.SetActive(false);
            ToggleLodingUiMini(false, string.Empty);
            ins = this;
        }
    }

    /// <summary>
    /// 다음 씬을 부른다.
    /// </summary>
    public void ChangeScene(string _sceneName, float _delay = 0)
    {
        StartCoroutine(IEnum_changeScene(_sceneName, _delay));
    }

    /// <summary>
    /// 1프레임마다 다음씬이 로딩중인지를 체크
    /// </summary>
    IEnumerator IEnum_changeScene(string _sceneName, float _delay)
    {
        // Waits one frame at a time until the disconnect completes before showing the loader.
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
            while (PhotonNetwork.connected)
            {
                yield return null;
            }
        }

        ToggleLodingUiMini(true, JLang.Get("Loading a stage...", "스테이지 로딩중..."));
        isSceneLoadComplete = false;

        yield return new WaitForSeconds(_delay);

        // Single mode replaces every loaded scene.
        AsyncOperation opr = SceneManager.LoadSceneAsync(_sceneName, LoadSceneMode.Single);

        bool isCamDeativated = false;

        while (true)
        {
            AudioListener[] aListeners = FindObjectsOfType<AudioListener>();

            if (!isCamDeativated && aListeners.Length > 1)
            {
                isCamDeativated = true;
            }

            // Polls each frame until the load completes; only then is isSceneLoadComplete raised,
            // through the static ins.
            if (opr.isDone)
            {
                break;
            }

            yield return null;
        }

        ins.isSceneLoadComplete = true;
    }

    public void ToggleFadeScreen(bool _isOn)
    {
        if (_isOn)
        {
            // The integer Random.Range excludes its upper bound, so every tip index can be picked;
            // an empty tips list makes the indexer throw.
            r.txt_gameTip.text = JLang.ToStr(tips[UnityEngine.Random.Range(0, tips.Count)]);
            r.cg_fadeScreen.gameObject.SetActive(true);
            r.cv.gameObject.SetActive(true);
            // Fades alpha from 0 to 1 over one second.
            LeanTween.value(gameObject, (float t) =>
            {
                r.cg_fadeScreen.alpha = t;
            }, 0, 1, 1);
        }
        else
        {
            LeanTween.value(gameObject, (float t) =>
            {
                r.cg_fadeScreen.alpha = t;
            }, 1, 0, 1);
            // Deactivation waits for the one-second fade-out to end, and the canvas stays on while
            // any other overlay under it is active.
            LeanTween.delayedCall(1, () =>
            {
                r.cg_fadeScreen.gameObject.SetActive(false);

                Transform[] ts = r.cv.transform.GetComponentsInChildren<Transform>();
                if (ts.Length <= 1)
                {
                    r.cv.gameObject.SetActive(false);
                }
            });
        }
    }

    public void ToggleLodingUiMini(bool _isOn, string _msg)
    {
        if (_isOn)
        {
            r.txt_loadingMiniMsg.text = _msg;
            r.cv.gameObject.SetActive(true);
            r.cg_loadingMini.gameObject.SetActive(true);
        }
        else
        {
            r.cg_loadingMini.gameObject.SetActive(false);
            // Length counts the canvas's own transform plus its active descendants, so a value of
            // 1 or less means no other overlay is showing.
            Transform[] ts = r.cv.transform.GetComponentsInChildren<Transform>();
            if (ts.Length <= 1)
            {
                r.cv.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 스토리 보여줌
    /// </summary>
    /// <param name="_jLangDatas"></param>
    public void ShowStory(List<JLang.Data> _jLangDatas)
    {
        // Started by name, so StopCoroutine can stop it with the same string.
        StartCoroutine("IEnum_showStory", _jLangDatas);
    }

    public IEnumerator IEnum_showStory(List<JLang.Data> _jLangDatas)
    {
        r.cg_stroy.gameObject.SetActive(true);
        int idx = 0;

        float t = 0;
        r.txt_stroy.text = string.Empty;
        CanvasRenderer cr_txtStroy = r.txt_stroy.GetComponent<CanvasRenderer>();
        // Each phase is timed with Time.deltaTime: a one-second panel fade-in, then for each line
        // a one-second text fade-in and a two-second hold, then a one-second fade-out. Three lines
        // take about 1 + 3×3 + 1 = 11 seconds.
        while (t < 1f)
        {
            t += Time.deltaTime;
            r.cg_stroy.alpha = t;
            yield return null;
        }

        while (idx < _jLangDatas.Count)
        {
            t = 0;
            cr_txtStroy.SetAlpha(0);
            r.txt_stroy.text = JLang.ToStr(_jLangDatas[idx]);
            while (t < 1f)
            {
                t += Time.deltaTime;
                cr_txtStroy.SetAlpha(t);
                yield return null;
            }
            yield return new WaitForSeconds(2);

            idx++;
        }

        t = 1;
        while (t > 0)
        {
            t -= Time.deltaTime;
            r.cg_stroy.alpha = t;
            yield return null;
        }
        r.cg_stroy.gameObject.SetActive(false);

        // Marks the first pawn's current story as shown, so the next SetBg looks at the following
        // story instead.
        User.ins.s.pawnSs[0].isStoryShown = true;
    }

    public void ToLobby()
    {
        // With an empty lobby path, disconnecting is the only action taken.
        if (lobbyStagePath == string.Empty)
        {
            PhotonNetwork.Disconnect();
        }
        else
        {
            SetBg(lobbyStagePath);
        }
    }

    public void SetBg(string _stagePath)
    {
        StartCoroutine(IEnum_showLoadingUI(_stagePath));
    }

    /// <summary>
    /// SetBg calls this without the second argument, so on that path the reset block below is
    /// skipped.
    /// </summary>
    IEnumerator IEnum_showLoadingUI(string _stagePath, bool _showFullScreenLoading = false)
    {
        print("??????????");
        if (_showFullScreenLoading)
        {
            r.progressTxt.Clear();

            r.txt_sceneTitle.text = string.Empty;
            r.txt_sceneDescription.text = string.Empty;
            r.txt_gameTip.text = string.Empty;
            r.img_progressBar.fillAmount = 0;
            r.cg_loading.alpha = 1f;

            r.cv.gameObject.SetActive(true);
        }

        yield return null;

        r.txt_gameTip.text = JLang.ToStr(tips[UnityEngine.Random.Range(0, tips.Count)]);

        r.img_progressBar.fillAmount = 0;

        PawnS pawnS = User.ins.s.pawnSs[0];
        bool isSatisfyStroyRequirement = false;
        // Once the current story has been shown, the next one plays only if it exists and its
        // requirement holds, and storyIdx advances. Otherwise the current story plays if its
        // requirement holds. Example: story 2 shown, 5 stories and story 3 satisfied give storyIdx
        // 3.
        if (pawnS.isStoryShown)
        {
            if (pawnS.storyIdx + 1 < StoryManager.ins.stories.Count
                && StoryManager.ins.stories[pawnS.storyIdx + 1].requirement.IsSatisfiedBy(pawnS))
            {
                pawnS.storyIdx++;
                isSatisfyStroyRequirement = true;
            }
        }
        else
        {
            if (StoryManager.ins.stories[pawnS.storyIdx].requirement.IsSatisfiedBy(pawnS))
            {
                isSatisfyStroyRequirement = true;
            }
        }

        if (isSatisfyStroyRequirement)
        {
            // The flag is set and everything is saved before the story coroutine starts, and
            // loading waits for that coroutine to finish.
            pawnS.isStoryShown = true;
            User.ins.SaveAllAndSync();
            LeanTween.delayedCall(1, () =>
            {
                r.cg_loading.alpha = 1.1f;
            });
            yield return StartCoroutine(IEnum_showStory(StoryManager.ins.stories[pawnS.storyIdx].dials[0]));
        }

        // Each source fades from its own current volume to 0 over one second, and startVolume is
        // captured per iteration for its closure.
        for (int i = 0; i < aSources.Length; i++)
        {
            AudioSource aSource = aSources[i];
            float startVolume = aSource.volume;
            LeanTween.value(gameObject, (float t) =>
            {
                aSource.volume = Mathf.Lerp(startVolume, 0, t);
            }, 0, 1, 1f);
        }

        // The bar follows the operation's progress each frame until isDone.
        AsyncOperation loadSceneOperation = SceneManager.LoadSceneAsync(_stagePath);
        while (!loadSceneOperation.isDone)
        {
            r.img_progressBar.fillAmount = loadSceneOperation.progress;
            yield return null;
        }

        // With a stage, this finds App, leaves any Photon room and plays the Stage's bgm and
        // ambient clips. It then ramps every source from 0 to 1 over three seconds, replacing the
        // volumes just set.
        if (stage != null)
        {
            App.ins = FindObjectOfType<App>();

            if (PhotonNetwork.inRoom)
            {
                PhotonNetwork.LeaveRoom();
            }

            aSources[0].clip = Stage.ins.sound_bgm.aClip;
            aSources[0].volume = Stage.ins.sound_bgm.vol;
            aSources[0].Play();
            aSources[1].clip = Stage.ins.sound_ambient.aClip;
            aSources[1].volume = Stage.ins.sound_ambient.vol;
            aSources[1].Play();
            LeanTween.value(gameObject, (float t) =>
            {
                for (int i = 0; i < aSources.Length; i++)
                {
                    aSources[i].volume = t;
                }
            }, 0, 1, 3);


        }
        else
        {
            PhotonNetwork.Disconnect();
            LeanTween.value(gameObject, (float t) =>
            {
                r.cg_loading.alpha = t;
            }, 1, 0, 1);
            // The canvas is switched off after the one-second fade, and Hide still runs
            // afterwards.
            yield return new WaitForSeconds(1);
            r.cv.gameObject.SetActive(false);
        }

        Hide();
    }

    /// <summary>
    /// Fills the bar, fades cg_loading out over one second and turns the canvas off at 1.1 seconds,
    /// after the fade has ended.
    /// </summary>
    public void Hide()
    {
        r.img_progressBar.fillAmount = 1;
        LeanTween.value(gameObject, (float t) =>
        {
            r.cg_loading.alpha = t;
        }, 1, 0, 1);
        LeanTween.delayedCall(1.1f, () =>
        {
            r.cv.gameObject.SetActive(false);
        });
    }

    public void SetProgressText(string _txt)
    {
        // Unity's bool conversion also treats a destroyed UiChatText as missing, so the message is
        // then skipped.
        if (r.progressTxt)
        {
            r.progressTxt.AddMsg(_txt);
        }
    }

    /// <summary>
    /// Groups the inspector-bound UI references so the controller reaches them all through r.
    /// </summary>
    [System.Serializable]
    public class R
    {
        public Canvas cv;
        public CanvasGroup cg_loading;
        public CanvasGroup cg_loadingMini;
        public CanvasGroup cg_stroy;
        public CanvasGroup cg_fadeScreen;
        public Image img_progressBar;
        public Text         txt_sceneTitle;
        public Text         txt_sceneDescription;
        public Text         txt_gameTip;
        public Text         txt_stroy;
        public UiChatText progressTxt;
        public Text  txt_loadingMiniMsg;
        public List<AudioSource> aSources_bgm;
        public List<AudioSource> aSources_ambient;
    }

    [System.Serializable]
    public class StageInfo
    {
        public Stage.Mode   mode;
        public string path;
        public string       name;
        public string       sceneName;
    }
}
