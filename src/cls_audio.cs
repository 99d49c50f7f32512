/*
 * Holds inspector-assigned sound clips and exposes this component through a static field so other
 * scripts can play them.
 */
using UnityEngine;

public class cls_audio : MonoBehaviour 
{
    public AudioClip bullet_load;
    public AudioClip enemy1;
    public AudioClip enemy2;
    public AudioClip enemy3;
    public AudioClip enemy4;
    public AudioClip enemy5;
    public AudioClip key_click;
    public AudioClip btn_bullet;
    public AudioClip load_mission;
    public AudioClip mission_complete;
    public AudioClip misson_faile;
    public AudioClip fight2;
    public AudioClip selfhit;

    public AudioClip [] shoots;
    public AudioClip [] boot_shoots;

    internal static cls_audio _instance;

    void Awake()
    {
        // Each Awake overwrites the field, so the last instance to wake is the one used.
        _instance = this;
    }
}
