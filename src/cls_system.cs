/*
 * Applies per-scene settings at load: volume from the saved sound flag, a fixed camera aspect and
 * normal time scale. It also maps the Escape key to pausing or to returning to scene 0.
 */
using UnityEngine;

public class cls_system : MonoBehaviour {

    public Sprite[] _Numbers;

    void Awake() {
        AudioListener.volume = PlayerPrefs.GetInt(Global._pf_sound);
        Camera.main.aspect = 1.6666666f;
        Time.timeScale = 1;
    }
    void Update() {
        if( Input.GetKeyUp(KeyCode.Escape) ) {
            switch(Application.loadedLevelName) {
                case "GamePlay" :
                // In gameplay, the first Escape pauses through ChangeState, and a second Escape
                // while paused returns to scene 0.
                if( cls_gameplay_ctrl._instance._state_game != State_Game.Pause) {
                    cls_gameplay_ctrl._instance.SendMessage("ChangeState",State_Game.Pause,SendMessageOptions.DontRequireReceiver);
                }
                else { Application.LoadLevel(0);}
                    break;
                case "Menu" :
                    break;
                default :
                    Application.LoadLevel(0);
                    break;
                    
            }
        }
    }
}
