/*
 * Moves the crosshair object, whose first child carries cls_point and its trigger. Touches drag it
 * at a fixed offset inside a bounded area. The mouse handlers drag it during Play and, on release,
 * tell cls_point whether the release point lies over a wall; cls_player checks that before it
 * deals damage.
 */
using UnityEngine;

public class cls_gun_point : MonoBehaviour
{
    GameObject _go_point;
    cls_point _cls_point;

    internal static cls_gun_point _instance;
    Vector3 _origin;
    Vector3 _pos_begin;
    Vector2 _pos_bounds;
    Vector3 _plus;
    internal bool move = false;

    void Awake()
    {
        _instance = this;

        _go_point = transform.GetChild(0).gameObject;
        _cls_point = _go_point.GetComponent<cls_point>();

        // Only the position of the object named bounds is kept, as a corner that Update1 uses to
        // ignore presses.
        _pos_bounds = GameObject.Find("bounds").transform.position;
    }

    void Update()
    {
        if (Input.touchCount > 0) 
        {
            var _touches = Input.touches;
            if (_touches[0].phase == TouchPhase.Began)
            {
                Vector3 _wp = Camera.main.ScreenToWorldPoint(_touches[0].position);
                _wp.z = 0;

                // The offset from the touch to the crosshair is captured when a touch begins and
                // added to every later position, so the crosshair moves with the finger without
                // jumping to it.
                _plus = transform.position - _wp;

            }

            for (int i = 0; i < Input.touchCount; i++) 
            {
                // A position more than 4 units across or 2.4 up or down from the world origin is
                // dropped, and the crosshair stays where it is; with an offset of 0.8, a finger at
                // x 3.5 gives 4.3 and is ignored.
                var wp = Camera.main.ScreenToWorldPoint(_touches[0].position);
                wp.z = 0;
                Vector3 posMove = wp+_plus;
                if (Mathf.Abs(posMove.x) > 4f)
                {
                    break;
                }
                else if (Mathf.Abs(posMove.y) > 2.4f)
                {
                    break;
                }
                else
                {
                    transform.position = posMove;
                }
            }
        }

    }

    void Update1()
    {
        if (cls_gameplay_ctrl._instance._state_game != State_Game.Play) return;

        Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            _origin = _ray.origin;
            _origin.z = 0;
            // Presses to the right of and below the bounds corner are ignored, so no drag starts
            // there.
            if (_ray.origin.x >= _pos_bounds.x && _ray.origin.y <= _pos_bounds.y)
            {
                return;
            }
            move = true;
            _pos_begin = transform.position;
        }

        if (Input.GetMouseButtonUp(0))
        {
            move = false;
        }

        if (move)
        {
            Vector3 _pos_mouse = _ray.origin;
            _pos_mouse.z = 0;
            transform.position = _pos_begin + (_pos_mouse - _origin);
        }
    }

    public void OnMouseDrag()
    {
        // No dragging while a reload is in progress or before a drag has begun.
        if (FindObjectOfType<cls_player>()._load_bullet) return;
        if (!move) return;

        Vector3 pos_mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pos_mouse.z = 0;

        if (cls_gameplay_ctrl._instance._state_game == State_Game.Play)
        {
            transform.position = pos_mouse;
        }
    }

    public void OnMouseUp()
    {
        Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // A cast with zero direction returns the colliders that contain the point under the
        // cursor.
        RaycastHit2D[] hits = Physics2D.RaycastAll(_ray.origin, Vector2.zero, 100);
        if (hits.Length > 0)
        {
            // The flag ends true if any hit is tagged wall; other hits only reset it.
            foreach (var i in hits)
            {
                if (i.collider.gameObject.tag == "wall")
                {
                    _cls_point._vachamtuong = true;
                    return;
                }
                else
                {
                    _cls_point._vachamtuong = false;
                }
            }
        }
        else
        {
            _cls_point._vachamtuong = false;
        }
    }

}
