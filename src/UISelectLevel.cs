/*
 * Runs the level-select screen. On start it loads the preview image for the stored defaultLevelID
 * from Resources/images and scrolls the list to that level. clickLevel uses the two ID methods to
 * hide the old highlight and show the new one. The buttons load other scenes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISelectLevel : MonoBehaviour {
	public 	GameObject[] allLevel;
	public 	GameObject showImages;
	public UIScrollView scrollview;
	public List<Sprite> temp;
	public SpriteRenderer ss;
	public UITexture uit;
	public static UISelectLevel _UISelectLevel;

	void Start() {
		_UISelectLevel = this;		
		Texture2D tex=(Texture2D)Resources.Load("images/"+PlayerPrefs.GetInt("defaultLevelID").ToString());
		// The new sprite reuses the current sprite's textureRect, so each loaded image has to be
		// at least that large.
		ss.sprite = Sprite.Create(tex, ss.sprite.textureRect, new Vector2(0.5f,0.5f));

		// Each level row is treated as 74 units tall, so level 1 scrolls by 0 and level 5 by
		// (5-1)*74 = 296.
		_UISelectLevel.scrollview.MoveRelative(new Vector3(0,(PlayerPrefs.GetInt("defaultLevelID")-1)*74,0));
	}

	public void btn_MainMenu () {
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// The level is reported to Umeng before loadName is set, and LinkScence is loaded last.
	/// </summary>
	public void btn_PlayGame () {
      //友盟统计关卡访问

        Umeng.GA.StartLevel(PlayerPrefs.GetInt("defaultLevelID").ToString());
        UseAndroidMethod.loadName = "playGame";
		Application.LoadLevel("LinkScence");
	}

	public void changeDefaultLevelID () {
		// This must run while defaultLevelID still holds the old level, which is why clickLevel
		// calls it before storing the new ID.
		allLevel[PlayerPrefs.GetInt("defaultLevelID")-1].SetActive(false);
	}
	public void clickDefaultLevelID () {
		allLevel[PlayerPrefs.GetInt("defaultLevelID")-1].SetActive(true);
	}

}
