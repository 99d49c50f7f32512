/*
 * Describes one spawn point in _pos_boss. Points with a sprite become hident and use the sprite's
 * size as wall size; the others become display with zero size.
 */
using UnityEngine;

public class cls_pos_map : MonoBehaviour 
{
    public PosMap _pos;
    public Vector2 _size_wall ;
    public Pos_Boss _pos_boss;

    void Awake()
    {
        if (GetComponent<SpriteRenderer>())
        {
            _pos = PosMap.hident;
            _size_wall = GetComponent<SpriteRenderer>().bounds.size;
        }
        else
        {
            _pos = PosMap.display;
            _size_wall = new Vector2(0, 0);
        }

        _pos_boss._Pos = transform;
        _pos_boss._SizeWall = this._size_wall;
        _pos_boss._TypePos = this._pos;

        float _t_y = transform.localPosition.y;
        // Local height picks the scale: above 1.2 gives 0.65, below 1.2 gives 0.85, and exactly
        // 1.2 gives 1.
        if (_t_y > 1.2f)
        {
            _pos_boss._Scale = 0.65f;
        }
        else if ( _t_y <1.2f )
        {
            _pos_boss._Scale = 0.85f;
        }
        else
        {
            _pos_boss._Scale = 1f;
        }
        
    }
}
