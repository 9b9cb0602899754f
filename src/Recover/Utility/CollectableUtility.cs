/*
 * Manages the shared item-slot array held in Game.Stats, where ItemType.None marks an empty slot.
 * It checks whether any slot is free, fills the lowest free slot and clears a slot by index. A
 * dedicated exception signals that storing found no free slot.
 */
using System;

namespace Recover.Utility
{
    public class CollectableUtility
    {
        /// <summary>
        /// Reads the array from Game.Stats on each access, so writes through it change the game's
        /// own slots.
        /// </summary>
        private static ItemType[] ItemSlots
        {
            get { return Game.Stats.itemSlots; }
        }

        /// <summary>
        /// An empty array counts as full, since the loop never runs.
        /// </summary>
        public static bool AllSlotsFull()
        {
            for (int i = 0; i < ItemSlots.Length; i++)
            {
                if (ItemSlots[i] == ItemType.None)
                {
                    return false;
                }
            }
            return true;
        }

        public static int StoreInFirstAvailableSlot(ItemType itemTypeToStore)
        {
            // None is refused with -1, so storing it never occupies a slot.
            if (itemTypeToStore == ItemType.None)
            {
                return -1;
            }

            // Scans from index 0, so with slots [Valve, None, None] a Battery goes to index 1 and
            // 1 is returned.
            for (int i = 0; i < ItemSlots.Length; i++)
            {
                if (ItemSlots[i] == ItemType.None)
                {
                    ItemSlots[i] = itemTypeToStore;
                    return i;
                }
            }
            // Reached only when no slot is None; AllSlotsFull lets callers test this first.
            throw new ItemSlotsFullException("No available item slots.");
        }

        public static void EmptyItemSlot(int index)
        {
            if (index < 0 || index >= ItemSlots.Length)
            {
                throw new ArgumentOutOfRangeException("index", string.Format(
                        "Item slot index must be between 0 and {0}.",
                        ItemSlots.Length - 1));
            }
            ItemSlots[index] = ItemType.None;
        }
    }

    /// <summary>
    /// Deriving from ArgumentOutOfRangeException means handlers for that base type also catch a
    /// full-slots failure.
    /// </summary>
    [Serializable]
    class ItemSlotsFullException : ArgumentOutOfRangeException
    {
        public ItemSlotsFullException() : base()
        {
        }

        /// <summary>
        /// Passes null as the parameter name so only the message is set.
        /// </summary>
        public ItemSlotsFullException(string message) : base(null, message)
        {
        }

        public ItemSlotsFullException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ItemSlotsFullException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context
        ) : base(info, context)
        {
        }
    }
}
