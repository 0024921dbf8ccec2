/*
 * Moves a cube one grid cell at a time and changes its behaviour according to the tagged trigger
 * it last entered. FixedUpdate slides it along _forward. OnTriggerEnter only records what was hit
 * in currentState, and some tags also act at once (red switches, oneStep pickups).
 * ForwardAnimationEND consumes that state: it snaps the cube to the next cell, turns, side-steps,
 * splits, jumps, falls or exits, then clears currentState back to 0. RecordVector keeps the
 * heading to resume after a detour, and changeVector holds the pre-side-step heading until it is
 * restored.
 */
using UnityEngine;

public class playerTranslate : MonoBehaviour {

	/// <summary>
	/// Values start at 1, so a currentState of 0 means no trigger is pending and
	/// ForwardAnimationEND just keeps going.
	/// </summary>
	public enum state{
		isSplit_left = 1,
		isSplit_right,
		isSplit_forward,
		isSplit_hind,
		isChangeDirection_left,
		isChangeDirection_right,
		isChangeDirection_forward,
		isChangeDirection_hind,
		
		isNoChangeDirection_left,
		isNoChangeDirection_right,
		isNoChangeDirection_forward,
		isNoChangeDirection_hind,
		isClockWiseWhirl,
		isAntiClockWiseWhirl,isTriggerRed,isFallWood,isJump,isExit,oneStep
	}

	/// <summary>
	/// Unit step direction in world space; resetPosition and the whirl cases compare it exactly
	/// against the four axis vectors, so it must stay one of those or zero.
	/// </summary>
	public Vector3 _forward;
	public Vector3 entrancePosition;
	/// <summary>
	/// Target read from the jump trigger's propControl on the first of each pair of jump entries,
	/// applied later by StartJump.
	/// </summary>
	public Vector3 jumpToPosition;
	bool isJump;
	/// <summary>
	/// Toggles on every jump trigger entry, so only odd entries start a jump and even entries just
	/// close the pair.
	/// </summary>
	bool isIntoJump;
	public int currentState = 0;

    /// <summary>
    /// Index 0 is played when a jump starts, index 1 is enabled by tweenScaleEnd and blocks a new
    /// jump while on, and index 2 plays on exit; the array needs at least three entries.
    /// </summary>
    public TweenScale[] ts;

    // 游戏是否暂停
    public bool isPause = false;
    // 帧数
    private int framesCount = 0;
    // 记录的方向
    public Vector3 RecordVector;
    // 临时变量，存储左右记录的方向
    public Vector3 changeVector;
    /// <summary>
    /// Grid anchor: each resetPosition moves the cube exactly one unit from here, discarding the
    /// drift from frame-based movement.
    /// </summary>
    public Vector3 _restartPosition;
    GameObject mOneStep;

    // Use this for initialization
    void Start () {
		if (this.transform.name == "animation(Clone)") {
		}

        _restartPosition = this.transform.position;

        // The heading to return to starts as the initial direction.
        RecordVector = _forward;
    }
	

	void FixedUpdate () {
		if (!isPause) {
			// Inside FixedUpdate, deltaTime is the fixed step, so the speed is 4 units per second
			// in world axes regardless of rotation.
			transform.Translate(_forward * Time.deltaTime * 4, Space.World);
		}
	}



	void gameFail()
	{
		// Reports the failed level using the stored level id as a string, then stops play through
		// the UI singleton.
		Umeng.GA.FailLevel(PlayerPrefs.GetInt ("defaultLevelID").ToString ());
		UIPlayGame._getInstance.btn_Stop ();
	}

