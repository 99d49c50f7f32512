/*
 * Runs the in-game tk2d buttons and picks the action by the button object's name. Each release
 * first clears menus tagged MenuGame, then acts through the static cls_gameplay_ctrl instance or
 * the player.
 */
using UnityEngine;

public class cls_btn_gameplay : MonoBehaviour
{
    tk2dButton _button;

    void Awake()
    {
        _button = GetComponent<tk2dButton>();
        _button.ButtonUpEvent += OnClick;
    }

    void OnClick(tk2dButton source)
    {
        if(GameObject.FindWithTag("MenuGame"))
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("MenuGame");
            foreach (var i in objs)
            {
                // While paused, the tagged menus are kept; resume then clears them through
                // ChangeState.
                if (i && cls_gameplay_ctrl._instance._state_game != State_Game.Pause)
                {
                    Destroy(i);
                }
            }
        }
        switch (gameObject.name)
        {
            case "btn_pause":
                // Pausing is allowed only from Play, so a result screen is never replaced by the
                // pause menu.
                if (cls_gameplay_ctrl._instance._state_game != State_Game.Play) return;
                cls_gameplay_ctrl._instance.SendMessage("ChangeState", State_Game.Pause, SendMessageOptions.DontRequireReceiver);
                break;
            case "btn_replay":
                // Restores the score from the level's start and drops the points earned in this
                // attempt.
                PlayerPrefs.SetInt("score", cls_gameplay_ctrl._instance._default_score);
                Application.LoadLevel(Global._scene_gameplay);
                break;
            case "btn_menu":
                cls_gameplay_ctrl._instance.UpScore();
                Application.LoadLevel(Global._scene_menu);
                break;
            case "btn_next":
                // The gameplay controller reads this level in Awake, so reloading the scene starts
                // the next map.
                PlayerPrefs.SetInt(Global._pf_current_level, cls_gameplay_ctrl._instance._level+ 1);
                Application.LoadLevel(Application.loadedLevel);
                break;
            case "btn_resume":
                cls_gameplay_ctrl._instance.SendMessage("ChangeState", State_Game.Play, SendMessageOptions.DontRequireReceiver);
                break;

            case "btn_bullet":
                audio.PlayOneShot(cls_audio._instance.btn_bullet);
                if (GetComponent<TweenScale>())
                {
                    Destroy(GetComponent<TweenScale>());
                    transform.localScale = Vector3.one;
                }
                // Sets the magazine count to zero and flags loading; cls_player.LoadBullet refills
                // it to the stored maximum.
                FindObjectOfType<cls_text_bullet>().Set_Bullet();
                FindObjectOfType<cls_player>()._load_bullet = true;
                FindObjectOfType<cls_player>()._animator.SetTrigger("load");
                break;

            default:
                break;
        }

    }

}
