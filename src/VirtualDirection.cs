/*
 * Handles clicks and trigger exits on prop keys, choosing behaviour by object name. Names ending
 * "(Clone)" are props placed on the board, listed in UIPlayGame.m_virtualPropKey, with the white
 * cube at the same index in m_linshiWhiteCube. Plain names are palette buttons. Clicking a placed
 * prop destroys it, re-enables its cube and refunds its counter. Clicking a palette button hides
 * the help layout and restores prop counts. In one-step mode, leaving a trigger lowers the object
 * to y -100 and records it in UIplaygameData.oneStepProp.
 */
using UnityEngine;

public class VirtualDirection : MonoBehaviour {
	/// <summary>
	/// propID runs from 1 to 6 and selects both a counter and propBtn[propID-1]: 1 change
	/// direction, 2 no change, 3 split, 4 jump, 5 anticlockwise, 6 clockwise.
	/// </summary>
	public int propID;
	public bool isOneStep;
	int oneStepID;
	public GameObject tipsOneStepGameObject;
	void Start () {
	
	}
	void OnClick() {
		if(gameObject.name == "changeDirection(Clone)" || gameObject.name == "noChangeDirection(Clone)" || gameObject.name == "split(Clone)" || gameObject.name == "jump(Clone)" || gameObject.name == "clockWiseWhirl(Clone)" || gameObject.name == "anticlockWiseWhirl(Clone)") {
			// Placed props can only be taken back while no direction is being chosen.
			if(!UIPlayGame._getInstance.isVirtualDirection) {
				for( int i = 0; i < UIPlayGame._getInstance.m_virtualPropKey.Count; i++) {
					// The list is scanned by reference. Entries are destroyed here but not
					// removed, so index i still pairs with the same white cube.
					if(gameObject == UIPlayGame._getInstance.m_virtualPropKey[i]) {	
						if( propID == 4 ) {
							// A jump also owns the prop in its propControl.target. That prop is
							// found in the same list, destroyed, and its cube restored.
							for( int j = 0; j < UIPlayGame._getInstance.m_virtualPropKey.Count; j++) {
								if(UIPlayGame._getInstance.m_virtualPropKey[i].GetComponent<propControl>().target == UIPlayGame._getInstance.m_virtualPropKey[j] ) {
									Destroy(UIPlayGame._getInstance.m_virtualPropKey[j]);
									UIPlayGame._getInstance.m_linshiWhiteCube[j].SetActive(true);
								}
							}	
						}
						Destroy(UIPlayGame._getInstance.m_virtualPropKey[i]);
						
						UIPlayGame._getInstance.m_linshiWhiteCube[i].SetActive(true);			
						
					}		
				}
				switch(propID ) {
					case 1 : 
						UIPlayGame._getInstance.ChangeDirectionPropCount++;
						UIPlayGame._getInstance.propBtn[0].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.ChangeDirectionPropCount.ToString();
						break;
					case 2 :
						UIPlayGame._getInstance.noChangeDirectionPropCount++;
						UIPlayGame._getInstance.propBtn[1].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.noChangeDirectionPropCount.ToString();
						break;
					case 3 :
						UIPlayGame._getInstance.splitPropCount++;
						UIPlayGame._getInstance.propBtn[2].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.splitPropCount.ToString();
						break;
					case 4 :
						// When isClickJump is set, the jump counter rises by 1 and the flag is
						// cleared; otherwise it rises by 2.
						if(UIPlayGame._getInstance.isClickJump) {
							UIPlayGame._getInstance.jumpPropCount++;
							UIPlayGame._getInstance.propBtn[3].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.jumpPropCount.ToString();
							UIPlayGame._getInstance.isClickJump = false;
						}else {
							UIPlayGame._getInstance.jumpPropCount += 2;
							UIPlayGame._getInstance.propBtn[3].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.jumpPropCount.ToString();
						}
						break;
					case 5 :
						UIPlayGame._getInstance.antiClockWiseWhirlPropCount++;
						UIPlayGame._getInstance.propBtn[4].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.antiClockWiseWhirlPropCount.ToString();
						break;
					case 6 :
						UIPlayGame._getInstance.clockWiseWhirlPropCount++;
						UIPlayGame._getInstance.propBtn[5].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.clockWiseWhirlPropCount.ToString();						
						break;							
				}
				// Passes the zero-based button index, the same index used for propBtn above. For
				// example, split (3) passes 2.
				UIPlayGame._getInstance.btnID = -1;
				UIPlayGame._getInstance.btn_changeDirection(propID -1);
				// Returning here keeps a placed clone from falling through to the palette handling
				// below.
				return;
			}
		}
		// Pressing a palette button leaves hint mode. It hides help, shows the "close" children,
		// restores prop counts and clears isClickTips so that another tip can be spent.
		if(gameObject.name == "changeDirection" || gameObject.name == "noChangeDirection" || gameObject.name == "split" || gameObject.name == "jump" || gameObject.name == "clockWiseWhirl" || gameObject.name == "anticlockWiseWhirl") {
			if(!UIPlayGame._getInstance.isVirtualDirection) {
				UIPlayGame._getInstance.levelGameObject.transform.FindChild("help").gameObject.SetActive(false);
				for(int i = 0; i < UIPlayGame._getInstance.levelGameObject.transform.FindChild("close").transform.childCount;i++) {
					UIPlayGame._getInstance.levelGameObject.transform.FindChild("close").GetChild(i).gameObject.SetActive(true);
				}
				UIPlayGame._getInstance.RecoveryPropCount();
				UIPlayGame._getInstance.isClickTips = false;
			}
		}
	}
	void OnTriggerExit(Collider other) {
		if(isOneStep) {
			if(gameObject.name == "changeDirection" || gameObject.name == "noChangeDirection" || gameObject.name == "split" || gameObject.name == "jump" || gameObject.name == "clockWiseWhirl" || gameObject.name == "anticlockWiseWhirl") {
				// A palette button shows its tipsOneStepGameObject and drops to y -100.
				tipsOneStepGameObject.SetActive(true);
				UIplaygameData._getInstance.oneStepProp.Add(gameObject);
				transform.localPosition = new Vector3(transform.localPosition.x,-100.0f,transform.localPosition.z);
				return;
			}
			if(gameObject.name == "changeDirection(Clone)" || gameObject.name == "noChangeDirection(Clone)" || gameObject.name == "split(Clone)" || gameObject.name == "jump(Clone)" || gameObject.name == "clockWiseWhirl(Clone)" || gameObject.name == "anticlockWiseWhirl(Clone)") {
				// A placed clone re-enables its white cube and remembers that cube as
				// tipsOneStepGameObject.
				for( int i = 0; i < UIPlayGame._getInstance.m_virtualPropKey.Count; i++) {
					if(gameObject == UIPlayGame._getInstance.m_virtualPropKey[i]) {	
						UIPlayGame._getInstance.m_linshiWhiteCube[i].SetActive(true);							
						tipsOneStepGameObject = UIPlayGame._getInstance.m_linshiWhiteCube[i];
					}		
				}		
				
				UIplaygameData._getInstance.oneStepProp.Add(gameObject);
				transform.localPosition = new Vector3(transform.localPosition.x,-100.0f,transform.localPosition.z);
				return;
			}
			// Any other object destroys its matching entry, and its jump target, as the click path
			// does. It also stores the index for showOneStep.
			for( int i = 0; i < UIPlayGame._getInstance.m_virtualPropKey.Count; i++) {
				if(gameObject == UIPlayGame._getInstance.m_virtualPropKey[i]) {	
					if( propID == 4 ) {
						for( int j = 0; j < UIPlayGame._getInstance.m_virtualPropKey.Count; j++) {
							if(UIPlayGame._getInstance.m_virtualPropKey[i].GetComponent<propControl>().target == UIPlayGame._getInstance.m_virtualPropKey[j] ) {
								Destroy(UIPlayGame._getInstance.m_virtualPropKey[j]);
								UIPlayGame._getInstance.m_linshiWhiteCube[j].SetActive(true);
							}
						}	
					}
					Destroy(UIPlayGame._getInstance.m_virtualPropKey[i]);
					oneStepID = i;
					UIPlayGame._getInstance.m_linshiWhiteCube[oneStepID].SetActive(true);			

				}		
			}	
		}
	}

	/// <summary>
	/// oneStepID stays 0 until OnTriggerExit assigns it, so before that this re-enables the first
	/// cube.
	/// </summary>
	void showOneStep() {
		UIPlayGame._getInstance.m_linshiWhiteCube[oneStepID].SetActive(true);
	}
}
