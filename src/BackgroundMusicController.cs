/*
 * Keeps one persistent looping music source for the whole game, reachable through a singleton that
 * is found in the scene or created on demand. Awake keeps the first instance across scene loads
 * and destroys later copies before they set anything up. Play moves the object to the main camera,
 * applies the saved music setting, and swaps the clip only when it changes. Volume follows
 * PlayerPrefsController's music state, and the last audible volume is kept so that turning music
 * back on restores it.
 */
using UnityEngine;

public class BackgroundMusicController : MonoBehaviour
{
    static BackgroundMusicController instance;

    public AudioSource audioSrc;

    private float volume;

    /// <summary>
    /// Searches the scene first; if none is found, a new object is created, and AddComponent runs
    /// Awake before returning, so the new component registers itself and is marked to survive
    /// loads.
    /// </summary>
    public static BackgroundMusicController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(BackgroundMusicController)) as BackgroundMusicController;

                if (instance == null)
                {
                    instance = new GameObject("BackgroundMusicController").AddComponent<BackgroundMusicController>();
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
		print("awake+++++++BackgroundMusicController");
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if (this != instance)
            {
                Destroy(gameObject);
                return;
            }
        }
        //初始化
        Setup();
    }

    /// <summary>
    /// Reuses an AudioSource already on the object; only a newly added source gets looping, no
    /// auto-play and the initial volume from the saved setting.
    /// </summary>
    private void Setup()
    {
        if (audioSrc == null)
        {
            audioSrc = gameObject.GetComponent<AudioSource>();
        }

        if (audioSrc == null)
        {
            audioSrc = gameObject.AddComponent<AudioSource>();

            //设置不会自动播放的
            audioSrc.playOnAwake = false;

            audioSrc.loop = true;
            CheckBGMusicState();
        }
    }

    /// <summary>
    /// Asking for the clip that is already playing leaves it running instead of restarting it.
    /// </summary>
    public void Play(AudioClip clip)
    {
        if (audio.isPlaying == false)
        {
            ChangePositionAndLoud();
            audioSrc.clip = clip;
            audioSrc.Play();
        }
        else
        {
            ChangePositionAndLoud();
            if (audio.clip != clip)
            {
                audioSrc.Stop();
                audioSrc.clip = clip;
                audioSrc.Play();
            }

        }
    }

    public void ChangePositionAndLoud()
    {
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        gameObject.transform.position = mainCamera.transform.position;


        //判断当前背景音乐是航点开启（因为自己控制音量所以需要做判断）
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
            //判断是关卡还是界面
            if (Application.loadedLevelName == "GameScene")
            {
                audioSrc.volume = 0.4f;//设置音量为播放音量
            }
            else
            {
                audioSrc.volume = 0.4f;//设置音量为播放音量
            }



            // Remembered so CheckBGMusicState can restore it after muting: once Play has run it
            // holds 0.4, and before that unmuting falls back to 0.3.
            volume = audioSrc.volume;
        }

	
    }

    public void ChangePosition()
    {
        //切换位置
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        gameObject.transform.position = mainCamera.transform.position;

    }

    public void CheckBGMusicState()
    {
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn)
        {
            if (volume == 0)
            {
                audioSrc.volume = 0.3f;
            }
            else
            {
                audioSrc.volume = volume;
            }
        }
        else
        {
            audioSrc.volume = 0;
        }
    }
}
