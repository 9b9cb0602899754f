/*
 * A valve socket that can act as a source device. With a valve fitted, E toggles state and hides
 * the PS object while state is on. Mouse Repair fits the valve from the player's current slot, or
 * hands it back into that slot if it is empty. Handing it back also turns state off and shows PS
 * again.
 */
using UnityEngine;

public class ScriptInteractValve : ScriptDevice
{
    public GameObject PS;
    public GameObject gOValve;
    
    private bool IsCarryingValve
    {
        get { return Game.Stats.itemSlots[Game.player.inventorySlot] == ItemType.Valve; }
    }

    void Awake()
    {
        if (hasItemAffixed)
        {
            // A valve placed with hasItemAffixed already set shows its model from the start, at
            // the same offset Repair uses.
            itemInstance = Instantiate(gOValve, this.transform.position, this.transform.rotation, this.transform);
            itemInstance.transform.localPosition = new Vector3(-1.131f, 1.000f, 0.143f);
        }
    }

    protected override void Interact()
    {
        if (hasItemAffixed)
        {
            state = !state;
            // After each toggle, PS is active only while state is false.
            PS.SetActive(!state);
        }
    }

    protected override void Repair()
    {
        Debug.Log("OWO2");

        // Check if right item directly in hand
        if (IsCarryingValve && !hasItemAffixed)
        {
            // Remove valve from hand.
            Game.Stats.itemSlots[Game.player.inventorySlot] = ItemType.None;

            // Add valve to this object.
            itemInstance = Instantiate(gOValve, this.transform.position, this.transform.rotation, this.transform);
            itemInstance.transform.localPosition = new Vector3(-1.131f, 1.000f, 0.143f);
            hasItemAffixed = true;
        }
        else if (hasItemAffixed && Game.Stats.itemSlots[Game.player.inventorySlot] == ItemType.None)
        {
            // Give valve back to player.
            Game.Stats.itemSlots[Game.player.inventorySlot] = ItemType.Valve;
            Destroy(itemInstance);
            hasItemAffixed = false;
            // Turning state off also pushes false to targetDevice when one is set.
            state = false;
            PS.SetActive(true);
        }
    }

    public override bool CanInteract()
    {
        return hasItemAffixed;
    }

    public override bool CanRepair()
    {
        // True while a valve is fitted, or when one is held and none is fitted.
        return (IsCarryingValve && !hasItemAffixed) || hasItemAffixed;
    }
}
