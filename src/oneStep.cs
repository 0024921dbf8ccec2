/*
 * A block that falls after use. onDisable schedules fall 0.6 s later, which retags the block
 * fallWood, hides its mesh and starts the child's tween, unless stop() runs first and restores it.
 * Each enable turns the collider off for 0.2 s.
 */
using UnityEngine;

public class oneStep : MonoBehaviour
{
    public int step = 1;
    private bool isOne;
    public GameObject child;
    private bool isStop;
    void Start()
    {
        
    }
    void OnEnable()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
        Invoke("boxColliderEnable", 0.2f);
    }
    void boxColliderEnable() {
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// The lowercase name means Unity does not call this as its OnDisable message. It also clears
    /// isStop, so an earlier stop() does not cancel this fall.
    /// </summary>
    public void onDisable()
    {
        isStop = false;
        Invoke("fall",0.6f);
    }
    void fall()
    {
        if (isStop)
        {
            return;
        }
        gameObject.tag = "fallWood";
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        child.GetComponent<TweenPosition>().enabled = true;
    }
    public void stop() {
        isStop = true;
        gameObject.tag = "oneStep";
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        child.GetComponent<TweenPosition>().ResetToBeginning();
        child.GetComponent<TweenPosition>().enabled = false;
    }
    public void onEnables()
    {
        child.GetComponent<TweenPosition>().enabled = false;
        child.GetComponent<destroySelf>().Recovery();
    }
}
