/*
 * At start, shows the loading text and hides the reload button by scaling it to zero.
 */
using UnityEngine;

public class cls_bg_box_ctrl : MonoBehaviour
{
    public GameObject _go_loading;
    public GameObject _go_btn_reload;
    void Start()
    {
        _go_loading.GetComponent<UILabel>().text = "LOADING...";
        _go_btn_reload.transform.localScale = Vector3.zero;
    }
}
