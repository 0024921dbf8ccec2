/*
 * Acts as a static bridge to the Android activity: each call fetches UnityPlayer.currentActivity
 * and invokes a Java method by name. On other platforms the calls do nothing. The constants hold
 * layout gravity values and interstitial status codes, and loadName records which scene flow to
 * use before LinkScence is loaded.
 */
using UnityEngine;

public class UseAndroidMethod : MonoBehaviour {
	/// <summary>
	/// These values equal Android's Gravity constants, for example TOP 48 and BOTTOM 80.
	/// </summary>
	public const int TOP = 48;
	public const int BOTTOM = 80;
	public const int LEFT = 3;
	public const int CENTER_VERTICAL = 16;
	public const int RIGHT = 5;
	public const int FILL_VERTICAL = 112;
	public const int CENTER_HORIZONTAL = 1;
		
	public static string loadName;

	public static UseAndroidMethod myuse;
	/// <summary>
	/// These are status codes that DisplayInterstitial passes on to the activity.
	/// </summary>
	public static int START=100;
	public static int PAUSE=101;
	public static int PASSLEVEL=102;
	public static int EXIT=103;
	public static int OTHER=104;

	public static void DisplayInterstitial(int status){
		callActivity("DisplayInterstitial", status);
	}
	public static void rate () {
		callActivity("rate");
	}
	public static void share () {
		callActivity("share");
	}
	/// <summary>
	/// Asks the store for a purchase; id is a UIPlayGame.iap value, answered by success.Success.
	/// </summary>
	public static void buy (int id) {
		callActivity("buy", id);
	}
	/// <summary>
	/// The Java class and activity references are disposed after every call. The activity method
	/// must accept the argument types given in args.
	/// </summary>
	static void callActivity (string method, params object[] args) {
		if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				jo.Call(method, args);
		}
	}
	/// <summary>
	/// Exit, showInterisitial and showVideoAD repeat the same activity lookup and call a method
	/// with no arguments.
	/// </summary>
	public static void Exit() {
		if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				jo.Call("showExit");
		}
	}

	public static void showInterisitial () {
		if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				jo.Call("showInterstitial");
		}
	}
	public static void showVideoAD () {
		if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				jo.Call("showVideoAD");
		}
	}
}