	void OnTriggerEnter(Collider other){

		// Split tiles only affect spawned clones named "animation(Clone)"; any other cube ignores
		// them and falls through to the later tags.
		if (other.gameObject.tag == "split_left" && transform.name == "animation(Clone)") {
            currentState = (int)state.isSplit_left;
		}else if(other.gameObject.tag == "split_right" && transform.name == "animation(Clone)"){
            currentState = (int)state.isSplit_right;
        }else if(other.gameObject.tag == "split_forward" && transform.name == "animation(Clone)"){
            currentState = (int)state.isSplit_forward;
        }else if(other.gameObject.tag == "split_hind" && transform.name == "animation(Clone)"){
            currentState = (int)state.isSplit_hind;
        }else if(other.gameObject.tag == "changeDirection_left"){
            currentState = (int)state.isChangeDirection_left;

		}else if(other.gameObject.tag == "changeDirection_right"){
            currentState = (int)state.isChangeDirection_right;

		}else if(other.gameObject.tag == "changeDirection_forward"){
			currentState = (int)state.isChangeDirection_forward;

		}else if(other.gameObject.tag == "changeDirection_hind"){
			currentState = (int)state.isChangeDirection_hind;

		}else if(other.gameObject.tag == "noChangeDirection_left"){
			currentState = (int)state.isNoChangeDirection_left;

		}else if(other.gameObject.tag == "noChangeDirection_right"){
			currentState = (int)state.isNoChangeDirection_right;

		}else if(other.gameObject.tag == "noChangeDirection_forward"){
			currentState = (int)state.isNoChangeDirection_forward;

		}else if(other.gameObject.tag == "noChangeDirection_hind"){
			currentState = (int)state.isNoChangeDirection_hind;

		}else if(other.gameObject.tag == "clockWiseWhirl"){
			currentState = (int)state.isClockWiseWhirl;

		}else if(other.gameObject.tag == "antiClockWiseWhirl"){
			currentState = (int)state.isAntiClockWiseWhirl;

		}else if(other.gameObject.tag == "triggerRed"){
			// The red switch acts at once rather than waiting for ForwardAnimationEND: it counts
			// the press and lowers the switch.
			currentState = (int)state.isTriggerRed;
			UIPlayGame._getInstance.triggerRedCount++;
            other.GetComponent<triggerRed>().trigger();

			// When every red switch in the level has been pressed, each tomingWood Change retags
			// it "Untagged", so touching it no longer reaches the fallWood branch.
			if(UIPlayGame._getInstance.triggerRedCount == UIPlayGame._getInstance.redWoodLevelCount)
			{
				for(int i = 0;i < UIPlayGame._getInstance.tomingWood.Length;i++)
				{
					UIPlayGame._getInstance.tomingWood [i].GetComponent<tomingControl> ().Change ();
				}
			}
		}else if (other.gameObject.tag == "fallWood") {
			currentState = (int)state.isFallWood;

		} else if (other.gameObject.tag == "jump") {
			// First entry stores the target and arms the jump; the next entry disarms it, so
			// ForwardAnimationEND does nothing for that second one.
			if(!isIntoJump){
				currentState = (int)state.isJump;
				jumpToPosition = other.gameObject.GetComponent<propControl>().jumpTO;
				isIntoJump = true;
			}else{
				currentState = (int)state.isJump;
				isIntoJump = false;
			}

		} else if (other.gameObject.tag == "exit") {
			// Only clones can finish; any other cube reaching the exit is treated as a plain step.
			if (transform.name == "animation(Clone)") {
				currentState = (int)state.isExit;
			} else {
				currentState = 0;
			}
		}else if(other.gameObject.tag == "oneStep"){
            // A oneStep pickup is handled immediately and does not change currentState.
            mOneStepEnable(other.gameObject);
        }
    }

    void mOneStepEnable(GameObject g)
    {
        mOneStep = g;
        oneStepEnable();
    }

    void oneStepEnable()
    {
        // Hands the pickup to the UI list and tells its component to disable itself.
        UIPlayGame._getInstance.m_oneStep.Add(mOneStep);
        mOneStep.GetComponent<oneStep>().onDisable();
    }

    /// <summary>
    /// Snaps to the next cell along _forward, e.g. anchor (2,0,3) heading right becomes (3,0,3) and
    /// the new anchor. A zero or diagonal _forward leaves the position unchanged.
    /// </summary>
    public void resetPosition()
    {
        if (_forward == Vector3.left)
        {
            transform.position = new Vector3(_restartPosition.x - 1, _restartPosition.y, _restartPosition.z);
            _restartPosition = transform.position;
        }
        else if (_forward == Vector3.right)
        {
            transform.position = new Vector3(_restartPosition.x + 1, _restartPosition.y, _restartPosition.z);
            _restartPosition = transform.position;
        }
        else if (_forward == Vector3.forward)
        {
            transform.position = new Vector3(_restartPosition.x, _restartPosition.y, _restartPosition.z + 1);
            _restartPosition = transform.position;
        }
        else if (_forward == -Vector3.forward)
        {
            transform.position = new Vector3(_restartPosition.x, _restartPosition.y, _restartPosition.z - 1);
            _restartPosition = transform.position;
        }
    }

