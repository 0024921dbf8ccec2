// Stand-in for the NGUI widgets that the scripts use (global namespace, as NGUI's): buttons,
// labels, sprites, textures, the scroll view and the slider. Only the fields the scripts read.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = new Color(1, 1, 1);
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UITexture : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIScrollView : MonoBehaviour
{
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
    }
}

/// <summary>Runs its onClick delegates when NGUI's OnClick reaches it.</summary>
public class UIButton : MonoBehaviour
{
    public string normalSprite = "";
    public Color defaultColor = new Color(1, 1, 1);
    public Color pressed = new Color(1, 1, 1);
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
