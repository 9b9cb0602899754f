/*
 * Exercises the main menu, level selection, options, credits and saved progress through the game's
 * test harness. Each test loads a scene and drives it with scripted clicks, presses and waits. It
 * then checks the active scene, the visible button labels, which panels are open and the saved
 * config. Tests that need an existing save write config.json before loading the menu, because the
 * menu reads the save when its scene loads.
 */
using System.IO;
using System.Linq;

using Recover.Config;
using Recover.Config.Models;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Collects each live button's text in the order the engine reports the buttons, and tests
    /// compare whole arrays, so that order matters.
    /// </summary>
    private static string[] Labels
    {
        get { return Engine.Live<ScriptUIButton>().Select(b => b.textMesh.text).ToArray(); }
    }

    [Fact]
    public void MenuReadsTheSaveAndShowsContinueOnlyAboveZero()
    {
        Load("SceneMainMenu");
        Assert.Equal(new[] { "New Game", "Select Level", "Options", "Quit" }, Labels);

        // The save is written before the second load so the menu picks it up; a saved level of 3
        // replaces New Game with Continue.
        File.WriteAllText("config.json", "{\"CurrentLevel\":3}");
        Load("SceneMainMenu");
        Assert.Equal(3, Game.Stats.currentLevel);
        Assert.Equal(new[] { "Continue", "Select Level", "Options", "Quit" }, Labels);
        // After a fresh menu load both sub-panels start hidden.
        Assert.False(Game.initializeScript.menuOptions.gameObject.activeSelf);
        Assert.False(Game.initializeScript.menuLevels.gameObject.activeSelf);
    }

    [Fact]
    public void NewGameStartsLevelOneAndContinueTheHighestUnlocked()
    {
        Load("SceneMainMenu");
        Play("click New Game");
        Assert.Equal("SceneLevel01", Engine.SceneName);

        File.WriteAllText("config.json", "{\"CurrentLevel\":4}");
        Load("SceneMainMenu");
        // Continue goes to the saved level, here 4, giving SceneLevel04, and runningLevel is set
        // to match.
        Play("click Continue");
        Assert.Equal("SceneLevel04", Engine.SceneName);
        Assert.Equal(4, Game.Stats.runningLevel);
    }

    [Fact]
    public void ContinueAfterTheLastLevelShowsTheCredits()
    {
        // A saved 6 is past level 5, the last level the Select Level panel lists, so Continue
        // loads the credits instead.
        File.WriteAllText("config.json", "{\"CurrentLevel\":6}");
        Load("SceneMainMenu");
        Play("click Continue");
        Assert.Equal("SceneCredits", Engine.SceneName);
    }

    [Fact]
    public void SelectLevelTogglesThePanelAndItsButtonsLoadTheLevel()
    {
        Load("SceneMainMenu");
        // Opening Select Level hides the Options panel, so only one panel shows at a time; Skip(4)
        // drops the four main buttons so only level buttons are compared.
        Play("click Options", "click Select Level");
        Assert.False(Game.initializeScript.menuOptions.gameObject.activeSelf);
        Assert.Equal(new[] { "Level 1", "Level 2", "Level 3", "Level 4", "Level 5" }, Labels.Skip(4));

        // A second click on Select Level closes the panel again.
        Play("click Select Level");
        Assert.False(Game.initializeScript.menuLevels.gameObject.activeSelf);
        Play("click Select Level", "click Level 5");
        Assert.Equal("SceneLevel05", Engine.SceneName);
    }

    [Fact]
    public void OptionsToggleFullScreenAndDeleteTheSave()
    {
        File.WriteAllText("config.json", "{\"CurrentLevel\":3}");
        Load("SceneMainMenu");
        Play("click Select Level", "click Options");
        Assert.False(Game.initializeScript.menuLevels.gameObject.activeSelf);
        Assert.True(Game.initializeScript.menuOptions.gameObject.activeSelf);

        Play("click Windowed");
        Assert.False(Screen.fullScreen);
        Play("click Delete Save");
        // Delete Save resets both the file on disk and the in-memory progress to 0.
        Assert.Equal(0, Settings.LoadDefaultConfig().CurrentLevel);
        Assert.Equal(0, Game.Stats.currentLevel);

        Play("click Options");
        Assert.False(Game.initializeScript.menuOptions.gameObject.activeSelf);
    }

    [Fact]
    public void QuitEndsTheRunAndAnUnknownLabelIsLogged()
    {
        Load("SceneMainMenu");
        // An unknown label is only logged, and the scene does not change.
        Assert.Contains("No pathway defined for button: Bogus", Logged(() => UI.ButtonPress("Bogus")));
        Assert.Equal("SceneMainMenu", Engine.SceneName);

        Play("click Quit");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void LevelLabelsIgnoreCaseAndAMissingLevelIsRefused()
    {
        Load("SceneMainMenu");
        // The lowercase label still matches, and the scene switch happens only after the wait
        // step.
        UI.ButtonPress("level 2");
        Play("wait 1");
        Assert.Equal("SceneLevel02", Engine.SceneName);

        // No scene exists for level 7, so the press throws and runningLevel stays at 2.
        Assert.Throws<SceneLoadException>(() => UI.ButtonPress("Level 7"));
        Assert.Equal(2, Game.Stats.runningLevel);
    }

    [Fact]
    public void JumpToLevelNamesScenesWithTwoDigits()
    {
        // The scene must be registered before the jump; level 4 becomes "04", while 12 stays "12".
        Engine.RegisterScene("SceneLevel12", () => { });
        Game.JumpToLevel(12);
        Play("wait 1");
        Assert.Equal("SceneLevel12", Engine.SceneName);
    }

    [Fact]
    public void CreditsFreeTheCursorAndReturnToAFreshMenuWithTheSave()
    {
        // Saving at level 5 and jumping to the next level lands on the credits, which unlock the
        // cursor.
        Level(5);
        Game.Stats.itemSlots[0] = ItemType.Battery;
        Game.SaveLevelProgress(0);
        Game.JumpToNextLevel();
        Play("wait 1");
        Assert.Equal("SceneCredits", Engine.SceneName);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        Play("press ButtonMainMenu");
        Assert.Equal("SceneMainMenu", Engine.SceneName);
        // Returning to the menu clears the item slots but keeps progress at 6, one past the
        // finished level 5.
        Assert.Equal(ItemType.None, Game.Stats.itemSlots[0]);
        Assert.Equal(6, Game.Stats.currentLevel);

        Load("SceneCredits");
        Play("press ButtonQuit");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void ProgressSurvivesARestartAndEachLevelWritesIt()
    {
        // With no save on disk the loaded level is 0.
        Assert.Equal(0, Settings.LoadDefaultConfigOrNew().CurrentLevel);
        Settings.SaveDefaultConfig(new GameConfig { CurrentLevel = 2 });
        Assert.Equal(2, Settings.LoadDefaultConfig().CurrentLevel);

        Game.Stats.currentLevel = 4;
        Level(1);
        // Renew resets the in-memory stats, so the 4 seen after the menu loads must come from the
        // file written while level 1 loaded.
        Game.Stats.Renew();
        Load("SceneMainMenu");
        Assert.Equal(4, Game.Stats.currentLevel);
    }

    [Fact]
    public void ReplayingALevelNeverLowersProgress()
    {
        Game.Stats.currentLevel = 4;
        Game.Stats.runningLevel = 2;
        // Saving while replaying level 2 keeps the stored 4; saving at level 4 raises it to 5,
        // which is runningLevel plus one.
        Game.SaveLevelProgress(0);
        Assert.Equal(4, Settings.LoadDefaultConfig().CurrentLevel);

        Game.Stats.runningLevel = 4;
        Game.SaveLevelProgress(0);
        Assert.Equal(5, Settings.LoadDefaultConfig().CurrentLevel);
    }
}
