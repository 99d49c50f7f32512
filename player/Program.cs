// The player: runs the game on the engine stand-in, one typed command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

public static class Program
{
    public static void Main()
    {
        // Scenes must be registered before Load(0), which picks its builder from Engine.scenes by
        // index; Load also runs the new scene's first frame, so the menu is live before the first
        // command is read.
        Scenes.Register();
        Engine.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so a blank or all-space line is ignored by the check
        // below.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "tap":
                // Find gives the first scene object with exactly that name; the implicit bool test
                // also treats a destroyed object as missing, and then no frame runs.
                Engine.tapped = GameObject.Find(words[1]);
                if (!Engine.tapped) Console.WriteLine("no object " + words[1]);
                else Engine.Step();
                break;
            case "touch":
            case "drag":
                // Coordinates are typed in world units and turned into screen pixels through the
                // main camera, so the scripts see a finger position as if from a real screen.
                Vector3 world = new Vector3(Number(words[1]), Number(words[2]));
                Input.finger = Camera.main.WorldToScreenPoint(world);
                Input.phase = words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved;
                Engine.Step();
                break;
            case "release":
                // A release with no touch in progress leaves the phase null, but a frame still
                // runs.
                if (Input.phase != null) Input.phase = TouchPhase.Ended;
                Engine.Step();
                break;
            case "back":
                Input.backKey = true;
                Engine.Step();
                break;
            case "wait":
                // Each step is a sixtieth of a second, so wait 1.5 runs 90 steps and wait 0.005
                // rounds to none; game time still advances by Time.timeScale / 60 per step.
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--) Engine.Step();
                break;
            case "show":
                Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture));
                // Only root objects are listed, with Show recursing into their children; the cast
                // to object tests the parent reference itself, bypassing the engine's
                // destroyed-equals-null rule.
                foreach (GameObject go in Engine.objects.Where(o => (object)o.transform.parent == null)) Show(go, "  ");
                break;
            default:
                Console.WriteLine("commands: tap NAME, touch X Y, drag X Y, release, back, wait S, show");
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes 1.5 parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>One line an object: position and what it shows, its children below it.</summary>
    static void Show(GameObject go, string indent)
    {
        string line = indent + go.name + " " + go.transform.position;
        if (go.tag != "Untagged") line += " tag " + go.tag;
        // A zero x or y scale is reported as hidden; a sprite whose colour has zero alpha is
        // reported as clear.
        if (go.transform.localScale.x == 0 || go.transform.localScale.y == 0) line += " hidden";
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite && sprite.sprite) line += " sprite " + sprite.sprite.name;
        if (sprite && sprite.color.a == 0) line += " clear";
        tk2dSprite tk2d = go.GetComponent<tk2dSprite>();
        if (tk2d) line += " sprite " + tk2d.spriteName;
        tk2dClippedSprite clipped = go.GetComponent<tk2dClippedSprite>();
        if (clipped) line += " clip " + clipped.ClipRect.width.ToString("0.##", CultureInfo.InvariantCulture);
        UILabel label = go.GetComponent<UILabel>();
        if (label) line += " text \"" + label.text + "\"";
        tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
        if (mesh) line += " text \"" + mesh.text + "\"";
        Animator animator = go.GetComponent<Animator>();
        if (animator && animator.clip != null) line += " clip " + animator.clip;
        Camera camera = go.GetComponent<Camera>();
        if (camera) line += " rect " + camera.rect + " size " + camera.orthographicSize.ToString("0.###", CultureInfo.InvariantCulture);
        Console.WriteLine(line);
        foreach (Transform child in go.transform.children) Show(child.gameObject, indent + "  ");
    }
}
