/*
 * Drives the gameplay scene through the Play helper: it starts a level, lets time pass, touches,
 * drags and taps buttons, then asserts on enemies, crosshair, health, magazine, score and menus.
 * Enemies are looked up as children of the one cls_map object, and SpawnAt keeps asking the
 * manager for another enemy until one lands on a spot of the wanted kind. Sounds are checked
 * through Play.Printed, since the AudioSource stub prints a "sound <clip>" line instead of
 * playing. Times in the tests add up from the level start, so each wait is measured from the one
 * before it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GamePlayTests
{
    /// <summary>
    /// This returns any cls_boot_ctrl in the scene. The tests that call it do so when only one
    /// enemy has come yet, so it is the first one spawned.
    /// </summary>
    static cls_boot_ctrl FirstEnemy() { return Object.FindObjectOfType<cls_boot_ctrl>(); }

    /// <summary>
    /// The search runs under the single cls_map, so only enemies placed on the map's spots count.
    /// </summary>
    static cls_boot_ctrl[] Enemies() { return Object.FindObjectOfType<cls_map>().GetComponentsInChildren<cls_boot_ctrl>(); }

    /// <summary>Spawns enemies until one stands at a spot of that kind, then lets it settle.</summary>
    static cls_boot_ctrl SpawnAt(PosMap kind)
    {
        while (!Enemies().Any(e => e._pos_boss._TypePos == kind)) Engine.Call(cls_boot_manager._instance, "Instance_boss");
        // The level's map needs a free spot of that kind, because the loop above stops only when
        // one is filled.
        return Enemies().First(e => e._pos_boss._TypePos == kind);
    }

    /// <summary>
    /// Each row gives level, time scale, kill target, magazine size and extra health loss. For
    /// example, level 4 runs at 1.9, needs 45 kills, loads 35 rounds, and a hit of 5 leaves 95 - 2
    /// = 93.
    /// </summary>
    [Theory]
    [InlineData(1, 1f, 30, 40, 0)]
    [InlineData(4, 1.9f, 45, 35, 2)]
    [InlineData(6, 2f, 55, 25, 3)]
    [InlineData(10, 2f, 75, 15, 4)]
    public void LevelSetsSpeedTargetMagazineMapAndHealthLoss(int level, float speed, int target, int magazine, int extraLoss)
    {
        Play.Start(Global._scene_gameplay, level);
        Assert.Equal(speed, Time.timeScale, 3);
        Assert.Equal(target, Play.Find<cls_numbers_ctrl>("total_kill")._value);
        Assert.Equal(magazine, Play.Find<cls_numbers_ctrl>("bullet")._value);
        // The kill counter's first child sprite is named after the tens digit of the target; 45
        // gives 45 / 10 = 4 in integer division, so "4".
        Assert.Equal((target / 10).ToString(), GameObject.Find("total_kill").transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(5, GameObject.Find("map" + level).GetComponentsInChildren<cls_pos_map>().Length);
        Object.FindObjectOfType<cls_mau>().ChangeHealth(5);
        Assert.Equal(95 - extraLoss, Object.FindObjectOfType<cls_mau>()._value);
    }

    [Fact]
    public void AMapLeftInTheSceneGivesWayToTheLevelsMap()
    {
        // A copy of the gameplay scene is registered that also leaves a stray map object. Starting
        // level 2 from it must remove that map and take all five spawn spots from map2.
        Scenes.Register();
        System.Action gameplay = Engine.scenes.First(s => s.Key == Global._scene_gameplay).Value;
        Engine.scenes.Add(new KeyValuePair<string, System.Action>("GamePlayWithMap", () => { gameplay(); new GameObject("old map").AddComponent<cls_map>(); }));
        Play.Start("GamePlayWithMap", 2);
        Assert.False(GameObject.Find("old map"));
        Assert.All(Object.FindObjectOfType<cls_boot_manager>()._List_pos_boss, p => Assert.Equal("map2", p.transform.parent.gameObject.name));
        Assert.Equal(5, Object.FindObjectOfType<cls_boot_manager>()._List_pos_boss.Count);
    }

    [Fact]
    public void EnemiesComeEveryIntervalAndLeaveAsMissed()
    {
        Play.Start(Global._scene_gameplay, 1);
        // The waits add up to 1.95 and 2.05 s around the first spawn, 4.85 and 4.95 s around the
        // second, and 8.95 and 10.15 s around the first enemy leaving and counting as a miss.
        Play.Run("wait 1.95");
        Assert.Empty(Object.FindObjectOfType<cls_map>().GetComponentsInChildren<cls_boot_ctrl>());
        Play.Run("wait 0.1");
        cls_boot_ctrl first = FirstEnemy();
        // A spawned enemy is parented to its spot's _Pos transform.
        Assert.Equal(first._pos_boss._Pos, first.transform.parent);
        Play.Run("wait 2.8");
        Assert.Single(Object.FindObjectOfType<cls_map>().GetComponentsInChildren<cls_boot_ctrl>());
        Play.Run("wait 0.1");
        Assert.Equal(2, cls_boot_manager._instance._count_boss);
        Play.Run("wait 4");
        Assert.Equal(0, cls_boot_manager._instance._boss_miss);
        Play.Run("wait 1.2");
        Assert.False(first);
        Assert.Equal(1, cls_boot_manager._instance._boss_miss);
    }

    [Fact]
    public void WallSpotsRaiseTheirEnemyFromZeroScale()
    {
        Play.Start(Global._scene_gameplay, 1);
        Transform enemy = SpawnAt(PosMap.hident).transform;
        cls_pos_map wall = enemy.parent.GetComponent<cls_pos_map>();
        // An enemy on a wall (hident) spot starts at zero scale. After 1 s it has grown toward the
        // spot's _Scale and risen toward the wall's height divided by 1.5.
        Assert.Equal(0, enemy.localScale.x);
        Play.Run("wait 1");
        // Each tween is removed when its time is up, a frame short of its end.
        Assert.InRange(enemy.localScale.x, 0.9f * wall._pos_boss._Scale, wall._pos_boss._Scale);
        Assert.InRange(enemy.localPosition.y, 0.9f * wall._size_wall.y / 1.5f, wall._size_wall.y / 1.5f);
    }

    [Fact]
    public void SpotsHoldOneEnemyEach()
    {
        Play.Start(Global._scene_gameplay, 1);
        // Seven spawn calls on a five-spot map leave five enemies, one under each spot; the two
        // extra calls add none.
        for (int i = 0; i < 7; i++) Engine.Call(Object.FindObjectOfType<cls_boot_manager>(), "Instance_boss");
        Assert.Equal(5, Object.FindObjectOfType<cls_boot_manager>()._count_boss);
        Assert.All(Object.FindObjectOfType<cls_map>()._list_pos_maps, p => Assert.Equal(1, p.transform.childCount));
    }

    [Fact]
    public void CrosshairFollowsWithinBoundsAndThePadMovesItByTheDrag()
    {
        Play.Start(Global._scene_gameplay, 1);
        Transform crosshair = GameObject.Find("Gun_Point").transform;
        // A drag from (0, 0) to (2, 1) puts the crosshair at (2, 1).
        Play.Run("touch 0 0", "drag 2 1");
        Assert.Equal(2f, crosshair.position.x, 3);
        Assert.Equal(1f, crosshair.position.y, 3);
        Play.Run("drag 4.5 1", "drag 2 2.5", "release");
        // The crosshair stays at (2, 1) after the drags through (4.5, 1) and (2, 2.5), so those
        // points do not move it.
        Assert.Equal(2f, crosshair.position.x, 3);
        Assert.Equal(1f, crosshair.position.y, 3);
        Play.Run("touch 4.5 -2.7", "drag 4.2 -2.9", "release");
        // A drag that starts at (4.5, -2.7) moves the crosshair by the drag's offset: (2, 1) +
        // (-0.3, -0.2) = (1.7, 0.8).
        Assert.Equal(1.7f, crosshair.position.x, 3);
        Assert.Equal(0.8f, crosshair.position.y, 3);
    }

    [Fact]
    public void ReleasingOverAWallBlocksTheShot()
    {
        Play.Start(Global._scene_gameplay, 1);
        cls_boot_ctrl hidden = SpawnAt(PosMap.hident);
        Play.Run("wait 1");
        // Aiming at the legs of an enemy behind a wall must land on the wall and its lower zone,
        // tagged "duoi". The tap then leaves the enemy's health at 6.
        Play.Aim(hidden.transform.FindChild("legs").position);
        Assert.True(Object.FindObjectOfType<cls_point>()._vachamtuong);
        Assert.Equal("duoi", Object.FindObjectOfType<cls_point>()._pos_boot.tag);
        Play.Run("tap btn_gun");
        Assert.Equal(6, hidden._health);
    }

    [Fact]
    public void HeadshotKillsWithMedalHealthBonusAndDeathSound()
    {
        Play.Start(Global._scene_gameplay, 1);
        cls_boot_ctrl enemy = SpawnAt(PosMap.display);
        Play.Aim(enemy.transform.FindChild("head").position);
        // Health is set to 90 so the headshot bonus can be seen, raising it to 93; the shot also
        // uses one round, 40 down to 39 on level 1.
        Object.FindObjectOfType<cls_mau>()._value = 90;
        Play.Printed();
        Play.Run("tap btn_gun");
        Assert.Equal(39, Play.Find<cls_numbers_ctrl>("bullet")._value);
        Assert.Equal(1, cls_player._instance._headshot);
        Assert.Equal(93, Object.FindObjectOfType<cls_mau>()._value);
        Assert.Equal(1, Object.FindObjectOfType<cls_text_kill>()._count_kill);
        Assert.True(GameObject.Find("medal"));
        Assert.Null(enemy.transform.FindChild("head").GetComponent<PolygonCollider2D>());
        Assert.Equal("die", enemy.GetComponent<Animator>().clip);
        // After 1.1 s the death sound, named with the enemy's id, has played, and both the enemy
        // and the medal are gone.
        Play.Run("wait 1.1");
        Assert.Contains("sound enemy" + enemy._id_boss, Play.Printed());
        Assert.False(enemy);
        Assert.False(GameObject.Find("medal"));
    }

    /// <summary>
    /// Each row gives zone tag, starting health and health left. From 6, an upper (tren) hit leaves
    /// 0, a middle hit leaves 3 and a lower hit leaves 4. Health stops at 0 rather than going below
    /// it: 3 in the middle and 1 below both end at 0. A kill is counted only when health reaches 0.
    /// </summary>
    [Theory]
    [InlineData("tren", 6, 0)]
    [InlineData("giua", 6, 3)]
    [InlineData("giua", 3, 0)]
    [InlineData("duoi", 6, 4)]
    [InlineData("duoi", 1, 0)]
    public void ZonesDealTheirDamageAndHealthStopsAtZero(string zone, int health, int left)
    {
        Play.Start(Global._scene_gameplay, 1);
        cls_boot_ctrl enemy = SpawnAt(PosMap.display);
        enemy._health = health;
        cls_point point = Object.FindObjectOfType<cls_point>();
        // The target enemy and zone are set directly on cls_point, so Shoot runs without any
        // aiming.
        point._boot = enemy.gameObject;
        point._pos_boot = GameObject.FindWithTag(zone);
        cls_player._instance.Shoot();
        Assert.Equal(left, enemy._health);
        Assert.Equal(left == 0 ? 1 : 0, Object.FindObjectOfType<cls_text_kill>()._count_kill);
    }

    [Fact]
    public void EmptyMagazineClicksAndPulsesTheReloadButton()
    {
        Play.Start(Global._scene_gameplay, 1);
        Object.FindObjectOfType<cls_text_bullet>().Set_Bullet(1);
        Play.Printed();
        // A click sound should play and the reload button should be pulsed to a scale between 1.05
        // and 1.15 within 0.25 s.
        Play.Run("tap btn_gun", "wait 0.25");
        Assert.Contains("sound key_click", Play.Printed());
        Assert.InRange(GameObject.Find("btn_bullet").transform.localScale.x, 1.05f, 1.15f);
        Play.Run("tap btn_gun");
        Assert.Equal(1, cls_player._instance._count_bullet);
    }

    [Fact]
    public void ReloadEmptiesThenRefillsTheMagazine()
    {
        // Level 4's magazine is 35, as in the level theory. Reloading shows 0 at once and 35 again
        // after 1 s, with _load_bullet set only while it lasts.
        Play.Start(Global._scene_gameplay, 4);
        Play.Printed();
        Play.Run("tap btn_bullet");
        Assert.Equal(0, Play.Find<cls_numbers_ctrl>("bullet")._value);
        Assert.True(cls_player._instance._load_bullet);
        Play.Run("wait 1");
        Assert.Equal(35, Play.Find<cls_numbers_ctrl>("bullet")._value);
        Assert.False(cls_player._instance._load_bullet);
        Assert.Contains("sound btn_bullet", Play.Printed());
    }

    [Fact]
    public void EnemiesShootBackFlashAndDrainHealth()
    {
        Play.Start(Global._scene_gameplay, 1);
        // The first enemy is out by 2.05 s and has fired by 4.75 s, with the hit flash white. By
        // 5.05 s the flash is clear again, and health is down from 100 by the enemy's _id_boss.
        Play.Run("wait 2.05");
        cls_boot_ctrl enemy = FirstEnemy();
        Play.Printed();
        Play.Run("wait 2.7");
        Assert.Contains("sound selfhit", Play.Printed());
        Assert.Equal(Color.white, GameObject.Find("trungdan").GetComponent<SpriteRenderer>().color);
        Play.Run("wait 0.3");
        Assert.Equal(Color.clear, GameObject.Find("trungdan").GetComponent<SpriteRenderer>().color);
        Assert.Equal(100 - enemy._id_boss, Object.FindObjectOfType<cls_mau>()._value);
    }

    [Fact]
    public void KillingTheTargetShowsResultsWithTheScore()
    {
        // Level 3 starts with a score of 100, and the counters are then set by hand. The results
        // panel is expected between 0.5 and 0.7 s after the fortieth kill. It shows those counters
        // and a score of 135, which is also saved under "score", and time stops.
        Play.Start(Global._scene_gameplay, 3, 100);
        cls_player._instance._headshot = 5;
        cls_player._instance._count_bullet = 45;
        cls_boot_manager._instance._count_boss = 20;
        cls_boot_manager._instance._boss_miss = 2;
        for (int i = 0; i < 40; i++) Object.FindObjectOfType<cls_text_kill>().Count_kill();
        Play.Run("wait 0.5");
        Assert.False(GameObject.Find("NextLevel"));
        Play.Run("wait 0.2");
        Transform results = GameObject.Find("NextLevel").transform;
        Assert.Equal("Level: 3", results.FindChild("lbl_level").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("Headshot: 5", results.FindChild("lbl_headshot").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("Miss: 2", results.FindChild("lbl_kill").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("Bullet: 45", results.FindChild("lbl_bullet").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("SCORES: 135", results.FindChild("lbl_score").GetComponent<tk2dTextMesh>().text);
        Assert.Equal(135, PlayerPrefs.GetInt("score"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestoresTheLevelSpeed()
    {
        Play.Start(Global._scene_gameplay, 2);
        // Level 2 runs at 1.3. While paused, 3 s pass with no enemy spawned, and resuming brings
        // the speed back to 1.3.
        Play.Run("tap btn_pause");
        Assert.True(GameObject.Find("Pause"));
        Assert.Equal(0, Time.timeScale);
        Play.Run("wait 3");
        Assert.Equal(0, cls_boot_manager._instance._count_boss);
        Play.Run("tap btn_resume");
        Assert.False(GameObject.FindWithTag("MenuGame"));
        Assert.Equal(1.3f, Time.timeScale, 3);
    }

    [Fact]
    public void PanelButtonsReplayLeaveOrGoToTheNextLevel()
    {
        Play.Start(Global._scene_gameplay, 2, 20);
        PlayerPrefs.SetInt("score", 70);
        // Replay brings the saved score from 70 back to 20, the score this level was started with,
        // and reloads map2.
        Play.Run("tap btn_pause", "tap btn_replay");
        Assert.Equal(20, PlayerPrefs.GetInt("score"));
        Assert.True(GameObject.Find("map2"));
        Play.Run("tap btn_pause", "tap btn_menu");
        Assert.Equal("Menu", Application.loadedLevelName);
        Play.Start(Global._scene_gameplay, 2);
        // Forcing the NextLevel state shows the next button, which moves play on to level 3 and
        // its map.
        cls_gameplay_ctrl._instance.SendMessage("ChangeState", State_Game.NextLevel);
        Play.Run("tap btn_next");
        Assert.Equal(3, cls_gameplay_ctrl._instance._level);
        Assert.True(GameObject.Find("map3"));
    }

    [Fact]
    public void HealthRunningOutEndsTheGame()
    {
        Play.Start(Global._scene_gameplay, 1);
        // With health at 1, the 5.1 s wait lets the first enemy come and fire. The game is then
        // over, time stops and the clipped health bar has zero width.
        Object.FindObjectOfType<cls_mau>()._value = 1;
        Play.Run("wait 5.1");
        Assert.True(GameObject.Find("GameOver"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Object.FindObjectOfType<tk2dClippedSprite>().ClipRect.width);
    }
}
