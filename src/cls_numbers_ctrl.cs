/*
 * Shows an integer using the child objects as digit slots. Start collects the children in order,
 * and each frame passes _value, the slots and cls_system's _Numbers to ShowText.SetScore, so a
 * write to _value appears on the next frame.
 */
using UnityEngine;

public class cls_numbers_ctrl : MonoBehaviour 
{
    public int _value = 0;
    private GameObject[] _go_display;
    cls_system _system;

    void Start()
    {
        _system = FindObjectOfType<cls_system>();
        _go_display = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            _go_display[i] = transform.GetChild(i).gameObject;
        }
    }

    void Update()
    {
        // Every name, listed or not, takes the same call.
        switch (gameObject.name)
        {
            case "kill":
                ShowText.SetScore(_value, _go_display, FindObjectOfType<cls_system>()._Numbers);
                break;
            case "total_kill":
                ShowText.SetScore(_value, _go_display, FindObjectOfType<cls_system>()._Numbers);
                break;
            default:
                ShowText.SetScore(_value, _go_display, FindObjectOfType<cls_system>()._Numbers);

                break;
        }
    }
}
