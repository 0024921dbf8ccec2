/*
 * On start, picks the title sprite once by system language. Japanese, Korean, French, German,
 * Russian, Portuguese and Spanish each map to "title_" plus one letter, and the atlas must hold
 * each name.
 */
using UnityEngine;

public class languageSprite : MonoBehaviour {
	void Start () {
		switch (Application.systemLanguage) {
			case SystemLanguage.Japanese :
				gameObject.GetComponent<UISprite>().spriteName = "title_J";
				break;
				
			case SystemLanguage.Korean :
				gameObject.GetComponent<UISprite>().spriteName = "title_K";
				break;
				
			case SystemLanguage.French :
				gameObject.GetComponent<UISprite>().spriteName = "title_F";
				break;
				
			case SystemLanguage.German :
				gameObject.GetComponent<UISprite>().spriteName = "title_G";
				break;
			
			case SystemLanguage.Russian :
				gameObject.GetComponent<UISprite>().spriteName = "title_R";
				break;

			case SystemLanguage.Portuguese:
				gameObject.GetComponent<UISprite>().spriteName = "title_P";
				break;
			
			case SystemLanguage.Spanish:
				gameObject.GetComponent<UISprite>().spriteName = "title_S";
				break;

			// Any other language, English for example, falls back to "title".
			default:
				gameObject.GetComponent<UISprite>().spriteName = "title";
				break;
		}
	}
}