    public void staticAnimation()
    {
        gameObject.GetComponentInChildren<Animator>().SetBool("isleftmove", false);
        // The 0.2 s delay lets the animator leave the side-step pose before the cube resumes.
        Invoke("forwardAnimation", 0.2f);
    }

    public void forwardAnimation()
    {
        isPause = false;
        gameObject.GetComponentInChildren<Animator>().SetBool("forward", false);
    }

    void fall()
    {
        isPause = false;
        // With the collider off, no further triggers fire while the cube drops under gravity.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        gameObject.GetComponentInChildren<Animator>().Play("CubeFall", 0, 0f);
    }

    void leftMove()
    {
        isPause = false;
        gameObject.GetComponentInChildren<Animator>().Play("leftMove", 0, 0f);

        gameObject.GetComponentInChildren<Animator>().SetBool("isleftmove", true);
    }


    /// <summary>
    /// Runs once per step; the order matters: restore a finished side-step's heading, snap to the
    /// cell using the current _forward, then apply the pending state.
    /// </summary>
    public void ForwardAnimationEND(){

        // After a side-step cell is walked through without a new side-step tile, the heading saved
        // before it becomes the heading to resume.
        if (currentState != (int)state.isNoChangeDirection_left && currentState != (int)state.isNoChangeDirection_right && currentState != (int)state.isNoChangeDirection_forward && currentState != (int)state.isNoChangeDirection_hind && changeVector != Vector3.zero)
        {
            RecordVector = changeVector;
            changeVector = Vector3.zero;
        }
        // Falling and jumping cubes keep their own position handling, so they skip the snap to the
        // next cell.
        if (currentState != (int)state.isFallWood && currentState != (int)state.isJump)
        {
            resetPosition();
        }
        switch (currentState) {

		// Nothing pending: resume the recorded heading, which is how a finished side-step turns
		// back.
		case 0:
            _forward = RecordVector;
            Invoke("continueAnimation", 0.2f);
            break;
			
		// The original cube keeps its heading, and a new clone is spawned after 0.2 s going left.
		case (int)state.isSplit_left:
            
            Invoke ("continueAnimation", 0.2f);
			Invoke("split_leftInstantiate",0.2f);
            break;
		case (int)state.isSplit_right:
			Invoke ("continueAnimation", 0.2f);
			Invoke("split_rightInstantiate",0.2f);
			break;
		case (int)state.isSplit_forward:
			Invoke ("continueAnimation", 0.2f);
			Invoke("split_forwardInstantiate",0.2f);
			break;
		case (int)state.isSplit_hind:
			Invoke ("continueAnimation", 0.2f);
			Invoke("split_hindInstantiate",0.2f);
			break;
			
		// Turning tiles set both the moving and remembered heading and rotate the model to face it
		// (yaw -90 for left).
		case (int)state.isChangeDirection_left:
            gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
            Invoke("continueAnimation", 0.2f);
            _forward = Vector3.left;
           
            RecordVector = _forward;
            transform.localEulerAngles = new Vector3(0, -90, 0);
            break;

		case (int)state.isChangeDirection_right:
            gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
            Invoke("continueAnimation", 0.2f);
            _forward = Vector3.right;
           
            RecordVector = _forward;
			transform.localEulerAngles = new Vector3 (0, 90, 0);
			break;
			
		case (int)state.isChangeDirection_forward:
            gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
            Invoke("continueAnimation", 0.2f);
            _forward = Vector3.forward;
           
            RecordVector = _forward;
			transform.localEulerAngles = new Vector3 (0, 0, 0);
			break;
		case (int)state.isChangeDirection_hind:
            gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
            Invoke("continueAnimation", 0.2f);

            _forward = -Vector3.forward;
           
            RecordVector = _forward;
			transform.localEulerAngles = new Vector3 (0, -180, 0);
			break;
			
		// Side-step: move one cell left without turning. Movement is paused until leftMove runs.
		// changeVector is set only once, so consecutive side-steps still return to the original
		// heading.
		case (int)state.isNoChangeDirection_left:
                gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
                isPause = true;
                Invoke("leftMove", 0.2f);
                RecordVector = _forward;
                if (changeVector == Vector3.zero)
                {
                    changeVector = _forward;
                }
            _forward = Vector3.left;
            break;
		
		case (int)state.isNoChangeDirection_right:
                gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
                isPause = true;
                Invoke("leftMove", 0.2f);
                RecordVector = _forward;
                if (changeVector == Vector3.zero)
                {
                    changeVector = _forward;
                }
                _forward = Vector3.right;
            break;
			
		case (int)state.isNoChangeDirection_forward:
                gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
                isPause = true;
                Invoke("leftMove", 0.2f);
                RecordVector = _forward;
                if (changeVector == Vector3.zero)
                {
                    changeVector = _forward;
                }
                _forward = Vector3.forward;
            break;

		case (int)state.isNoChangeDirection_hind:

                gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
                isPause = true;
                Invoke("leftMove", 0.2f);
                RecordVector = _forward;
                if (changeVector == Vector3.zero)
                {
                    changeVector = _forward;
                }
                _forward = -Vector3.forward;
            break;
			
		// Turns 90° clockwise seen from above: left→forward, forward→right, right→back, back→left.
		case (int)state.isClockWiseWhirl:

			// Restores the remembered heading first, so a cube that is mid side-step turns
			// relative to its real direction.
			if(RecordVector != Vector3.zero)
			{
				_forward = RecordVector;
			}

			if(_forward == Vector3.left)
			{
				_forward = Vector3.forward;
                RecordVector = _forward;
                transform.localEulerAngles = new Vector3 (0, 0, 0);
			}else if(_forward == Vector3.right)
			{
				_forward = -Vector3.forward;
                RecordVector = _forward;
                transform.localEulerAngles = new Vector3(0, 180, 0);
			}
			else if(_forward == Vector3.forward)
			{
				_forward = Vector3.right;
                RecordVector = _forward;
                transform.localEulerAngles = new Vector3(0, 90, 0);
			}else if(_forward == -Vector3.forward)
			{
				_forward = Vector3.left;
                RecordVector = _forward;
                transform.localEulerAngles = new Vector3(0, -90, 0);
			}

            Invoke("continueAnimation", 0.2f);
            break;
			
		// Counter-clockwise mirror of the case above: left→back, back→right, right→forward,
		// forward→left.
		case (int)state.isAntiClockWiseWhirl:

			if(RecordVector != Vector3.zero)
			{
				_forward = RecordVector;
			}

			if(_forward == Vector3.left)
			{
				_forward = -Vector3.forward;
                RecordVector = _forward;
                transform.localEulerAngles = new Vector3(0, 180, 0);
			}else if(_forward == Vector3.right)
			{
				_forward = Vector3.forward;
                RecordVector = _forward;
                transform.localEulerAngles = new Vector3(0, 0, 0);
			}
			else if(_forward == Vector3.forward)
			{
				_forward = Vector3.left;
                RecordVector = _forward;
                transform.localEulerAngles = new Vector3(0, -90, 0);
			}else if(_forward == -Vector3.forward)
			{
				_forward = Vector3.right;
                RecordVector = _forward;
                transform.localEulerAngles = new Vector3(0, 90, 0);
			}

            Invoke("continueAnimation", 0.2f);
            break;

		case (int)state.isTriggerRed:
            _forward = RecordVector;
            Invoke("continueAnimation", 0.2f);
            break;
		
		// Only clones end the game, two seconds later; other cubes just fall.
		case (int)state.isFallWood:
			if(transform.name == "animation(Clone)")
			{
				Invoke("gameFail",2);
			}

			// Horizontal motion stops; the heavy mass and gravity make the Rigidbody drop.
			_forward = Vector3.zero;
			gameObject.GetComponent<Rigidbody>().mass = 100;
			gameObject.GetComponent<Rigidbody>().useGravity = true;
            fall ();
			break;


		case (int)state.isJump:
				if(isIntoJump){
					// Returning here also skips the reset of currentState at the end, so the jump
					// state remains for the next call.
					if(ts[1].enabled){
						return;
					}
					gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
					_forward = RecordVector;

					
					// The teleport waits 0.35 s so the scale tween in ts[0] can play first.
					Invoke("StartJump",0.35f);
					
					ts[0].PlayForward();
				}else{

				}
				break;
		// Plays the exit tween; nothing here calls showSuccess, which is public for other callers.
		case (int)state.isExit:
				gameObject.GetComponentInChildren<Animator>().SetBool("forward", true);
				ts[2].enabled = true;
				ts[2].PlayForward();
			break;
		}

        // Clears the consumed event so the next step is a plain move unless a new trigger fires.
        currentState = 0;
    }

