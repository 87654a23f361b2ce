/*
 * Lets a ship be dragged with the mouse and snaps it back to its start when released. On release
 * it merges with a ship underneath, goes to the recycle object, or does nothing. A merge raises
 * the target's level, removes both ships through Ui.del_mship and rebuilds one in the target's
 * slot with Ui.generating.
 */
using UnityEngine;
using UnityEngine.UI;

public class touch_drag : MonoBehaviour
{
    private Transform myTransform;  //拖动物体的transform
    private Vector3 selfScenePosition;  //拖动物体相对于屏幕（场景）位置
    private Vector3 initial;
    public int level;

    void Start()
    {

        myTransform = transform;
        initial = transform.position;
        // Keeps the screen depth z, so dragging moves the object in a plane at its original
        // distance from the camera.
        selfScenePosition = Camera.main.WorldToScreenPoint(myTransform.position);//转换为各自坐标系的坐标值

    }

    void OnMouseDrag()
    {
        Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, selfScenePosition.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace);
        myTransform.position = curPosition;
        // While the ship is dragged its tag is no longer ship, so it does not count as a merge
        // target for itself.
        myTransform.tag="drag";
    }

    void OnMouseUp()
    {
        // A click without any movement skips the raycast.
        if(myTransform.position != initial)
        {
            check_ray();
        }
        myTransform.position = initial;
        myTransform.tag = "ship";

    }

    private void check_ray()
    {
        // Casts a ray from the camera through the dragged object's current screen point to find
        // what lies under it.
        Ray _r = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(myTransform.position));
        RaycastHit _hit;
        if (Physics.Raycast(_r, out _hit))
        {
            if (_hit.collider.transform.tag == "ship")
            {
                //传说融合
                if (transform.GetComponent<touch_drag>().level == Ui.max_ship && _hit.collider.transform.GetComponent<touch_drag>().level == Ui.max_ship)
                {
                    // Range(1, 19) gives 1 to 18. Rolls 1-6 add 1, 7-12 add 2, 13-17 add 3 and 18
                    // adds 4, so +4 has a 1 in 18 chance. Each outcome also sets its collection
                    // key to 30.
                    int _ra_l = Random.Range(1, 19);
                    if(_ra_l < 7)
                    {
                        _ra_l = 1;
                        PlayerPrefs.SetInt("island1_28图鉴", 30);
                    }
                    else if(7 <= _ra_l && _ra_l < 13)
                    {
                        _ra_l = 2;
                        PlayerPrefs.SetInt("island1_29图鉴", 30);
                    }
                    else if (13 <= _ra_l && _ra_l < 18)
                    {
                        _ra_l = 3;
                        PlayerPrefs.SetInt("island1_30图鉴", 30);
                    }
                    else
                    {
                        _ra_l = 4;
                        PlayerPrefs.SetInt("island1_31图鉴", 30);
                    }
                    // The target's level is raised before both ships are removed. The new ship is
                    // then generated under the target's parent name with that level.
                    _hit.collider.transform.GetComponent<touch_drag>().level += _ra_l;
                    Ui.del_mship(_hit.collider.gameObject.transform.parent.name);
                    Ui.del_mship(gameObject.transform.parent.name);
                    Ui.generating(_hit.collider.gameObject.transform.parent.name, _hit.collider.transform.GetComponent<touch_drag>().level);
                }
                else if(transform.GetComponent<touch_drag>().level < Ui.max_ship)
                {
                    // Below the cap only equal levels merge, so two level 3 ships give a level 4
                    // target. Unequal levels do nothing.
                    if (_hit.collider.transform.GetComponent<touch_drag>().level == transform.GetComponent<touch_drag>().level)
                    {
                        _hit.collider.transform.GetComponent<touch_drag>().level += 1;
                        Ui.del_mship(_hit.collider.gameObject.transform.parent.name);
                        Ui.del_mship(gameObject.transform.parent.name);
                        Ui.generating(_hit.collider.gameObject.transform.parent.name, _hit.collider.transform.GetComponent<touch_drag>().level);
                    }
                }
                else
                {
                    // Reached when this ship is at or above the cap while the target is not at it.
                    transform.root.GetComponent<Ui>().show_tips("该等级的灵无法再通过融合提升");
                }
            }
            else if (_hit.collider.transform.name == "recycle")
            {
                Ui.del_mship(gameObject.transform.parent.name);
                
            }
            else
            {
                print("没有对准");
            }

        }
        

    }
}
