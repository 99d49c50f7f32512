/*
 * Handles the main menu buttons by switching on the GameObject's name. Play, high score and back
 * load scenes, exit hands off to the Android side, and sound toggles the icon, the saved setting
 * and the listener volume.
 */
using UnityEngine;

public class cls_btn_menu : MonoBehaviour {

    private tk2dButton _button ;

    void Awake() {
        _button = GetComponent<tk2dButton>();
        _button.ButtonUpEvent += OnClick;
    }

    void OnClick(tk2dButton source) {
       // Dispatch depends on the exact object name; any other name does nothing.
       switch(gameObject.name) {
            case "btn_play" :
                Application.LoadLevel(Global._scene_select_level);
                break;
            case "btn_exit" :
                cls_public.ExitGame();
                break;
            case "btn_sound" :
                tk2dSprite _spr_sound = GetComponent<tk2dSprite>() ;
                int i = _spr_sound.spriteId;
                // The current sprite decides the direction: if the on icon is showing, switch to
                // off and save 0; otherwise switch on and save 1.
                if( _spr_sound.GetSpriteIdByName("bt_sound") == i) {
                    _spr_sound.SetSprite(_spr_sound.GetSpriteIdByName("bt_sound_off"));
                    PlayerPrefs.SetInt(Global._pf_sound ,0);
                }
                else {
                		_spr_sound.SetSprite(_spr_sound.GetSpriteIdByName("bt_sound"));
                		PlayerPrefs.SetInt(Global._pf_sound ,1);
                }
                // Volume follows the saved 0 or 1, so sound is either fully muted or at full
                // level.
                AudioListener.volume = PlayerPrefs.GetInt(Global._pf_sound) ;
                break;
            case "btn_score" :
                Application.LoadLevel(Global._scene_highscore);
                break;
            case "btn_back" :
                // Scene index 0 is the first scene in the build list.
                Application.LoadLevel(0);
                break;
            default :
                break;
        }
    }
}
