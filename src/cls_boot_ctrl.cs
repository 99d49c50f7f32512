/*
 * Drives one spawned enemy: it plays per-id shoot and death sounds, sets animation triggers and
 * times itself out. Start reads the spot type set by the spawner and waits six seconds. It then
 * either sinks and shrinks into a wall spot or simply lingers, and finally counts a miss on the
 * manager and destroys itself. Idle raises the health event, which reports this enemy's id to the
 * cls_mau found in the scene.
 */
using UnityEngine;
using System.Collections;

public class cls_boot_ctrl : MonoBehaviour {

	public bool hident = false;
	private Animator _animator;
	public Pos_Boss _pos_boss;
	public int _id_boss;
	public   int _health=6;
	public delegate void Health();
	public  event Health _event_health;

	void Awake() {
		_animator = GetComponent<Animator> ();
		// Subscribing here means each Idle call also runs ChangeHealth.
		_event_health+=ChangeHealth;
	}
	public void AudioBootDie(int boot)
	{
		// Values outside 1 to 5 play no sound.
		switch (boot)
		{
			case 1:
				audio.PlayOneShot(cls_audio._instance.enemy1);
				break;
			case 2:
				audio.PlayOneShot(cls_audio._instance.enemy2);
				break;
			case 3:
				audio.PlayOneShot(cls_audio._instance.enemy3);
				break;
			case 4:
				audio.PlayOneShot(cls_audio._instance.enemy4);
				break;
			case 5:
				audio.PlayOneShot(cls_audio._instance.enemy5);
				break;
		}
	}
	IEnumerator Start()
	{
		if(_pos_boss._TypePos==PosMap.hident)
		{
			hident=true;
		}
		else
		{
			hident=false;
		}
		// Unless destroyed sooner, a hidden-spot enemy lasts seven seconds in total (6 + 1) and
		// others last eight (6 + 2).
		yield return new WaitForSeconds(6);
		if(hident)
		{
			TweenPosition _tween_pos= gameObject.AddComponent<TweenPosition>();
			_tween_pos.from=transform.localPosition;
			// Reverses the spawner's rise by dropping _SizeWall.y/1.5, while the scale shrinks to
			// zero between 0.2s and 0.5s.
			_tween_pos.to=_tween_pos.from-new Vector3(0,_pos_boss._SizeWall.y/1.5f);
			_tween_pos.ignoreTimeScale=false;
			_tween_pos.duration=0.7f;
			Destroy (_tween_pos,_tween_pos.duration);

			TweenScale _tween_scale= gameObject.AddComponent<TweenScale>();
			_tween_scale.to=Vector3.zero;
			_tween_scale.from=Vector3.one;
			_tween_scale.ignoreTimeScale=false;
			_tween_scale.delay=0.2f;
			_tween_scale.duration=0.3f;
			Destroy (_tween_scale,0.5f);
			
			yield return new WaitForSeconds(1);
			cls_boot_manager._instance._boss_miss++;
			Destroy (gameObject);
		}
		else
		{
			yield return new WaitForSeconds(2);
			cls_boot_manager._instance._boss_miss++;
			Destroy (gameObject);
		}

	
	}

	void ChangeHealth()
	{
		FindObjectOfType<cls_mau> ().ChangeHealth (_id_boss);
	}
	public void Shoot ()
	{
		_animator.SetTrigger("shoot");
	}
	public void ShootBullet ()
	{
		switch(_id_boss)
		{
		case 1:
			audio.PlayOneShot(cls_audio._instance.boot_shoots[0]);
			break;
		case 2:	
			audio.PlayOneShot(cls_audio._instance.boot_shoots[1]);
			break;
		case 3:
			audio.PlayOneShot(cls_audio._instance.boot_shoots[2]);
			break;
		case 4:
			audio.PlayOneShot(cls_audio._instance.boot_shoots[3]);
			break;
		case 5:
			audio.PlayOneShot(cls_audio._instance.boot_shoots[0]);
			break;
		}
		GameObject.Find ("controlgun").audio.PlayOneShot(cls_audio._instance.selfhit);
		// Flashes the object tagged trungdan white for a quarter second, then makes it
		// transparent.
		StartCoroutine (changeColor());

	}
	public void Idle ()
	{
		_animator.SetTrigger("idle");
		_event_health ();
	}
	public void Die ()
	{
		_animator.SetTrigger("die");
	}
	public void Destroy ()
	{
		Destroy (gameObject);
	}
	IEnumerator changeColor () 
	{	
		GameObject.FindWithTag ("trungdan").GetComponent<SpriteRenderer> ().color = Color.white;
		yield return new WaitForSeconds(0.25f);
		GameObject.FindWithTag ("trungdan").GetComponent<SpriteRenderer> ().color = Color.clear;
		
		
	}
	

}
