/*
 * Scrolls a material's main texture offset by uvAnimationRate per second. The offset resets to
 * zero at y ≥ 1 when LimitCount is 1, or at y ≤ -1 for any other value.
 */
using UnityEngine;

public class UVanimation : MonoBehaviour {
	public Material _uv;
	public Vector2 uvAnimationRate = new Vector2(0.0f,1.0f);
	Vector2 uvOffset = Vector2.zero;
	public int LimitCount;
	void Start () {
	
	}
	void Update () {
		uvOffset += uvAnimationRate * Time.deltaTime;
		_uv.SetTextureOffset("_MainTex",uvOffset);
		// With the default rate (0,1) and LimitCount 1, the reset happens after about one second.
		if(LimitCount == 1) {
			if(_uv.GetTextureOffset("_MainTex").y >= 1) {
				_uv.SetTextureOffset("_MainTex",Vector2.zero);
				uvOffset = Vector2.zero;
			}
		}else {
			if(_uv.GetTextureOffset("_MainTex").y <= -1) {
				_uv.SetTextureOffset("_MainTex",Vector2.zero);
				uvOffset = Vector2.zero;
			}
		}
	}
}
