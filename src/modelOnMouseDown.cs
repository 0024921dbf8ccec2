/*
 * Handles a click on a floor block by placing the selected prop there, with all state kept on the
 * UIPlayGame singleton. A click hides the block and spawns a prop prefab in its place. The prefab
 * index, clickPropBtnID and counter depend on which prop button is selected, checked in a fixed
 * order. Direction and split props stay pending, with VirtualDirectionKey above them, until the
 * next click, and a click while one is pending cancels it and restores the block. Jump props come
 * in pairs: the first click arms isClickJump and the second places the linked partner.
 */
using UnityEngine;

public class modelOnMouseDown : MonoBehaviour
{

    /// <summary>
    /// There are two modes. With isClickJump set, this click finishes a jump pair; otherwise it
    /// either starts a placement or cancels a pending one.
    /// </summary>
    void OnClick()
    {
        // Blocks tagged noClickWood never take props.
        if (transform.tag == "noClickWood")
        {
            return;
        }
        //判断点击的是否为虚拟方向键
        if (UIPlayGame._getInstance.isClickJump == true)
        {
            //原位置的模型隐藏
            gameObject.SetActive(false);
            //在点击位置新建虚拟方向键道具
            GameObject obj = (GameObject)Instantiate(UIPlayGame._getInstance.propPrefab[3], gameObject.transform.position, Quaternion.Euler(0, 45f, 0));
            // Links the second jump prop back to the first: its destination is the first block's
            // position at y 0.5, and its target is the first prop.
            obj.GetComponent<propControl>().jumpTO = UIPlayGame._getInstance.jumpToPosition;
            obj.GetComponent<propControl>().target = UIPlayGame._getInstance.virtualPropKey;
            // A block tagged oneStep passes that on to the spawned prop's VirtualDirection.
            if (transform.tag == "oneStep")
            {
                obj.GetComponent<VirtualDirection>().isOneStep = true;
            }
            //改变之前的虚拟方向方块的跳转位置
            UIPlayGame._getInstance.virtualPropKey.GetComponent<propControl>().target = obj;
            // Together with the line above, this makes the first prop point at the new one and
            // land on this block, so the pair links both ways. It must run before virtualPropKey
            // is overwritten.
            UIPlayGame._getInstance.virtualPropKey.GetComponent<propControl>().jumpTO = new Vector3(transform.position.x, 0.5f, transform.position.z);
            UIPlayGame._getInstance.virtualPropKey = obj;
            UIPlayGame._getInstance.linshiWhiteCube = gameObject;
            // Each placement appends the prop and its hidden block to the two lists together.
            UIPlayGame._getInstance.m_virtualPropKey.Add(UIPlayGame._getInstance.virtualPropKey);
            UIPlayGame._getInstance.m_linshiWhiteCube.Add(UIPlayGame._getInstance.linshiWhiteCube);
            UIPlayGame._getInstance.isVirtualDirection = false;
            UIPlayGame._getInstance.isClickJump = false;
            // Each click of a pair spends one jump charge, so a full pair takes two. For example,
            // 2 charges become 1 after the first click and 0 after this one, and then
            // btn_changeDirection(3) is called.
            UIPlayGame._getInstance.jumpPropCount--;
            UIPlayGame._getInstance.propBtn[3].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.jumpPropCount.ToString();
            if (UIPlayGame._getInstance.jumpPropCount == 0)
            {
                UIPlayGame._getInstance.btn_changeDirection(3);
            }
        }
        else
        {
            //判断是否已经点击了一个虚拟方向键
            if (false == UIPlayGame._getInstance.isVirtualDirection)
            {
                //判断使用哪一个道具
                if (true == UIPlayGame._getInstance.ChangeDirectionSelectedState && UIPlayGame._getInstance.ChangeDirectionPropCount > 0)
                {
                    // Options are tried in the order change-direction, no-change-direction, jump,
                    // anticlockwise, clockwise, split. The first whose button is selected and
                    // whose count is above zero wins; if none matches, the click does nothing.
                    UIPlayGame._getInstance.clickPropBtnID = 1;
                    gameObject.SetActive(false);//原位置方块自我隐藏
                    if (transform.tag == "oneStep")
                    {
                        // For direction props, oneStep is recorded on the singleton as
                        // isClickOneStep rather than on the prop.
                        UIPlayGame._getInstance.isClickOneStep = true;
                    }
                    // Moves VirtualDirectionKey one unit above the block. The prop stays pending,
                    // and this branch spends no count.
                    UIPlayGame._getInstance.VirtualDirectionKey.transform.position = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
                    UIPlayGame._getInstance.isVirtualDirection = true;
                    // virtualPropKey holds the pending prop so that a cancelling click can destroy
                    // it.
                    UIPlayGame._getInstance.virtualPropKey = (GameObject)Instantiate(UIPlayGame._getInstance.propPrefab[0], gameObject.transform.position, Quaternion.Euler(0, 90f, 0));
                    UIPlayGame._getInstance.linshiWhiteCube = gameObject;
                    UIPlayGame._getInstance.isVirtualDirection = true;
                }
                else if (true == UIPlayGame._getInstance.noChangeDirectionSelectedState && UIPlayGame._getInstance.noChangeDirectionPropCount > 0)
                {
                    UIPlayGame._getInstance.clickPropBtnID = 2;
                    gameObject.SetActive(false);//原位置方块自我隐藏
                    if (transform.tag == "oneStep")
                    {
                        UIPlayGame._getInstance.isClickOneStep = true;
                    }
                    UIPlayGame._getInstance.VirtualDirectionKey.transform.position = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
                    UIPlayGame._getInstance.isVirtualDirection = true;
                    UIPlayGame._getInstance.virtualPropKey = (GameObject)Instantiate(UIPlayGame._getInstance.propPrefab[1], gameObject.transform.position, Quaternion.Euler(0, 90f, 0));
                    UIPlayGame._getInstance.linshiWhiteCube = gameObject;
                    UIPlayGame._getInstance.isVirtualDirection = true;
                }
                else if (true == UIPlayGame._getInstance.jumpSelectedState && UIPlayGame._getInstance.jumpPropCount > 0)
                {
                    // Arms pairing mode, so the next click places the partner prop instead of
                    // starting a new placement.
                    UIPlayGame._getInstance.isClickJump = true;
                    UIPlayGame._getInstance.clickPropBtnID = 4;
                    gameObject.SetActive(false);//原位置方块自我隐藏
                    // Jump props spawn at a 45 degree rotation; the other props spawn at 90.
                    UIPlayGame._getInstance.virtualPropKey = (GameObject)Instantiate(UIPlayGame._getInstance.propPrefab[3], gameObject.transform.position, Quaternion.Euler(0, 45f, 0));
                    if (transform.tag == "oneStep")
                    {
                        UIPlayGame._getInstance.virtualPropKey.GetComponent<VirtualDirection>().isOneStep = true;
                    }
                    // Stored at y 0.5 for the partner prop to use as its jump destination.
                    UIPlayGame._getInstance.jumpToPosition = new Vector3(transform.position.x, 0.5f, transform.position.z);
                    UIPlayGame._getInstance.linshiWhiteCube = gameObject;
                    UIPlayGame._getInstance.m_virtualPropKey.Add(UIPlayGame._getInstance.virtualPropKey);
                    UIPlayGame._getInstance.m_linshiWhiteCube.Add(UIPlayGame._getInstance.linshiWhiteCube);
                    UIPlayGame._getInstance.jumpPropCount--;
                    UIPlayGame._getInstance.propBtn[3].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.jumpPropCount.ToString();
                    if (UIPlayGame._getInstance.jumpPropCount == 0)
                    {
                        UIPlayGame._getInstance.btn_changeDirection(3);
                    }
                }
                else if (true == UIPlayGame._getInstance.antiClockwiseWhirlSelectedState && UIPlayGame._getInstance.antiClockWiseWhirlPropCount > 0)
                {
                    // Whirl props are placed at once, with no pending state and one charge spent
                    // per click.
                    UIPlayGame._getInstance.clickPropBtnID = 5;
                    gameObject.SetActive(false);//原位置方块自我隐藏
                    UIPlayGame._getInstance.virtualPropKey = (GameObject)Instantiate(UIPlayGame._getInstance.propPrefab[4], gameObject.transform.position, Quaternion.Euler(0, 90f, 0));
                    if (transform.tag == "oneStep")
                    {
                        UIPlayGame._getInstance.virtualPropKey.GetComponent<VirtualDirection>().isOneStep = true;
                    }
                    UIPlayGame._getInstance.linshiWhiteCube = gameObject;
                    UIPlayGame._getInstance.m_virtualPropKey.Add(UIPlayGame._getInstance.virtualPropKey);
                    UIPlayGame._getInstance.m_linshiWhiteCube.Add(UIPlayGame._getInstance.linshiWhiteCube);
                    UIPlayGame._getInstance.antiClockWiseWhirlPropCount--;
                    UIPlayGame._getInstance.propBtn[4].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.antiClockWiseWhirlPropCount.ToString();
                    // At zero the button is reset and the selected flag is cleared, so later
                    // clicks fall through to the other options.
                    if (UIPlayGame._getInstance.antiClockWiseWhirlPropCount == 0)
                    {
                        UIPlayGame._getInstance.btn_changeDirection(4);
                        UIPlayGame._getInstance.antiClockwiseWhirlSelectedState = false;
                    }
                }
                else if (true == UIPlayGame._getInstance.clockwiseWhirlSelectedState && UIPlayGame._getInstance.clockWiseWhirlPropCount > 0)
                {
                    // Works like the anticlockwise branch, with prefab 5 and button 5.
                    UIPlayGame._getInstance.clickPropBtnID = 6;
                    gameObject.SetActive(false);//原位置方块自我隐藏
                    UIPlayGame._getInstance.virtualPropKey = (GameObject)Instantiate(UIPlayGame._getInstance.propPrefab[5], gameObject.transform.position, Quaternion.Euler(0, 90f, 0));
                    if (transform.tag == "oneStep")
                    {
                        UIPlayGame._getInstance.virtualPropKey.GetComponent<VirtualDirection>().isOneStep = true;
                    }
                    UIPlayGame._getInstance.linshiWhiteCube = gameObject;
                    UIPlayGame._getInstance.m_virtualPropKey.Add(UIPlayGame._getInstance.virtualPropKey);
                    UIPlayGame._getInstance.m_linshiWhiteCube.Add(UIPlayGame._getInstance.linshiWhiteCube);
                    UIPlayGame._getInstance.clockWiseWhirlPropCount--;
                    UIPlayGame._getInstance.propBtn[5].transform.FindChild("Label").GetComponent<UILabel>().text = UIPlayGame._getInstance.clockWiseWhirlPropCount.ToString();
                    if (UIPlayGame._getInstance.clockWiseWhirlPropCount == 0)
                    {
                        UIPlayGame._getInstance.btn_changeDirection(5);
                        UIPlayGame._getInstance.clockwiseWhirlSelectedState = false;
                    }
                }//分叉
                else if (true == UIPlayGame._getInstance.splitSelectedState && UIPlayGame._getInstance.splitPropCount > 0)
                {
                    // Split leaves the prop pending like the direction props. Unlike them, it
                    // already appends to the lists here, and it spends no count.
                    UIPlayGame._getInstance.clickPropBtnID = 3;
                    gameObject.SetActive(false);//原位置方块自我隐藏
                    if (transform.tag == "oneStep")
                    {
                        UIPlayGame._getInstance.isClickOneStep = true;
                    }
                    UIPlayGame._getInstance.virtualPropKey = (GameObject)Instantiate(UIPlayGame._getInstance.propPrefab[2], gameObject.transform.position, Quaternion.Euler(0, 90f, 0));
                    UIPlayGame._getInstance.linshiWhiteCube = gameObject;
                    UIPlayGame._getInstance.VirtualDirectionKey.transform.position = new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z);
                    UIPlayGame._getInstance.m_virtualPropKey.Add(UIPlayGame._getInstance.virtualPropKey);
                    UIPlayGame._getInstance.m_linshiWhiteCube.Add(UIPlayGame._getInstance.linshiWhiteCube);
                    UIPlayGame._getInstance.isVirtualDirection = true;
                }
            }
            else
            {
                // Any click while a placement is pending cancels it. The flags are cleared, the
                // picker is moved to a fixed point, the prop is destroyed and the hidden block is
                // shown again.
                UIPlayGame._getInstance.isVirtualDirection = false;
                UIPlayGame._getInstance.isClickOneStep = false;
                UIPlayGame._getInstance.VirtualDirectionKey.transform.position = new Vector3(-27, 2.6f, 49.5f);
                Destroy(UIPlayGame._getInstance.virtualPropKey);
                UIPlayGame._getInstance.linshiWhiteCube.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Converts a world-space point to screen coordinates with the main camera.
    /// </summary>
    Vector3 CameraTOworld(Vector3 _cameraPos)
    {

        return Camera.main.WorldToScreenPoint(_cameraPos);

    }

    void OnMouseEnter()
    {

    }
}
