/*
 * Routes high-score panel clicks by button name to the cls_hight_score object through SendMessage.
 * Up and down page with LoadMore(false) and LoadMore(true), and reload puts the panel back in its
 * loading look before it asks for a fresh Load. Missing receivers are ignored because of
 * DontRequireReceiver.
 */
using UnityEngine;

public class cls_btn_highscore_ctrl : MonoBehaviour
{
	void OnClick()
    {
        switch (gameObject.name)
        {
            case "btn_up":
                FindObjectOfType<cls_hight_score>().SendMessage("LoadMore", false, SendMessageOptions.DontRequireReceiver);
                break;
            case "btn_down":
                FindObjectOfType<cls_hight_score>().SendMessage("LoadMore", true, SendMessageOptions.DontRequireReceiver);
                break;
            case "btn_reload":
                FindObjectOfType<cls_bg_box_ctrl>()._go_btn_reload.transform.localScale = Vector3.zero;
                FindObjectOfType<cls_bg_box_ctrl>()._go_loading.GetComponent<UILabel>().text = "LOADING...";
                FindObjectOfType<cls_hight_score>().SendMessage("Load", true, SendMessageOptions.DontRequireReceiver);
                break;

            default: break;
        }
    }
}
