/*
 * Tests that start the game as a fresh process, drive it through Player.Command lines and public
 * static members, and check scene objects, sprite names, timers and console lines. Every test
 * shares static game state and one redirected console, so parallel runs are turned off. Each test
 * class instance writes all console output into a single buffer. Do runs commands and fails on any
 * printed exception, and Said drains that buffer line by line. Until and Catch are built on Do:
 * they step time in 0.02 waits until a condition holds or the hook has hit a chosen fish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh on the game scene, as a first run would, and plays it with
/// typed commands or public calls, then reads what the player would see and what reached the
/// Android side.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Prefix of every printed call on the analytics agent class; several tests keep only the lines
    /// that start with it.
    /// </summary>
    const string agent = "com.umeng.analytics.game.UMGameAgent.";
    /// <summary>
    /// Holds all console output. Do reads from an offset into it, and Said empties it after
    /// reading.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own output buffer and
    /// starts on a deleted prefs file.
    /// </summary>
    public GameTests()
    {
        // The prefs file must be gone before the restart, or values saved by an earlier test would
        // be read back.
        File.Delete("PlayerPrefs.txt");
        // Output is redirected before the restart so that the launch lines are captured; the first
        // test depends on them.
        Console.SetOut(output);
        Restart("Game");
    }

    // A new process: the prefs file is read again and no settings are loaded yet.
    static void Restart(string scene)
    {
        // Sets the private static field named instance to null, dropping the settings object kept
        // from the previous run.
        typeof(PlayerPrefsController).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Player.Start(scene);
    }

    void Do(params string[] lines)
    {
        // Only output printed by these commands is checked, so earlier text cannot fail this call.
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines) Player.Command(line);
        // An exception that only shows up as printed text still fails the test.
        Assert.DoesNotContain("Exception: ", output.ToString().Substring(from));
    }

    // The lines printed since the last call.
    string[] Said()
    {
        // Every printed line ends in '\n', so splitting leaves an empty last element.
        string[] lines = output.ToString().Split('\n');
        output.GetStringBuilder().Clear();
        // Drops that last element: "a\nb\n" gives {"a","b"}, and an empty buffer gives no lines at
        // all.
        return lines[..^1];
    }

    void Until(Func<bool> done)
    {
        // Tries at most 10000 waits of 0.02, which is 200 in total, then fails if the condition
        // still does not hold.
        for (int i = 0; i < 10000 && !done(); i++) Do("wait 0.02");
        Assert.True(done());
    }

    static GameObject Find(string name) { return GameObject.Find(name); }

    static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

    static string Sprite(GameObject o) { return o.GetComponent<tk2dBaseSprite>().spriteName; }

    static string Digits(GameObject display)
    {
        // Reads children "1" to "4" in order, keeps only the active ones and joins their sprite
        // names with spaces. Per the tests, digits 1 to 9 draw as 15 to 23 and 0 draws as 24.
        return string.Join(" ", "1234".Select(c => display.transform.Find(c.ToString()).gameObject).Where(d => d.activeInHierarchy).Select(Sprite));
    }

    /// <summary>
    /// ToArray takes a snapshot, so fish destroyed later still appear in a result taken earlier.
    /// </summary>
    static IEnumerable<GameObject> Fish() { return World.objects.Where(o => o.tag.StartsWith("fish")).ToArray(); }

    // With no fish near the hook, moves it under the next fish to come down until one with this tag is hit.
    GameObject Catch(string tag)
    {
        for (int i = 0; i < 40; i++)
        {
            // Waits until no fish has y between -4.5 and -1.5, so an old fish cannot be mistaken
            // for a new hit.
            Until(() => !Fish().Any(f => Math.Abs(f.transform.position.y + 3) < 1.5f));
            // The lowest fish still above -1.5 is the next one to reach the hook. First throws if
            // none is present.
            GameObject fish = Fish().Where(f => f.transform.position.y > -1.5f).OrderBy(f => f.transform.position.y).First();
            // Turns world x back into a pointer x as 320 + 120·x, so a fish at x = 1 gives mouse
            // 440.
            Do("mouse " + (fish.transform.position.x * 120 + 320) + " 480");
            // A hit fish fades: a good one drops to alpha 0 and a bad one to 0.4.
            Until(() => fish.GetComponent<tk2dSprite>().color.a < 1);
            // A fish with the other tag has still been hit and counted, and the loop simply tries
            // again.
            if (fish.tag == tag) return fish;
        }
        throw new Exception("no " + tag + " came down");
    }

    [Fact]
    public void LaunchOpensTheStartScreenPlaysMusicAndStartsAnalyticsAndSharing()
    {
        // GameObject.Find returns only active objects, so Null here means hidden.
        Assert.NotNull(Find("StartSence"));
        Assert.Null(Find("GameSence"));
        AudioSource music = BackgroundMusicController.Instance.audioSrc;
        Assert.Equal(("bgmusic", true, true, 0.4f), (music.clip.name, music.loop, music.isPlaying, music.volume));
        Assert.True(PlayerPrefs.HasKey("score"));
        // Only the lines that start with "com." or "activity." are kept, and their order must
        // match.
        Assert.Equal(new[] {
            agent + "init(activity)",
            agent + "startLevel(Game)",
            agent + "onResume(activity, YOUR_UMENG_APP_KEY, 360)",
            "activity.initShare(YOUR_UMENG_APP_KEY, 分享标题, 分享内容, http://www.brivitra.example, true, true, true)" },
            Said().Where(l => l.StartsWith("com.") || l.StartsWith("activity.")));
    }

    [Fact]
    public void StartButtonBeginsARoundWithSixLivesAndThirtySeconds()
    {
        Do("click StartButton");
        Assert.Null(Find("StartSence"));
        // Counts Life1 to Life6 that are active.
        Assert.Equal(("30", 0, 6), (Text("timer"), main.score, "123456".Count(i => Find("Life" + i) != null)));
    }

    [Fact]
    public void FishComeFromTheTopAreaEveryHalfSecondAndGoFourSecondsLater()
    {
        // The first fish must not appear before 0.98.
        Do("click StartButton", "wait 0.98");
        Assert.Empty(Fish());
        Do("wait 0.04");
        GameObject first = Fish().Single();
        Do("wait 0.5");
        Assert.Equal(2, Fish().Count());
        Assert.True(first.transform.position.y < Fish().Last().transform.position.y);
        // New fish start near y = 4 and sink, which is why the first fish is lower.
        Assert.InRange(Fish().Last().transform.position.y, 3.9f, 4);
        foreach (GameObject fish in Fish())
        {
            string kind = fish.tag.Substring(4);
            // The tag's fifth character onward is the kind: kind 1 uses sprite yu1 at scale 1.5,
            // and any other kind uses scale 1.
            Assert.Equal(("yu" + kind, kind == "1" ? 1.5f : 1f), (Sprite(fish), fish.transform.localScale.x));
            Assert.InRange(fish.transform.position.x, -1.8f, 1.81f);
            Assert.InRange(fish.transform.eulerAngles.z, 0, 360);
        }
        // The first fish appeared between 0.98 and 1.02. It still exists at 4.97 and is gone by
        // 5.07, a life of about four seconds.
        Do("wait 3.45");
        // Unity's overloaded == treats a destroyed object as null, which Assert.NotNull would not
        // do.
        Assert.True(first != null);
        Do("wait 0.1");
        Assert.True(first == null);
    }

    [Fact]
    public void HookFollowsThePointerOnlyWithinItsRange()
    {
        Do("click StartButton", "mouse 480 480", "wait 0.02");
        // Mouse 480 maps to (480 − 320) / 120 = 1.333.
        Assert.Equal(1.333f, Find("hook").transform.position.x, 3);
        // Mouse 20 would map to −2.5, which is out of range, so the hook stays at 1.333 and is not
        // moved to the edge.
        Do("mouse 20 480", "wait 0.02");
        Assert.Equal(1.333f, Find("hook").transform.position.x, 3);
    }

    [Fact]
    public void GoodFishScoresBlinksTheScoreAndIsEaten()
    {
        Do("click StartButton", "wait 1.7");
        GameObject fish = Catch("fish1");
        // The score display stays hidden at first and shows after 0.1, drawing "15", which is
        // digit 1.
        Assert.Equal((1, 0f), (main.score, fish.GetComponent<tk2dSprite>().color.a));
        Assert.Null(Find("scoreSence"));
        Assert.Equal("eating", Find("play").GetComponent<tk2dSpriteAnimator>().clip);
        Do("wait 0.1");
        Assert.Equal("15", Digits(Find("scoreSence")));
        Do("wait 0.36");
        Assert.Equal("waiteat", Find("play").GetComponent<tk2dSpriteAnimator>().clip);
    }

    [Fact]
    public void BadFishIsKnockedAwayShakesTheCameraAndEverySecondOneCostsALife()
    {
        Do("click StartButton", "wait 1.7");
        // The first bad fish only fades to 0.4 and every life is kept; the second one costs a
        // life.
        GameObject first = Catch("fish2");
        Assert.Equal((0.4f, 6), (first.GetComponent<tk2dSprite>().color.a, timeGo.nowXIN));
        GameObject fish = Catch("fish2");
        Assert.Equal(5, timeGo.nowXIN);
        Assert.Null(Find("Life6"));
        Do("wait 0.04");
        // The camera's z angle is off zero during the shake and returns exactly to 0 once it ends.
        Assert.NotEqual(0f, Find("tk2dCamera").transform.eulerAngles.z);
        Do("wait 0.08");
        Assert.Equal(0f, Find("tk2dCamera").transform.eulerAngles.z);
        Do("wait 0.9");
        // About a second later the knocked fish is 3 to 5 units sideways from the hook.
        Assert.InRange(Math.Abs(fish.transform.position.x - Find("hook").transform.position.x), 3, 5);
    }

    [Fact]
    public void CountdownFlashesAtTheEndThenCostsALifeSpeedsUpAndRestarts()
    {
        Do("click StartButton", "wait 0.02");
        // With rate 1000, no fish comes down during the test, so no catch can change lives or
        // score.
        main.Instance.changeOutRate(1000);
        Do("wait 1");
        Assert.Equal("29", Text("timer"));
        Until(() => Text("timer") == "4");
        Assert.Equal(0.9f, Find("backpic").GetComponent<tk2dSprite>().color.a);
        Until(() => Text("timer") == "0");
        Do("wait 0.02");
        Assert.Equal(("30", 5), (Text("timer"), timeGo.nowXIN));
        // Each lost life raises the time scale, here to 1.6.
        Assert.Equal(1.6f, Time.timeScale, 5);
        Assert.Null(Find("Life6"));
        Assert.Null(Find("EndSence"));
        // Waits advance scaled time: 0.7 at scale 1.6 is 1.12 game seconds, enough for the timer
        // to tick to 29.
        Do("wait 0.7");
        Assert.Equal("29", Text("timer"));
    }

    [Fact]
    public void GameOverSavesABeatenBestAndTheEndScreenSharesAndRestarts()
    {
        Do("click StartButton", "wait 1.7");
        Catch("fish1");
        main.Instance.changeOutRate(1000);
        Until(() => Find("EndSence") != null);
        // The one good catch, plus any other fish hit on the way, keeps the score at one digit.
        Assert.InRange(main.score, 1, 9);
        Assert.Equal((0, main.score), (timeGo.nowXIN, PlayerPrefs.GetInt("score")));
        // A one-digit score n draws as the single sprite 14 + n.
        string digit = (14 + main.score).ToString();
        Assert.Equal((digit, digit), (Digits(Find("score")), Digits(Find("topscore"))));
        // Clears the buffer so that only the share output is compared.
        Said();
        Do("click Share");
        Assert.Equal(new[] { "Share", "end share", "", "activity.openShare(My score: " + main.score + ", )" }, Said());
        Do("click Restart");
        Assert.Null(Find("EndSence"));
        // Restart resets the timer, the score and a time scale that was raised by the lost lives.
        Assert.Equal(("30", 0, 1f), (Text("timer"), main.score, Time.timeScale));
    }

    [Fact]
    public void BestIsKeptUnlessBeatenANegativeBestShowsZeroAndToMuneGoesToTheStartScreen()
    {
        PlayerPrefs.SetInt("score", 12);
        Do("click StartButton", "wait 0.02");
        main.Instance.changeOutRate(1000);
        Until(() => Find("EndSence") != null);
        // No fish was caught, so the stored best of 12 stays and shows as digits 1 and 2.
        Assert.Equal((12, "15 16"), (PlayerPrefs.GetInt("score"), Digits(Find("topscore"))));
        PlayerPrefs.SetInt("score", -5);
        // Turning the end screen off and on makes it draw the best again from prefs.
        buttonManager.Instance.EndSence.SetActive(false);
        buttonManager.Instance.EndSence.SetActive(true);
        // A negative best draws as a single 0.
        Assert.Equal("24", Digits(Find("topscore")));
        Do("click ToMune");
        Assert.NotNull(Find("StartSence"));
        Assert.Null(Find("EndSence"));
    }

    [Theory]
    [InlineData(7, "21")]
    [InlineData(40, "18 24")]
    [InlineData(305, "17 24 19")]
    [InlineData(1289, "15 16 22 23")]
    public void ScoreDisplaysDrawOneToFourDigitsAndHideTheRest(int number, string sprites)
    {
        // The end screen must be active, because Find cannot see inactive objects.
        GameObject end = buttonManager.Instance.EndSence;
        end.SetActive(true);
        GameObject score = Find("score"), best = Find("topscore");
        // Drawing 1289 first turns all four digits on, so each case also checks that unused digits
        // are hidden again.
        score.GetComponent<gameEnd>().showScore(score, 1289);
        best.GetComponent<topscore>().showScore(best, 1289);
        score.GetComponent<gameEnd>().showScore(score, number);
        best.GetComponent<topscore>().showScore(best, number);
        Assert.Equal((sprites, sprites), (Digits(score), Digits(best)));
    }

    [Fact]
    public void HelpStopsTimeUntilItIsTapped()
    {
        // With the time scale at 0, a wait of 2 brings no fish.
        Do("click StartButton", "click help", "wait 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Fish());
        Assert.Null(Find("GameSence"));
        Do("click HelpSence");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("HelpSence"));
        Assert.NotNull(Find("GameSence"));
    }

    [Fact]
    public void MusicButtonPausesAndResumesTheMusicAndSwapsItsIcon()
    {
        AudioSource music = BackgroundMusicController.Instance.audioSrc;
        Do("click MusicButten");
        // ButtonGraphic's sprite follows the music state.
        Assert.Equal((false, "sound_off"), (music.isPlaying, Sprite(Find("ButtonGraphic"))));
        Do("click MusicButten");
        Assert.Equal((true, "sound_on"), (music.isPlaying, Sprite(Find("ButtonGraphic"))));
    }

    [Fact]
    public void FeedbackButtonOpensFeedback()
    {
        Said();
        Do("click FeedBackButton");
        Assert.Equal(new[] { "FeedBackButtonClick", "activity.ShowFeedback()" }, Said());
    }

    [Fact]
    public void PauseAndResumeReachAnalyticsAndQuitKeepsSettingsAndBestForTheNextStart()
    {
        Said();
        // Launch output was cleared above, so the expected lines start with this resume.
        Do("resume", "pause", "resume");
        PlayerPrefsController.Instance.ChangeBgMusicState();
        PlayerPrefs.SetInt("score", 7);
        Do("quit");
        Assert.Equal(new[] { agent + "onResume(activity, YOUR_UMENG_APP_KEY, 360)", agent + "onPause(activity)", agent + "onResume(activity, YOUR_UMENG_APP_KEY, 360)", agent + "onKillProcess(activity)" },
            Said().Where(l => l.StartsWith(agent)));
        Restart("Game");
        // Settings and best come back from the prefs file after the restart, and music that was
        // turned off starts at volume 0.
        Assert.Equal((AudioState.turnOff, 7, 0f), (PlayerPrefsController.Instance.bgMusicState, PlayerPrefs.GetInt("score"), BackgroundMusicController.Instance.audioSrc.volume));
        PlayerPrefsController.Instance.ChangeBgMusicState();
        // Turning music on after a restart gives 0.3, not the 0.4 seen in
        // AudioSettingsStartOnAndToggleSaveAndApplyAtOnce.
        Assert.Equal(0.3f, BackgroundMusicController.Instance.audioSrc.volume);
    }

    [Fact]
    public void DemoButtonsShareGiveFeedbackAndPayGetsTheUnpaidAnswer()
    {
        Restart("Demo");
        Said();
        // Pay prints its request and then the failure answer.
        Do("click Share", "click Feedback", "click MMPay");
        Assert.Equal(new[] { "标题", "activity.openShare(分享内容, 标题)", "activity.ShowFeedback()", "activity.purchases(YOUR_MM_PAY_CODE)", "PayFailed: unpaid" }, Said());
    }

    [Fact]
    public void AudioSettingsStartOnAndToggleSaveAndApplyAtOnce()
    {
        PlayerPrefsController settings = PlayerPrefsController.Instance;
        AudioSource music = BackgroundMusicController.Instance.audioSrc, effects = EffectMusicController.Instance.GetComponent<AudioSource>();
        // First-run defaults, each written to prefs at once.
        Assert.Equal((AudioState.turnOn, AudioState.turnOn, ReviewState.Off), (settings.bgMusicState, settings.soundEffectState, settings.reviewState));
        Assert.True(new[] { "Game_BGMusicState", "Game_SoundEffectState", "Game_ReviewState" }.All(PlayerPrefs.HasKey));
        settings.ChangeBgMusicState();
        // turnOff is stored as 1 and mutes; turnOn is stored as 0.
        Assert.Equal((1, 0f), (PlayerPrefs.GetInt("Game_BGMusicState"), music.volume));
        settings.ChangeBgMusicState();
        Assert.Equal((0, 0.4f), (PlayerPrefs.GetInt("Game_BGMusicState"), music.volume));
        Assert.Equal(0.5f, effects.volume);
        settings.ChangeSoundEffectState();
        Assert.Equal((1, 0f), (PlayerPrefs.GetInt("Game_SoundEffectState"), effects.volume));
        settings.ChangeSoundEffectState();
        Assert.Equal((0, 0.5f), (PlayerPrefs.GetInt("Game_SoundEffectState"), effects.volume));
        settings.ChangeReviewState();
        settings.ChangeReviewState();
        Assert.Equal((ReviewState.On, 1), (settings.reviewState, PlayerPrefs.GetInt("Game_ReviewState")));
    }

    [Fact]
    public void MusicGoesOnForTheSameClipAndEffectsPlayOnceAtTheCamera()
    {
        BackgroundMusicController music = BackgroundMusicController.Instance;
        AudioClip bgmusic = music.audioSrc.clip, other = new AudioClip { name = "other" };
        Do("wait 1");
        // Playing the clip already loaded keeps its position, so time is still at least 1.
        music.Play(bgmusic);
        Assert.True(music.audioSrc.time >= 1);
        // A different clip starts from time 0.
        music.Play(other);
        Assert.Equal((other, 0f), (music.audioSrc.clip, music.audioSrc.time));
        music.transform.position = new Vector3(5, 5, 5);
        music.ChangePosition();
        Assert.Equal(-10f, music.transform.position.z);
        EffectMusicController effects = EffectMusicController.Instance;
        effects.PlayButtonAudio();
        Assert.Equal("button_click", effects.GetComponent<AudioSource>().lastOneShot.name);
        effects.Play(other);
        Assert.Equal((other, -10f), (effects.GetComponent<AudioSource>().lastOneShot, effects.transform.position.z));
    }

    [Fact]
    public void TuningChangesTheFishRateAndTheShownTime()
    {
        Do("click StartButton", "wait 0.02");
        // With rate 2, fish come about every two seconds: the first appears between 1.98 and 2.02
        // after this call.
        main.Instance.changeOutRate(2);
        Do("wait 1.98");
        Assert.Empty(Fish());
        Do("wait 0.04");
        Assert.Single(Fish());
        Do("wait 2");
        Assert.Equal(2, Fish().Count());
        timeGo timer = timeGo.Instance;
        int shown = int.Parse(Text("timer"));
        // The test expects TimeAdd(25) to raise the shown number by 2.
        timer.TimeAdd(25);
        Assert.Equal((shown + 2).ToString(), Text("timer"));
        timer.Timeless();
        timer.TimeSave();
        Assert.Equal((shown.ToString(), shown), (Text("timer"), timer.timesave));
    }

    [Fact]
    public void SdkCallsReachTheActivityAndTheAgentWithTheirArgumentsInOrder()
    {
        Said();
        // A share without a title prints an empty line before the call, and one with a title
        // prints the title first.
        EasySDK.CallShare("c");
        EasySDK.CallShare("c", "t");
        EasySDK.CallFeedBack();
        EasySDK.CallPurchases("p");
        EasySDK.Instance.ShareCallBackSuccess();
        EasySDK.Instance.ShareCallBackFailed();
        EasySDK.Instance.PaySuccess("p");
        UmengController.InitUmeng("k");
        UmengController.UMGameAgentInit();
        UmengController.onResume();
        UmengController.onResume("k", "ch");
        UmengController.onPause();
        UmengController.onKillProcess();
        UmengController.UmengFeedBack();
        SocialSdkController.InitSocial("k", "t", "c", "u", true, false, true);
        SocialSdkController.OpenShare("c");
        SocialSdkController.OpenShare("c", "t");
        SSWPlatform.InitSSW("id", "s");
        SSWPlatform.ReportScore("9");
        SSWPlatform.ShowRank();
        SSWPlatform.ShowRank(true);
        SSWPlatform.ShowRank(false, "week");
        // Lists every printed line in order, including the one printed by each callback.
        Assert.Equal(new[] {
            "", "activity.openShare(c, )", "t", "activity.openShare(c, t)", "activity.ShowFeedback()",
            "activity.purchases(p)", "PayFailed: unpaid", "UnityShareCallBackSuccess", "UnityShareCallBackFailed", "PaySuccessp",
            agent + "init(activity)", agent + "startLevel(Game)", agent + "init(activity)", agent + "onResume(activity)",
            agent + "onResume(activity, k, ch)", agent + "onPause(activity)", agent + "onKillProcess(activity)", "activity.ShowFeedback()",
            "activity.initShare(k, t, c, u, true, false, true)", "", "activity.openShare(c, )", "t", "activity.openShare(c, t)",
            "activity.SSWInit(id, s)", "activity.SSWUpdateScore(9)", "activity.SSWShowRank()", "activity.SSWShowRank(true)",
            "activity.SSWShowRank(false, week)" }, Said());
    }
}
