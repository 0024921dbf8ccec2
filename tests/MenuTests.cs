// Boot, main menu, settings, language, store, rate and share, back key, scenery, analytics sample.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLaunchWritesDefaultsAndMusicSurvivesSceneLoads()
    {
        // A first launch with no saved file writes levelID 2, tips 3 and defaultLevelID 1 and logs
        // a Start analytics event.
        Session s = new Session();
        Assert.Equal("MainMenu", Driver.SceneName);
        Assert.Equal((2, 3, 1), (s.Pref("levelID"), s.Pref("tips"), s.Pref("defaultLevelID")));
        Assert.Contains(Umeng.Analytics.Events, e => e.StartsWith("Start "));
        s.Do("click btn_Play");
        // After the scene change exactly one music clone exists and it is still playing, so the
        // load neither drops nor duplicates it.
        Assert.Single(Driver.Objects, o => o.name == "music(Clone)");
        Assert.True(Driver.Objects.First(o => o.name == "music(Clone)").GetComponent<AudioSource>().isPlaying);

        // A value written between launches survives a relaunch on the same file, and the defaults
        // do not overwrite it: levelID stays 7 and defaultLevelID stays 1.
        PlayerPrefs.SetInt("levelID", 7);
        new Session(file: s.PrefsFile);
        Assert.Equal((7, 1), (PlayerPrefs.GetInt("levelID"), PlayerPrefs.GetInt("defaultLevelID")));
    }

    [Fact]
    public void MenuShowsSavedStateHidesBoughtRemoveAdsAndAsksForInterstitial()
    {
        // music=1 reads as off and unset sound reads as on; the paid purchase persists in the
        // file, so the relaunch hides btn_RemoveADS while still requesting an interstitial.
        Session s = new Session("levelID=2 music=1");
        AndroidActivity.SetStorePaid(true);
        s = new Session(file: s.Do("click btn_RemoveADS").PrefsFile);
        Assert.Equal("musicOff", s.Sprite("btn_Music"));
        Assert.Equal("soundOn", s.Sprite("btn_Sound"));
        Assert.Null(s.Get("btn_RemoveADS"));
        Assert.Contains("showInterstitial", AndroidActivity.Calls);
    }

    [Fact]
    public void MusicButtonPausesSavesAndIsReadBackOnNextLaunch()
    {
        // Pausing stops the clip and writes music=1; a relaunch shows that state in the game's
        // option panel, and switching it on there plays again and writes 0.
        Session s = new Session().Do("click btn_Music");
        AudioSource music = Driver.Objects.First(o => o.name == "music(Clone)").GetComponent<AudioSource>();
        Assert.Equal(("musicOff", false, 1), (s.Sprite("btn_Music"), music.isPlaying, s.Pref("music")));

        s = new Session(file: s.PrefsFile).Do("click btn_Play", "click btn_PlayGame", "wait 3", "click btn_gameOption0");
        Assert.Equal("musicOff", s.Sprite("btn_Music"));
        s.Do("click btn_Music");
        music = Driver.Objects.First(o => o.name == "music(Clone)").GetComponent<AudioSource>();
        Assert.Equal(("musicOn", true, 0), (s.Sprite("btn_Music"), music.isPlaying, s.Pref("music")));
    }

    [Fact]
    public void SoundButtonIsSavedAndSilencesTheLoseSound()
    {
        // sound=1 means off; the last AudioSource on the music clone is the lose sound, which
        // starting and stopping the cube plays only while sound is on.
        Session s = Session.InGame(1).Do("click btn_gameOption0", "click btn_Sound");
        Assert.Equal(("soundOff", 1), (s.Sprite("btn_Sound"), s.Pref("sound")));
        s.Do("click btn_closeGameOption0", "wait 1");
        AudioSource lose = Driver.Components(Driver.Objects.First(o => o.name == "music(Clone)")).OfType<AudioSource>().Last();
        s.Do("click btn_StartUP", "click btn_Stop");
        Assert.False(lose.isPlaying);
        s.Do("click btn_gameOption0", "click btn_Sound", "click btn_StartUP", "click btn_Stop");
        Assert.Equal(("soundOn", 0), (s.Sprite("btn_Sound"), s.Pref("sound")));
        Assert.True(lose.isPlaying);
    }

    [Fact]
    public void OptionPanelHidesOnlyWhenTheClosingTweenEndsAndReopeningKeepsIt()
    {
        // The panel reaches full scale within a second; after closing it is still found until its
        // tween has run, and opening again makes it findable once more.
        Session s = new Session().Do("click btn_Option", "wait 1");
        Assert.Equal(new Vector3(1, 1, 1), s.Get("optionPanel").transform.localScale);
        s.Do("click closeOption");
        Assert.NotNull(s.Get("optionPanel"));
        s.Do("wait 1");
        Assert.Null(s.Get("optionPanel"));
        s.Do("click btn_Option", "wait 1");
        Assert.NotNull(s.Get("optionPanel"));
    }

    [Theory]
    [InlineData("ja-JP", "title_J", "キューブを出口へ導こう")]
    [InlineData("fr-FR", "title_F", "Guide the cube to the exit")]
    public void TitleAndTextFollowTheSystemLanguage(string culture, string title, string text)
    {
        // The UI culture is swapped and restored in finally, because systemLanguage reads it and
        // later tests would otherwise see the changed language.
        CultureInfo was = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            Session s = new Session();
            // French has its own title sprite but gets the English welcome text.
            Assert.Equal((title, text), (s.Get<UISprite>("title").spriteName, s.Label("welcome")));
        }
        finally
        {
            CultureInfo.CurrentUICulture = was;
        }
    }

    [Fact]
    public void RateAndShareAskTheActivity()
    {
        new Session().Do("click btn_Rate", "click btn_Share");
        // Skip(1) leaves out the one activity call made before any button is clicked, so only rate
        // then share are compared, in that order.
        Assert.Equal(new[] { "rate", "share" }, AndroidActivity.Calls.Skip(1));
    }

    [Fact]
    public void BackKeyAsksForTheExitDialog()
    {
        // Escape arrives as a key press and should make the activity show its exit dialog and
        // print 11111111.
        Session s = new Session().Do("key Escape");
        Assert.Contains("showExit", AndroidActivity.Calls);
        Assert.True(s.Printed("11111111"));
    }

    [Fact]
    public void SceneryScrollsWrapsSpinsDriftsAndKeeps16By9()
    {
        Session s = new Session();
        Material water = s.Get<MeshRenderer>("background").material;
        // In one second the sun turns 200 degrees and the water offset rises by 0.5, checked to 1
        // and 2 decimals; after the next second the offset has wrapped below 0.1 and the cloud is
        // gone.
        float start = s.Get("sun").transform.localEulerAngles.z, offset = water.GetTextureOffset("_MainTex").y;
        s.Do("wait 1");
        Assert.Equal(200, s.Get("sun").transform.localEulerAngles.z - start, 1);
        Assert.Equal(offset + 0.5f, water.GetTextureOffset("_MainTex").y, 2);
        s.Do("wait 1");
        Assert.Null(s.Get("cloud"));
        Assert.True(water.GetTextureOffset("_MainTex").y < 0.1f);
        // 1.77777 is the 16:9 aspect expected of the main camera.
        Assert.Equal(1.77777f, s.Get<Camera>("Main Camera").aspect);
    }

    [Fact]
    public void AnalyticsSampleButtonsLogTheirEvents()
    {
        // Each button in the Example scene logs its event with the placeholder level name, and the
        // FinishLevel one is also printed with an analytics prefix.
        Session s = new Session(scene: "Example").Do("click StartLevel", "click FinishLevel");
        Assert.True(s.Logged("StartLevel your level name") && s.Logged("FinishLevel your level name"));
        Assert.True(s.Printed("analytics: FinishLevel your level name"));
    }
}
