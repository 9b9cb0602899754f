/*
 * Sets up the main menu. Awake loads saved progress into Game.Stats.currentLevel, registers the
 * component in Game.initializeScript for UI.ButtonPress and hides both submenus. Start then
 * relabels the new-game button once progress exists.
 */
using Recover.Config;
using Recover.Config.Models;

using UnityEngine;
using UnityEngine.SceneManagement;

public class Initialize : MonoBehaviour
{
    public ScriptUIButton buttonNewGame;
    public Transform menuOptions;
    public Transform menuLevels;
    public GameObject gOButton;

    private void Awake()
    {
        Game.Stats.currentLevel = Settings.LoadDefaultConfigOrNew().CurrentLevel;
        Game.initializeScript = this;

        menuOptions.gameObject.SetActive(false);
        menuLevels.gameObject.SetActive(false);
    }

    private void Start()
    {
        if (Game.Stats.currentLevel > 0)
        {
            buttonNewGame.textMesh.text = "Continue";
        }
    }

    public void SpawnLevelButtons()
    {
        // Five buttons labelled Level 1 to Level 5, which UI.ButtonPress parses; their y positions
        // step down by 1.5, from 8 to 2.
        for (int i = 1; i < 6; i++)
        {
            GameObject newButton = Instantiate(gOButton, menuLevels);
            newButton.GetComponentInChildren<TextMesh>().text = "Level " + i.ToString();
            newButton.transform.localPosition = new Vector3(-5, 9.5f - (1.5f * i), 22);
        }
    }
}
