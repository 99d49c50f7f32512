// The game's screens, built from the real classes as the engine's scene loader would (there are no
// scene files here): the fewest objects the scripts look up; art and sounds are named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Scenes
{
    /// <summary>
    /// Shared by the select screen's buttons, the level manager's _max_level and the number of maps
    /// built for gameplay.
    /// </summary>
    const int Levels = 10;

    /// <summary>Build order: Menu is index 0.</summary>
    internal static void Register()
    {
        // A second call would append the four screens again and shift every build index, so
        // registration happens only once.
        if (Engine.scenes.Count > 0) return;
        // List position is the build index that Engine.Load(int) uses, and the name is what
        // Load(string) matches.
        Engine.scenes.Add(new KeyValuePair<string, Action>(Global._scene_menu, Menu));
        Engine.scenes.Add(new KeyValuePair<string, Action>(Global._scene_select_level, SelectLevel));
        Engine.scenes.Add(new KeyValuePair<string, Action>(Global._scene_gameplay, GamePlay));
        Engine.scenes.Add(new KeyValuePair<string, Action>(Global._scene_highscore, HighScore));
    }

    static GameObject Obj(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so the given coordinates are relative to the
        // parent; Transform.position then adds the parent's position, scaled by the parent's
        // lossyScale.
        if (parent) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static SpriteRenderer Art(GameObject go, string sprite, float width = 1f, float height = 1f)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(sprite, width, height);
        return renderer;
    }

    /// <summary>
    /// Works for Collider2D and its subclasses alike, such as the PolygonCollider2D on an enemy's
    /// head, sizing each one as a box.
    /// </summary>
    static T Box<T>(GameObject go, float width, float height) where T : Collider2D, new()
    {
        T box = go.AddComponent<T>();
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// While a scene is being built, Engine defers every Awake until the builder returns, so the
    /// order in which the button, sprite and script are added does not change what the script finds
    /// in Awake.
    /// </summary>
    static GameObject Button<T>(string name, float x, float y, string sprite, GameObject parent = null) where T : MonoBehaviour, new()
    {
        GameObject go = Obj(name, x, y, parent);
        go.AddComponent<tk2dButton>();
        go.AddComponent<tk2dSprite>().SetSprite(sprite);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// Each event pairs a clip time in seconds with a call: a method name, followed in the die clip
    /// by the enemy id.
    /// </summary>
    static KeyValuePair<float, object[]> At(float time, params object[] call)
    {
        return new KeyValuePair<float, object[]>(time, call);
    }

    /// <summary>An animation clip: its events at their times.</summary>
    static List<KeyValuePair<float, object[]>> Clip(params KeyValuePair<float, object[]>[] events)
    {
        return events.ToList();
    }

    /// <summary>Every screen starts with the main camera and cls_system.</summary>
    static void Common()
    {
        // Tagged MainCamera and pulled back to z -10, behind everything else built here along the
        // z axis.
        GameObject camera = Obj("Main Camera", 0, 0, null, "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 3;
        // Ten digit sprites named 0 to 9, so index n of _Numbers is digit n.
        Obj("system", 0, 0).AddComponent<cls_system>()._Numbers = Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToArray();
    }

    static void Menu()
    {
        Common();
        Button<cls_btn_menu>("btn_play", 0, 1, Global._spr_btn_play);
        Button<cls_btn_menu>("btn_score", 0, 0, Global._spr_btn_score);
        Button<cls_btn_menu>("btn_exit", 0, -1, Global._spr_btn_exit);
        // The sound button carries both cls_btn_menu and cls_btn_sound.
        Button<cls_btn_menu>("btn_sound", 4.2f, -2.4f, Global._spr_btn_sound).AddComponent<cls_btn_sound>();
    }

    static void SelectLevel()
    {
        Common();
        Obj("level_manager", 0, 0).AddComponent<cls_level_manager>()._max_level = Levels;
        Button<cls_btn_menu>("btn_back", -4.2f, 2.4f, "bt_back");
        // Two rows of five: x steps by 1.6 from -3.2 and wraps after every fifth level, so level 7
        // sits at (-1.6, -0.8) and level 10 at (3.2, -0.8); each button's _level holds its number,
        // and its sprite is lv followed by that number.
        for (int level = 1; level <= Levels; level++)
            Button<cls_btn_level>("btn_level" + level, -3.2f + (level - 1) % 5 * 1.6f, level <= 5 ? 0.8f : -0.8f, "lv" + level).GetComponent<cls_btn_level>()._level = level;
    }

    static void GamePlay()
    {
        Common();
        cls_audio sounds = Obj("audio", 0, 0).AddComponent<cls_audio>();
        // Every public AudioClip field of cls_audio gets a placeholder clip named after the field,
        // so a new field of that type needs no change here; the two clip arrays are filled
        // separately below.
        foreach (FieldInfo clip in typeof(cls_audio).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sounds, new AudioClip(clip.Name));
        sounds.shoots = Enumerable.Range(1, 4).Select(i => new AudioClip("shoot" + i)).ToArray();
        sounds.boot_shoots = Enumerable.Range(1, 4).Select(i => new AudioClip("boot_shoot" + i)).ToArray();

        GameObject control = Obj("gameplay", 0, 0);
        cls_gameplay_ctrl game = control.AddComponent<cls_gameplay_ctrl>();
        cls_boot_manager enemies = control.AddComponent<cls_boot_manager>();
        // Each panel is a prefab, kept out of the scene until it is instantiated.
        game._go_pause = Panel("Pause", "btn_resume", "btn_menu", "btn_replay");
        game._go_nextlevel = Panel("NextLevel", "lbl_level", "lbl_headshot", "lbl_kill", "lbl_bullet", "lbl_score", "btn_menu", "btn_replay", "btn_next");
        game._go_gameover = Panel("GameOver", "btn_menu", "btn_replay");
        // Select passes 1 to 5 as ids and 1 to Levels as level numbers, so list index i holds id
        // or level i + 1.
        enemies._list_boss = Enumerable.Range(1, 5).Select(Enemy).ToList();
        enemies._List_Maps = Enumerable.Range(1, Levels).Select(Map).ToList();

        GameObject health = Obj("health", -3.5f, 2.7f);
        health.AddComponent<tk2dClippedSprite>().SetSprite("health");
        health.AddComponent<cls_mau>();
        GameObject hud = Obj("hud", 0, 0);
        cls_text_kill kills = hud.AddComponent<cls_text_kill>();
        // The kill and bullet counters each pair a current count with a total, and each of those
        // is a two-digit display.
        kills._go_kill = Digits("kill", -1, 2.7f);
        kills._go_total_kill = Digits("total_kill", 0, 2.7f);
        cls_text_bullet bullets = hud.AddComponent<cls_text_bullet>();
        bullets._go_bullet = Digits("bullet", 1.5f, 2.7f);
        bullets._go_total_bullet = Digits("total_bullet", 2.5f, 2.7f);

        // The crosshair sits at z -1; its 1 by 1 collider covers the whole sprite, while the
        // child's 0.1 by 0.1 trigger covers only its centre.
        GameObject point = Obj("Gun_Point", 0, 0);
        point.transform.localPosition = new Vector3(0, 0, -1);
        Art(point, "crosshair");
        Box<Collider2D>(point, 1, 1);
        GameObject trigger = Obj("point", 0, 0, point);
        Box<Collider2D>(trigger, 0.1f, 0.1f).isTrigger = true;
        trigger.AddComponent<cls_point>();
        point.AddComponent<cls_gun_point>();
        Obj("bounds", 4, -2.4f);
        GameObject pad = Obj("controlgun", 4.5f, -2.7f);
        Art(pad, "controlgun", 0.8f, 0.5f);
        Box<Collider2D>(pad, 0.8f, 0.5f);
        pad.AddComponent<AudioSource>();
        pad.AddComponent<cls_gun_move>();
        // A 10 by 6 sprite tagged trungdan with a fully transparent colour, so show lists it as
        // clear.
        Art(Obj("trungdan", 0, 0, null, "trungdan"), "trungdan", 10, 6).color = Color.clear;

        GameObject gun = Obj("btn_gun", 3.6f, -1.8f);
        gun.AddComponent<tk2dButton>();
        gun.AddComponent<tk2dSprite>().SetSprite("btn_gun");
        GameObject player = Obj("player", 0, -2.6f);
        player.AddComponent<AudioSource>();
        Animator animator = player.AddComponent<Animator>();
        animator.clips["shoot"] = Clip(At(0, "AudioShoot"));
        animator.clips["load"] = Clip(At(0.2f, "SetAudioBulletLoad"), At(1f, "LoadBullet"), At(1.2f, "SetIdle"));
        cls_player shooter = player.AddComponent<cls_player>();
        // The assignment inside the call stores the new object in _go_bullet before Art gives it a
        // sprite; Prefab then takes bullet and medal out of the scene, leaving them only as
        // templates for Instantiate.
        Art(shooter._go_bullet = Obj("bullet", 0, 0), "bullet", 0.2f, 0.2f);
        Art(shooter._go_medal = Obj("medal", 0, 0), "medal");
        Engine.Prefab(shooter._go_bullet);
        Engine.Prefab(shooter._go_medal);
        shooter._btn_gun = gun;
        Button<cls_btn_gameplay>("btn_pause", 4.5f, 2.6f, "btn_pause");
        Button<cls_btn_gameplay>("btn_bullet", 4.5f, -1.8f, "btn_bullet").AddComponent<AudioSource>();
        Obj("admob", 0, -2.9f).AddComponent<showadmob>();
    }

    /// <summary>A MenuGame panel: lbl_ names are text meshes, the others buttons.</summary>
    static GameObject Panel(string name, params string[] parts)
    {
        GameObject panel = Obj(name, 0, 0, null, "MenuGame");
        // At z -2 the panel is nearer the camera at z -10 than the crosshair at z -1.
        panel.transform.localPosition = new Vector3(0, 0, -2);
        // Labels stack down from y 2 in steps of 0.5 by index. Buttons sit on the row y -2 at x =
        // -2 + (i + 3 - n) * 2, which puts the last three parts at -2, 0 and 2: NextLevel (n = 8)
        // has btn_menu, btn_replay and btn_next at i = 5 to 7, while GameOver's two buttons land
        // at 0 and 2. Each button's sprite is its own name.
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i].StartsWith("lbl_")) Obj(parts[i], 0, 2 - i * 0.5f, panel).AddComponent<tk2dTextMesh>();
            else Button<cls_btn_gameplay>(parts[i], -2 + (i + 3 - parts.Length) * 2, -2, parts[i], panel);
        }
        // As a prefab, none of the panel's scripts gets Awake: the deferred wake after loading
        // skips objects out of the scene, and only an instantiated copy is awakened.
        return Engine.Prefab(panel);
    }

    /// <summary>Two digit sprites, shown by cls_numbers_ctrl.</summary>
    static GameObject Digits(string name, float x, float y)
    {
        GameObject display = Obj(name, x, y);
        // Both digits start on sprite 0, the second one 0.3 to the right of the first.
        Art(Obj("digit1", 0, 0, display), "0", 0.3f, 0.4f);
        Art(Obj("digit2", 0.3f, 0, display), "0", 0.3f, 0.4f);
        display.AddComponent<cls_numbers_ctrl>();
        return display;
    }

    /// <summary>Enemy id with head, body and legs zones; idle shoots after a while.</summary>
    static GameObject Enemy(int id)
    {
        GameObject enemy = Obj("enemy" + id, 0, 0);
        Art(enemy, "enemy" + id, 0.8f, 1.4f);
        enemy.AddComponent<AudioSource>();
        Animator animator = enemy.AddComponent<Animator>();
        // Idle calls Shoot 2.5 s in, and shoot returns to Idle at 0.5 s; die passes the id to
        // AudioBootDie before calling Destroy.
        animator.clips["idle"] = Clip(At(2.5f, "Shoot"));
        animator.clips["shoot"] = Clip(At(0.2f, "ShootBullet"), At(0.5f, "Idle"));
        animator.clips["die"] = Clip(At(0, "AudioBootDie", id), At(0.5f, "Destroy"));
        enemy.AddComponent<cls_boot_ctrl>()._id_boss = id;
        // Three hit zones as children, tagged tren, giua and duoi from top to bottom; only the
        // head uses PolygonCollider2D.
        Box<PolygonCollider2D>(Obj("head", 0, 0.45f, enemy, "tren"), 0.4f, 0.3f);
        Box<Collider2D>(Obj("body", 0, 0.05f, enemy, "giua"), 0.6f, 0.5f);
        Box<Collider2D>(Obj("legs", 0, -0.45f, enemy, "duoi"), 0.5f, 0.4f);
        return Engine.Prefab(enemy);
    }

    /// <summary>Five spots a map, some of them walls, laid out differently for each level.</summary>
    static GameObject Map(int level)
    {
        GameObject map = Obj("map" + level, 0, 0);
        map.AddComponent<cls_map>();
        for (int i = 0; i < 5; i++)
        {
            // Spots run left to right from x -3.2 in steps of 1.6; y = ((i + level) % 3 - 1) * 1.3
            // cycles through 0, 1.3 and -1.3, and an even i + level makes the spot a wall. Level 1
            // therefore has walls at spot2 (y 1.3) and spot4 (y 0), and level 2 at spot1, spot3
            // and spot5.
            GameObject spot = Obj("spot" + (i + 1), -3.2f + i * 1.6f, ((i + level) % 3 - 1) * 1.3f, map);
            if ((i + level) % 2 == 0)
            {
                spot.tag = "wall";
                Art(spot, "wall", 1.2f, 0.8f);
                Box<Collider2D>(spot, 1.2f, 0.8f);
            }
            // A spot without the wall tag has no sprite or collider, only this script.
            spot.AddComponent<cls_pos_map>();
        }
        return Engine.Prefab(map);
    }

    static void HighScore()
    {
        Common();
        GameObject loading = Obj("loading", 0, 2.4f);
        // The loading label starts with no text; the reload button is a UILabel reading RELOAD
        // rather than a tk2d button.
        loading.AddComponent<UILabel>();
        GameObject reload = Obj("btn_reload", 0, 1.8f);
        reload.AddComponent<UILabel>().text = "RELOAD";
        reload.AddComponent<cls_btn_highscore_ctrl>();
        // Reload, up and down share one script type; nothing here sets them apart but their object
        // names.
        Obj("btn_up", 4.2f, 1).AddComponent<cls_btn_highscore_ctrl>();
        Obj("btn_down", 4.2f, -1).AddComponent<cls_btn_highscore_ctrl>();
        Obj("btn_back", -4.2f, 2.4f).AddComponent<cls_btn_back>();
        cls_bg_box_ctrl box = Obj("box", 0, 0).AddComponent<cls_bg_box_ctrl>();
        box._go_loading = loading;
        box._go_btn_reload = reload;

        // One row template with rank, name and score labels at x -2, 0 and 2; it becomes a prefab
        // below and goes to cls_hight_score along with the grid as _go_root_grid.
        GameObject item = Obj("item", 0, 0);
        foreach (string label in new[] { "rank", "name", "score" })
            Obj(label, label == "rank" ? -2 : label == "name" ? 0 : 2, 0, item).AddComponent<UILabel>();
        GameObject list = Obj("list", 0, 1.2f);
        GameObject grid = Obj("grid", 0, 0, list);
        grid.AddComponent<UIGrid>();
        cls_hight_score scores = list.AddComponent<cls_hight_score>();
        scores._go_root_grid = grid;
        scores._go_item = Engine.Prefab(item);

        GameObject listCamera = Obj("list_camera", 0, 0);
        listCamera.AddComponent<Camera>();
        UIViewport viewport = listCamera.AddComponent<UIViewport>();
        // The viewport's corner objects are plain scene roots, not children of the list camera.
        viewport.topLeft = Obj("top_left", -3, 1.5f).transform;
        viewport.bottomRight = Obj("bottom_right", 3, -2.5f).transform;
        viewport.fullSize = 3;
    }
}
