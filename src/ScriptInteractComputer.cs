/*
 * A computer whose screen colour and state follow a battery and a list of valves. The screen is
 * red with no battery, yellow with a battery but any valve off, and green with a battery and every
 * valve on; RefreshState leaves state true only in the green case. Mouse Repair swaps the battery
 * between the player's current slot and the computer. RefreshState runs every frame and whenever a
 * source device changes, and E does nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptInteractComputer : ScriptDevice
{
    public Material mRed;
    public Material mYellow;
    public Material mGreen;
    private Transform screen;
    public GameObject gOBattery;

    private bool IsCarryingBattery
    {
        get { return Game.Stats.itemSlots[Game.player.inventorySlot] == ItemType.Battery; }
    }

    public List<ScriptInteractValve> valves = new List<ScriptInteractValve>();

    void Awake()
    {
        // A computer placed with hasItemAffixed already set shows the battery model from the
        // start, at the same offset Repair uses.
        if (hasItemAffixed)
        {
            itemInstance = Instantiate(gOBattery, this.transform.position, this.transform.rotation, this.transform);
            itemInstance.transform.localPosition = new Vector3(-0.908f, 0.400f, -1.000f);
        }

        // The first child is taken as the screen, whose material at index 2 is the one recoloured.
        screen = this.transform.GetChild(0);
    }

    protected override void Interact()
    {

    }

    protected override void Repair()
    {
        // Check if right item directly in hand
        if (IsCarryingBattery && !hasItemAffixed)
        {
            // Remove battery from hand.
            Game.Stats.itemSlots[Game.player.inventorySlot] = ItemType.None;

            // Add battery to this object.
            itemInstance = Instantiate(gOBattery, this.transform.position, this.transform.rotation, this.transform);
            itemInstance.transform.localPosition = new Vector3(-0.908f, 0.400f, -1.000f);
            hasItemAffixed = true;
        }
        else if (hasItemAffixed && Game.Stats.itemSlots[Game.player.inventorySlot] == ItemType.None)
        {
            // Give battery back to player.
            Game.Stats.itemSlots[Game.player.inventorySlot] = ItemType.Battery;
            Destroy(itemInstance);
            hasItemAffixed = false;
            state = false;
        }

        RefreshState();
    }

    protected override void RefreshState() 
    {
        base.RefreshState();

        // An empty valve list counts as all enabled, so a battery alone turns the screen green.
        var valvesEnabled = true;
        foreach (var valve in valves)
        {
            if (!valve.state)
            {
                valvesEnabled = false;
            }
        }

        // The three cases are exclusive. Each assigns state, and because Update calls this every
        // frame, targetDevice receives a state push every frame.
        if (this.hasItemAffixed && !valvesEnabled)
        {
            // Renderer.materials returns a copy, so the array is edited and then assigned back.
            Material[] materials = screen.GetComponent<Renderer>().materials;
            materials[2] = mYellow;
            screen.GetComponent<Renderer>().materials = materials;
            state = false;
        }

        if (this.hasItemAffixed && valvesEnabled)
        {
            Material[] materials = screen.GetComponent<Renderer>().materials;
            materials[2] = mGreen;
            screen.GetComponent<Renderer>().materials = materials;
            state = true;
        }

        if (!this.hasItemAffixed)
        {
            Material[] materials = screen.GetComponent<Renderer>().materials;
            materials[2] = mRed;
            screen.GetComponent<Renderer>().materials = materials;
            state = false;
        }
    }

    protected override void Update()
    {
        base.Update();

        RefreshState();
    }

    /// <summary>
    /// Ignores the pushed value: state is recomputed from the battery and valves instead of being
    /// copied.
    /// </summary>
    protected override void DependancyStateChange(bool newState)
    {
        RefreshState();
    }
}
