using UnityEngine;

/// <summary>
/// A display spot shows its enemy at once; a hident spot is behind a wall the enemy rises from.
/// </summary>
public enum PosMap { display, hident }

/// <summary>
/// A spawn spot, filled by cls_pos_map in Awake and handed to each enemy spawned there.
/// </summary>
[System.Serializable]
public struct Pos_Boss {
    public Transform _Pos;
    public Vector2 _SizeWall;
    public PosMap _TypePos;
    public float _Scale;
}
