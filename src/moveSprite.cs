/*
 * Moves the object by _forward times 0.05 each frame, so speed depends on frame rate, and destroys
 * it once its local y falls to -656 or below.
 */
using UnityEngine;

public class moveSprite : MonoBehaviour
{
    public Vector3 _forward;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(_forward * 0.05f);
        if (transform.localPosition.y <= -656f)
        {
            Destroy(gameObject);
        }
    }
}
