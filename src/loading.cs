/*
 * On launch it keeps the screen awake, seeds saved defaults, starts Umeng analytics, spawns the
 * music prefab and loads MainMenu straight away. The logo callbacks swap a tween's onFinished
 * handler so that a reversed fade ends in startGame.
 */
using UnityEngine;

public class loading : MonoBehaviour
{
    public GameObject music_prefab;
    public GameObject gplogo;
    public GameObject logo;
    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // GetInt returns 0 for a missing key, so defaults are written only when levelID is unset
        // or stored as 0.
        if (PlayerPrefs.GetInt("levelID") == 0) { 
            PlayerPrefs.SetInt("levelID", 2);
            PlayerPrefs.SetInt("tips", 3);
            PlayerPrefs.SetInt("defaultLevelID", 1);
        }
		Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "GP-Rolling Cube");
		Umeng.Analytics.SetLogEnabled(true);
        Instantiate(music_prefab);
        startGame();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void gpLogoend()
    {
        gplogo.GetComponent<TweenAlpha>().PlayReverse();
        // Removing before adding stops this handler from running again when the reversed fade
        // finishes.
        EventDelegate.Remove(gplogo.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(gpLogoend));
        EventDelegate.Add(gplogo.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(startGame));
    }

    public void gpLogoend2()
    {
        gplogo.SetActive(false);
        logo.SetActive(true);
    }

    public void loogend()
    {
        logo.GetComponent<TweenAlpha>().PlayReverse();
        EventDelegate.Remove(logo.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(gpLogoend));
        EventDelegate.Add(logo.GetComponent<TweenAlpha>().onFinished, new EventDelegate.Callback(startGame));
    }

    public void startGame()
    {
        Application.LoadLevel("MainMenu");
    }
}
