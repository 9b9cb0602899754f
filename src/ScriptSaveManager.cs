using Recover.Config;
using Recover.Config.Models;

using UnityEngine;

public class ScriptSaveManager : MonoBehaviour
{
    private void Awake()
    {
        // Writes the in-memory unlocked level back to the saved config each time this object
        // wakes.
        Settings.SaveDefaultConfig(new GameConfig { CurrentLevel = Game.Stats.currentLevel });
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
