/*
 * On start, sets the attached UILabel's text once from the system language: the Japanese or Korean
 * string for those languages, otherwise _default.
 */
using UnityEngine;
//获取语言
public class language : MonoBehaviour {
	public string French;
	public string Devin;
	public string Russian;
	public string Portuguese;
	public string Spanish;
	public string Japanese;
	public string Korean;
	public string _default;
	void Start () {

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Japanese:
                gameObject.GetComponent<UILabel>().text = Japanese;
                break;
            case SystemLanguage.Korean:
                gameObject.GetComponent<UILabel>().text = Korean;
                break;
            // Every other system language, French and Spanish included, gets _default.
            default:
                gameObject.GetComponent<UILabel>().text = _default;
                break;
        }
	}
}
