/*
 * Keeps the in-game tips counter label and steps through a six-button tutorial. Each
 * introductionBtn_N moves button N-1 out of view to (1000,100,100) and moves the next button into
 * place. The fifth step spends a tip to reveal the level's help layout; with no tips left, it
 * slides in panel 3 instead. State is shared with UIPlayGame through its static instance, and
 * VirtualDirection appends to oneStepProp.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIplaygameData : MonoBehaviour {
	public UILabel _lightLable; 
	public GameObject[] closeTips;
	public GameObject animationClone;
	public GameObject[] btn_introduction;
	public List<GameObject> oneStepProp;
	public float[] localPositiony;
	public static UIplaygameData _getInstance;
	void Start () {
		_getInstance = this;
		refreshLabel();	
	}
	public void refreshLabel () {
		// GetInt returns 0 for a missing "tips" key, so a fresh install shows "+0".
		_lightLable.text = "+" + PlayerPrefs.GetInt("tips").ToString(); 
	}
	public void introductionBtn_1 () {
		// Buttons are moved out of view rather than deactivated, so the same objects stay
		// available.
		btn_introduction[0].transform.localPosition = new Vector3(1000,100,100);
		btn_introduction[1].transform.localPosition = new Vector3(351.0f,-209.0f,-28.0f);
	}
	public void introductionBtn_2 () {
		btn_introduction[1].transform.localPosition = new Vector3(1000,100,100);
		btn_introduction[2].transform.localPosition = new Vector3(-483.0f,-145.0f,-28.0f);
	}
	public void introductionBtn_3 () {
		btn_introduction[2].transform.localPosition = new Vector3(1000,100,100);
		btn_introduction[3].transform.localPosition = new Vector3(-261.0f,-174.0f,-28.0f);
	}
	public void introductionBtn_4 () {
		btn_introduction[3].transform.localPosition = new Vector3(1000,100,100);
		btn_introduction[4].transform.localPosition = new Vector3(284.0f,230.0f,-28.0f);
	}
	public void introductionBtn_5 () {
		if(PlayerPrefs.GetInt("tips") > 0) {
			// isClickTips stops a second tip from being spent while the help layout is already
			// showing. VirtualDirection clears the flag when a palette prop is pressed.
			if(UIPlayGame._getInstance.isClickTips) {
				return;
			}
			UIPlayGame._getInstance.isClickTips = true;
			PlayerPrefs.SetInt("tips",PlayerPrefs.GetInt("tips")-1);
			UIPlayGame._getInstance.btn_light.GetComponentInChildren<UILabel>().text = "+"+PlayerPrefs.GetInt("tips").ToString();
			// Shows the level's "help" object and hides every child of "close", the reverse of
			// what VirtualDirection does when a palette button is clicked.
			UIPlayGame._getInstance.levelGameObject.transform.FindChild("help").gameObject.SetActive(true);
			for(int i = 0; i < UIPlayGame._getInstance.levelGameObject.transform.FindChild("close").transform.childCount;i++) {
				UIPlayGame._getInstance.levelGameObject.transform.FindChild("close").GetChild(i).gameObject.SetActive(false);
			}
			// The loop stops one short of propBtn.Length, so the last prop button keeps its label.
			for(int i = 0; i < UIPlayGame._getInstance.propBtn.Length - 1;i++) {
				UIPlayGame._getInstance.propBtn[i].transform.FindChild("Label").GetComponent<UILabel>().text = "0";
			}
		}else {
			// closeGameTips is detached from the tween's finish callback before playing forward,
			// so the slide-in does not run it.
			EventDelegate.Remove(UIPlayGame._getInstance._UIPanel[3].GetComponent<TweenPosition>().onFinished , UIPlayGame._getInstance.closeGameTips);
			UIPlayGame._getInstance._UIPanel[3].GetComponent<TweenPosition>().enabled = true;
			UIPlayGame._getInstance._UIPanel[3].GetComponent<TweenPosition>().PlayForward();
			UIPlayGame._getInstance._UIPanel[3].GetComponent<BoxCollider>().enabled = true;
			closeTips[0].SetActive(false);
			closeTips[1].SetActive(true);
		}

		// This runs in both branches, so the tutorial moves to its last step whether or not a tip
		// was spent.
		btn_introduction[4].transform.localPosition = new Vector3(1000,100,100);
		btn_introduction[5].transform.localPosition = new Vector3(-319.0f,-360.0f,100.0f);
	}
	public void introductionBtn_6 () {
		// The last step starts the game through UIPlayGame and hides panel 4.
		UIPlayGame._getInstance.btn_StartUP();
		UIPlayGame._getInstance._UIPanel[4].SetActive(false);
	}
}
