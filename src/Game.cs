/*
 * Holds global game state and scene navigation as static members. Stats keeps the five inventory
 * slots, the saved progress (currentLevel), the level being played (runningLevel) and the pause
 * flag. The other fields reference the single camera, the player and the selected collectable,
 * device and exit. Levels load by the name SceneLevelNN; a missing scene makes JumpToLevel throw,
 * and JumpToNextLevel turns that into the credits scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Recover.Config;
using Recover.Config.Models;
using System;

public static class Game
{
    public static class Stats
    {
        /// <summary>
        /// Five slots, matching the 0 to 4 wrap range in PlayerControl.UpdateInventory and the
        /// boxes drawn by ScriptHud.
        /// </summary>
        public static ItemType[] itemSlots = { ItemType.None, ItemType.None, ItemType.None, ItemType.None, ItemType.None };
        public static int currentLevel = 0;
        public static int runningLevel = 1;
        public static bool isPaused = false;

        public static void Renew()
        {
            itemSlots = new ItemType[] { ItemType.None, ItemType.None, ItemType.None, ItemType.None, ItemType.None };
            currentLevel = 0;
            runningLevel = 1;
            isPaused = false;
            // Clearing the selections drops references to objects of the scene being left.
            Game.SetSelectedCollectableObject(null);
            Game.SetSelectedDeviceObject(null);
            Game.SetSelectedExitObject(null);
        }
    }

    public static ScriptCamera camera;
    public static PlayerControl player;
    public static GameObject collectableObject;
    public static GameObject deviceObject;
    public static GameObject exitObject;
    public static Initialize initializeScript;

    public static bool HasCamera
    {
        // Unity's overloaded operators treat a destroyed component as false and null, so a camera
        // from an unloaded scene counts as absent.
        get { return camera && camera != null; }
    }

    public static bool HasPlayer
    {
        get { return player && player != null; }
    }

    public static bool HasSelectedCollectableObject
    {
        get { return collectableObject != null; }
    }

    public static bool HasSelectedDeviceObject
    {
        get { return deviceObject != null; }
    }
    public static bool HasSelectedExitObject
    {
        get { return exitObject != null; }
    }

    public static void SetSelectedCollectableObject(GameObject value)
    {
        collectableObject = value;
    }

    public static void SetSelectedDeviceObject(GameObject value)
    {
        deviceObject = value;
    }
    
    public static void SetSelectedExitObject(GameObject value)
    {
        exitObject = value;
    }
    public static void SaveLevelProgress(int levelValue)
    {
        // Progress only moves forward and unlocks the level after the running one: with
        // runningLevel 3 and currentLevel 2 it becomes max(2, 4) = 4, and that value is written to
        // the default config.
        Stats.currentLevel = Math.Max(Stats.currentLevel, Stats.runningLevel + 1);
        Settings.SaveDefaultConfig(new GameConfig { CurrentLevel = Stats.currentLevel });
    }

    public static void LoadMainMenu()
    {
        Stats.Renew();
        SceneManager.LoadScene("SceneMainMenu");
    }

    public static void RestartLevel()
    {
        JumpToLevel(Stats.runningLevel);
    }

    public static void JumpToNextLevel()
    {
        try
        {
            JumpToLevel(Stats.runningLevel + 1);
        }
        catch(SceneLoadException)
        {
            // A missing next scene means the last level was finished, so the credits are shown
            // instead.
            SceneManager.LoadScene("SceneCredits");
        }
    }

    public static void JumpToLevel(int levelNumber)
    {
        // The number is padded to two digits: 7 gives SceneLevel07, 12 gives SceneLevel12.
        string levelName = string.Format("SceneLevel{0:00}", levelNumber);

        if(Application.CanStreamedLevelBeLoaded(levelName))
        {
            // runningLevel changes only when the scene exists, so a failed jump leaves it as it
            // was.
            Stats.runningLevel = levelNumber;
            SceneManager.LoadScene(levelName);
        }
        else
        {
            throw new SceneLoadException("The scene '" + levelName + "' couldn't be loaded.");
        }
    }

    public static void NewGame()
    {
        JumpToLevel(1);
    }

    public static void Quit()
    {
        Application.Quit();
    }

    public static void ToggleFullScreen()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }

    public static void DeleteSave()
    {
        Settings.SaveDefaultConfig(new GameConfig());
        Stats.Renew();
    }
}

/// <summary>
/// Thrown by Game.JumpToLevel for a level with no scene; Game.JumpToNextLevel takes it as the end of
/// the last level.
/// </summary>
[Serializable]
class SceneLoadException : Exception
{
    public SceneLoadException(string message) : base(message)
    {
    }
}
