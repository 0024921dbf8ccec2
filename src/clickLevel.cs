/*
 * Drives one level button. On start it shows the locked, unlocked or starred state from
 * PlayerPrefs. Clicking an unlocked level up to 60 makes it the stored default, moves the
 * highlight and reloads the preview image.
 */
using UnityEngine;

public class clickLevel : MonoBehaviour {
	public int levelID;
	void Start () {
		checkColor();
	}
	void OnClick () {
		// A level counts as unlocked when its ID is at most the stored "levelID".
		if(levelID <= PlayerPrefs.GetInt("levelID") && levelID <= 60) {
			// The order matters: the old highlight is hidden, then the ID is stored, then the new
			// highlight is shown.
			UISelectLevel._UISelectLevel.changeDefaultLevelID();
			PlayerPrefs.SetInt("defaultLevelID",levelID);
			UISelectLevel._UISelectLevel.clickDefaultLevelID();
			Texture2D tex=(Texture2D)Resources.Load("images/"+PlayerPrefs.GetInt("defaultLevelID").ToString());
			UISelectLevel._UISelectLevel.ss.sprite = Sprite.Create(tex, UISelectLevel._UISelectLevel.ss.sprite.textureRect, new Vector2(0.5f,0.5f));
		}
	}
	void checkColor() {
		if(levelID <= PlayerPrefs.GetInt("levelID")) {
			GetComponent<UILabel>().color = new Color(1.0f,1.0f,1.0f);
			transform.Find("lock").GetComponent<UISprite>().spriteName = "Unlock";		
		}else {
			transform.Find("lock").GetComponent<UISprite>().spriteName = "lock";
		}
		if(levelID == PlayerPrefs.GetInt("defaultLevelID")) {
			transform.Find("onPress").gameObject.SetActive(true);
		}
		// A per-level key, such as "7" for level 7, equal to 1 replaces the lock sprite with a
		// star.
		if(PlayerPrefs.GetInt(levelID.ToString()) == 1) {
			transform.Find("lock").GetComponent<UISprite>().spriteName = "Level_star";
		}
	}
}
