/*
 * A lift whose height follows its state, which must come from a source device because its Interact
 * and Repair do nothing.
 */
using UnityEngine;

public class ScriptInteractLift : ScriptDevice
{
    private float height;

    private bool IsCarryingValve
    {
        get { return Game.Stats.itemSlots[Game.player.inventorySlot] == ItemType.Valve; }
    }

    protected override void Update()
    {
        base.Update();

        // The target height is 3 when state is true and 0 otherwise; the step is clamped to 0.2
        // either way and scaled by 8 times deltaTime, so the lift moves at most 1.6 units per
        // second.
        height += Mathf.Clamp((state.GetHashCode() * 3) - (height), -0.2f, 0.2f) * Time.deltaTime * 8f;
        // Keeps the world x and z and replaces y with height.
        transform.position = (Vector3.Scale(transform.position, new Vector3(1.0f, 0.0f, 1.0f))) + (Vector3.up * height);
    }

    protected override void Interact()
    {

    }

    protected override void Repair()
    {

    }

    public override bool CanInteract()
    {
        return true;
    }

    public override bool CanRepair()
    {
        return false;
    }
}
