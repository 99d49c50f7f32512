// Stand-in for the NGUI asset library (cannot be had here): labels, the grid, the spring panel,
// AddChild and the position and scale tweens, with only the members the game's scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

/// <summary>Lays its children out in a column, cellHeight apart.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellHeight = 0.4f;

    public void Reposition()
    {
        int row = 0;
        foreach (Transform child in transform.children)
            if (child.gameObject) child.localPosition = new Vector3(0, -cellHeight * row++, 0);
    }
}

public class SpringPanel : MonoBehaviour { }

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return Engine.Instantiate(prefab, parent.transform);
    }
}

/// <summary>Runs from `from` to `to` over duration after delay, in scaled time unless ignoreTimeScale.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float delay, duration = 1f;
    public bool ignoreTimeScale = true;
    float begun;

    float now { get { return ignoreTimeScale ? Engine.realTime : Engine.time; } }

    protected void Start() { begun = now; }

    protected void Update()
    {
        float t = now - begun - delay;
        if (t < 0) return;
        float f = duration > 0 ? t / duration : 1f;
        if (style == Style.Once && f >= 1f)
        {
            f = 1f;
            enabled = false;
        }
        else if (style == Style.Loop) f %= 1f;
        else if (style == Style.PingPong)
        {
            f %= 2f;
            if (f > 1f) f = 2f - f;
        }
        Sample(f);
    }

    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float factor) { transform.localScale = from + (to - from) * factor; }
}
