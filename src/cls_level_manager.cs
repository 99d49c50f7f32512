/*
 * Makes sure the saved score and current level exist and keeps the level at least 1. It then
 * publishes itself through _instance, which level buttons read in their Start after this Awake.
 */
using UnityEngine;

public class cls_level_manager : MonoBehaviour {

    public int _max_level ;
    public int _current_level = 1;
    internal static cls_level_manager _instance;

    void Awake() {
    	
    	if( !PlayerPrefs.HasKey("score")) { PlayerPrefs.SetInt("score" , 1);}
    	
        if( !PlayerPrefs.HasKey(Global._pf_current_level)) { PlayerPrefs.SetInt(Global._pf_current_level,1);}
        _current_level = PlayerPrefs.GetInt(Global._pf_current_level);
        if( _current_level < 1) {
            PlayerPrefs.SetInt(Global._pf_current_level,1);
            _current_level = PlayerPrefs.GetInt(Global._pf_current_level);
        }
        _instance = this;
    }

}
