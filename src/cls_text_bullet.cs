/*
 * Keeps the magazine count and its two digit displays. Awake sets the per-level maximum, stores it
 * in PlayerPrefs for reloads, and subscribes to cls_player's shot event to count down.
 */
using UnityEngine;

public class cls_text_bullet : MonoBehaviour 
{
    public GameObject _go_bullet;
    public GameObject _go_total_bullet;
    cls_numbers_ctrl _txt_bullet;
    cls_numbers_ctrl _txt_total_bullet;
    public int _count_bullet = 0;



    void Awake()
    {
        int _level = cls_gameplay_ctrl._instance._level;

        _count_bullet = 40;

        // Magazine size shrinks with level: 40 up to level 3, 35 for levels 4 and 5, 25 for levels
        // 6 to 8, and 15 from level 9.
        if (_level > 3 )
        {
            _count_bullet = 35;
        }
        if (_level > 5 )
        {
            _count_bullet = 25;
        }
        if (_level > 8 )
        {
            _count_bullet = 15;
        }

        PlayerPrefs.SetInt(Global._pf_max_bullet, _count_bullet);

        _txt_bullet = _go_bullet.GetComponent<cls_numbers_ctrl>();
        _txt_total_bullet = _go_total_bullet.GetComponent<cls_numbers_ctrl>();
        _txt_total_bullet._value = PlayerPrefs.GetInt(Global._pf_max_bullet);
        _count_bullet = _txt_total_bullet._value;
        _txt_bullet._value = _count_bullet;
        cls_player.event_bullet += Count_Bullet;

    }

    void Count_Bullet()
    {
        // The count stops at zero.
        if (_txt_bullet._value > 0)
        {
            _txt_bullet._value--;
            _count_bullet = _txt_bullet._value;
        }
    }

    /// <summary>
    /// With no argument, the magazine is emptied.
    /// </summary>
    public void Set_Bullet(int value=0)
    {
        _txt_bullet._value = value;
        _count_bullet = _txt_bullet._value;
    }
}
