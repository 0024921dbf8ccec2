/*
 * Runs the main menu. On start it hides the remove-ads button if a saved flag is set, sets the
 * music and sound button sprites from the shared sound controller, and shows an interstitial.
 * Button handlers load level selection, toggle music and sound, and pass rate, share and purchase
 * requests to the Android bridge. The options panel opens and closes with a scale tween, and only
 * the close path leaves a finish callback attached that hides it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMainMenu : MonoBehaviour {
    /// <summary>
    /// Only element 1 is used here, as the options panel.
    /// </summary>
    public GameObject[] UI_panel;
    /// <summary>
    /// Element 0 is the music toggle and element 1 the sound toggle.
    /// </summary>
    public GameObject[] Btns;
    public GameObject btn_removeAD;

    void Start()
    {
        // GetInt returns 0 for a missing key, so the button shows until the flag is saved as 1.
        if (PlayerPrefs.GetInt("removeADS") == 1)
        {
            btn_removeAD.SetActive(false);
        }
        if (soundControl.getInstance().backgroundMusicOn)
        {
            Btns[0].GetComponent<UIButton>().normalSprite = "musicOn";
        }
        else
        {
            Btns[0].GetComponent<UIButton>().normalSprite = "musicOff";
        }
        if (soundControl.getInstance().isSound)
        {
            Btns[1].GetComponent<UIButton>().normalSprite = "soundOn";
        }
        else
        {
            Btns[1].GetComponent<UIButton>().normalSprite = "soundOff";
        }
        UseAndroidMethod.showInterisitial();
    }
    // UI button delegate

    public void btn_Play()
    {
        Application.LoadLevel("SelectLevel");
    }

    public void btn_Option()
    {
        UI_panel[1].SetActive(true);
        UI_panel[1].GetComponent<TweenScale>().enabled = true;
        UI_panel[1].GetComponent<TweenScale>().PlayForward();
        // Drops the hide callback left by closeOption, so the panel is not deactivated when the
        // opening tween finishes.
        EventDelegate.Remove(UI_panel[1].GetComponent<TweenScale>().onFinished, closeOptionFinish);
    }

    public void btn_Rate()
    {
        UseAndroidMethod.rate();
    }

    public void btn_Share()
    {
        UseAndroidMethod.share();
    }

    public void btn_RemoveADS()
    {
        UseAndroidMethod.buy((int)UIPlayGame.iap.removeAD);
    }

    public void btn_BuyTips(int id)
    {
        // Any id other than 1, 2 or 3 starts no purchase.
        switch(id)
        {
            case 1:
                UseAndroidMethod.buy((int)UIPlayGame.iap.small);
                break;
            case 2:
                UseAndroidMethod.buy((int)UIPlayGame.iap.middle);
                break;
            case 3:
                UseAndroidMethod.buy((int)UIPlayGame.iap.big);
                break;
        }
    }

    public void buyTipsSuccess(int id)
    {
        // Adds id to the saved count, which starts at 0 if absent: 5 tips and id 3 give 8.
        PlayerPrefs.SetInt("tips",PlayerPrefs.GetInt("tips")+id);
    }

    public void closeOption()
    {
        UI_panel[1].GetComponent<TweenScale>().enabled = true;
        UI_panel[1].GetComponent<TweenScale>().PlayReverse();
        // The panel is deactivated only once the reverse tween finishes.
        EventDelegate.Add(UI_panel[1].GetComponent<TweenScale>().onFinished, closeOptionFinish);
    }

    private void closeOptionFinish()
    {
        UI_panel[1].SetActive(false);
    }

    public void btn_Music()
    {
        // The flag flips first, so the branch below shows and applies the new state.
        soundControl.getInstance().backgroundMusicOn = !soundControl.getInstance().backgroundMusicOn;

        if (soundControl.getInstance().backgroundMusicOn)
        {
            Btns[0].GetComponent<UIButton>().normalSprite = "musicOn";
            soundControl.getInstance().playBackground();
        }
        else
        {
            Btns[0].GetComponent<UIButton>().normalSprite = "musicOff"; 
            soundControl.getInstance().pauseBackground();
        }
    }

    public void btn_Sound()
    {
        soundControl.getInstance().isSound = !soundControl.getInstance().isSound;
        if (soundControl.getInstance().isSound)
        {
            Btns[1].GetComponent<UIButton>().normalSprite = "soundOn";
            soundControl.getInstance().playSound();
        }
        else
        {
            Btns[1].GetComponent<UIButton>().normalSprite = "soundOff";
            soundControl.getInstance().stopSound();
        }
    }
}
