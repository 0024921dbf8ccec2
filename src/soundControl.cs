/*
 * Keeps one audio object alive across scenes. It reads the music and sound switches from
 * PlayerPrefs, where 0 means on (the default when unset), and builds a looping background source
 * plus two one-shot sources. The public toggles update both the flag and the saved setting. Escape
 * quits through the platform helper.
 */
using UnityEngine;

public class soundControl : MonoBehaviour {

	public AudioClip menu_background;
	public AudioClip successClip;
	public AudioClip loseClip;
	AudioSource menuBackgroundSource;
	AudioSource successSource;
	AudioSource loseSource;

	public bool backgroundMusicOn = true;
	public bool isSound = true;
	public int buyType = 0;

	public bool isShowAD = false;

	/// <summary>
	/// Assigned only in Start, so getInstance returns null if called before this object has
	/// started.
	/// </summary>
	public static soundControl m_soundCountrol;

	float adshowtime;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);

		if (PlayerPrefs.GetInt ("music") == 0) {
			backgroundMusicOn = true;
		}else{
			backgroundMusicOn = false;
		}

		if (PlayerPrefs.GetInt ("sound") == 0) {
			isSound = true;
		}else{
			isSound = false;
		}
		m_soundCountrol = this;
		// Each AddComponent call adds a separate AudioSource to this object, so the three clips
		// play independently.
		menuBackgroundSource = gameObject.AddComponent<AudioSource> ();
		menuBackgroundSource.clip = menu_background;
		menuBackgroundSource.volume = 1;
		menuBackgroundSource.loop = true;

		successSource = gameObject.AddComponent<AudioSource> ();
		successSource.clip = successClip;
		successSource.volume = 0.7f;
		successSource.loop = false;

		loseSource = gameObject.AddComponent<AudioSource> ();
		loseSource.clip = loseClip;
		loseSource.volume = 1;
		loseSource.loop = false;

		if(backgroundMusicOn){
			menuBackgroundSource.Play ();
		}
	}

	//播放背景
	public void playBackground()
	{
		backgroundMusicOn = true;
		menuBackgroundSource.Play ();
		PlayerPrefs.SetInt ("music", 0);
	}

	//暂停背景
	public void pauseBackground()
	{
		backgroundMusicOn = false;
		menuBackgroundSource.Pause ();
		PlayerPrefs.SetInt ("music", 1);
		
	}

	//播放音效
	public void playSound()
	{
		isSound = true;
		PlayerPrefs.SetInt ("sound", 0);
	}

	//关闭音效
	public void stopSound()
	{
		isSound = false;
		PlayerPrefs.SetInt ("sound", 1);
		
	}

	//播放成功音乐
	public void playSuccess()
	{
		// Success and lose clips respect only the sound switch, not the music switch.
		if (isSound == true) {
			successSource.Play ();
		}
	}

	//播放失败音乐
	public void playLose()
	{
		if (isSound == true) {
			loseSource.Play();
		}
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{   
			print("11111111");
			UseAndroidMethod.Exit();
		}
	}

	//单例模式
	public static soundControl getInstance()
	{
		return m_soundCountrol;
	}
}
