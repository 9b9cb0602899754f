/*
 * Sets up the credits scene: frees the cursor, then wires the buttons named ButtonMainMenu and
 * ButtonQuit under the first Canvas found to Game.LoadMainMenu and Game.Quit.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class ScriptSceneCredits : MonoBehaviour
{
    private void Awake()
    {
        // PlayerControl locks the cursor, so it must be unlocked for the buttons to be clickable.
        Cursor.lockState = CursorLockMode.None;

        Button[] buttons = FindObjectOfType<Canvas>().GetComponentsInChildren<Button>();
        Button buttonMainMenu = buttons.Where(b => b.name == "ButtonMainMenu").FirstOrDefault();

        // A button missing from the scene is skipped.
        if (buttonMainMenu != null)
        {
            buttonMainMenu.onClick.AddListener(() =>
            {
                Game.LoadMainMenu();
            });
        }

        Button buttonQuit = buttons.Where(b => b.name == "ButtonQuit").FirstOrDefault();

        if (buttonQuit != null)
        {
            buttonQuit.onClick.AddListener(() =>
            {
                Game.Quit();
            });
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