	public void showSuccess(){
		UIPlayGame._getInstance.showSuccess ();
	}

	/// <summary>
	/// Swaps from the first scale tween to the second, and that second tween being enabled is what
	/// blocks a repeated jump.
	/// </summary>
	public void tweenScaleEnd(){
        ts[0].enabled = false;
        ts[1].enabled = true;
	}

	/// <summary>
	/// Rewinds both jump tweens and restores unit scale, then resumes walking with no pending
	/// state.
	/// </summary>
	public void animationStart(){

        ts[0].enabled = false;
        ts[1].enabled = false;

        ts[0].ResetToBeginning();
        ts[1].ResetToBeginning();
        transform.localScale = new Vector3 (1, 1, 1);
		
		currentState = 0;
        Invoke("continueAnimation", 0.3f);
	}

	/// <summary>
	/// Moving the anchor too makes the next resetPosition step from the landing cell rather than
	/// the take-off cell.
	/// </summary>
	void StartJump(){
		transform.position = jumpToPosition;
        _restartPosition = jumpToPosition;
    }

	// 由于splitAnimation导致分裂后会停滞，需要手动切换另外的动画继续播放
	void continueAnimation(){
        isPause = false;
        // The state is cleared and the walk clip restarts from frame 0, so the next
        // ForwardAnimationEND comes one full clip later.
        gameObject.GetComponentInChildren<Animator>().SetBool("forward", false);
        gameObject.GetComponentInChildren<Animator>().Play("CubeForwardAnimation", 0, 0f);
    }

