/*
 * Maps a pressed button's label text to a game action; level buttons are matched by the pattern
 * Level N.
 */
using System.Text.RegularExpressions;

using UnityEngine;

public static class UI
{
    public static void ButtonPress(string button)
    {
        switch (button)
        {
            case "New Game":
                // Starts at level 1, whatever the saved progress.
                Game.NewGame();
                break;

            case "Continue":
                // Starts the highest unlocked level through JumpToNextLevel, which shows the
                // credits when every level is done.
                Game.Stats.runningLevel = Game.Stats.currentLevel - 1;
                Game.JumpToNextLevel();
                break;

            case "Quit":
                Game.Quit();
                break;

            case "Windowed":
                Game.ToggleFullScreen();
                break;

            case "Delete Save":
                Game.DeleteSave();
                break;

            case "Select Level":
                Game.initializeScript.menuLevels.gameObject.SetActive(!Game.initializeScript.menuLevels.gameObject.activeSelf);
                // Opening either submenu closes the other one.
                Game.initializeScript.menuOptions.gameObject.SetActive(false);

                if (Game.initializeScript.menuLevels.gameObject.activeSelf)
                {
                    // Buttons are spawned each time the level menu opens.
                    Game.initializeScript.SpawnLevelButtons();
                }
                break;

            case "Options":
                Game.initializeScript.menuOptions.gameObject.SetActive(!Game.initializeScript.menuOptions.gameObject.activeSelf);
                Game.initializeScript.menuLevels.gameObject.SetActive(false);
                break;

            default:
                {
                    // Case is ignored, so "level 3" also matches; the digit group becomes the
                    // level number, so Level 5 gives JumpToLevel(5).
                    Match toLevelButton = Regex.Match(button, "^Level (\\d+)$", RegexOptions.IgnoreCase);
                    if (toLevelButton.Success)
                    {
                        Game.JumpToLevel(int.Parse(toLevelButton.Groups[1].Value));
                    }
                    else
                    {
                        // Unknown labels are only logged.
                        Debug.LogError("No pathway defined for button: " + button);
                    }
                    break;
                }
        }
    }
}
