/*
 * Counts kills against the level's target and moves to the next level once the target is met.
 */
using UnityEngine;
using System.Collections;


public class cls_text_kill : MonoBehaviour 
{
    public GameObject _go_kill;
    public GameObject _go_total_kill;
    cls_numbers_ctrl _txt_kill;
    cls_numbers_ctrl _txt_total_kill;
    public int _count_kill = 0;

    void Start()
    {
        _count_kill = 0;
        _txt_kill = _go_kill.GetComponent<cls_numbers_ctrl>();
        _txt_total_kill = _go_total_kill.GetComponent<cls_numbers_ctrl>();
        // The target is written by cls_gameplay_ctrl in Awake, which runs before this Start.
        _txt_total_kill._value = PlayerPrefs.GetInt(Global._pf_max_kill);
        _txt_kill._value = 0;
    }

    public void Count_kill()
    {
        // Kills beyond the target are not counted.
        if (_count_kill < _txt_total_kill._value)
        {
            _count_kill++;
            _txt_kill._value = _count_kill;
        }

        if (_count_kill == _txt_total_kill._value)
        {
            StartCoroutine(NextLevel());
        }
    }

    IEnumerator NextLevel()
    {
        // Waits one second of game time, which is half a real second at speed 2.0.
        yield return new WaitForSeconds(1); 

        cls_gameplay_ctrl._instance.SendMessage("ChangeState", State_Game.NextLevel, SendMessageOptions.DontRequireReceiver);
    }

}
