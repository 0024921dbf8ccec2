// Level select, the loading bar and the game screen's set-up.
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
    [Fact]
    public void LevelSelectShowsLocksPreviewAndMovesTheHighlightOnlyToOpenLevels()
    {
        // With levelID 3 and defaultLevelID 2, the preview starts on level 2 and level 2 carries
        // the onPress highlight; the lock sprites expected are Level_star for level 1, Unlock for
        // level 3 and lock for level 4, which is beyond levelID.
        Session s = new Session("levelID=3 defaultLevelID=2 1=1").Do("click btn_Play");
        Assert.Equal("images/2", s.Get<SpriteRenderer>("preview").sprite.name);
        Assert.Equal(74, s.Get("scrollview").transform.localPosition.y);
        Assert.Equal("Level_star", s.Get<UISprite>("level1/lock").spriteName);
        Assert.Equal("Unlock", s.Get<UISprite>("level3/lock").spriteName);
        Assert.Equal("lock", s.Get<UISprite>("level4/lock").spriteName);
        Assert.NotNull(s.Get("level2/onPress"));

        // Clicking an open level moves both the preview and the highlight and saves the level as
        // defaultLevelID; clicking level 4, beyond levelID, leaves the saved 3 in place.
        s.Do("click level3");
        Assert.Equal(("images/3", 3), (s.Get<SpriteRenderer>("preview").sprite.name, s.Pref("defaultLevelID")));
        Assert.Null(s.Get("level2/onPress"));
        Assert.NotNull(s.Get("level3/onPress"));
        s.Do("click level4");
        Assert.Equal(3, s.Pref("defaultLevelID"));
        s.Do("click btn_MainMenu");
        Assert.Equal("MainMenu", Driver.SceneName);
    }

    [Fact]
    public void PlayLogsStartLevelAndTheBarFillsBeforeTheGameOpens()
    {
        // With nothing seeded, the level played is 1, and the game first switches to the
        // LinkScence loading scene.
        Session s = new Session().Do("click btn_Play", "click btn_PlayGame");
        Assert.True(s.Logged("StartLevel 1"));
        Assert.Equal("LinkScence", Driver.SceneName);
        UISlider bar = s.Get<UISlider>("loadingBar");
        // After one second the bar is only part filled and the scene has not changed; by two
        // seconds it reads exactly 1 and playGame has loaded, so the game opens only after the bar
        // is full.
        s.Do("wait 1");
        Assert.InRange(bar.value, 0.5f, 0.97f);
        Assert.Equal("LinkScence", Driver.SceneName);
        s.Do("wait 1");
        Assert.Equal(1, bar.value);
        Assert.Equal("playGame", Driver.SceneName);
    }

    [Fact]
    public void GameScreenLoadsTheLevelAndLaysOutItsPropButtons()
    {
        Session s = new Session("levelID=4 introduction=1 defaultLevelID=2 tips=3");
        AndroidActivity.SetStorePaid(true);
        s.Do("click btn_RemoveADS", "click btn_Play", "click btn_PlayGame", "wait 3");
        // With defaultLevelID 2, the game screen holds a clone of level_2 as its levelGameObject.
        Assert.Equal("level_2(Clone)", UIPlayGame._getInstance.levelGameObject.name);
        // Prop buttons step 163 apart from -530, so jump sits at -367; btn_light sits two steps
        // plus 20 along, at -530 + 326 + 20 = -184, and shows tips 3 as "+3".
        Assert.Equal((-530f, "1"), (s.Get("noChangeDirection").transform.localPosition.x, s.Label("noChangeDirection/Label")));
        Assert.Equal((-367f, "2"), (s.Get("jump").transform.localPosition.x, s.Label("jump/Label")));
        Assert.Equal(-530 + 2 * 163 + 20, s.Get("btn_light").transform.localPosition.x);
        Assert.Equal("+3", s.Label("btn_light/Label"));
        // The paid RemoveADS purchase made on the menu keeps the button absent on the game screen
        // too.
        Assert.Null(s.Get("btn_RemoveADS"));
    }
}
