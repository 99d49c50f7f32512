/*
 * Sets the sound button's icon at scene start to match the saved sound setting, first writing a
 * default of 1 (on) when no setting exists.
 */
using UnityEngine;

public class cls_btn_sound : MonoBehaviour {

    private tk2dButton _button ;

    void Awake() {

        if( !PlayerPrefs.HasKey(Global._pf_sound) ) {
            PlayerPrefs.SetInt(Global._pf_sound,1);
        }
        _button = GetComponent<tk2dButton>();

        // update sprite
        tk2dSprite _spr_sound = GetComponent<tk2dSprite>() ;
        if( PlayerPrefs.GetInt(Global._pf_sound) == 0) {
            _spr_sound.SetSprite("bt_sound_off");
        }
        else {
            _spr_sound.SetSprite("bt_sound");
        }
    }
}
