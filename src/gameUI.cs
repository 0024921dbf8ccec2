/*
 * Holds prop-placement state. btn_changeDirection toggles a selection that slides the button with
 * its TweenPosition and tints it blue-violet or white. left, right, forward and hind each turn the
 * pending virtualPropKey to a yaw and tag it with that direction. They add it and linshiWhiteCube
 * to the paired lists and move VirtualDirectionKey to (-27, 2.6, 49.5). They also leave direction
 * mode by clearing isVirtual and isVirtualDirection.
 */
using UnityEngine;
using System.Collections.Generic;

public class gameUI : MonoBehaviour {
	public GameObject btnChangeDirection;
	public GameObject[] propPrefab;
	public GameObject virtualPropKey;
	public GameObject VirtualDirectionkeyPrefab;
	public GameObject VirtualDirectionKey;
	public GameObject linshiWhiteCube;
	/// <summary>
	/// m_virtualPropKey and m_linshiWhiteCube grow together, so the same index pairs a placed prop
	/// with its cube; VirtualDirection depends on this.
	/// </summary>
	public  List<GameObject> m_virtualPropKey;
	public  List<GameObject> m_linshiWhiteCube;
	public int linshiID;
	public 	bool isVirtual ;
	public	bool ChangeDirectionSelectedState;
	public	bool noChangeDirectionSelectedState;
	public	bool jumpSelectedState;
	public	bool clockwiseWhirlSelectedState;
	public	bool antiClockwiseWhirlSelectedState;
	public	bool splitSelectedState;
	public	bool isVirtualDirection;
	public  bool isStart;
	public static gameUI _gameUI;
	
	// Use this for initialization
	void Start () {
		_gameUI = this;

	}
	
	// Update is called once per frame
	void Update () {
	}
	//切换方向道具按钮
	public void btn_changeDirection () {
		// The first press selects and tints (0.345, 0.345, 0.73); the second press reverses the
		// tween and returns to white.
		if(!ChangeDirectionSelectedState) {
			ChangeDirectionSelectedState = true;

			btnChangeDirection.GetComponent<TweenPosition>().enabled = true;
			btnChangeDirection.GetComponent<TweenPosition>().PlayForward();
			btnChangeDirection.GetComponent<UIButton>().defaultColor = new Color(0.345f, 0.345f, 0.73f);
			btnChangeDirection.GetComponent<UIButton>().pressed = new Color(0.345f, 0.345f, 0.73f);

		}else {
			ChangeDirectionSelectedState = false;
			btnChangeDirection.GetComponent<TweenPosition>().PlayReverse();
			btnChangeDirection.GetComponent<UIButton>().defaultColor = new Color(1,1,1);
			btnChangeDirection.GetComponent<UIButton>().pressed = new Color(1,1,1);
		}
	}
	
	/// <summary>
	/// Returns the instance set in Start, or null before any gameUI has started.
	/// </summary>
	public static gameUI getInstance () {
		return _gameUI;
	}
	
	public void left () {
		// The yaw is -90 for left, 90 for right, 0 for forward and 180 for hind. Each tag must
		// exist in Unity's tag list or the assignment fails.
		getInstance().virtualPropKey.transform.rotation = Quaternion.Euler(0,-90,0);
		getInstance().virtualPropKey.tag = "changeDirection_left";
		// The current virtualPropKey and linshiWhiteCube references are added as they are. Calling
		// twice without assigning new ones adds the same objects again.
		getInstance().m_virtualPropKey.Add(getInstance().virtualPropKey);
		getInstance().m_linshiWhiteCube.Add(getInstance().linshiWhiteCube);
		getInstance().VirtualDirectionKey.transform.position = new Vector3(-27.0f,2.6f,49.5f);
		getInstance().isVirtual = false;
		getInstance().isVirtualDirection = false;
	}
	
	public void right () {
		getInstance().virtualPropKey.transform.rotation = Quaternion.Euler(0,90,0);
		getInstance().virtualPropKey.tag = "changeDirection_right";
		getInstance().m_virtualPropKey.Add(getInstance().virtualPropKey);
		getInstance().m_linshiWhiteCube.Add(getInstance().linshiWhiteCube);
		getInstance().VirtualDirectionKey.transform.position = new Vector3(-27.0f,2.6f,49.5f);
		getInstance().isVirtual = false;
		getInstance().isVirtualDirection = false;
	}
	
	public void forward () {
		getInstance().virtualPropKey.transform.rotation = Quaternion.Euler(0,0,0);
		getInstance().virtualPropKey.tag = "changeDirection_forward";
		getInstance().m_virtualPropKey.Add(getInstance().virtualPropKey);
		getInstance().m_linshiWhiteCube.Add(getInstance().linshiWhiteCube);
		getInstance().VirtualDirectionKey.transform.position = new Vector3(-27.0f,2.6f,49.5f);
		getInstance().isVirtual = false;
		getInstance().isVirtualDirection = false;
	}
	public void hind () {
		getInstance().virtualPropKey.transform.rotation = Quaternion.Euler(0,180,0);
		getInstance().virtualPropKey.tag = "changeDirection_hind";
		getInstance().m_virtualPropKey.Add(getInstance().virtualPropKey);
		getInstance().m_linshiWhiteCube.Add(getInstance().linshiWhiteCube);
		getInstance().VirtualDirectionKey.transform.position = new Vector3(-27.0f,2.6f,49.5f);
		getInstance().isVirtual = false;		
		getInstance().isVirtualDirection = false;
	}
}
