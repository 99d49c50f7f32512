/*
 * A click loads the scene at build index zero.
 */
using UnityEngine;

public class cls_btn_back : MonoBehaviour 
{

    void OnClick()
    {
        Application.LoadLevel(0);
    }
}
