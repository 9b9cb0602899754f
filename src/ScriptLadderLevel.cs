/*
 * A level exit. SetAsSelected registers it as Game.exitObject for 100 ms, and releasing E while it
 * is selected saves progress for the next level and moves there.
 */
using System;
using UnityEngine;

public class ScriptLadderLevel : MonoBehaviour
{
    private DateTime hoverTime = new DateTime(2000, 1, 1);
    private bool isHovering;
    public bool IsHovering { get { return isHovering; } }

    protected GameObject itemInstance;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Check if no longer hovering.
        if (isHovering)
        {
            // The selection lapses 100 ms after the last SetAsSelected, and the global is cleared
            // only if it still points here.
            if ((DateTime.Now - hoverTime).TotalMilliseconds >= 100)
            {
                isHovering = false;
                if (Game.exitObject == this.gameObject)
                {
                    Game.exitObject = null;
                }
            }
        }

        // Check for perform interact.
        if (Input.GetKeyUp(KeyCode.E) &&
            Game.exitObject != null &&
            Game.exitObject == this.gameObject)
        {
            Interact();
        }
    }

    public void SetAsSelected()
    {
        Debug.Log("Setting exit object selected.");
        Game.exitObject = this.gameObject;
        isHovering = true;
        hoverTime = DateTime.Now;
    }

    public virtual void Interact()
    {
        // With currentLevel 2, progress is saved as 3 before the jump, so it is stored before the
        // level changes.
        Game.SaveLevelProgress(Game.Stats.currentLevel + 1);
        Game.JumpToNextLevel();
    }
}
