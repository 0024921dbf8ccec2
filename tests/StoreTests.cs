// Purchases through the stand-in store (unpaid unless a test sets it paid) and the video ad.
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
    [Fact]
    public void UnpaidStoreChangesNothing()
    {
        // The first recorded call is skipped; the two clicks record buy(1) and buy(4), but an
        // unpaid store leaves removeADS 0, tips 3 and the button in place.
        Session s = new Session().Do("click btn_RemoveADS", "click btn_BuyTips3");
        Assert.Equal(new[] { "buy(1)", "buy(4)" }, AndroidActivity.Calls.Skip(1));
        Assert.Equal((0, 3), (s.Pref("removeADS"), s.Pref("tips")));
        Assert.NotNull(s.Get("btn_RemoveADS"));
    }

    [Fact]
    public void PaidRemoveAdsAndTipPackInTheMenu()
    {
        // The store is set paid after boot, so only the clicks that follow succeed: remove ads
        // stores 1 and destroys its button, and tip pack 2 raises tips from 3 to 8.
        Session s = new Session();
        AndroidActivity.SetStorePaid(true);
        s.Do("click btn_RemoveADS");
        Assert.Equal(1, s.Pref("removeADS"));
        Assert.Null(s.Get("btn_RemoveADS"));
        s.Do("click btn_BuyTips2");
        Assert.Equal(8, s.Pref("tips"));
        Assert.True(s.Logged("Pay 0.99 GooglePlay 1") && s.Logged("Pay 1.99 GooglePlay 1"));
    }

    [Fact]
    public void PaidRemoveAdsInTheGameHidesItsButton()
    {
        // The same paid purchase in the game screen also removes its button.
        Session s = Session.InGame(1);
        AndroidActivity.SetStorePaid(true);
        s.Do("click btn_RemoveADS");
        Assert.Equal(1, s.Pref("removeADS"));
        Assert.Null(s.Get("btn_RemoveADS"));
    }

    [Fact]
    public void VideoAdAddsOneHintAndRefreshesTheLabel()
    {
        // The video ad calls showVideoAD, prints "TipsSuccess" and adds one hint, 3 to 4, shown as
        // "+4".
        Session s = Session.InGame(1).Do("click tweenOpenTips", "click btn_BuyTips");
        Assert.Contains("showVideoAD", AndroidActivity.Calls);
        Assert.True(s.Printed("TipsSuccess"));
        Assert.Equal((4, "+4"), (s.Pref("tips"), s.Label("btn_light/Label")));
    }

    [Fact]
    public void OlderControlsStartToggleTurnAndStop()
    {
        // The older screen starts one cube at (-7.5, 0.5, 49.5) turned 180 degrees; choosing
        // "left" gives the prop a -90 degree turn and parks the picker at x = -27.
        Session s = new Session(scene: "gameControl").Do("click btn_Start");
        playerTranslate cube = s.Cubes.Single();
        Assert.Equal((new Vector3(-7.5f, 0.5f, 49.5f), 180f), (cube.transform.position, cube.transform.localEulerAngles.y));
        s.Do("click btn_changeDirection");
        Assert.True(s.Selected("btn_changeDirection"));
        s.Do("click left");
        GameObject prop = gameUI.getInstance().virtualPropKey;
        Assert.Equal(("changeDirection_left", -90f), (prop.tag, prop.transform.localEulerAngles.y));
        Assert.Equal(-27, s.Get("VirtualDirectionKey").transform.position.x);
        s.Do("click btn_changeDirection");
        Assert.False(s.Selected("btn_changeDirection"));

        // The red trigger and the glass change are driven directly; after Stop no cube remains,
        // the red part sits at y = 0 and the glass tile is tagged "fallWood".
        gameControl control = gameControl._gameControl;
        control.triggerRedWood[0].GetComponent<triggerRed>().trigger();
        control.tomingWood[0].GetComponent<tomingControl>().Change();
        s.Do("click btn_Stop");
        Assert.Empty(s.Cubes);
        Assert.Equal(0, control.triggerRedWood[0].GetComponent<triggerRed>()._red.transform.position.y);
        Assert.Equal("fallWood", control.tomingWood[0].tag);
    }
}
