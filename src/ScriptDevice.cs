/*
 * Base behaviour for interactive devices. Like pickups, they highlight through SetAsSelected with
 * a 100 ms timeout and register as Game.deviceObject. While selected, a left mouse release runs
 * Repair and an E release runs Interact, each followed by refreshing the player's held item. When
 * targetDevice is set, each state assignment is pushed to it through DependancyStateChange, so
 * devices can drive one another. Subclasses override Interact, Repair, RefreshState and the
 * CanInteract/CanRepair queries.
 */
using System;
using UnityEngine;

public class ScriptDevice : MonoBehaviour
{
    private DateTime hoverTime = new DateTime(2000, 1, 1);
    private bool isHovering;
    public bool IsHovering { get { return isHovering; } }
    private Material defaultMaterial;
    protected GameObject itemInstance;
    public bool hasItemAffixed = true;
    public Material activeMaterial;
    public ScriptDevice targetDevice;
    protected bool stateVar = false;

    /// <summary>
    /// Forwards on every set, even when the value is unchanged; by default the target copies the
    /// value and refreshes, so in a chain A to B to C one assignment on A reaches C.
    /// </summary>
    public bool state
    {
        get { return stateVar; }
        set {
            stateVar = value;
            if (targetDevice)
            {
                targetDevice.DependancyStateChange(stateVar);
            }
        }
    }

    // Use this for initialization
    protected virtual void Start()
    {
        // The self-assignment pushes the starting value down the targetDevice chain at startup.
        state = state;

        // Store the default material.
        Renderer renderer = this.GetComponentInChildren<Renderer>();
        defaultMaterial = renderer.material;

        // Lets subclasses apply their initial look once the material is cached and state has been
        // propagated.
        RefreshState();
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        // Check if no longer hovering.
        if (isHovering)
        {
            if ((DateTime.Now - hoverTime).TotalMilliseconds >= 100)
            {
                isHovering = false;
                this.GetComponentInChildren<Renderer>().material = defaultMaterial;
                if (Game.deviceObject == this.gameObject)
                {
                    Game.deviceObject = null;
                }
            }
        }

        // Check for perform repair.
        if (Input.GetMouseButtonUp(0) &&
            Game.deviceObject != null &&
            Game.deviceObject == this.gameObject)
        {
            Debug.Log("OWO");
            Repair();
            Game.player.RefreshHeldItem();
        }

        // Check for perform interact.
        if (Input.GetKeyUp(KeyCode.E) &&
            Game.deviceObject != null &&
            Game.deviceObject == this.gameObject)
        {
            Interact();
            Game.player.RefreshHeldItem();
        }
    }

    public void SetAsSelected()
    {
        Game.deviceObject = this.gameObject;
        isHovering = true;
        hoverTime = DateTime.Now;
        this.GetComponentInChildren<Renderer>().material = activeMaterial != null ? activeMaterial : defaultMaterial;
    }

    protected virtual void Interact()
    {
        state = !state;
    }

    protected virtual void Repair()
    {

    }

    /// <summary>
    /// Called from the source device's state setter; setting state here forwards further along the
    /// chain before this device refreshes itself.
    /// </summary>
    protected virtual void DependancyStateChange(bool newState)
    {
        state = newState;
        RefreshState();
    }

    /// <summary>
    /// Base devices accept both actions; subclasses narrow this.
    /// </summary>
    public virtual bool CanInteract()
    {
        return true;
    }

    public virtual bool CanRepair()
    {
        return true;
    }

    protected virtual void RefreshState() {}
}
