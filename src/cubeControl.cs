/*
 * Receives animation events on a child cube. At the end of the forward or left animation it sets
 * the Animator's "forward" flag, pauses the parent's playerTranslate and calls its
 * ForwardAnimationEND. The parent must carry a playerTranslate.
 */
using UnityEngine;

public class cubeControl : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
	
	}

	public void ForwardAnimationEND() {
		GetComponent<Animator>().SetBool("forward",true);
		transform.parent.GetComponent<playerTranslate>().isPause = true;
		end();		
	}
	public void leftAnimationEND() {
		GetComponent<Animator>().SetBool("forward",true);
		transform.parent.GetComponent<playerTranslate>().isPause = true;
		end();
	}

	void end() {
		transform.parent.GetComponent<playerTranslate>().ForwardAnimationEND();
	}

}
