/*
 * Drives the menu, level-select and gameplay scenes the way a user would and checks what each
 * input leaves behind. Every test first calls Play.Start, which clears the prefs, stores the
 * current level, a score and sound on, and loads a scene. Text commands such as "tap btn_sound" or
 * "back" then go through Play.Run, and the tests read sprite names, PlayerPrefs,
 * AudioListener.volume and the loaded level name.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartsOnTheMenuWithSoundOnTheFirstTime()
    {
        Play.Start(Global._scene_menu);
        // Printed returns the captured console output and clears it.
        Assert.Contains("scene Menu", Play.Printed());
        Assert.Equal("bt_sound", Play.Find<tk2dSprite>("btn_sound").spriteName);
        // Play.Start already stores 1 under this key, so this shows that loading the menu left it
        // at 1.
        Assert.Equal(1, PlayerPrefs.GetInt(Global._pf_sound));
    }

    [Fact]
    public void SoundButtonTogglesSpritePrefAndVolume()
    {
        Play.Start(Global._scene_menu);
        // Two taps must return sprite, pref and volume to where they began: 1 to 0, then 0 back to
        // 1.
        Play.Run("tap btn_sound");
        Assert.Equal("bt_sound_off", Play.Find<tk2dSprite>("btn_sound").spriteName);
        Assert.Equal(0, PlayerPrefs.GetInt(Global._pf_sound));
        Assert.Equal(0, AudioListener.volume);
        Play.Run("tap btn_sound");
        Assert.Equal("bt_sound", Play.Find<tk2dSprite>("btn_sound").spriteName);
        Assert.Equal(1, PlayerPrefs.GetInt(Global._pf_sound));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void SoundOffStaysOffOnTheNextStart()
    {
        Play.Start(Global._scene_menu);
        // No Play.Start runs between leaving and coming back, so the reloaded menu reads the 0
        // stored by the first tap.
        Play.Run("tap btn_sound", "tap btn_play", "back");
        Assert.Equal("bt_sound_off", Play.Find<tk2dSprite>("btn_sound").spriteName);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensAndBackReturns()
    {
        Play.Start(Global._scene_menu);
        Play.Run("tap btn_play");
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        Play.Run("tap btn_back", "tap btn_score");
        Assert.Equal("HighScore", Application.loadedLevelName);
        Play.Run("tap btn_back", "tap btn_exit");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void BackKeyStaysOnMenuAndLeavesOtherScreens()
    {
        Play.Start(Global._scene_menu);
        Play.Run("back");
        Assert.Equal("Menu", Application.loadedLevelName);
        Play.Run("tap btn_play", "back");
        Assert.Equal("Menu", Application.loadedLevelName);
        // A second Play.Start within one test resets the prefs and the output again.
        Play.Start(Global._scene_gameplay);
        Play.Run("back");
        // On gameplay the first back shows the Pause object instead of leaving. Only the second
        // back returns to Menu.
        Assert.Equal("Pause", GameObject.FindWithTag("MenuGame").name);
        Play.Run("back");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectOpensUnlockedLevelsOnly()
    {
        Play.Start(Global._scene_select_level, 2);
        PlayerPrefs.SetInt("score", 50);
        Assert.Equal("lv2_2", Play.Find<tk2dSprite>("btn_level2").spriteName);
        Assert.Equal("lv3", Play.Find<tk2dSprite>("btn_level3").spriteName);
        // Level 3 is above the stored level 2, so tapping it must stay on SelectLevel.
        Play.Run("tap btn_level3");
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        Play.Run("tap btn_level2");
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Equal(50, PlayerPrefs.GetInt("score"));
        Play.Run("back", "back", "tap btn_play", "tap btn_level1");
        Assert.Equal(1, cls_gameplay_ctrl._instance._level);
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
    }
}
