/*
 * A pickup in the world. While SetAsSelected keeps being called at least every 100 ms, it shows
 * the active material and registers itself as Game.collectableObject. Holding E while it is that
 * object and a slot is free collects it. Collecting puts its item into the player's current slot
 * if that slot is empty, otherwise into the first free slot, then destroys the object and
 * refreshes the held item.
 */
using System;
using UnityEngine;
using Recover.Utility;

public class ScriptCollectable : MonoBehaviour
{
    public Material activeMaterial;
    public ItemType itemType = ItemType.None;

    /// <summary>
    /// Read only after SetAsSelected has set both it and isHovering.
    /// </summary>
    private DateTime hoverTime = new DateTime(2000, 1, 1);
    private bool isHovering;
    public bool IsHovering { get { return isHovering; } }
    private Material defaultMaterial;

    protected virtual void Awake()
    {
    }

    // Use this for initialization
    protected virtual void Start()
    {
        // Store the default material.
        Renderer renderer = this.GetComponentInChildren<Renderer>();
        // Captured once so hover can restore it; SetAsSelected also falls back to it when
        // activeMaterial is unset.
        defaultMaterial = renderer.material;
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        // Check if no longer hovering.
        if (isHovering)
        {
            // Hover expires 100 ms after the last SetAsSelected call, restoring the default look
            // and releasing the global selection only if it still points here.
            if ((DateTime.Now - hoverTime).TotalMilliseconds >= 100)
            {
                isHovering = false;
                this.GetComponentInChildren<Renderer>().material = defaultMaterial;
                if (Game.collectableObject == this.gameObject)
                {
                    Game.collectableObject = null;
                }
            }
        }

        // Check for collecting.
        if (Input.GetKey(KeyCode.E) &&
            Game.collectableObject != null &&
            Game.collectableObject == this.gameObject &&
            !CollectableUtility.AllSlotsFull())
        {
            CollectObject();
        }
    }

    public void SetAsSelected()
    {
        Game.collectableObject = this.gameObject;
        isHovering = true;
        hoverTime = DateTime.Now;
        this.GetComponentInChildren<Renderer>().material = activeMaterial != null ? activeMaterial : defaultMaterial;
    }

    public void CollectObject()
    {
        if (Game.Stats.itemSlots[Game.player.inventorySlot] == ItemType.None)
        {
            // The current slot takes priority: with None in the hand slot, the item goes straight
            // into the hand.
            Game.Stats.itemSlots[Game.player.inventorySlot] = this.itemType;
            Destroy(this.gameObject);
        }
        else
        {
            // With every slot full this throws before Destroy, leaving the object in place; the
            // Update path checks AllSlotsFull first.
            CollectableUtility.StoreInFirstAvailableSlot(this.itemType);
            Destroy(this.gameObject);
        }
        Game.player.RefreshHeldItem();
    }
}
