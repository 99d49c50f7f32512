// Stand-in for the 2D Toolkit asset library (cannot be had here): buttons that raise their events
// when tapped, sprites of one collection, text meshes and the clipped health sprite.
using System.Collections.Generic;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;

    internal void Press()
    {
        if (ButtonDownEvent != null) ButtonDownEvent(this);
        if (ButtonUpEvent != null) ButtonUpEvent(this);
    }
}

/// <summary>
/// Shows one sprite of the game's collection; a name gets the next id when first used.
/// </summary>
public class tk2dSprite : MonoBehaviour
{
    static List<string> collection = new List<string>();
    public int spriteId;

    internal string spriteName { get { return collection[spriteId]; } }
    public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
    public void SetSprite(string spriteName) { SetSprite(GetSpriteIdByName(spriteName)); }

    public int GetSpriteIdByName(string name)
    {
        if (!collection.Contains(name)) collection.Add(name);
        return collection.IndexOf(name);
    }
}

public class tk2dClippedSprite : tk2dSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
}
