/*
 * Records what the crosshair's trigger enters and ignores walls: _boot is the parent of the
 * entered collider and _pos_boot is the collider itself; nothing in this class clears them.
 */
using UnityEngine;

public class cls_point : MonoBehaviour
{
    cls_boot_ctrl _cls_boot;
    public GameObject _boot;
    public GameObject _pos_boot;
    public bool _vachamtuong = false;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag != "wall")
        {
            _boot = other.transform.parent.gameObject;
            _pos_boot = other.gameObject;
        }
    }


}