    /// <summary>
    /// The clone copies this cube's local position and gets a fixed heading; since it is named
    /// "animation(Clone)", it can split, win and lose itself.
    /// </summary>
    void split_leftInstantiate()
    {
		GameObject g;

		// Every spawned cube is added to the UI's players list, and these Invoke targets are
		// called by name, so renaming any of them breaks them silently.
		g = Instantiate(UIplaygameData._getInstance.animationClone);

		UIPlayGame._getInstance.players.Add(g);

		g.transform.localPosition = gameObject.transform.localPosition;
		g.GetComponent<playerTranslate>()._forward = Vector3.left;
		g.GetComponent<playerTranslate>().RecordVector = Vector3.left;
		g.GetComponent<playerTranslate>().isPause = false;
		g.transform.localEulerAngles = new Vector3 (0, -90, 0);
	
    }

	void split_rightInstantiate()
	{
		GameObject g;
		g = Instantiate(UIplaygameData._getInstance.animationClone);
		
		UIPlayGame._getInstance.players.Add(g);
		g.transform.localPosition = gameObject.transform.localPosition;
		g.GetComponent<playerTranslate>()._forward = Vector3.right;
		g.GetComponent<playerTranslate>().RecordVector = Vector3.right;
		g.GetComponent<playerTranslate>().isPause = false;
		g.transform.localEulerAngles = new Vector3 (0, 90, 0);
	}

	void split_forwardInstantiate()
	{
		GameObject g;
		g = Instantiate(UIplaygameData._getInstance.animationClone);
		
		UIPlayGame._getInstance.players.Add(g);
		g.transform.localPosition = gameObject.transform.localPosition;
		g.GetComponent<playerTranslate>()._forward = Vector3.forward;
		g.GetComponent<playerTranslate>().RecordVector = Vector3.forward;
		g.GetComponent<playerTranslate>().isPause = false;
		g.transform.localEulerAngles = new Vector3 (0, 0, 0);
	}

	void split_hindInstantiate()
	{
		GameObject g;
		g = Instantiate(UIplaygameData._getInstance.animationClone);
		
		UIPlayGame._getInstance.players.Add(g);
		g.transform.localPosition = gameObject.transform.localPosition;
		g.GetComponent<playerTranslate>()._forward = -Vector3.forward;
		g.GetComponent<playerTranslate>().RecordVector = -Vector3.forward;
		g.GetComponent<playerTranslate>().isPause = false;
		g.transform.localEulerAngles = new Vector3 (0, -180, 0);
	}
}
