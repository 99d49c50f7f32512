/*
 * Runs one level. Awake reads the saved score and level, derives game speed and kill target from
 * them, swaps in that level's map and shows ads. ChangeState switches between Play, Pause,
 * NextLevel and GameOver, freezes time in every state except Play, and spawns the matching menu.
 * UpScore posts the saved score online.
 */
using UnityEngine;
using System.Collections;

public enum State_Game { Play = 0, Pause = 1, NextLevel = 2, GameOver = 3 }
public class cls_gameplay_ctrl : MonoBehaviour
{
    public State_Game _state_game = State_Game.Play;
    public GameObject _go_nextlevel, _go_gameover, _go_pause,_go_huongdan;

    internal static cls_gameplay_ctrl _instance;
    internal int _score;
    internal int _default_score;

    private float _timescale = 1.0f;
    public int _level = 0;

    void Awake()
    {
        _instance = this;

        Input.multiTouchEnabled = true;

        // The score carries across levels. _default_score keeps the level's starting value so
        // replay can restore it.
        _score = PlayerPrefs.GetInt("score");

        _default_score = _score;
        _level = PlayerPrefs.GetInt(Global._pf_current_level);

        // Speed grows by 0.3 per level above the first and caps at double: level 1 gives 1.0,
        // level 2 gives 1.3, level 4 gives 1.9, and level 5 and up give 2.0.
        _timescale = 1f + Mathf.Clamp01((_level - 1) * 0.3f);

        Time.timeScale = _timescale;
        // Kill target read by cls_text_kill: 30 at level 1, plus 5 per level, so level 3 needs 40.
        PlayerPrefs.SetInt(Global._pf_max_kill,30+(_level-1)*5);

        if (FindObjectOfType<cls_map>())
        {
            Destroy(FindObjectOfType<cls_map>().transform.gameObject);
        }
        // Maps are indexed from zero while levels start at one, so level 1 uses the first map.
        GameObject _map = (GameObject)Instantiate(GetComponent<cls_boot_manager>()._List_Maps[_level - 1]);
        // Spawn points come from the children of the map created here. Destroy waits for the end
        // of the frame, so a lookup could still return the old map.
        GetComponent<cls_boot_manager>()._List_pos_boss = _map.GetComponent<cls_map>()._list_pos_maps;

        if (FindObjectOfType<showadmob>())
        {
            FindObjectOfType<showadmob>().SendMessage("ShowAdmob",SendMessageOptions.DontRequireReceiver);
        }
        // An exception from the full-screen ad call is caught and printed so it does not escape
        // Awake.
        try
        {
            cls_public.ShowAdmobFull();
        }
        catch (System.Exception)
        {
            print("loi quang cao");
        }
    }

    void ChangeState(State_Game _pr_state) // 0 pl,1 pa,2 nx,3 go
    {
        // Asking for the current state does nothing, so menus are not rebuilt.
        if (_state_game == _pr_state) 
            return;
        if (GameObject.FindGameObjectsWithTag("MenuGame").Length > 0)
        {
            foreach (GameObject _i in GameObject.FindGameObjectsWithTag("MenuGame"))
            {
                Destroy(_i);
            }
        }

        _state_game = _pr_state;

        // Time stops for every state; only Play restores the level speed below.
        Time.timeScale = 0;

        switch (_state_game)
        {
            case State_Game.Play:
                Time.timeScale = _timescale;
                break;
            case State_Game.Pause:
                GameObject _pause = (GameObject)Instantiate(_go_pause);
                _pause.name = "Pause";
                break;
            case State_Game.NextLevel:
                string _str_level = string.Format("Level: {0}", _level);
                int _headshot = FindObjectOfType<cls_player>()._headshot;
                string _str_headshot = string.Format("Headshot: {0}", _headshot);
                int _count_bullet = FindObjectOfType<cls_player>()._count_bullet;
                string _str_bullet = string.Format("Bullet: {0}", _count_bullet);

                int _count_boss = FindObjectOfType<cls_boot_manager>()._count_boss;
                int _boss_miss = FindObjectOfType<cls_boot_manager>()._boss_miss;
                _boss_miss = Mathf.Clamp(_boss_miss, 0, _count_boss);

                // The labels are written on the template before it is copied, so the new instance
                // carries the text.
                _go_nextlevel.transform.FindChild("lbl_level").GetComponent<tk2dTextMesh>().text = _str_level;
                _go_nextlevel.transform.FindChild("lbl_headshot").GetComponent<tk2dTextMesh>().text = _str_headshot;
                _go_nextlevel.transform.FindChild("lbl_kill").GetComponent<tk2dTextMesh>().text = "Miss: " + _boss_miss;
                _go_nextlevel.transform.FindChild("lbl_bullet").GetComponent<tk2dTextMesh>().text = _str_bullet;

                // Adds the kill target, two per headshot and two per _count_boss, and subtracts
                // five per miss and one per bullet fired. Example: score 100, target 30, 4
                // headshots, 2 misses, 35 enemies and 50 bullets give 100+30+8-10+(70-50)=148.
                int _currentScore = _score + (PlayerPrefs.GetInt(Global._pf_max_kill) + (_headshot * 2) - _boss_miss * 5 + ((_count_boss * 2) - _count_bullet));
                PlayerPrefs.SetInt("score", _currentScore);
                // The new total is saved first because UpScore reads the score from PlayerPrefs.
                UpScore();
                _go_nextlevel.transform.FindChild("lbl_score").GetComponent<tk2dTextMesh>().text = "SCORES: " + _currentScore;

                GameObject _nextlevel = (GameObject)Instantiate(_go_nextlevel);
                _nextlevel.name = "NextLevel";

                break;
            case State_Game.GameOver:
                UpScore();
                GameObject _gameover = (GameObject)Instantiate(_go_gameover);
                _gameover.name = "GameOver";
                break;

            default: Time.timeScale = _timescale;
                break;
        }
    }

    IEnumerator PostHighScore(string _url)
    {
        WWW hs_post = new WWW(_url);
        // The response is not read; the coroutine only keeps the request alive until it completes.
        yield return hs_post;
    }

    public void UpScore()
    {
        string strPost;
        string customername;

        if (string.IsNullOrEmpty(cls_public.getName()))
        {
            customername = "Player";
        }
        else
        {
            customername = cls_public.getName();
        }

        string email = cls_public.getEmail() ?? string.Empty;

        strPost = cls_public.urlUpScore + "partner_id=" + 1 + "&game_id=" + cls_public.score_id + "&score=" + PlayerPrefs.GetInt("score")
           + "&name=" + WWW.EscapeURL(customername) + "&mark=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier) + "&email=" + WWW.EscapeURL(email);
        // Nothing is posted while the saved score is zero or negative.
        if (PlayerPrefs.GetInt("score") > 0)
        {
            StartCoroutine(PostHighScore(strPost));
        }
    }
}
