/*
 * Holds the music, effect and review settings in memory and mirrors them to PlayerPrefs. This
 * plain-class singleton loads all three settings on first access and writes defaults for missing
 * keys: both audio states on, review off. Toggling a setting stores the new value and then tells
 * the matching audio controller to apply its volume again, which may create that controller.
 */
using UnityEngine;

///游戏配置类
public class PlayerPrefsController
{
    const string Game_BGMusicState = "Game_BGMusicState";
    const string Game_SoundEffectState = "Game_SoundEffectState";
    const string Game_ReviewState = "Game_ReviewState";

    //游戏声音状态
    public AudioState bgMusicState;
    public AudioState soundEffectState; //音效状态
    public ReviewState reviewState;
    private static PlayerPrefsController instance;

    public static PlayerPrefsController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerPrefsController();
                instance.GetAllPrefs();
            }
            return instance;
        }
    }

    /// <summary>
    /// Values are cast straight from the stored ints, so they depend on the enum numbering staying
    /// the same.
    /// </summary>
    void GetAllPrefs()
    {
        if (PlayerPrefs.HasKey(Game_BGMusicState))
        {
            bgMusicState = (AudioState)PlayerPrefs.GetInt(Game_BGMusicState);
        }
        else
        {
            bgMusicState = AudioState.turnOn;
            PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
        }

        if (PlayerPrefs.HasKey(Game_SoundEffectState))
        {
            soundEffectState = (AudioState)PlayerPrefs.GetInt(Game_SoundEffectState);
        }
        else
        {
            soundEffectState = AudioState.turnOn;
            PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
        }

        if (PlayerPrefs.HasKey(Game_ReviewState))
        {
            reviewState = (ReviewState)PlayerPrefs.GetInt(Game_ReviewState);
        }
        else
        {
            reviewState = ReviewState.Off;
            PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
        }
    }

    //更改bg状态
    public void ChangeBgMusicState()
    {
        // Flips between on and off; CheckBGMusicState then sets the volume to 0 when off, or
        // restores the last remembered volume when on.
        if (bgMusicState == AudioState.turnOn)
        {
            bgMusicState = AudioState.turnOff;
        }
        else
        {
            bgMusicState = AudioState.turnOn;
        }

        PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);

        // Instance creates the music controller if none exists, and that controller's Setup reads
        // this singleton back.
        BackgroundMusicController.Instance.CheckBGMusicState();
    }
  
    //更改游戏音效状态
    public void ChangeSoundEffectState()
    {
        if (soundEffectState == AudioState.turnOn)
        {
            soundEffectState = AudioState.turnOff;
        }
        else
        {
            soundEffectState = AudioState.turnOn;

        }
        Debug.Log(soundEffectState);
        PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);

        EffectMusicController.Instance.CheckSoundEffectState();
    }

    //更改点评状态
    public void ChangeReviewState()
    {
        // One-way: once the state is On, further calls change nothing, so the review state never
        // returns to Off here.
        if (reviewState == ReviewState.Off)
        {
            reviewState = ReviewState.On;
            PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
        }

    }

}
