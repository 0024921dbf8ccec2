/*
 * Runs one level screen. Start builds the level from the saved level number: it loads the level
 * prefab, copies its entrance, props and trigger objects, and lays out one button for each prop
 * type the level grants. btn_changeDirection selects a prop button. While isVirtualDirection is
 * set, Update raycasts taps onto the forward, hind, left or right arrows; the matching handler
 * turns and tags the placed prop, and Update then lowers that prop's count. btn_StartUP spawns a
 * player and btn_Stop resets the run. The other handlers open panels, spend or buy tips, toggle
 * audio and record completion in PlayerPrefs. _getInstance is assigned in Start, so it stays null
 * until this component has started.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlayGame : MonoBehaviour
{
	/// <summary>
	/// Numbering starts at 1, so removeAD is 1 and small, middle and big are 2, 3 and 4. These are
	/// the same numbers Success switches on, where 2, 3 and 4 add 2, 5 and 9 tips.
	/// </summary>
	public enum iap{
		removeAD = 1,small,middle,big
	}
	public GameObject btn_light;
	/// <summary>
	/// Counts StartUP presses. btn_StartUP raises it to 4, then on the next press sets it to 8, so
	/// the light is started only once.
	/// </summary>
	int startUpCount;
	/// <summary>
	/// Indices used here are 1 for the success panel, 3 for the tips panel slid in by position
	/// tweens, and 4 for the introduction shown on the first play of level 1. btn_gameOption opens
	/// any index with a scale tween.
	/// </summary>
	public GameObject[] _UIPanel;
	/// <summary>
	/// Holds every player spawned by btn_StartUP; btn_Stop destroys them all and empties the list.
	/// </summary>
	public List<GameObject> players;
	/// <summary>
	/// Holds props whose direction was set by left, right, forward or hind; btn_gameTips destroys
	/// them when a tip is spent.
	/// </summary>
	public List<GameObject> m_virtualPropKey;
	/// <summary>
	/// Gets the linshiWhiteCube object recorded with each directed prop; btn_gameTips sets these
	/// active again when a tip is spent.
	/// </summary>
	public List<GameObject> m_linshiWhiteCube;
	/// <summary>
	/// btn_Stop turns these back on and retags them "oneStep".
	/// </summary>
	public List<GameObject> m_oneStep;
	[HideInInspector]
	public bool isClickOneStep;
	public GameObject playerPrefab;
	/// <summary>
	/// Each of these six flags mirrors one prop button. btn_changeDirection sets the flag for the
	/// chosen button and clears it on deselect, and btn_gameTips reads them to release the
	/// selection.
	/// </summary>
	public bool ChangeDirectionSelectedState;
	public bool noChangeDirectionSelectedState;
	public bool jumpSelectedState;
	public bool clockwiseWhirlSelectedState;
	public bool antiClockwiseWhirlSelectedState;
	public bool splitSelectedState;
	/// <summary>
	/// Set to the selected button index plus one, so id 0 gives 1 and id 5 gives 6.
	/// </summary>
	int propClickID;
	/// <summary>
	/// Indices 0 to 5 are changeDirection, noChangeDirection, split, jump, anticlockwise whirl and
	/// clockwise whirl. Start places the last entry after the row, and btn_gameTips leaves its
	/// label alone.
	/// </summary>
	public GameObject[] propBtn;
	public GameObject[] btnPanel;
	/// <summary>
	/// A 1-based layout slot that Start advances for each shown prop button and sets back to 1 at
	/// its end.
	/// </summary>
	int propBtnID=1;
	public int propType;
	public int triggerRedCount;
	/// <summary>
	/// Index of the selected prop button, or -1 when none is selected. beforeID takes the same
	/// value on select, and either one's deselect sets beforeID to -1.
	/// </summary>
	public int btnID=-1;
	public int beforeID=-1;
	public int clickPropBtnID;
	public bool isVirtual;
	public bool isVirtualDirection;
	public GameObject virtualPropKey;
	public GameObject linshiWhiteCube;
	public GameObject VirtualDirectionKey;
	public GameObject[] propPrefab;
	/// <summary>
	/// Remaining uses for each prop type, copied from levelInformation and shown on the button
	/// labels; Update decrements the first three.
	/// </summary>
	public int ChangeDirectionPropCount;
	public int noChangeDirectionPropCount;
	public int jumpPropCount;
	public int clockWiseWhirlPropCount;
	public int antiClockWiseWhirlPropCount;
	public int splitPropCount;
	/// <summary>
	/// Copied from levelInformation and given to every spawned player.
	/// </summary>
	public Vector3 _forward;
	public Vector3 entrancePosition;
	public Vector3 entranceRotation;
	public int redWoodLevelCount;
	public GameObject[] triggerRedWood;
	public GameObject[] tomingWood;
	/// <summary>
	/// Btns[0] is the music toggle and Btns[1] the sound toggle; their sprites follow soundControl.
	/// </summary>
	public GameObject[] Btns;
	public Vector3 jumpToPosition;
	[HideInInspector]
	public int btn_id_1;
	[HideInInspector]
	public int btn_id_2=1;
	[HideInInspector]
	public int btn_id_3=2;
	[HideInInspector]
	public int btn_id_4=3;
	[HideInInspector]
	public int btn_id_5=4;
	[HideInInspector]
	public int btn_id_6=5;
	int m_levelID;
	[HideInInspector]
	public bool isClickTips;
	public Vector3 jumpOutPopsition;
	[HideInInspector]
	public GameObject levelGameObject;
	/// <summary>
	/// While true, btn_changeDirection ignores every call, including the deselects made by Update,
	/// btn_Stop and btn_gameTips.
	/// </summary>
	public bool isClickJump;
	/// <summary>
	/// Records the panel last opened by btn_gameOption. closeOptionFinish hides this panel,
	/// whatever id btn_closeGameOption received.
	/// </summary>
	int panelID;
	public GameObject btnRemoveAD;
	/// <summary>
	/// Set by showSuccess; once true, btn_Stop returns without resetting anything.
	/// </summary>
	public bool isSuccess;
	public GameObject LevelLabel;
	public static UIPlayGame _getInstance;
	void Start()
	{
		_getInstance = this;
		// Success writes removeADS as 1 after the purchase, so a stored 1 keeps the button hidden.
		if (PlayerPrefs.GetInt ("removeADS") == 1) {
			btnRemoveAD.SetActive (false);
		}
		if (soundControl.getInstance ().backgroundMusicOn) {
			Btns [0].GetComponent<UIButton> ().normalSprite = "musicOn";
		} else {
			Btns [0].GetComponent<UIButton> ().normalSprite = "musicOff";
		}
		if (soundControl.getInstance ().isSound) {
			Btns [1].GetComponent<UIButton> ().normalSprite = "soundOn";
		} else {
			Btns [1].GetComponent<UIButton> ().normalSprite = "soundOff";
		}
		// Also builds the Resources name below; level 7 loads "level_7".
		m_levelID = PlayerPrefs.GetInt ("defaultLevelID");
		// The flag is written before the panel is shown, so the introduction appears only on the
		// first start of level 1.
		if (m_levelID == 1&&PlayerPrefs.GetInt("introduction")==0) {
			PlayerPrefs.SetInt("introduction",1);
			_UIPanel[4].SetActive(true);
		}
		// If no resource has this name, Resources.Load returns null and Instantiate throws, so
		// Start stops here.
		levelGameObject = Instantiate (Resources.Load ("level_" + m_levelID.ToString ())) as GameObject;
		entrancePosition = levelGameObject.GetComponent<levelInformation> ().entrancePosition;
		entranceRotation = levelGameObject.GetComponent<levelInformation> ().entranceRotation;
		_forward = levelGameObject.GetComponent<levelInformation> ()._forward;
		propType = levelGameObject.GetComponent<levelInformation> ().propType;
		redWoodLevelCount = levelGameObject.GetComponent<levelInformation> ().m_triggerRed.Length;
		// btn_Stop later loops over these copied arrays to call Recovery on each trigger and
		// toming object.
		triggerRedWood = new GameObject[redWoodLevelCount];
		tomingWood = new GameObject[levelGameObject.GetComponent<levelInformation> ().m_toming.Length];
		for (int i = 0; i < levelGameObject.GetComponent<levelInformation> ().m_triggerRed.Length; i++) {
			triggerRedWood [i] = levelGameObject.GetComponent<levelInformation> ().m_triggerRed [i];
		}	
		for (int i = 0; i < levelGameObject.GetComponent<levelInformation> ().m_toming.Length; i++) {
			tomingWood [i] = levelGameObject.GetComponent<levelInformation> ().m_toming [i];
		}	

		// Only prop types with a positive count get a slot, at x = -530 + 163 × (slot − 1). The
		// first shown button sits at -530, the second at -367 and the third at -204, whatever
		// their types. Types with no count keep their scene position and label.
		if(levelGameObject.GetComponent<levelInformation> ().ChangeDirectionPropCount>0){
			ChangeDirectionPropCount=levelGameObject.GetComponent<levelInformation> ().ChangeDirectionPropCount;
			propBtn[0].transform.localPosition=new Vector3(-530-(propBtnID-1)*-163,-304,0);
			propBtn[0].transform.FindChild("Label").GetComponent<UILabel>().text=levelGameObject.GetComponent<levelInformation> ().ChangeDirectionPropCount.ToString();
			// The tween runs from the laid-out spot to 20 units above it. It must be set after the
			// position, or "from" would keep the scene position. btn_changeDirection plays it
			// forward on select and in reverse on deselect.
			propBtn[0].GetComponent<TweenPosition>().from=propBtn[0].transform.localPosition;
			propBtn[0].GetComponent<TweenPosition>().to=new Vector3(propBtn[0].transform.localPosition.x,propBtn[0].transform.localPosition.y+20,propBtn[0].transform.localPosition.z);
			propBtnID++;
		}
		if(levelGameObject.GetComponent<levelInformation> ().noChangeDirectionPropCount>0){
			noChangeDirectionPropCount=levelGameObject.GetComponent<levelInformation> ().noChangeDirectionPropCount;
			propBtn[1].transform.localPosition=new Vector3(-530-(propBtnID-1)*-163,-304,0);
			propBtn[1].transform.FindChild("Label").GetComponent<UILabel>().text=levelGameObject.GetComponent<levelInformation> ().noChangeDirectionPropCount.ToString();
			propBtn[1].GetComponent<TweenPosition>().from=propBtn[1].transform.localPosition;
			propBtn[1].GetComponent<TweenPosition>().to=new Vector3(propBtn[1].transform.localPosition.x,propBtn[1].transform.localPosition.y+20,propBtn[1].transform.localPosition.z);
			propBtnID++;
		}
		if(levelGameObject.GetComponent<levelInformation> ().splitPropCount>0){
			splitPropCount=levelGameObject.GetComponent<levelInformation> ().splitPropCount;
			propBtn[2].transform.localPosition=new Vector3(-530-(propBtnID-1)*-163,-304,0);
			propBtn[2].transform.FindChild("Label").GetComponent<UILabel>().text=levelGameObject.GetComponent<levelInformation> ().splitPropCount.ToString();
			propBtn[2].GetComponent<TweenPosition>().from=propBtn[2].transform.localPosition;
			propBtn[2].GetComponent<TweenPosition>().to=new Vector3(propBtn[2].transform.localPosition.x,propBtn[2].transform.localPosition.y+20,propBtn[2].transform.localPosition.z);
			propBtnID++;
		}
		if(levelGameObject.GetComponent<levelInformation> ().jumpPropCount>0){
			jumpPropCount=levelGameObject.GetComponent<levelInformation> ().jumpPropCount;
			propBtn[3].transform.localPosition=new Vector3(-530-(propBtnID-1)*-163,-304,0);
			propBtn[3].transform.FindChild("Label").GetComponent<UILabel>().text=levelGameObject.GetComponent<levelInformation> ().jumpPropCount.ToString();
			propBtn[3].GetComponent<TweenPosition>().from=propBtn[3].transform.localPosition;
			propBtn[3].GetComponent<TweenPosition>().to=new Vector3(propBtn[3].transform.localPosition.x,propBtn[3].transform.localPosition.y+20,propBtn[3].transform.localPosition.z);
			propBtnID++;
		}
		if(levelGameObject.GetComponent<levelInformation> ().antiClockWiseWhirlPropCount>0){
			antiClockWiseWhirlPropCount=levelGameObject.GetComponent<levelInformation> ().antiClockWiseWhirlPropCount;
			propBtn[4].transform.localPosition=new Vector3(-530-(propBtnID-1)*-163,-304,0);
			propBtn[4].transform.FindChild("Label").GetComponent<UILabel>().text=levelGameObject.GetComponent<levelInformation> ().antiClockWiseWhirlPropCount.ToString();
			propBtn[4].GetComponent<TweenPosition>().from=propBtn[4].transform.localPosition;
			propBtn[4].GetComponent<TweenPosition>().to=new Vector3(propBtn[4].transform.localPosition.x,propBtn[4].transform.localPosition.y+20,propBtn[4].transform.localPosition.z);
			propBtnID++;
		}
		if(levelGameObject.GetComponent<levelInformation> ().clockWiseWhirlPropCount>0){
			clockWiseWhirlPropCount=levelGameObject.GetComponent<levelInformation> ().clockWiseWhirlPropCount;
			propBtn[5].transform.localPosition=new Vector3(-530-(propBtnID-1)*-163,-304,0);
			propBtn[5].transform.FindChild("Label").GetComponent<UILabel>().text=levelGameObject.GetComponent<levelInformation> ().clockWiseWhirlPropCount.ToString();
			propBtn[5].GetComponent<TweenPosition>().from=propBtn[5].transform.localPosition;
			propBtn[5].GetComponent<TweenPosition>().to=new Vector3(propBtn[5].transform.localPosition.x,propBtn[5].transform.localPosition.y+20,propBtn[5].transform.localPosition.z);
			propBtnID++;
		}
		// The extra button goes one slot past the last shown prop, 20 further right and 16 lower.
		// With two props shown, propBtnID is 3 and x = -530 + 326 + 20 = -184.
		propBtn[6].transform.localPosition=new Vector3(-530-(propBtnID-1)*-163+20,-320,0);

		propBtnID=1;
	}

	//重置道具数量
	public void RecoveryPropCount(){

		if(levelGameObject.GetComponent<levelInformation> ().ChangeDirectionPropCount>0){
			ChangeDirectionPropCount=levelGameObject.GetComponent<levelInformation> ().ChangeDirectionPropCount;
			
			propBtn[0].transform.FindChild("Label").GetComponent<UILabel>().text=ChangeDirectionPropCount.ToString();
		}
		if(levelGameObject.GetComponent<levelInformation> ().noChangeDirectionPropCount>0){
			noChangeDirectionPropCount=levelGameObject.GetComponent<levelInformation> ().noChangeDirectionPropCount;
			propBtn[1].transform.FindChild("Label").GetComponent<UILabel>().text=noChangeDirectionPropCount.ToString();

		}
		if(levelGameObject.GetComponent<levelInformation> ().splitPropCount>0){
			splitPropCount=levelGameObject.GetComponent<levelInformation> ().splitPropCount;
			propBtn[2].transform.FindChild("Label").GetComponent<UILabel>().text=splitPropCount.ToString();

		}
		if(levelGameObject.GetComponent<levelInformation> ().jumpPropCount>0){
			jumpPropCount=levelGameObject.GetComponent<levelInformation> ().jumpPropCount;
			propBtn[3].transform.FindChild("Label").GetComponent<UILabel>().text=jumpPropCount.ToString();

		}
		if(levelGameObject.GetComponent<levelInformation> ().antiClockWiseWhirlPropCount>0){
			antiClockWiseWhirlPropCount=levelGameObject.GetComponent<levelInformation> ().antiClockWiseWhirlPropCount;
			propBtn[4].transform.FindChild("Label").GetComponent<UILabel>().text=antiClockWiseWhirlPropCount.ToString();
		}
		if(levelGameObject.GetComponent<levelInformation> ().clockWiseWhirlPropCount>0){
			clockWiseWhirlPropCount=levelGameObject.GetComponent<levelInformation> ().clockWiseWhirlPropCount;
			propBtn[5].transform.FindChild("Label").GetComponent<UILabel>().text=clockWiseWhirlPropCount.ToString();

		}
		
	}
	void Update()
	{
		// Runs only while a direction is awaited. A primary-button press whose ray hits an object
		// named forward, hind, left or right calls the handler of that name.
		if (isVirtualDirection) {
			if (Input.GetMouseButtonDown (0)) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// The ray has no length limit and reports the first collider hit; a hit on
				// anything else changes nothing.
				if (Physics.Raycast (ray, out hit, float.PositiveInfinity)) {
					if (hit.collider.gameObject.name == "forward") {
						forward ();
					} else if (hit.collider.gameObject.name == "hind") {
						hind ();
					} else if (hit.collider.gameObject.name == "left") {
						left ();
					} else if (hit.collider.gameObject.name == "right") {
						right ();
					}
					// After a direction is applied, clickPropBtnID 1, 2 or 3 lowers the matching
					// count and label by one; any other value leaves all counts alone.
					if (hit.collider.gameObject.name == "forward" || hit.collider.gameObject.name == "left" || hit.collider.gameObject.name == "hind" || hit.collider.gameObject.name == "right") {
						switch (clickPropBtnID) {
						case 1:
							//changeDirection
							ChangeDirectionPropCount--;
							propBtn [0].transform.FindChild ("Label").GetComponent<UILabel> ().text = ChangeDirectionPropCount.ToString ();
							// At zero the button index goes to btn_changeDirection, which
							// deselects it when it is still selected. Its "0" label then stops it
							// from being selected again.
							if (ChangeDirectionPropCount == 0) {
								btn_changeDirection (0);
							}
							break;
						case 2:
							//noChangeDirection
							noChangeDirectionPropCount--;
							propBtn [1].transform.FindChild ("Label").GetComponent<UILabel> ().text = noChangeDirectionPropCount.ToString ();
							if (noChangeDirectionPropCount == 0) {
								btn_changeDirection (1);
							}
							break;
						case 3:
							//split
							splitPropCount--;
							propBtn [2].transform.FindChild ("Label").GetComponent<UILabel> ().text = splitPropCount.ToString ();
							if (splitPropCount == 0) {
								btn_changeDirection (2);
							}
							break;
						}
					}
				}
			}
		}
	}

	public void btn_BackSelectLevel()
	{
		Application.LoadLevel ("SelectLevel");
	}
	/// <summary>
	/// Toggles prop buttons 0 to 5. It first releases both the previous (beforeID) and the current
	/// (btnID) selection, reversing their tweens and turning their colours back to white. It then
	/// either ends the selection or lifts, tints and flags the button for id, and stores id in
	/// btnID and beforeID.
	/// </summary>
	public void btn_changeDirection(int id)
	{
		if (isClickJump) {
			return;
		}

		if (beforeID >= 0) {
			switch (beforeID) {
			case 0:
				ChangeDirectionSelectedState = false;
				propBtn [beforeID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [beforeID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [beforeID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				break;
			case 1:
				noChangeDirectionSelectedState = false;
				propBtn [beforeID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [beforeID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [beforeID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				break;
			case 2:
				splitSelectedState = false;
				propBtn [beforeID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [beforeID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [beforeID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				break;
			case 3:
				jumpSelectedState = false;
				propBtn [beforeID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [beforeID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [beforeID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				break;
			case 4:
				antiClockwiseWhirlSelectedState = false;
				print ("2222222222");
				propBtn [beforeID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [beforeID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [beforeID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				break;
			case 5:
				clockwiseWhirlSelectedState = false;
				propBtn [beforeID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [beforeID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [beforeID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				break;
			}

		}
		if (btnID >= 0) {
			switch (btnID) {
			case 0:
				ChangeDirectionSelectedState = false;
				propBtn [btnID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [btnID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [btnID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				beforeID = -1;
				break;
			case 1:
				noChangeDirectionSelectedState = false;
				propBtn [btnID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [btnID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [btnID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				beforeID = -1;
				break;
			case 2:
				splitSelectedState = false;
				propBtn [btnID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [btnID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [btnID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				beforeID = -1;
				break;
			case 3:
				jumpSelectedState = false;
				propBtn [btnID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [btnID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [btnID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				beforeID = -1;
				break;
			case 4:
				antiClockwiseWhirlSelectedState = false;
				print ("2222222222");
				propBtn [btnID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [btnID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [btnID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				beforeID = -1;
				break;
			case 5:
				clockwiseWhirlSelectedState = false;
				propBtn [btnID].GetComponent<TweenPosition> ().PlayReverse ();
				propBtn [btnID].GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1);
				propBtn [btnID].GetComponent<UIButton> ().pressed = new Color (1, 1, 1);
				beforeID = -1;
				break;
			}
		}

		// Calling again with the selected id deselects it and leaves btnID -1. When btnID and id
		// are both -1, as from btn_Stop with nothing selected, neither switch runs and this check
		// returns, so propBtn is never indexed with -1.
		if (btnID == id) {
			btnID = -1;
			return;
		}
		// A button whose label reads 0 cannot be selected. int.Parse throws a FormatException if
		// the label is not a whole number.
		if(int.Parse(propBtn[id].transform.FindChild("Label").GetComponent<UILabel>().text)==0){
			return;
		}

		switch (id) {
		case 0:
			ChangeDirectionSelectedState = true;
			propClickID = 1;
			propBtn [id].GetComponent<TweenPosition> ().enabled = true;
			propBtn [id].GetComponent<TweenPosition> ().PlayForward ();
			propBtn [id].GetComponent<UIButton> ().defaultColor = new Color (0.345f, 0.345f, 0.73f);
			propBtn [id].GetComponent<UIButton> ().pressed = new Color (0.345f, 0.345f, 0.73f);
			beforeID = 0;
			break;
		case 1:
			noChangeDirectionSelectedState = true;
			propClickID = 2;
			propBtn [id].GetComponent<TweenPosition> ().enabled = true;
			propBtn [id].GetComponent<TweenPosition> ().PlayForward ();
			propBtn [id].GetComponent<UIButton> ().defaultColor = new Color (0.345f, 0.345f, 0.73f);
			propBtn [id].GetComponent<UIButton> ().pressed = new Color (0.345f, 0.345f, 0.73f);
			beforeID = 1;
			break;
		case 2:
			splitSelectedState = true;
			propClickID = 3;
			propBtn [id].GetComponent<TweenPosition> ().enabled = true;
			propBtn [id].GetComponent<TweenPosition> ().PlayForward ();
			propBtn [id].GetComponent<UIButton> ().defaultColor = new Color (0.345f, 0.345f, 0.73f);
			propBtn [id].GetComponent<UIButton> ().pressed = new Color (0.345f, 0.345f, 0.73f);
			beforeID = 2;
			break;
		case 3:
			jumpSelectedState = true;
			propClickID = 4;
			propBtn [id].GetComponent<TweenPosition> ().enabled = true;
			propBtn [id].GetComponent<TweenPosition> ().PlayForward ();
			propBtn [id].GetComponent<UIButton> ().defaultColor = new Color (0.345f, 0.345f, 0.73f);
			propBtn [id].GetComponent<UIButton> ().pressed = new Color (0.345f, 0.345f, 0.73f);
			beforeID = 3;
			break;
		case 4:
			antiClockwiseWhirlSelectedState = true;
			propClickID = 5;
			propBtn [id].GetComponent<TweenPosition> ().enabled = true;
			propBtn [id].GetComponent<TweenPosition> ().PlayForward ();
			propBtn [id].GetComponent<UIButton> ().defaultColor = new Color (0.345f, 0.345f, 0.73f);
			propBtn [id].GetComponent<UIButton> ().pressed = new Color (0.345f, 0.345f, 0.73f);
			beforeID = 4;
			break;
		case 5:
			clockwiseWhirlSelectedState = true;
			propClickID = 6;
			propBtn [id].GetComponent<TweenPosition> ().enabled = true;
			propBtn [id].GetComponent<TweenPosition> ().PlayForward ();
			propBtn [id].GetComponent<UIButton> ().defaultColor = new Color (0.345f, 0.345f, 0.73f);
			propBtn [id].GetComponent<UIButton> ().pressed = new Color (0.345f, 0.345f, 0.73f);
			beforeID = 5;
			break;
		}
		btnID = id;
	}
	public void btn_StartUP()
	{
		// Setting this makes Update accept arrow taps, and makes btn_gameOption and btn_gameTips
		// return without doing anything.
		isVirtualDirection = true;
		// Presses one to four raise the counter to 4. The fifth press sets changelight.isStart and
		// jumps to 8, so neither branch runs on later presses.
		if (startUpCount < 4) {
			startUpCount ++;
		} else if (startUpCount == 4) {
			btn_light.GetComponent<changelight> ().isStart = true;
			startUpCount=8;
		}

		// Both button panels tween forward here, and btn_Stop plays them back.
		btnPanel [0].GetComponent<TweenPosition> ().enabled = true;
		btnPanel [0].GetComponent<TweenPosition> ().PlayForward ();
		btnPanel [1].GetComponent<TweenPosition> ().enabled = true;
		btnPanel [1].GetComponent<TweenPosition> ().PlayForward ();

		// Every press spawns another player at the level entrance; earlier players stay until
		// btn_Stop destroys the whole list.
		GameObject player = Instantiate (playerPrefab);
		player.GetComponent<playerTranslate>()._forward=_forward;
		player.transform.rotation=Quaternion.Euler(entranceRotation);
		player.transform.position = entrancePosition;

		players.Add (player);
	}

	public void SuccessEnd(){
		// Shows an interstitial through UseAndroidMethod with its OTHER value.
		UseAndroidMethod.DisplayInterstitial(UseAndroidMethod.OTHER);
	}
	public void btn_Stop()
	{
		// showSuccess sets isSuccess, so a finished level is not reset here.
		if(isSuccess){
			return;
		}
		soundControl.getInstance ().playLose();
		// The counter is kept in PlayerPrefs across sessions. Every fifth stop (5, 10, 15…) shows
		// an interstitial and sets the counter back to 0.
		PlayerPrefs.SetInt("DisplayInterstitialCount",PlayerPrefs.GetInt("DisplayInterstitialCount")+1);
		if(PlayerPrefs.GetInt("DisplayInterstitialCount")>=5){
			UseAndroidMethod.DisplayInterstitial(UseAndroidMethod.OTHER);
			PlayerPrefs.SetInt("DisplayInterstitialCount",0);
		}
		isVirtualDirection = false;

		btnPanel [0].GetComponent<TweenPosition> ().PlayReverse ();
		btnPanel [1].GetComponent<TweenPosition> ().PlayReverse ();
		// Passing the current btnID takes the deselect path for the selected button. With none
		// selected (-1) the call returns at once.
		btn_changeDirection (btnID);
		triggerRedCount = 0;
		for (int i = 0; i < triggerRedWood.Length; i++) {
			triggerRedWood [i].GetComponent<triggerRed> ().Recovery ();
		}
		for (int i = 0; i < tomingWood.Length; i++) {
			tomingWood [i].GetComponent<tomingControl> ().Recovery ();
		}
		for (int i = 0; i < players.Count; i++) {
			Destroy (players [i]);
		}
		players.Clear ();

		// Each one-step object gets its renderers enabled again, has onEnables and then stop
		// called, and gets back the "oneStep" tag.
		for (int i = 0; i < m_oneStep.Count; i++) {
			m_oneStep[i].GetComponent<MeshRenderer>().enabled=true;
			m_oneStep[i].GetComponent<oneStep>().onEnables();
			m_oneStep[i].GetComponentInChildren<MeshRenderer>().enabled=true;
			m_oneStep[i].GetComponent<oneStep>().stop();
			m_oneStep[i].tag="oneStep";
		}
		// Entries named as clones of the six prop types move to y -0.1649995 and hide their tips
		// object. Any other entry takes the y of its own tips object. The list is emptied
		// afterwards.
		for (int i = 0; i < UIplaygameData._getInstance.oneStepProp.Count; i++) {
			if(UIplaygameData._getInstance.oneStepProp[i].name=="changeDirection(Clone)"||UIplaygameData._getInstance.oneStepProp[i].name=="noChangeDirection(Clone)"||UIplaygameData._getInstance.oneStepProp[i].name=="split(Clone)"||UIplaygameData._getInstance.oneStepProp[i].name=="jump(Clone)"||UIplaygameData._getInstance.oneStepProp[i].name=="clockWiseWhirl(Clone)"||UIplaygameData._getInstance.oneStepProp[i].name=="anticlockWiseWhirl(Clone)"){
				UIplaygameData._getInstance.oneStepProp[i].transform.localPosition=new Vector3(UIplaygameData._getInstance.oneStepProp[i].transform.localPosition.x,-0.1649995f,UIplaygameData._getInstance.oneStepProp[i].transform.localPosition.z);
				UIplaygameData._getInstance.oneStepProp[i].gameObject.GetComponent<VirtualDirection>().tipsOneStepGameObject.SetActive(false);
			}
			else{
				UIplaygameData._getInstance.oneStepProp[i].transform.localPosition=new Vector3(UIplaygameData._getInstance.oneStepProp[i].transform.localPosition.x,UIplaygameData._getInstance.oneStepProp[i].GetComponent<VirtualDirection>().tipsOneStepGameObject.transform.localPosition.y,UIplaygameData._getInstance.oneStepProp[i].transform.localPosition.z);
			}

		}
		UIplaygameData._getInstance.oneStepProp.Clear ();

		// Once a tip was spent, the "close" children under the level stay hidden after each reset.
		if (isClickTips) {
			for (int i = 0; i < levelGameObject.transform.FindChild("close").transform.childCount; i++) {
				levelGameObject.transform.FindChild("close").GetChild(i).gameObject.SetActive(false);
			}
		}else{

		}
	}
	/// <summary>
	/// Turns virtualPropKey to yaw -90. Only changeDirection, noChangeDirection and split clones
	/// get a direction tag; other props keep their tag.
	/// </summary>
	public void left()
	{
		virtualPropKey.transform.rotation = Quaternion.Euler (0, -90, 0);
		if (virtualPropKey.name == "changeDirection(Clone)") {
			virtualPropKey.tag = "changeDirection_left";
		} else if (virtualPropKey.name == "noChangeDirection(Clone)") {
			virtualPropKey.tag = "noChangeDirection_left";
		} else if (_getInstance.virtualPropKey.name == "split(Clone)") {
			virtualPropKey.tag = "split_left";
		} 
		// Recording the prop and its white cube lets btn_gameTips destroy the one and reactivate
		// the other.
		m_virtualPropKey.Add(virtualPropKey);
		if (isClickOneStep) {
			virtualPropKey.GetComponent<VirtualDirection>().isOneStep=true;
			isClickOneStep=false;
		}
		m_linshiWhiteCube.Add(linshiWhiteCube);
		VirtualDirectionKey.transform.position = new Vector3 (-27,2.6f,49.5f);
		isVirtual = false;
		// Clearing the flag stops Update from taking arrow taps, and lets the option and tips
		// buttons work again.
		isVirtualDirection = false;
	}

	/// <summary>
	/// Same steps as left, with yaw 90 and "_right" tags.
	/// </summary>
	public void right()
	{
		virtualPropKey.transform.rotation = Quaternion.Euler (0, 90, 0);
		if (_getInstance.virtualPropKey.name == "changeDirection(Clone)") {
			_getInstance.virtualPropKey.tag = "changeDirection_right";
		} else if (_getInstance.virtualPropKey.name == "noChangeDirection(Clone)") {
			_getInstance.virtualPropKey.tag = "noChangeDirection_right";
		} else if (_getInstance.virtualPropKey.name == "split(Clone)") {
			_getInstance.virtualPropKey.tag = "split_right";
		} 
		m_virtualPropKey.Add(virtualPropKey);
		if (isClickOneStep) {
			virtualPropKey.GetComponent<VirtualDirection>().isOneStep=true;
			isClickOneStep=false;
		}
		m_linshiWhiteCube.Add(linshiWhiteCube);
		VirtualDirectionKey.transform.position = new Vector3 (-27,2.6f,49.5f);
		isVirtualDirection = false;
	}

	/// <summary>
	/// Same steps as left, with yaw 0 and "_forward" tags.
	/// </summary>
	public void forward()
	{
		virtualPropKey.transform.rotation = Quaternion.Euler (0, 0, 0);
		if (_getInstance.virtualPropKey.name == "changeDirection(Clone)") {
			_getInstance.virtualPropKey.tag = "changeDirection_forward";
		} else if (_getInstance.virtualPropKey.name == "noChangeDirection(Clone)") {
			_getInstance.virtualPropKey.tag = "noChangeDirection_forward";
		} else if (_getInstance.virtualPropKey.name == "split(Clone)") {
			_getInstance.virtualPropKey.tag = "split_forward";
		} 
		m_virtualPropKey.Add(virtualPropKey);
		if (isClickOneStep) {
			virtualPropKey.GetComponent<VirtualDirection>().isOneStep=true;
			isClickOneStep=false;
		}
		m_linshiWhiteCube.Add(linshiWhiteCube);
		VirtualDirectionKey.transform.position = new Vector3 (-27,2.6f,49.5f);
		isVirtualDirection = false;
	}

	/// <summary>
	/// Same steps as left, with yaw 180 and "_hind" tags.
	/// </summary>
	public void hind()
	{
		virtualPropKey.transform.rotation = Quaternion.Euler (0, 180, 0);
		if (_getInstance.virtualPropKey.name == "changeDirection(Clone)") {
			_getInstance.virtualPropKey.tag = "changeDirection_hind";
		} else if (_getInstance.virtualPropKey.name == "noChangeDirection(Clone)") {
			_getInstance.virtualPropKey.tag = "noChangeDirection_hind";
		} else if (_getInstance.virtualPropKey.name == "split(Clone)") {
			_getInstance.virtualPropKey.tag = "split_hind";
		} 
		m_virtualPropKey.Add(virtualPropKey);
		if (isClickOneStep) {
			virtualPropKey.GetComponent<VirtualDirection>().isOneStep=true;
			isClickOneStep=false;
		}
		m_linshiWhiteCube.Add(linshiWhiteCube);
		VirtualDirectionKey.transform.position = new Vector3 (-27,2.6f,49.5f);
		isVirtualDirection = false;
	}

	public void btn_gameOption(int id)
	{
		if(isVirtualDirection){
			return;
		}
		panelID=id;
		_UIPanel [id].SetActive (true);
		_UIPanel [id].GetComponent<TweenScale> ().enabled = true;
		_UIPanel [id].GetComponent<TweenScale> ().PlayForward ();
		// Removes closeOptionFinish, which btn_closeGameOption adds to the tween's onFinished
		// list, so that listener does not hide the panel when this opening tween finishes.
		EventDelegate.Remove (_UIPanel [id].GetComponent<TweenScale> ().onFinished, closeOptionFinish);
	}
	public void btn_gameTips()
	{
		if(isVirtualDirection){
			return;
		}
		// With a tip in stock and none spent this run, one tip is used: the placed props are
		// destroyed, their cubes reactivated, "help" shown and the "close" children hidden.
		if (PlayerPrefs.GetInt ("tips") > 0) {
			if (isClickTips) {
				return;
			}
			isClickTips=true;
			for(int i=0;i<m_virtualPropKey.Count;i++){
				Destroy(m_virtualPropKey[i]);
			}
			for(int i=0;i<m_linshiWhiteCube.Count;i++){
				m_linshiWhiteCube[i].SetActive(true);
			}
			m_virtualPropKey.Clear();
			m_linshiWhiteCube.Clear();
			PlayerPrefs.SetInt ("tips", PlayerPrefs.GetInt ("tips") - 1);
			btn_light.GetComponentInChildren<UILabel>().text="+"+(PlayerPrefs.GetInt ("tips")).ToString();
			levelGameObject.transform.FindChild("help").gameObject.SetActive(true);
			for (int i = 0; i < levelGameObject.transform.FindChild("close").transform.childCount; i++) {
				levelGameObject.transform.FindChild("close").GetChild(i).gameObject.SetActive(false);
			}
			// Every prop label except the last becomes "0", so btn_changeDirection refuses new
			// selections; RecoveryPropCount rewrites the granted ones.
			for(int i=0;i<propBtn.Length-1;i++){
				propBtn[i].transform.FindChild("Label").GetComponent<UILabel>().text="0";
			}
			// Each set flag is released by pointing btnID at its button and calling
			// btn_changeDirection with that same id, which takes the deselect path.
			if(ChangeDirectionSelectedState){
				btnID=0;
				btn_changeDirection(btnID);
			}
			if(noChangeDirectionSelectedState){
				btnID=1;
				btn_changeDirection(btnID);
			}
			if(splitSelectedState){
				btnID=2;
				btn_changeDirection(btnID);
			}
			if(jumpSelectedState){
				btnID=3;
				btn_changeDirection(btnID);
			}
			if(antiClockwiseWhirlSelectedState){
				btnID=4;
				btn_changeDirection(btnID);
			}
			if(clockwiseWhirlSelectedState){
				btnID=5;
				btn_changeDirection(btnID);
			}
		} else {
			// With no tips, the purchase panel slides in and its collider is enabled. The close
			// listener is removed first so it does not end this opening.
			EventDelegate.Remove (_UIPanel [3].GetComponent<TweenPosition> ().onFinished, closeGameTips);
			_UIPanel [3].GetComponent<TweenPosition> ().enabled = true;
			_UIPanel [3].GetComponent<TweenPosition> ().PlayForward ();
			_UIPanel [3].GetComponent<BoxCollider> ().enabled = true;
		}
	}
	public void tweenOpenTips()
	{
		// Same opening as the no-tips branch of btn_gameTips, without its checks.
		EventDelegate.Remove (_UIPanel [3].GetComponent<TweenPosition> ().onFinished, closeGameTips);
		_UIPanel [3].GetComponent<TweenPosition> ().enabled = true;
		_UIPanel [3].GetComponent<TweenPosition> ().PlayForward ();
		_UIPanel [3].GetComponent<BoxCollider> ().enabled = true;
	}
	public void tweenCloseTips()
	{
		_UIPanel [3].GetComponent<TweenPosition> ().PlayReverse ();
		// closeGameTips is attached only for the reverse play, so it disables the tween and
		// collider once the panel has slid out.
		EventDelegate.Add (_UIPanel [3].GetComponent<TweenPosition> ().onFinished, closeGameTips);
	}
	public void closeGameTips()
	{
		_UIPanel [3].GetComponent<TweenPosition> ().enabled = false;
		_UIPanel [3].GetComponent<BoxCollider> ().enabled = false;
	}
	public void buyTipsSuccess(int id)
	{
		// id is the number of tips added, not an index.
		PlayerPrefs.SetInt ("tips", PlayerPrefs.GetInt ("tips") + id);
		tweenCloseTips ();
		btn_light.GetComponentInChildren<UILabel>().text="+"+(PlayerPrefs.GetInt ("tips")).ToString();
	}
	public void btn_closeGameOption(int id)
	{
		_UIPanel [id].GetComponent<TweenScale> ().enabled = true;
		_UIPanel [id].GetComponent<TweenScale> ().PlayReverse ();
		// The listener added here hides _UIPanel[panelID] when the reverse scale tween finishes.
		EventDelegate.Add (_UIPanel [id].GetComponent<TweenScale> ().onFinished, closeOptionFinish);
	}
	void closeOptionFinish()
	{
		_UIPanel [panelID].SetActive (false);
	}

	public void btn_RemoveADS()
	{
		// Passes 1, the removeAD value.
		UseAndroidMethod.buy ((int)iap.removeAD);
	}
	public void btn_BuyTips()
	{
		// Opens a video ad instead of buying a tip pack.
		UseAndroidMethod.showVideoAD ();
	}
	public void Success(string id)
	{
		// id arrives as text and int.Parse throws on non-numeric input; values outside 1 to 4 do
		// nothing. For 2, 3 and 4, the pack adds 2, 5 or 9 tips, sends 0.99, 1.99 or 2.99 to
		// Umeng.GA.Pay, refreshes the label through UIplaygameData and allows another tip this
		// run.
		switch (int.Parse (id)) {
		case 1:
			PlayerPrefs.SetInt("removeADS",1);
			btnRemoveAD.SetActive(false);
			break;
		case 2:
			Umeng.GA.Pay (0.99, Umeng.GA.PaySource.GooglePlay, 1);
			PlayerPrefs.SetInt ("tips", PlayerPrefs.GetInt ("tips")+2);
			UIplaygameData._getInstance.refreshLabel();
			isClickTips=false;
			break;
		case 3:
			Umeng.GA.Pay (1.99, Umeng.GA.PaySource.GooglePlay, 1);
			PlayerPrefs.SetInt ("tips", PlayerPrefs.GetInt ("tips")+5);
			UIplaygameData._getInstance.refreshLabel();
			isClickTips=false;
			break;
		case 4:
			Umeng.GA.Pay (2.99, Umeng.GA.PaySource.GooglePlay, 1);
			PlayerPrefs.SetInt ("tips", PlayerPrefs.GetInt ("tips")+9);
			UIplaygameData._getInstance.refreshLabel();
			isClickTips=false;
			break;
		}
	}

	public void btn_Music()
	{

		// Flips the shared flag first; the sprite and playback then follow the new value.
		soundControl.getInstance ().backgroundMusicOn = !soundControl.getInstance ().backgroundMusicOn;
		if (soundControl.getInstance ().backgroundMusicOn) {
			Btns [0].GetComponent<UIButton> ().normalSprite = "musicOn";
			soundControl.getInstance ().playBackground ();
		} else {
			Btns [0].GetComponent<UIButton> ().normalSprite = "musicOff";
			soundControl.getInstance ().pauseBackground ();
		}
	}
	public void btn_Sound()
	{
		// Same pattern as btn_Music for sound effects.
		soundControl.getInstance ().isSound = !soundControl.getInstance ().isSound;
		if (soundControl.getInstance ().isSound) {
			Btns [1].GetComponent<UIButton> ().normalSprite = "soundOn";
			soundControl.getInstance ().playSound ();
		} else {
			Btns [1].GetComponent<UIButton> ().normalSprite = "soundOff";
			soundControl.getInstance ().stopSound ();
		}
	}

	public void showSuccess()
	{
		UseAndroidMethod.showInterisitial ();
		soundControl.getInstance ().playSuccess();
		LevelLabel.GetComponent<UILabel> ().text = "LEVEL " + PlayerPrefs.GetInt ("defaultLevelID");
		// With isSuccess set, later btn_Stop calls return at once.
		isSuccess = true;


		Umeng.GA.FinishLevel(PlayerPrefs.GetInt ("defaultLevelID").ToString());
		
		// Unlocks two levels past the finished one, never lowers levelID, and applies only to
		// levels up to 60. Finishing level 5 with levelID 6 stores 7; with levelID 9 nothing
		// changes.
		if (PlayerPrefs.GetInt ("defaultLevelID")+2 > PlayerPrefs.GetInt ("levelID")&&PlayerPrefs.GetInt ("defaultLevelID")<=60) {
			PlayerPrefs.SetInt ("levelID", PlayerPrefs.GetInt ("defaultLevelID")+2);
		}
		// The level number itself is the key, set to 1 once the level is completed.
		PlayerPrefs.SetInt (PlayerPrefs.GetInt ("defaultLevelID").ToString (), 1);
		_UIPanel [1].SetActive (true);
	}
	public void btn_NextLevel()
	{
		// Levels below 60 advance by one and load LinkScence with loadName "PlayGame"; level 60
		// goes back to SelectLevel.
		if (PlayerPrefs.GetInt ("defaultLevelID") <60) {
			PlayerPrefs.SetInt ("defaultLevelID",PlayerPrefs.GetInt ("defaultLevelID")+1);
			UseAndroidMethod.loadName="PlayGame";
			Application.LoadLevel("LinkScence");
		} else {
			Application.LoadLevel("SelectLevel");
		}
	}
}
