/*
 * Plays sound effects through one persistent AudioSource, which is moved to the main camera before
 * each sound. The singleton is found or created on demand, and only the first instance loads the
 * button click clip from Resources and survives scene loads. Volume follows the saved effect
 * setting from PlayerPrefsController and is applied again when that setting changes.
 */
using UnityEngine;

public class EffectMusicController : MonoBehaviour
{
    static EffectMusicController instance;
   
    GameObject cameraTemp;

    AudioSource audioSrc;
    AudioClip buttonAudioClip;

    public static EffectMusicController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(EffectMusicController)) as EffectMusicController;

                if (instance == null)
                {
                    instance = new GameObject("AudioController").AddComponent<EffectMusicController>();
                }
            }
            return instance;
        }
    }

    private void Awake()
    {

        cameraTemp=GameObject.FindGameObjectWithTag("MainCamera");

        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            //按钮的音效资源加载
            buttonAudioClip = Resources.Load("button_click") as AudioClip;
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
    /// Only a source that this method adds gets auto-play turned off and the saved volume applied.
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
            //根据游戏音效状态进行判断是否开启
            CheckSoundEffectState();

        }
    }

    public void Play(AudioClip clip)
    {
        //加载相机
        if (camera == null)
        {
            cameraTemp=GameObject.FindGameObjectWithTag("MainCamera");
        }

        //切换音效位置
        gameObject.transform.position = cameraTemp.transform.position;
        // PlayOneShot layers clips on the same source, so effects overlap instead of cutting each
        // other off, and each one plays at the source's current volume.
        audioSrc.PlayOneShot(clip);
    }

    public void Stop()
    {
        audioSrc.Stop();
    }

    //按钮点音效
    public void PlayButtonAudio()
    {
        //加载相机
        if (camera == null)
        {
            cameraTemp=GameObject.FindGameObjectWithTag("MainCamera");
        }

        //切换音效位置
        gameObject.transform.position = cameraTemp.transform.position;
        audioSrc.PlayOneShot(buttonAudioClip);
    }

    /// <summary>
    /// Called from Setup for a new source and from PlayerPrefsController after the setting flips;
    /// the effect volume is 0.5 when on and 0 when off.
    /// </summary>
    public void CheckSoundEffectState()
    {
        if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
        {
            audioSrc.volume = 0.5f;
        }
        else
        {
            audioSrc.volume = 0;
        }
    }

}
