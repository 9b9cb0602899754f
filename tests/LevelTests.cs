/*
 * Plays level one through host command lines and checks walking and looking, selection by aim, the
 * inventory wheel, the valve, computer, door and lift chain, the HUD, pausing, the ladder and the
 * debug level keys. Each test starts with the level freshly loaded. State is set either by writing
 * Game.Stats and the selection fields directly or by commands, and it is read from components
 * found with Find, from material names and from GUI.drawn.
 */
using System.IO;
using System.Linq;

using Recover.Config;
using Recover.Utility;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    public LevelTests()
    {
        Level(1);
    }

    private static Transform Player
    {
        get { return Game.player.transform; }
    }

    private static ScriptInteractValve Socket
    {
        get { return Find<ScriptInteractValve>(); }
    }

    private static ScriptInteractDoor Door
    {
        get { return Find<ScriptInteractDoor>(); }
    }

    private static string Light
    {
        // The computer's state shows as the name of the third material on its first child's
        // renderer, which is mRed, mYellow or mGreen in these tests.
        get { return Find<ScriptInteractComputer>().transform.GetChild(0).GetComponent<Renderer>().materials[2].name; }
    }

    private static string HeldItem
    {
        // Single throws InvalidOperationException unless exactly one active renderer sits under
        // the hand's first child, and the wheel test relies on that for an empty slot.
        get { return Player.Find(Scenes.HandPath).GetChild(0).GetComponentsInChildren<Renderer>().Single().name; }
    }

    /// <summary>
    /// Fits a valve into the socket behind the player and turns it on, facing the computer after.
    /// </summary>
    private static void FitValveAndTurnItOn()
    {
        Game.Stats.itemSlots[0] = ItemType.Valve;
        // Each TurnRight turns 90 degrees, as the walking test checks. Two turns face the socket
        // at 180, and the third ends at 270, the same heading that 'mouse -1 0 15' reaches from
        // the start.
        Play(TurnRight, TurnRight, "wait 2", "lmb", "key E 1", TurnRight, "wait 2");
    }

    [Fact]
    public void KeysWalkAndTheMouseTurnsAndTilts()
    {
        Play("key W 20");
        float speed = Game.player.rigidBody.velocity.z;
        Assert.True(Game.player.anim.GetFloat("Speed") > 0);
        Level(1);
        Play("key LeftShift+W 20");
        Assert.Equal(2 * speed, Game.player.rigidBody.velocity.z, 3);
        Level(1);
        Play("key S 40", "key D 10");
        Assert.True(Player.position.z < 0);
        Assert.True(Player.position.x > 0);

        Play(TurnRight, "mouse 0 1 5");
        // The vertical mouse goes into CurrentLookY and leaves the yaw at TurnRight's 90 degrees.
        Assert.Equal(90, Player.rotation.eulerAngles.y, 1);
        Assert.Equal(0.3f, Game.player.CurrentLookY, 3);
    }

    [Fact]
    public void TabSwitchesToFirstPersonAndHidesTheModel()
    {
        Transform camera = Game.camera.transform;
        // The third-person camera starts 0.75 behind along z and 0.4 to the side; first person
        // moves it to -0.1 at a height of 1.11.
        Assert.Equal(-0.75f, camera.position.z, 2);
        Assert.Equal(0.4f, camera.position.x, 2);

        Play("key Tab 1");
        Assert.False(Player.Find("Character").gameObject.activeSelf);
        Assert.Equal(-0.1f, camera.position.z, 2);
        Assert.Equal(1.11f, camera.position.y, 2);

        Play("key Tab 1");
        Assert.True(Player.Find("Character").gameObject.activeSelf);
    }

    [Fact]
    public void AimSelectsThePickupAndLapsesAfterLookingAway()
    {
        GameObject valve = Game.collectableObject;
        Assert.Equal("PickupValve", valve.name);
        Assert.Equal("mActive", valve.GetComponent<Renderer>().material.name);

        Play(TurnRight, TurnRight, "wait 6");
        Assert.Null(Game.collectableObject);
        Assert.Equal("mPickupValve", valve.GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void ExitIsSelectedOnlyWithinThreeUnits()
    {
        Play("key W 30", "wait 10");
        Assert.Null(Game.exitObject);
        Play("key W 20", "wait 10");
        Assert.Equal("Ladder", Game.exitObject.name);
    }

    [Fact]
    public void PickUpTakesTheSelectedSlotElseTheFirstFree()
    {
        // Two wheel steps select slot 2 (0 to 1 to 2), so the valve goes there rather than to the
        // free slot 0.
        Play("scroll 1", "scroll 1", "key E 1");
        Assert.Equal(ItemType.Valve, Game.Stats.itemSlots[2]);
        Assert.Equal("HeldValve", HeldItem);

        // Slot 2 is now taken, so the battery falls back to the first free slot, 0.
        Play(TurnRight, "wait 2", "key E 1");
        Assert.Equal(ItemType.Battery, Game.Stats.itemSlots[0]);
    }

    [Fact]
    public void NothingIsPickedUpWhenAllSlotsAreFull()
    {
        Game.Stats.itemSlots = Enumerable.Repeat(ItemType.Pill, 5).ToArray();
        Play("key E 1", "wait 1");
        Assert.True(Game.collectableObject != null);
        Assert.DoesNotContain(ItemType.Valve, Game.Stats.itemSlots);
    }

    [Fact]
    public void TheWheelWrapsAndTheHandFollowsTheSlot()
    {
        Game.Stats.itemSlots[4] = ItemType.Battery;
        // Scrolling down from slot 0 wraps to 4, and scrolling up from 4 wraps back to 0, whose
        // empty slot leaves the hand without a single renderer.
        Play("scroll -1");
        Assert.Equal(4, Game.player.inventorySlot);
        Assert.Equal("HeldBattery", HeldItem);
        Play("scroll 1");
        Assert.Equal(0, Game.player.inventorySlot);
        Assert.Throws<System.InvalidOperationException>(() => HeldItem);
    }

    [Fact]
    public void ValveSocketFitsTurnsAndGivesBackTheValve()
    {
        FitValveAndTurnItOn();
        Assert.True(Socket.hasItemAffixed);
        Assert.True(Socket.state);
        Assert.False(Socket.PS.activeSelf);
        Assert.Equal(ItemType.None, Game.Stats.itemSlots[0]);

        // Turning back 90 degrees from 270 faces the socket again; E switches it off, and lmb
        // returns the valve to the selected slot 0.
        Play("mouse -1 0 15", "wait 2", "key E 1");
        Assert.False(Socket.state);
        Assert.True(Socket.PS.activeSelf);
        Play("lmb");
        Assert.False(Socket.hasItemAffixed);
        Assert.Equal(ItemType.Valve, Game.Stats.itemSlots[0]);
    }

    [Fact]
    public void AFittedValveStaysWhenTheSelectedSlotIsTaken()
    {
        FitValveAndTurnItOn();
        Game.Stats.itemSlots[0] = ItemType.Battery;
        Play("mouse -1 0 15", "wait 2", "lmb");
        Assert.True(Socket.hasItemAffixed);
        Assert.Equal(ItemType.Battery, Game.Stats.itemSlots[0]);
    }

    [Fact]
    public void ComputerLightFollowsTheBatteryAndTheValves()
    {
        Game.Stats.itemSlots[0] = ItemType.Battery;
        // Turning left 90 degrees from the start faces the computer. It shows red without a
        // battery and yellow with one but no valve on, then red again once the second lmb takes
        // the battery back.
        Play("mouse -1 0 15", "wait 2");
        Assert.Equal("mRed", Light);
        Play("lmb");
        Assert.Equal("mYellow", Light);
        Assert.False(Door.state);

        Play("lmb");
        Assert.Equal("mRed", Light);
        Assert.Equal(ItemType.Battery, Game.Stats.itemSlots[0]);
    }

    [Fact]
    public void GreenComputerPowersTheDoorWhichOpensAndPowersTheLift()
    {
        FitValveAndTurnItOn();
        Game.Stats.itemSlots[1] = ItemType.Battery;
        // Scroll 1 selects slot 1, so lmb fits its battery; with the valve on, the light goes
        // green, the door is powered and ObjDoorLeft turns mGreen.
        Play("scroll 1", "lmb");
        Assert.Equal("mGreen", Light);
        Assert.True(Door.state);
        Assert.Equal("mGreen", Door.transform.Find("ObjDoorLeft").GetComponent<Renderer>().material.name);

        // TurnRight from 270 faces forward again. The walk reaches the door, E opens it, and 60
        // frames let ObjDoorLeft slide past x 0.5 and the lift rise to a height of 3.
        Play(TurnRight, "key W 20", "wait 10", "key E 1", "wait 60");
        Assert.True(Door.transform.Find("ObjDoorLeft").localPosition.x > 0.5f);
        Assert.Equal(3, Find<ScriptInteractLift>().transform.position.y, 1);

        // After the socket is switched off directly, 120 frames bring the light back to yellow,
        // the door to red and closed, and the lift below 0.05.
        Socket.state = false;
        Play("wait 120");
        Assert.Equal("mYellow", Light);
        Assert.Equal("mRed", Door.transform.Find("ObjDoorLeft").GetComponent<Renderer>().material.name);
        Assert.True(Door.transform.Find("ObjDoorLeft").localPosition.x < 0.1f);
        Assert.True(Find<ScriptInteractLift>().transform.position.y < 0.05f);
    }

    [Fact]
    public void UnpoweredDoorCannotBeUsed()
    {
        // The first E takes the valve that is aimed at on load; at the unpowered door, E selects
        // no device and the door stays shut.
        Play("key E 1", "key W 20", "wait 10", "key E 1", "wait 10");
        Assert.Null(Game.deviceObject);
        Assert.Equal(0, Door.transform.Find("ObjDoorLeft").localPosition.x);
    }

    [Fact]
    public void HudShowsLevelInventoryCrosshairAndPrompts()
    {
        Game.Stats.itemSlots[0] = ItemType.Valve;
        Game.Stats.itemSlots[1] = ItemType.Battery;
        Play("wait 1");
        // Entries 1 to 10 pair off for the five slots, an empty text and then the item name; entry
        // 11 is INVENTORY, 12 is the crosshair and the last is the prompt.
        Assert.Equal("LEVEL 1||VALVE||BATTERY|||||||INVENTORY|●|[E] PICK UP", Hud);
        Assert.Equal(14, GUI.drawn[12].fontSize);
        Assert.Equal(Color.yellow.b, GUI.drawn[1].background.GetPixel(0, 0).b);

        Play(TurnRight, TurnRight, "wait 2");
        Assert.EndsWith("●|DAMAGED!|[Left Mouse] REPAIR", Hud);
        Assert.Equal(10, GUI.drawn[12].fontSize);

        Play("key Escape 1");
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void HudPromptsPickupBeforeDeviceBeforeExit()
    {
        Play("mouse 1 0 7");
        // The selections are set by hand, and the prompt follows the first of pickup, device and
        // exit that is not null.
        Game.collectableObject = Find<ScriptCollectable>().gameObject;
        Game.deviceObject = Find<ScriptInteractLift>().gameObject;
        Game.exitObject = Find<ScriptLadderLevel>().gameObject;
        Play("wait 1");
        Assert.EndsWith("●|[E] PICK UP", Hud);

        Game.collectableObject = null;
        Play("wait 1");
        Assert.EndsWith("●|[E] INTERACT / USE", Hud);

        Game.deviceObject = null;
        Play("wait 1");
        Assert.EndsWith("●|[E] USE EXIT", Hud);
    }

    [Fact]
    public void EscapePausesAndThePauseMenuResumesRestartsAndQuits()
    {
        Play("key Escape 1");
        Assert.True(Game.Stats.isPaused);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Play("key W 10");
        Assert.Equal(0, Player.position.z);

        Play("press ButtonResume");
        Assert.False(Game.Stats.isPaused);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Game.Stats.itemSlots[0] = ItemType.Valve;
        // Restarting keeps the inventory, so the valve in slot 0 survives.
        Play("key Escape 1", "press ButtonRestartLevel");
        Assert.Equal("SceneLevel01", Engine.SceneName);
        Assert.Equal(ItemType.Valve, Game.Stats.itemSlots[0]);
        Play("key Escape 1", "press ButtonNewGame");
        Assert.Equal("SceneLevel01", Engine.SceneName);
        Play("key Escape 1", "press ButtonQuit");
        Assert.Equal("SceneMainMenu", Engine.SceneName);
        Assert.False(Game.Stats.isPaused);
    }

    [Fact]
    public void LadderSavesTheProgressAndLoadsTheNextLevel()
    {
        Play("key W 50", "wait 10", "key E 1");
        Assert.Equal("SceneLevel02", Engine.SceneName);
        // The constructor deleted config.json, so the saved level 2 comes from this climb.
        Assert.Equal(2, Settings.LoadDefaultConfig().CurrentLevel);
    }

    [Fact]
    public void DebugKeysJumpAndAMissingLevelIsLogged()
    {
        string log = Logged(() => Play("key LeftControl+LeftArrow 1"));
        // From level 1, Ctrl+Left asks for SceneLevel00, which can't be loaded. The exception text
        // is captured from the console, and the running level stays at 1.
        Assert.Contains("SceneLoadException: The scene 'SceneLevel00' couldn't be loaded.", log);
        Assert.Equal(1, Game.Stats.runningLevel);

        Play("key RightControl+RightArrow 1");
        Assert.Equal("SceneLevel02", Engine.SceneName);
        Play("key LeftControl+LeftArrow 1");
        Assert.Equal("SceneLevel01", Engine.SceneName);
    }
}
