/*
 * Turns each typed command into simulated input, runs engine frames for it, then describes the
 * resulting scene as text. Run parses the words and hands key, mouse and scroll values to Frames,
 * which sets the input and steps Engine.Frame once per frame. The click and press commands instead
 * fire a button's handler directly, after any due Start calls, and then run one frame. Status
 * reads the game's stats and, in a level, the player, the hand's active held model and the
 * devices, while Hud rebuilds the HUD from GUI.drawn, the list the last frame's OnGUI calls
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Object = UnityEngine.Object;

/// <summary>
/// Runs the frames for typed commands, one a line, and prints what a player would see.
/// </summary>
public static class Host
{
    /// <summary>
    /// Shared empty key set for frames in which nothing is held, such as the release frame after
    /// key and lmb.
    /// </summary>
    private static readonly KeyCode[] NoKeys = new KeyCode[0];

    /// <summary>
    /// Runs one command; a line it doesn't understand is reported and false is returned.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The arguments joined by single spaces, so a label of several words such as New Game can
        // be matched whole.
        string rest = string.Join(" ", words.Skip(1));
        // Each argument parsed as a float, NaN where parsing fails, so numbers[i] belongs to
        // words[i + 1].
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, out float n) ? n : float.NaN).ToArray();
        // A line with no words gives null here and falls to default.
        switch (words.FirstOrDefault())
        {
            case "key":
                {
                    List<KeyCode> keys = new List<KeyCode>();
                    // Key names are joined with '+', as in "key W+LeftShift 30", and each must
                    // name a defined KeyCode; TryParse also accepts numbers, which IsDefined
                    // rejects when no member has that value.
                    foreach (string name in words.Length > 1 ? words[1].Split('+') : new string[0])
                    {
                        if (!Enum.TryParse(name, out KeyCode key) || !Enum.IsDefined(key))
                        {
                            return Refuse("Unknown key: " + name);
                        }
                        keys.Add(key);
                    }
                    // The keys are held for the count in the third word, then one frame with no
                    // keys releases them, so "key W 30" runs 31 frames. A missing or extra word,
                    // or a count that isn't positive, ends the chain in Refuse, which returns
                    // false.
                    return keys.Count > 0 && words.Length == 3 && Frames((int)numbers[1], keys, 0, 0, 0) && Frames(1, NoKeys, 0, 0, 0) || Refuse(line);
                }
            case "mouse":
                // "mouse X Y COUNT": the same mouse values go to every one of COUNT frames, with
                // no release frame after; a NaN coordinate makes Frames refuse.
                return words.Length == 4 && Frames((int)numbers[2], NoKeys, numbers[0], numbers[1], 0) || Refuse(line);
            case "scroll":
                return words.Length == 2 && Frames(1, NoKeys, 0, 0, numbers[0]) || Refuse(line);
            case "lmb":
                // One frame with Mouse0 held, one with it released; extra words are ignored, and
                // with both counts at 1 this always returns true.
                return Frames(1, new[] { KeyCode.Mouse0 }, 0, 0, 0) && Frames(1, NoKeys, 0, 0, 0);
            case "wait":
                return words.Length == 2 && Frames((int)numbers[0], NoKeys, 0, 0, 0) || Refuse(line);
            case "click":
                {
                    // Runs Start on scripts that haven't had it, so they are set up before they
                    // receive the event.
                    Engine.StartDue();
                    // The whole rest of the line must equal the label, and only buttons on active
                    // objects in the scene are searched; the first in creation order wins.
                    ScriptUIButton button = Engine.Live<ScriptUIButton>().FirstOrDefault(b => b.textMesh && b.textMesh.text == rest);
                    if (button == null)
                    {
                        return Refuse("No such button: " + rest);
                    }
                    // OnMouseUp goes to every script on the button's object; the frame after lets
                    // its effects, such as a scene load, take hold.
                    Engine.Send(button.gameObject, "OnMouseUp");
                    return Frames(1, NoKeys, 0, 0, 0);
                }
            case "press":
                {
                    Engine.StartDue();
                    // Found by object name, as in "press ButtonResume", and only while the Canvas
                    // on its parent is enabled.
                    Button button = Engine.Live<Button>().FirstOrDefault(b => b.name == rest && b.transform.parent.GetComponent<Canvas>().enabled);
                    if (button == null)
                    {
                        return Refuse("No such button: " + rest);
                    }
                    button.onClick.Invoke();
                    return Frames(1, NoKeys, 0, 0, 0);
                }
            default:
                return Refuse("Unknown command: " + line);
        }
    }

    /// <summary>
    /// Prints the reason and returns false, so it can end a condition chain as its false result.
    /// </summary>
    private static bool Refuse(string what)
    {
        Console.WriteLine("Not understood, skipped: " + what);
        return false;
    }

    private static bool Frames(int count, IEnumerable<KeyCode> keys, float mouseX, float mouseY, float scroll)
    {
        // Rejects before any frame runs, so a refused line steps nothing; the sum is NaN when any
        // of the three values is NaN.
        if (!(count > 0) || float.IsNaN(mouseX + mouseY + scroll))
        {
            return false;
        }
        // Stops early once the game quits, yet still reports success.
        for (int i = 0; i < count && !Engine.HasQuit; i++)
        {
            Input.Set(keys, mouseX, mouseY, scroll);
            Engine.Frame();
        }
        return true;
    }

    /// <summary>
    /// The scene and the game's state; in a level the player, the HUD and each device too.
    /// </summary>
    public static string Status()
    {
        List<string> lines = new List<string>
        {
            string.Format("{0}: running level {1}, unlocked {2}, paused {3}, cursor {4}, full screen {5}",
                Engine.SceneName, Game.Stats.runningLevel, Game.Stats.currentLevel, Game.Stats.isPaused, Cursor.lockState, Screen.fullScreen)
        };
        if (Game.HasPlayer)
        {
            Transform player = Game.player.transform;
            // held is the first child of the hand bone; shown is its first active child, whose
            // name says which model is in hand.
            Transform held = player.Find(Scenes.HandPath).GetChild(0);
            Transform shown = Enumerable.Range(0, held.childCount).Select(held.GetChild).FirstOrDefault(c => c.gameObject.activeSelf);
            lines.Add(string.Format("player {0} turn {1:0}, slots {2}, selected {3}, in hand {4}, model {5}",
                player.position, player.rotation.eulerAngles.y, string.Join(",", Game.Stats.itemSlots), Game.player.inventorySlot,
                shown ? shown.name : "nothing", player.Find("Character").gameObject.activeSelf ? "shown" : "hidden"));
            lines.Add("hud: " + Hud());

            // Each lookup takes the first match, and Scenes builds one of each per level.
            ScriptInteractValve valve = Object.FindObjectOfType<ScriptInteractValve>();
            ScriptInteractComputer computer = Object.FindObjectOfType<ScriptInteractComputer>();
            ScriptInteractDoor door = Object.FindObjectOfType<ScriptInteractDoor>();
            Transform doorLeft = door.transform.Find("ObjDoorLeft");
            // The computer light is the name of the third material on the computer's first child,
            // and the door's opening is its left leaf's local x.
            lines.Add(string.Format("valve fitted {0}, on {1}, particles {2} | computer light {3} | door powered {4}, {5}, open {6:0.00} | lift height {7:0.00}",
                valve.hasItemAffixed, valve.state, valve.PS.activeSelf, computer.transform.GetChild(0).GetComponent<Renderer>().materials[2].name,
                door.state, doorLeft.GetComponent<Renderer>().material.name, doorLeft.localPosition.x, Object.FindObjectOfType<ScriptInteractLift>().transform.position.y));
        }
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// The HUD's texts of the last frame: an inventory box shows as [label], marked * when it is
    /// the selected (yellow) one, and the crosshair as "● large" while it is grown.
    /// </summary>
    private static string Hud()
    {
        List<string> texts = new List<string>();
        string box = null;
        foreach (GUIDrawn drawn in GUI.drawn)
        {
            if (drawn.background)
            {
                // A blue below 0.5 in the background's first pixel, as in yellow, marks the
                // selected box; the closing bracket waits for the next entry, the box's label.
                box = drawn.background.GetPixel(0, 0).b < 0.5f ? "]*" : "]";
            }
            else if (box != null)
            {
                // A yellow box followed by the label Valve gives "[Valve]*".
                texts.Add("[" + drawn.text + box);
                box = null;
            }
            else
            {
                // Any other entry prints as drawn; the crosshair dot above size 10 shows as grown.
                texts.Add(drawn.text == "●" && drawn.fontSize > 10 ? "● large" : drawn.text);
            }
        }
        return string.Join(" | ", texts);
    }
}
