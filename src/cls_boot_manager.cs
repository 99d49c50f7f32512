/*
 * Spawns enemies on a timer into randomly chosen free map spots, hands each one its spot, and
 * animates wall spots so the enemy rises into view. Other scripts reach it through _instance to
 * count misses.
 */
using UnityEngine;
using System.Collections.Generic;

public class cls_boot_manager : MonoBehaviour {
	
	public List<cls_pos_map> _List_pos_boss=new List<cls_pos_map>();
	public int _count_boss=0;
	public int _boss_miss=0;

	public List<GameObject> _list_boss;
	public List <GameObject> _List_Maps;

	internal static cls_boot_manager _instance;


	void Start () {
		_instance = this;
		// The spawn interval shrinks with level: level 0 gives 3s, level 5 gives 2.5s, and level
		// 10 or above gives 2s. The first spawn comes after 2s.
		float _delta =3f-Mathf.Clamp(cls_gameplay_ctrl._instance._level,0,10)/10f;
		InvokeRepeating ("Instance_boss",2,_delta);
	}

	void Instance_boss()
	{
		if(_List_pos_boss.Count<1)
		{
			return;
		}
		
		int index= Random.Range(0,_List_pos_boss.Count);
		// A spot counts as free only while its _Pos transform has no children, so it stays taken
		// until its enemy object is removed.
		List<cls_pos_map> _free_spots =_List_pos_boss.FindAll(x=>x._pos_boss._Pos.childCount==0);
		if(_free_spots.Count==0)
		{
			return;
		}
		int id= Random.Range(0,_free_spots.Count);
		Pos_Boss _pos_boss = _free_spots[id]._pos_boss;
		GameObject _game_parent= _pos_boss._Pos.gameObject;
		GameObject _game = NGUITools.AddChild(_game_parent, _list_boss[Random.Range(0, _list_boss.Count)]);
		_count_boss++;
		
		
		_game.transform.localScale=Vector3.one*_pos_boss._Scale;
		// Passed down so the enemy's Start can tell a wall spot from an open one.
		_game.GetComponent<cls_boot_ctrl>()._pos_boss=_pos_boss;
		if(_pos_boss._TypePos==PosMap.hident)
		{	
			// Wall spots start hidden at zero scale, rise over 0.7s and grow between 0.2s and
			// 0.5s.
			_game.transform.localScale=Vector3.zero;
			TweenPosition _tween_pos= _game.AddComponent<TweenPosition>();
			_tween_pos.from=_game.transform.localPosition;
			_tween_pos.to=_tween_pos.from+new Vector3(0,_pos_boss._SizeWall.y/1.5f);
			_tween_pos.ignoreTimeScale=false;
			_tween_pos.duration=0.7f;
			Destroy (_tween_pos,_tween_pos.duration);
			
			TweenScale _tween_scale= _game.AddComponent<TweenScale>();
			_tween_scale.to=Vector3.one*_pos_boss._Scale;
			_tween_scale.from=Vector3.zero;
			_tween_scale.ignoreTimeScale=false;
			_tween_scale.delay=0.2f;
			_tween_scale.duration=0.3f;
			Destroy (_tween_scale,0.5f);
		}
		
		
	}
}
