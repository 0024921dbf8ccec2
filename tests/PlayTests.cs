// Choosing and placing props, running the cube, winning, falling, stopping, hints and tutorial.
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Each level script selects a prop button with "click" and then taps board tiles by x and z;
    /// the game tests below replay these scripts to build a winning layout before pressing start.
    /// </summary>
    static readonly string[] Level1 = { "click changeDirection", "tap 0 2", "tap 1 2" };
    static readonly string[] Level2 = { "click noChangeDirection", "tap 0 2", "tap 1 2", "click jump", "tap 1 4", "tap 1 6" };
    static readonly string[] Level3 = { "click split", "tap 1 0", "tap 1 1", "click clockWiseWhirl", "tap 4 0", "click anticlockWiseWhirl", "tap 4 -2" };

    /// <summary>
    /// Returns the first spawned copy of the named prop, or null when none exists; the jump test
    /// below uses Where instead because a jump pair spawns two copies.
    /// </summary>
    static GameObject Prop(string name) { return Driver.Objects.FirstOrDefault(o => o.name == name + "(Clone)"); }

    [Fact]
    public void PropButtonRisesWhenChosenAndLowersOnSecondTapOrAnother()
    {
        // The one-second waits come before each height check, so the checks read where the button
        // settles.
        Session s = Session.InGame(2).Do("click noChangeDirection", "wait 1");
        Assert.True(s.Selected("noChangeDirection"));
        // A chosen button sits at -284, 20 units above the -304 resting height checked after
        // another button takes over.
        Assert.Equal(-284, s.Get("noChangeDirection").transform.localPosition.y);
        s.Do("click jump", "wait 1");
        Assert.False(s.Selected("noChangeDirection"));
        Assert.Equal(-304, s.Get("noChangeDirection").transform.localPosition.y);
        Assert.True(s.Selected("jump"));
        s.Do("click jump");
        Assert.False(s.Selected("jump"));
        // Level 2 leaves changeDirection unselected when clicked, so not every prop button can be
        // chosen on every level.
        s.Do("click changeDirection");
        Assert.False(s.Selected("changeDirection"));
    }

    [Fact]
    public void ArrowIsPlacedThroughThePickerAndCancelledByAnotherTile()
    {
        // An arrow needs two taps: the first removes tile "0_2" and moves the direction picker to
        // (0, 1, 2), one unit above that tile, before any prop exists.
        Session s = Session.InGame(1).Do("click changeDirection", "tap 0 2");
        Assert.Null(s.Get("0_2"));
        Assert.Equal(new Vector3(0, 1, 2), s.Get("VirtualDirectionKey").transform.position);
        // Tapping an unrelated tile cancels the pending arrow, restores tile "0_2" and spawns
        // nothing.
        s.Do("tap 2 2");
        Assert.NotNull(s.Get("0_2"));
        Assert.Null(Prop("changeDirection"));

        // Tapping tile 1 2, one step along +x from the arrow tile, gives the "right" tag and a 90
        // degree turn, spends the only arrow (label "0"), deselects the button and parks the
        // picker at x = -27.
        s.Do("tap 0 2", "tap 1 2");
        Assert.Equal("changeDirection_right", Prop("changeDirection").tag);
        Assert.Equal(90, Prop("changeDirection").transform.localEulerAngles.y);
        Assert.Equal("0", s.Label("changeDirection/Label"));
        Assert.False(s.Selected("changeDirection"));
        Assert.Equal(-27, s.Get("VirtualDirectionKey").transform.position.x);
    }

    [Fact]
    public void NoClickWoodTakesNoProp()
    {
        // Tile 1 3 takes no prop, so the tile stays and no copy is spawned.
        Session s = Session.InGame(2).Do("click noChangeDirection", "tap 1 3");
        Assert.NotNull(s.Get("1_3"));
        Assert.Null(Prop("noChangeDirection"));
    }

    [Fact]
    public void WhirlIsPlacedAtOnceAndReleasesItsButtonAtZero()
    {
        // A whirl is placed by a single tap with no picker step; its count drops to "0" and the
        // button is released in the same step.
        Session s = Session.InGame(3).Do("click clockWiseWhirl", "tap 4 0");
        Assert.Equal(("clockWiseWhirl", "0"), (Prop("clockWiseWhirl").tag, s.Label("clockWiseWhirl/Label")));
        Assert.Null(s.Get("4_0"));
        Assert.False(s.Selected("clockWiseWhirl"));
    }

    [Fact]
    public void JumpPairLinksBothEndsAndCostsOneEachTap()
    {
        // Each end of a jump pair costs one: the label goes 2 to 1 to 0.
        Session s = Session.InGame(2).Do("click jump", "tap 1 4");
        Assert.Equal("1", s.Label("jump/Label"));
        s.Do("tap 1 6");
        Assert.Equal("0", s.Label("jump/Label"));
        // Both ends point at each other, and each jumpTO is the other end's tile at height 0.5,
        // e.g. the end whose jumpTO is (1, 0.5, 6) sits on tile 1 4.
        propControl[] ends = Driver.Objects.Where(o => o.name == "jump(Clone)").Select(o => o.GetComponent<propControl>()).ToArray();
        Assert.Equal(ends[1].gameObject, ends[0].target);
        Assert.Equal(ends[0].gameObject, ends[1].target);
        Assert.Equal(new Vector3(1, 0.5f, 6), ends[0].jumpTO);
        Assert.Equal(new Vector3(1, 0.5f, 4), ends[1].jumpTO);
    }

    [Fact]
    public void TappingAPlacedJumpRemovesThePairAndRefundsBoth()
    {
        // The fourth command taps the already placed end on 1 4; that removes both ends, brings
        // back tiles 1_4 and 1_6 and refunds the label to "2".
        Session s = Session.InGame(2).Do("click jump", "tap 1 4", "tap 1 6", "tap 1 4");
        Assert.Null(Prop("jump"));
        Assert.NotNull(s.Get("1_4"));
        Assert.NotNull(s.Get("1_6"));
        Assert.Equal("2", s.Label("jump/Label"));
    }

    [Fact]
    public void JumpTakenBackAfterOnlyItsFirstHalfRefundsOne()
    {
        // Tapping the lone first half again refunds its one jump and clears isClickJump, so no
        // unpaired end stays pending.
        Session s = Session.InGame(2).Do("click jump", "tap 1 4", "tap 1 4");
        Assert.Equal("2", s.Label("jump/Label"));
        Assert.False(UIPlayGame._getInstance.isClickJump);
    }

    [Fact]
    public void SolvedLevelRunsToTheExitAndWins()
    {
        // After one second the cube is at z = 2 heading +x, so it has turned at the arrow on tile
        // 0 2.
        Session s = Session.InGame(1, "levelID=2").Do(Level1).Do("click btn_StartUP", "wait 1");
        Assert.Equal((2f, Vector3.right), (s.Cubes.Single().transform.position.z, s.Cubes.Single()._forward));
        s.Do("wait 3");
        Assert.Equal("LEVEL 1", s.Label("LevelLabel"));
        Assert.True(s.Logged("FinishLevel 1"));
        // After the win the stored levelID reads 3 and the pref keyed "1" reads 1.
        Assert.Equal((3, 1), (s.Pref("levelID"), s.Pref("1")));
        Assert.Contains("DisplayInterstitial(104)", AndroidActivity.Calls);
        // A win also requests interstitial 104 and plays the "success" clip on the spawned music
        // object.
        Assert.Contains(Driver.Components(Driver.Objects.First(o => o.name == "music(Clone)")).OfType<AudioSource>(), a => a.clip.name == "success" && a.isPlaying);
    }

    [Fact]
    public void SideStepThenJumpResumeTheFirstDirection()
    {
        // At 1.5 seconds the cube has moved to x = 1 (checked to two decimal places) and faces +z
        // again.
        Session s = Session.InGame(2).Do(Level2).Do("click btn_StartUP", "wait 1.5");
        Assert.Equal(new Vector3(0, 0, 1), s.Cubes.Single()._forward);
        Assert.Equal(1, s.Cubes.Single().transform.position.x, 2);
        s.Do("wait 5");
        Assert.True(s.Logged("FinishLevel 2"));
        Assert.Equal(4, s.Pref("levelID"));
    }

    [Fact]
    public void SplitCopyPressesTheRedTriggerButCannotWinAtTheExit()
    {
        // Only the first three steps are used, so the split runs without whirls; at 1.2 seconds
        // there are two cubes and glass block tomingWood[0] is still untagged and solid.
        Session s = Session.InGame(3).Do(Level3.Take(3).ToArray()).Do("click btn_StartUP", "wait 1.2");
        GameObject glass = UIPlayGame._getInstance.tomingWood[0];
        Assert.Equal(2, s.Cubes.Count());
        Assert.Equal(("Untagged", "solid"), (glass.tag, glass.GetComponent<MeshRenderer>().material.name));
        // Four seconds later the run fails rather than finishes, and the glass has become
        // transparent with the "fallWood" tag.
        s.Do("wait 4");
        Assert.False(s.Logged("FinishLevel 3"));
        Assert.True(s.Logged("FailLevel 3"));
        Assert.Equal(("fallWood", "transparent"), (glass.tag, glass.GetComponent<MeshRenderer>().material.name));
    }

    [Fact]
    public void WhirlsTurnTheCubeToTheExit()
    {
        Session s = Session.InGame(3).Do(Level3).Do("click btn_StartUP", "wait 6");
        Assert.True(s.Logged("FinishLevel 3"));
        // Of the two cubes, only the one named "animation(Clone)" is checked; it ends at (5, 0.5,
        // -2).
        Assert.Equal(new Vector3(5, 0.5f, -2), s.Cubes.First(c => c.name == "animation(Clone)").transform.position);
    }

    [Fact]
    public void CubeFallsIntoAHoleAndTheRunFailsTwoSecondsLater()
    {
        // With no props the cube's animator is on "CubeFall" at 1.5 seconds; the failure is logged
        // only after two more seconds, and then no cube remains.
        Session s = Session.InGame(1).Do("click btn_StartUP", "wait 1.5");
        Assert.Equal("CubeFall", Driver.AnimatorClip(s.Cubes.Single().GetComponentInChildren<Animator>()));
        Assert.False(s.Logged("FailLevel 1"));
        s.Do("wait 2");
        Assert.True(s.Logged("FailLevel 1"));
        Assert.Empty(s.Cubes);
    }

    [Fact]
    public void StopRestoresTheBoardAndEveryFifthStopAsksForAnInterstitial()
    {
        Session s = Session.InGame(2).Do(Level2).Do("click btn_StartUP", "wait 1.2");
        // While running, lane tile 0_1 carries "fallWood"; stopping gives back "oneStep" and a
        // visible renderer, removes the cube and keeps both jump ends.
        GameObject lane = s.Get("0_1");
        Assert.Equal("fallWood", lane.tag);
        s.Do("click btn_Stop");
        Assert.Empty(s.Cubes);
        Assert.Equal("oneStep", lane.tag);
        Assert.True(lane.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(2, Driver.Objects.Count(o => o.name == "jump(Clone)"));
        // Four more start-and-stop rounds make five stops in all (1 + 4); the fifth requests
        // interstitial 104 and resets DisplayInterstitialCount to 0.
        for (int i = 0; i < 4; i++) s.Do("click btn_StartUP", "click btn_Stop");
        Assert.Contains("DisplayInterstitial(104)", AndroidActivity.Calls);
        Assert.Equal(0, s.Pref("DisplayInterstitialCount"));
    }

    [Fact]
    public void StopAfterAWinDoesNothing()
    {
        // After a win, Stop neither removes the cube nor counts toward the interstitial.
        Session s = Session.InGame(1).Do(Level1).Do("click btn_StartUP", "wait 4", "click btn_Stop");
        Assert.Single(s.Cubes);
        Assert.Equal(0, s.Pref("DisplayInterstitialCount"));
    }

    [Fact]
    public void NextLevelLoadsTheFollowingLevelAndBackGoesToSelect()
    {
        // Winning level 3 and pressing next stores defaultLevelID 4, loads "level_4(Clone)" with
        // tile 0_0 and prints no exception; the pause panel's back button then opens SelectLevel.
        Session s = Session.InGame(3).Do(Level3).Do("click btn_StartUP", "wait 6", "click btn_NextLevel", "wait 3");
        Assert.Equal((4, "level_4(Clone)"), (s.Pref("defaultLevelID"), UIPlayGame._getInstance.levelGameObject.name));
        Assert.NotNull(s.Get("0_0"));
        Assert.False(s.Printed("Exception"));
        s.Do("click btn_gameOption2", "click pausePanel/btn_BackSelectLevel");
        Assert.Equal("SelectLevel", Driver.SceneName);

        s = Session.InGame(1).Do(Level1).Do("click btn_StartUP", "wait 4");
        // With defaultLevelID forced to 60 before pressing next, the game opens SelectLevel
        // instead of loading another level.
        PlayerPrefs.SetInt("defaultLevelID", 60);
        s.Do("click btn_NextLevel");
        Assert.Equal("SelectLevel", Driver.SceneName);
    }

    [Fact]
    public void HintShowsTheSolutionOnceAndAPropButtonEndsIt()
    {
        // The hint spends one tip (3 to 2, label "+2"), shows "help", hides the three "close"
        // children, empties both prop counts and removes the placed prop; a second hint click
        // spends nothing.
        Session s = Session.InGame(2).Do("click noChangeDirection", "tap 0 2", "tap 1 2", "click btn_light");
        Transform level = UIPlayGame._getInstance.levelGameObject.transform;
        Assert.Equal((2, "+2"), (s.Pref("tips"), s.Label("btn_light/Label")));
        Assert.True(level.Find("help").gameObject.activeSelf);
        Assert.All(Enumerable.Range(0, 3), i => Assert.False(level.Find("close").GetChild(i).gameObject.activeSelf));
        Assert.Equal(("0", "0"), (s.Label("jump/Label"), s.Label("noChangeDirection/Label")));
        Assert.Null(Prop("noChangeDirection"));
        s.Do("click btn_light");
        Assert.Equal(2, s.Pref("tips"));

        // Choosing a prop button ends the hint: "help" hides, close child 0 shows and the counts
        // return to 2 jumps and 1 noChangeDirection.
        s.Do("click jump");
        Assert.False(level.Find("help").gameObject.activeSelf);
        Assert.True(level.Find("close").GetChild(0).gameObject.activeSelf);
        Assert.Equal(("2", "1"), (s.Label("jump/Label"), s.Label("noChangeDirection/Label")));
    }

    [Fact]
    public void WithoutHintsTheShopSlidesInAndCloses()
    {
        // With zero tips the hint button slides the shop to y = 0 and enables its collider;
        // closing slides it back to -800 and disables the collider.
        Session s = Session.InGame(2, "tips=0").Do("click btn_light", "wait 1");
        Assert.Equal(0, s.Get("tipsShop").transform.localPosition.y);
        Assert.True(s.Get<BoxCollider>("tipsShop").enabled);
        s.Do("click tweenCloseTips", "wait 1");
        Assert.Equal(-800, s.Get("tipsShop").transform.localPosition.y);
        Assert.False(s.Get<BoxCollider>("tipsShop").enabled);
    }

    [Fact]
    public void HintPropsSolveTheLevel()
    {
        // Placing nothing by hand, the hint's own layout wins level 3 within six seconds.
        Session s = Session.InGame(3).Do("click btn_light", "click btn_StartUP", "wait 6");
        Assert.True(s.Logged("FinishLevel 3"));
    }

    [Fact]
    public void TutorialOpensOnceAndItsStepsEndInARun()
    {
        // A fresh profile opens the tutorial; step 1 moves its button to x = 1000 and brings step
        // 2 in at x = 351.
        Session s = new Session().Do("click btn_Play", "click btn_PlayGame", "wait 3");
        Assert.NotNull(s.Get("tutorialPanel"));
        s.Do("click introductionBtn_1");
        Assert.Equal(1000, s.Get("introductionBtn_1").transform.localPosition.x);
        Assert.Equal(351, s.Get("introductionBtn_2").transform.localPosition.x);
        // By step 5 tips read 2 and "help" is shown, so that step uses a hint; step 6 closes the
        // panel and starts one cube, which finishes level 1.
        s.Do("click introductionBtn_2", "click introductionBtn_3", "click introductionBtn_4", "click introductionBtn_5");
        Assert.Equal(2, s.Pref("tips"));
        Assert.True(UIPlayGame._getInstance.levelGameObject.transform.Find("help").gameObject.activeSelf);
        s.Do("click introductionBtn_6");
        Assert.Null(s.Get("tutorialPanel"));
        Assert.Single(s.Cubes);
        s.Do("wait 4");
        Assert.True(s.Logged("FinishLevel 1"));

        // Returning to the game later does not open the tutorial again.
        s.Do("click btn_BackSelectLevel", "click btn_PlayGame", "wait 3");
        Assert.Null(s.Get("tutorialPanel"));
    }

    [Fact]
    public void TutorialHintStepWithoutHintsOpensTheShop()
    {
        // With zero tips the hint step opens the shop instead; the shop shows "closeTips1" and has
        // no "closeTips0".
        Session s = new Session("levelID=2 defaultLevelID=1 tips=0").Do("click btn_Play", "click btn_PlayGame", "wait 3");
        s.Do("click introductionBtn_1", "click introductionBtn_2", "click introductionBtn_3", "click introductionBtn_4", "click introductionBtn_5", "wait 1");
        Assert.Equal(0, s.Get("tipsShop").transform.localPosition.y);
        Assert.NotNull(s.Get("closeTips1"));
        Assert.Null(s.Get("closeTips0"));
    }

    [Fact]
    public void HintButtonBlinksFromTheFifthStart()
    {
        // Four start-and-stop rounds leave the button on "light_1"; from the fifth start its
        // sprite switches between "light_2" and "light_1" every half second.
        Session s = Session.InGame(1);
        for (int i = 0; i < 4; i++) s.Do("click btn_StartUP", "click btn_Stop");
        s.Do("wait 1");
        Assert.Equal("light_1", s.Sprite("btn_light"));
        s.Do("click btn_StartUP", "wait 0.5");
        Assert.Equal("light_2", s.Sprite("btn_light"));
        s.Do("wait 0.5");
        Assert.Equal("light_1", s.Sprite("btn_light"));
    }
}
