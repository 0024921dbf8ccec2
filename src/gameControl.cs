/*
 * Starts and stops a run. btn_Start tweens both UI panels forward, deselects gameUI's
 * change-direction button and spawns a player cube. btn_Stop reverses the panels, zeroes
 * triggerRedCount and recovers every triggerRed and tomingControl object. It then destroys all
 * spawned players.
 */
using UnityEngine;
using System.Collections.Generic;
public class gameControl : MonoBehaviour {
	public List<GameObject> players;
	public GameObject playerPrefab;	
	public GameObject[] UI_Panel;
	public int triggerRedCount;
	public Vector3 _forward;
	public Vector3 entrancePosition;
	public int redWoodLevelCount;
	public GameObject[] triggerRedWood;
	public GameObject[] tomingWood;

	public static gameControl _gameControl;
	// Use this for initialization
	void Start () {
		_gameControl = this;
	}

	// Update is called once per frame
	void Update () {
	
	}
	//开始游戏按钮
	public void btn_Start () {
		UI_Panel[0].GetComponent<TweenPosition>().enabled = true;
		UI_Panel[0].GetComponent<TweenPosition>().PlayForward();
		UI_Panel[1].GetComponent<TweenPosition>().enabled = true;
		UI_Panel[1].GetComponent<TweenPosition>().PlayForward();

		// Repeats the deselect branch of gameUI.btn_changeDirection, which needs a gameUI that has
		// already run Start.
		gameUI.getInstance().ChangeDirectionSelectedState = false;
		gameUI.getInstance().btnChangeDirection.GetComponent<TweenPosition>().PlayReverse();
		gameUI.getInstance().btnChangeDirection.GetComponent<UIButton>().defaultColor = new Color(1,1,1);
		gameUI.getInstance().btnChangeDirection.GetComponent<UIButton>().pressed = new Color(1,1,1);
		//动态创建Cube
		GameObject gameCube = Instantiate(playerPrefab);		
		// The spawned cube is turned 180 degrees around y and placed at (-7.5, 0.5, 49.5).
		gameCube.transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
		gameCube.transform.position = new Vector3(-7.5f,0.5f,49.5f);
		players.Add(gameCube);
	}
	//暂停游戏按钮
	public void btn_Stop () {
		UI_Panel[0].GetComponent<TweenPosition>().PlayReverse();
		UI_Panel[1].GetComponent<TweenPosition>().PlayReverse();
		_gameControl.triggerRedCount = 0;
		for(int i = 0; i < triggerRedWood.Length; i++) {
			triggerRedWood[i].GetComponent<triggerRed>().Recovery();
		}
		for(int i = 0; i < tomingWood.Length; i++) {
			tomingWood[i].GetComponent<tomingControl>().Recovery();
		}
		for(int i = 0; i < players.Count; i++) {
			Destroy(players[i]);
		}
		// The list is cleared after the destroys so the next btn_Start begins with only its new
		// cube.
		players.Clear();
	}
}
