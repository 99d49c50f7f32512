/*
 * Health bar: hits lower a value from 0 to 100, the sprite is clipped to that width, and zero ends
 * the game.
 */
using UnityEngine;

public class cls_mau : MonoBehaviour 
{

    tk2dClippedSprite _sprite_state;
    [Header("Percent")]
    [Range(0.0f, 100f)]
    public float _value = 100f;
    int _level = 0;
    int _plus = 0;

    void Awake()
    {
        _sprite_state = GetComponent<tk2dClippedSprite>();
    }

    void Start()
    {
        _level = cls_gameplay_ctrl._instance._level;
        // Extra damage per hit grows with level: 0 up to level 3, then 2 after level 3, 3 after
        // level 5 and 4 after level 8.
        if (_level > 3)
        {
            _plus = 2;
        }
        if (_level > 5)
        {
            _plus = 3;
        }
        if (_level > 8)
        {
            _plus = 4;
        }
    }

    public void ChangeHealth(int _id_boss)
    {
        // Headshot heals from cls_player can push the value past 100, so it is clamped before use.
        _value = Mathf.Clamp(_value, 0, 100);

        if (cls_gameplay_ctrl._instance._state_game != State_Game.Play) return;

        _value = _value - _id_boss-_plus;

        _sprite_state.ClipRect = new Rect(0, 0, Mathf.Clamp(_value, 0, 100) / 100f, 1);


        if (_value <= 0)
        {
            cls_gameplay_ctrl._instance.SendMessage("ChangeState", State_Game.GameOver, SendMessageOptions.DontRequireReceiver);
        }
    }
}
