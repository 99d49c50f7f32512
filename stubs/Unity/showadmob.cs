// Stand-in for the ad banner component: ad services are not rebuilt, so the banner shows nothing.
using UnityEngine;

public class showadmob : MonoBehaviour
{
    void ShowAdmob() { }
}
