/*
 * Builds a hidden pause menu from a prefab and wires its buttons by name, then lets Escape toggle
 * pausing. Game.Stats.isPaused, the cursor lock and the canvas visibility change together. All
 * four buttons clear isPaused, and only Quit leaves the cursor unlocked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScriptPauseUI : MonoBehaviour
{
    public GameObject pauseMenuCanvas;
    private Canvas theCanvas;

    private void Awake()
    {
        // Replaces the prefab reference with the live instance, so the code below works on the
        // copy in the scene.
        pauseMenuCanvas = Instantiate(pauseMenuCanvas, Vector3.zero, Quaternion.identity);
        this.theCanvas = pauseMenuCanvas.GetComponent<Canvas>();
        this.theCanvas.enabled = false;

        // Buttons are matched by GameObject name, and a missing name just leaves that action
        // unwired; this overload skips inactive children.
        var buttons = pauseMenuCanvas.GetComponentsInChildren<Button>();

        var buttonResume = buttons.Where(b => b.name == "ButtonResume").FirstOrDefault();
        if (buttonResume != null) {
            buttonResume.onClick.AddListener(delegate {
                Cursor.lockState = CursorLockMode.Locked;
                Game.Stats.isPaused = false;
                this.theCanvas.enabled = false;
            });
        }

        var buttonRestart = buttons.Where(b => b.name == "ButtonRestartLevel").FirstOrDefault();
        if (buttonRestart != null) {
            buttonRestart.onClick.AddListener(delegate {
                Cursor.lockState = CursorLockMode.Locked;
                Game.Stats.isPaused = false;
                Game.RestartLevel();
            });
        }

        var buttonNewGame = buttons.Where(b => b.name == "ButtonNewGame").FirstOrDefault();
        if (buttonNewGame != null) {
            buttonNewGame.onClick.AddListener(delegate {
                Cursor.lockState = CursorLockMode.Locked;
                Game.Stats.isPaused = false;
                Game.NewGame();
            });
        }

        var buttonQuit = buttons.Where(b => b.name == "ButtonQuit").FirstOrDefault();
        if (buttonQuit != null) {
            buttonQuit.onClick.AddListener(delegate {
                Cursor.lockState = CursorLockMode.None;
                Game.Stats.isPaused = false;
                // The cursor is left free because the main menu needs it.
                Game.LoadMainMenu();
            });
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Escape flips all three together; while paused, the cursor is freed for the menu.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Game.Stats.isPaused)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Game.Stats.isPaused = false;
                this.theCanvas.enabled = false;
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Game.Stats.isPaused = true;
                this.theCanvas.enabled = true;
            }
        }
    }
}
