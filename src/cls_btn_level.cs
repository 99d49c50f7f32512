/*
 * Level-select button that shows an unlocked or locked sprite based on the saved level; when
 * clicked, it stores the chosen level and opens the gameplay scene.
 */
using UnityEngine;

public class cls_btn_level : MonoBehaviour {

    public int _level ;
    private int _current_level;
    private tk2dButton _button;

    void Start() {

        _button = GetComponent<tk2dButton>();

        _current_level = cls_level_manager._instance._current_level;
        // Levels up to the saved current level count as unlocked, e.g. level 2 with saved level 3
        // gets sprite "lv2_2". Locked ones get "lv2" and lose their button component.
        if( _level <= _current_level) {
            GetComponent<tk2dSprite>().SetSprite("lv" + _level + "_" + _level);
        }
        else {
            GetComponent<tk2dSprite>().SetSprite("lv"+_level);
            if( _button) {Destroy(_button);}
        }
        if( _button) {_button.ButtonUpEvent += OnClick;}
    }

    void OnClick(tk2dButton source) {
    	
        // Picking a level other than the saved one resets the stored score to 0.
        if( _level != PlayerPrefs.GetInt(Global._pf_current_level)) {
            PlayerPrefs.SetInt("score" , 0);
        }
        PlayerPrefs.SetInt(Global._pf_current_level, _level);
        Application.LoadLevel(Global._scene_gameplay);
    }
}
