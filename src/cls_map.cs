/*
 * Gathers every cls_pos_map on this object and its children without duplicates; cls_gameplay_ctrl
 * hands this list to cls_boot_manager as spawn points.
 */
using UnityEngine;
using System.Collections.Generic;

public class cls_map : MonoBehaviour 
{

    public List<cls_pos_map> _list_pos_maps = new List<cls_pos_map>();

    void Awake()
    {
        foreach (cls_pos_map _pos in transform.GetComponentsInChildren<cls_pos_map>())
        {
            if (!_list_pos_maps.Contains(_pos))
            {
                _list_pos_maps.Add(_pos);
            }
        }
    }
}
