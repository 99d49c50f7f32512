/*
 * Fires the gun and applies hits. A press on the gun button calls Shoot, which spends a bullet
 * through event_bullet, reads the enemy and hit zone recorded by cls_point, lowers that enemy's
 * health, and counts kills and headshots. An empty magazine makes the reload button pulse, and the
 * other methods play sounds and end or complete a reload.
 */
using UnityEngine;

public class cls_player : MonoBehaviour
{
    public bool _load_bullet = false;
    internal Animator _animator;

    public GameObject _go_bullet;
    cls_point _cls_point;
    cls_boot_ctrl _cls_boot;

    public int _damage;
    cls_text_bullet _txt_bullet;

    public GameObject _go_medal;
    public int _headshot = 0;
    public int _count_bullet = 0;
    AudioClip _shoot;
    public GameObject _btn_gun;

    internal static cls_player _instance;
    public delegate void Bullet();
    public static event Bullet event_bullet;

    void Awake()
    {
        _instance = this;

        _animator = GetComponent<Animator>();

        _cls_point = FindObjectOfType<cls_point>();
        _txt_bullet = FindObjectOfType<cls_text_bullet>();
        _btn_gun.GetComponent<tk2dButton>().ButtonDownEvent += ButtonDown;
    }

    void ButtonDown(tk2dButton source)
    {
        Shoot();
    }

    void Start()
    {
        // One of the first four shot clips is chosen per level; Random.Range with ints excludes
        // the upper bound 4.
        _shoot = cls_audio._instance.shoots[Random.Range(0, 4)];
    }

    public void Shoot()
    {
        if (_txt_bullet._count_bullet > 0)
        {
            _animator.SetTrigger("shoot");
            // Counts shots fired for the level score; the remaining magazine is kept in
            // cls_text_bullet.
            _count_bullet++;
            Destroy(Instantiate(_go_bullet, _cls_point.transform.position, Quaternion.identity), 0.2f);
            if (_txt_bullet._count_bullet > 0 && GameObject.Find("btn_bullet").GetComponent<TweenScale>())
            {
                Destroy(GameObject.Find("btn_bullet").GetComponent<TweenScale>());
            }
            // Lets cls_text_bullet take one bullet off the magazine.
            event_bullet();

            // No damage is dealt when nothing has been entered or the release point was over a
            // wall. An enemy already at zero health is not hit again, so each kill is counted once.
            if (_cls_point._boot && !_cls_point._vachamtuong && _cls_point._boot.GetComponent<cls_boot_ctrl>()._health != 0)
            {
                _cls_boot = _cls_point._boot.GetComponent<cls_boot_ctrl>();

                GameObject _pos = _cls_point._pos_boot;

                // Damage depends on the tag of the zone collider that was entered: tren 6, giua 3,
                // duoi 2, and anything else 0.
                switch (_pos.gameObject.tag)
                {
                    case "tren":
                        _damage = 6;
                        // A tren hit heals the health bar by 3.
                        FindObjectOfType<cls_mau>()._value += 3f;
                        _headshot++;
                        // The zone's collider is removed on the first tren hit, so the medal shows
                        // only once per zone.
                        if (_pos.gameObject.GetComponent<PolygonCollider2D>())
                        {
                            Destroy(_pos.gameObject.GetComponent<PolygonCollider2D>());
                            Destroy(Instantiate(_go_medal, new Vector2(0.6f, -1.6f), Quaternion.identity), 1f);
                        }

                        break;
                    case "giua":
                        _damage = 3;
                        break;
                    case "duoi":
                        _damage = 2;
                        break;
                    default:
                        _damage = 0;
                        break;
                }

                // Health stays within 0 to 6: from 6, a giua hit leaves 3, a duoi hit leaves 1,
                // and another giua hit clamps to 0 and kills.
                _cls_boot._health = Mathf.Clamp(_cls_boot._health - _damage, 0, 6);

                if (_cls_boot._health == 0)
                {
                    FindObjectOfType<cls_text_kill>().Count_kill();
                    _cls_boot.Die();
                }

            }
        }
        // This is checked after the shot, so firing the last bullet already starts the reload
        // prompt.
        if (_txt_bullet._count_bullet == 0)
        {
            audio.PlayOneShot(cls_audio._instance.key_click);

            if (!GameObject.Find("btn_bullet").GetComponent<TweenScale>())
            {
                TweenScale _tween = GameObject.Find("btn_bullet").AddComponent<TweenScale>();
                // The tween follows the game time scale, so the pulse freezes while the game is
                // paused.
                _tween.ignoreTimeScale = false;
                _tween.to = Vector3.one * 1.2f;
                _tween.duration = 0.5f;
                _tween.style = UITweener.Style.PingPong;
            }
        }
    }

    public void SetAudioBullet()
    {
        audio.PlayOneShot(cls_audio._instance.key_click);
    }

    public void SetAudioBulletLoad()
    {
        audio.PlayOneShot(cls_audio._instance.bullet_load);
    }

    public void AudioShoot()
    {
        audio.PlayOneShot(_shoot);
    }

    public void SetIdle()
    {
        // Clearing the flag lets the crosshair be dragged again.
        _load_bullet = false;
        _animator.SetTrigger("idle");
    }

    public void LoadBullet()
    {
        GameObject _go = GameObject.Find("btn_bullet");
        if (_go.GetComponent<TweenScale>())
        {
            Destroy(_go.GetComponent<TweenScale>());
            _go.transform.localScale = Vector3.one;
        }
        // Refills to the per-level maximum stored by cls_text_bullet.
        _txt_bullet.Set_Bullet(PlayerPrefs.GetInt(Global._pf_max_bullet));
    }
}
