/*
 * Lets the player drag the gun point by touch while the game is in Play state, keeping the offset
 * from where the press began.
 */
using UnityEngine;

public class cls_gun_move : MonoBehaviour {

	public Vector3 _origin;
	public Vector3 _begin_pos;
	private GameObject _point_gun;
	void Start () {
		_point_gun=GameObject.Find("Gun_Point");
	}
	void OnMouseDown()
	{
		_begin_pos=Camera.main.ScreenPointToRay(Input.mousePosition).origin;
		_begin_pos.z = 0f;
		_origin = _point_gun.transform.position - _begin_pos;
	}
	public void OnMouseDrag()
	{
		if(cls_gameplay_ctrl._instance._state_game!=State_Game.Play)
			return;
		if(Input.touchCount>0)
		{
			Touch [] _touches= Input.touches;
			Vector3 pos = Camera.main.ScreenPointToRay(_touches[0].position).origin;
			pos .z = 0f;
			Vector3 _gun_pos = pos + _origin;
			// Moves beyond 4 on x or 2.4 on y in world units are ignored, leaving the gun where it
			// was.
			if((Mathf.Abs(_gun_pos.x)>4||Mathf.Abs(_gun_pos.y)>2.4f))
				return;
			_point_gun.transform.position =_gun_pos;
		}
	}

}
