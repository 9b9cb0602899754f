/*
 * Builds each scene's object tree by hand, giving the scripts the children, materials and
 * references they look for. Register maps the main menu, the five levels and the credits to
 * builder methods; Engine.LoadScene later runs one and wakes the roots in the order they were
 * made. All five levels share one layout, and objects marked as prefabs are built alongside but
 * kept outside the scene. The small helpers at the end make objects, renderers, aimable targets,
 * pickups, bone chains and menu buttons, and names matter because Host finds objects and reads
 * materials by them.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what the scene files do in Unity: builds each scene's objects and sets the scripts' fields.
/// Materials are blank placeholders that carry only a name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Path from the player to the right hand bone; Host uses it, so it must match the chain Level
    /// builds under Character.
    /// </summary>
    public const string HandPath = "Character/Armature/BoneRoot/BoneIKWaist/BoneHip/BoneSpine/BoneChest/BoneShoulder.R/BoneArmUpper.R/BoneArmLower.R/BoneHand.R";

    public static void Register()
    {
        Engine.RegisterScene("SceneMainMenu", MainMenu);
        // The number is padded to two digits, giving SceneLevel01 to SceneLevel05.
        for (int level = 1; level <= 5; level++)
        {
            Engine.RegisterScene(string.Format("SceneLevel{0:00}", level), Level);
        }
        Engine.RegisterScene("SceneCredits", Credits);
    }

    private static void MainMenu()
    {
        // Menu buttons stand in a column at z 22, 1.5 apart from height 8 down to 3.5; only New
        // Game is stored on Initialize, the rest are reached by their labels.
        Initialize initialize = Make("Initialize", null, Vector3.zero).AddComponent<Initialize>();
        initialize.buttonNewGame = MenuButton("New Game", null, 8);
        MenuButton("Select Level", null, 6.5f);
        MenuButton("Options", null, 5);
        MenuButton("Quit", null, 3.5f);
        initialize.menuOptions = Make("MenuOptions", null, Vector3.zero).transform;
        // Parented to menuOptions, so these leave Live and the reach of click whenever that menu
        // is inactive.
        MenuButton("Windowed", initialize.menuOptions, 8);
        MenuButton("Delete Save", initialize.menuOptions, 6.5f);
        initialize.menuLevels = Make("MenuLevels", null, Vector3.zero).transform;
        // An unlabelled button marked as a prefab, so Live and click skip it.
        initialize.gOButton = Engine.Prefab(MenuButton("", null, 0).gameObject);
    }

    /// <summary>
    /// The player stands at the origin facing +z (turn 0). Ahead (+z): the valve at 2, the door
    /// at 5 and the ladder at 9, with the lift to the right of the ladder. Right (turn 90): the
    /// battery at 2. Behind (turn 180): the valve socket at 2. Left (turn 270): the computer at 2.
    /// </summary>
    private static void Level()
    {
        GameObject player = Make("Player", null, Vector3.zero);
        player.AddComponent<Rigidbody>();
        PlayerControl control = player.AddComponent<PlayerControl>();
        control.strafeSpeed = 5;
        GameObject character = Make("Character", player.transform, Vector3.zero);
        character.AddComponent<Animator>();
        Art(character, "mPlayer");
        // Bones returns the deepest bone, the hand, which is then placed beside the body.
        Transform hand = Bones(character.transform, "Armature/BoneRoot/BoneIKWaist/BoneHip/BoneSpine/BoneChest/BoneShoulder.R/BoneArmUpper.R/BoneArmLower.R/BoneHand.R");
        hand.localPosition = new Vector3(0.3f, 1, 0.2f);
        // The chest exists only once the arm chain above is built; run earlier, Find would return
        // null.
        Bones(player.transform.Find("Character/Armature/BoneRoot/BoneIKWaist/BoneHip/BoneSpine/BoneChest"), "BoneNeck/BoneHead");
        // One inactive model per item, each with a material named m plus its name, such as
        // mHeldValve; Host reports whichever is active in the hand.
        GameObject heldItem = Engine.Prefab(Make("HeldItem", null, Vector3.zero));
        heldItem.AddComponent<ScriptHeldItem>();
        foreach (string item in new[] { "HeldValve", "HeldBattery", "HeldPill" })
        {
            Art(Make(item, heldItem.transform, Vector3.zero), "m" + item).gameObject.SetActive(false);
        }
        control.gOHeldItem = heldItem;

        GameObject camera = Make("Camera", null, new Vector3(0, 1.05f, -0.75f));
        camera.AddComponent<Camera>();
        camera.AddComponent<ScriptCamera>();
        camera.AddComponent<ScriptRaycaster>();
        camera.AddComponent<ScriptHud>();
        // One unit in front of the camera.
        Make("Crosshair", camera.transform, Vector3.forward);

        // press finds these four by name and needs the Canvas on their parent enabled.
        GameObject pauseCanvas = Engine.Prefab(Make("PauseCanvas", null, Vector3.zero));
        pauseCanvas.AddComponent<Canvas>();
        foreach (string button in new[] { "ButtonResume", "ButtonRestartLevel", "ButtonNewGame", "ButtonQuit" })
        {
            Make(button, pauseCanvas.transform, Vector3.zero).AddComponent<Button>();
        }
        Make("PauseUI", null, Vector3.zero).AddComponent<ScriptPauseUI>().pauseMenuCanvas = pauseCanvas;
        Make("SaveManager", null, Vector3.zero).AddComponent<ScriptSaveManager>();

        Pickup<ScriptCollectableValve>("PickupValve", ItemType.Valve, new Vector3(0, 1, 2));
        Pickup<ScriptCollectable>("PickupBattery", ItemType.Battery, new Vector3(2, 1, 0));

        // Devices form a chain: the computer targets the door and the door targets this lift.
        ScriptInteractLift lift = Aimable("Lift", new Vector3(3, 0, 9)).AddComponent<ScriptInteractLift>();

        GameObject doorFrame = Aimable("Door", new Vector3(0, 1, 5));
        // Host reads the left leaf's material and local x to report the door.
        Art(Make("ObjDoorLeft", doorFrame.transform, Vector3.zero), "mDoor");
        Art(Make("ObjDoorRight", doorFrame.transform, Vector3.zero), "mDoor");
        ScriptInteractDoor door = doorFrame.AddComponent<ScriptInteractDoor>();
        door.mRed = new Material("mRed");
        door.mGreen = new Material("mGreen");
        door.targetDevice = lift;

        GameObject socket = Aimable("ValveSocket", new Vector3(0, 1, -2));
        ScriptInteractValve valve = socket.AddComponent<ScriptInteractValve>();
        valve.hasItemAffixed = false;
        valve.PS = Make("PS", socket.transform, Vector3.zero);
        // Prefab model for a fitted valve, kept outside the scene.
        valve.gOValve = Engine.Prefab(Art(Make("Valve", null, Vector3.zero), "mValve").gameObject);

        GameObject computerCase = Aimable("Computer", new Vector3(-2, 1, 0));
        // Three materials in this order; Host reads index 2, first built as mLight.
        Art(Make("Screen", computerCase.transform, Vector3.up), "mCase", "mScreen", "mLight");
        ScriptInteractComputer computer = computerCase.AddComponent<ScriptInteractComputer>();
        computer.hasItemAffixed = false;
        computer.mRed = new Material("mRed");
        computer.mYellow = new Material("mYellow");
        computer.mGreen = new Material("mGreen");
        computer.gOBattery = Engine.Prefab(Art(Make("Battery", null, Vector3.zero), "mBattery").gameObject);
        // The computer's valve list gets this level's only socket.
        computer.valves.Add(valve);
        computer.targetDevice = door;

        Aimable("Ladder", new Vector3(0, 1, 9)).AddComponent<ScriptLadderLevel>();
    }

    private static void Credits()
    {
        GameObject canvas = Make("Canvas", null, Vector3.zero);
        canvas.AddComponent<Canvas>();
        // press finds these two buttons by name while the canvas is enabled.
        Make("ButtonMainMenu", canvas.transform, Vector3.zero).AddComponent<Button>();
        Make("ButtonQuit", canvas.transform, Vector3.zero).AddComponent<Button>();
        Make("Credits", null, Vector3.zero).AddComponent<ScriptSceneCredits>();
    }

    private static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        // With a null parent the object is a root; the position is set after parenting so it is
        // local to that parent.
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    private static Renderer Art(GameObject gameObject, params string[] materials)
    {
        Renderer renderer = gameObject.AddComponent<MeshRenderer>();
        // Each name becomes its own Material, kept in the given order, which Host relies on by
        // index.
        renderer.materials = materials.Select(m => new Material(m)).ToArray();
        return renderer;
    }

    /// <summary>
    /// A visible object that the aiming ray can hit.
    /// </summary>
    private static GameObject Aimable(string name, Vector3 position)
    {
        GameObject gameObject = Make(name, null, position);
        // The default radius of 0.5 lets Physics.Raycast hit it; the material is m plus the name,
        // such as mDoor.
        gameObject.AddComponent<SphereCollider>();
        Art(gameObject, "m" + name);
        return gameObject;
    }

    private static void Pickup<T>(string name, ItemType itemType, Vector3 position) where T : ScriptCollectable, new()
    {
        T pickup = Aimable(name, position).AddComponent<T>();
        pickup.itemType = itemType;
        // Every pickup gets its own mActive material.
        pickup.activeMaterial = new Material("mActive");
    }

    private static Transform Bones(Transform parent, string path)
    {
        // Each segment becomes a child of the one before, so "BoneNeck/BoneHead" puts BoneHead
        // under BoneNeck and returns BoneHead.
        foreach (string bone in path.Split('/'))
        {
            parent = Make(bone, parent, Vector3.zero).transform;
        }
        return parent;
    }

    private static ScriptUIButton MenuButton(string label, Transform parent, float height)
    {
        GameObject button = Make("Button", parent, new Vector3(0, height, 22));
        // The label lives on a child TextMesh, whose text is what click compares against.
        Make("Text", button.transform, Vector3.zero).AddComponent<TextMesh>().text = label;
        return button.AddComponent<ScriptUIButton>();
    }
}
