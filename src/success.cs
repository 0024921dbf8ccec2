/*
 * Handles purchase results. The id string is parsed and matched to the UIPlayGame.iap values. Each
 * match reports the payment, then either stores the ad-removal flag or adds tips (+2, +5 or +9)
 * and refreshes the label. TipsSuccess grants a single tip.
 */
using UnityEngine;

public class success : MonoBehaviour {

	public GameObject btn_removeAD;
	public GameObject playGameBtn;
	public void Success(string id){
		
		// int.Parse throws on a non-numeric id; an unmatched number simply falls through the
		// switch.
		int _id = int.Parse (id);
		switch(_id){
		case (int)UIPlayGame.iap.removeAD:
			Umeng.GA.Pay (0.99,Umeng.GA.PaySource.GooglePlay,1);
			PlayerPrefs.SetInt("removeADS",1);
			// Only the button of the scene currently loaded is hidden; the saved flag covers later
			// scenes.
			if(Application.loadedLevelName == "playGame"){
				playGameBtn.SetActive(false);
			}
			else
			{
				btn_removeAD.SetActive(false);
			}
			
			break;
		case (int)UIPlayGame.iap.small:
			Umeng.GA.Pay (0.99,Umeng.GA.PaySource.GooglePlay,1);
			PlayerPrefs.SetInt("tips",PlayerPrefs.GetInt("tips") + 2);
			UIplaygameData._getInstance.refreshLabel();
			// Clears the tips-click flag so the tips button can be used again.
			UIPlayGame._getInstance.isClickTips = false;
			break;
		case (int)UIPlayGame.iap.middle:
			Umeng.GA.Pay (1.99,Umeng.GA.PaySource.GooglePlay,1);
			PlayerPrefs.SetInt("tips",PlayerPrefs.GetInt("tips") + 5);
			UIplaygameData._getInstance.refreshLabel();
			UIPlayGame._getInstance.isClickTips = false;
			break;
		case (int)UIPlayGame.iap.big:
			Umeng.GA.Pay (2.99,Umeng.GA.PaySource.GooglePlay,1);
			PlayerPrefs.SetInt("tips",PlayerPrefs.GetInt("tips") + 9);
			UIplaygameData._getInstance.refreshLabel();
			UIPlayGame._getInstance.isClickTips = false;
			break;
		}
	}

	public void TipsSuccess(){
		print ("TipsSuccess");
		
		PlayerPrefs.SetInt("tips",PlayerPrefs.GetInt("tips") + 1);
		UIplaygameData._getInstance.refreshLabel();
	}
	
}
