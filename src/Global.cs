/*
 * Central string constants: PlayerPrefs keys, scene names and sprite names shared by the menu,
 * level and score scripts, plus a helper that detaches an object from its parent.
 */
using UnityEngine;

public class Global {

    public static string _pf_current_level = "current_level";
    public static string _pf_max_level = "max_level";
    public static string _pf_sound = "sound";
    public static string _pf_max_bullet = "max_bullet";
    public static string _pf_max_kill = "max_kill";
    public static string _pf_name_player = "name_player";

    public static string _scene_highscore = "HighScore";
    public static string _scene_select_level = "SelectLevel";
    public static string _scene_menu = "Menu";
    public static string _scene_nameplayer = "NamePlayer";
    public static string _scene_gameplay = "GamePlay";



    public static string _spr_btn_sound = "bt_sound";
    public static string _spr_btn_play = "bt_play";
    public static string _spr_btn_exit = "bt_exit";
    public static string _spr_btn_score = "bt_score";

    /// <summary>
    /// Setting the parent to null moves the object to the scene root while keeping its world
    /// position.
    /// </summary>
    public static void RemoveChild( GameObject _go) {
        _go.transform.parent = null;
    }

}
