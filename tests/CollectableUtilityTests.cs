/*
 * Checks the inventory helpers against the static Game.Stats, which the constructor renews before
 * each test. A stored item takes the first free slot and its index is returned, and None returns
 * -1 without taking a slot. Full slots throw ItemSlotsFullException, and an index outside the
 * array throws ArgumentOutOfRangeException.
 */
using System;
using System.Linq;

using Recover.Utility;
using Xunit;

public class CollectableUtilityTests
{
    public CollectableUtilityTests()
    {
        Game.Stats.Renew();
    }

    [Fact]
    public void StoresInTheFirstFreeSlotAndNoneNowhere()
    {
        Game.Stats.itemSlots[0] = ItemType.Pill;
        Assert.Equal(-1, CollectableUtility.StoreInFirstAvailableSlot(ItemType.None));
        // Slot 0 already holds a pill, so the valve lands at index 1.
        Assert.Equal(1, CollectableUtility.StoreInFirstAvailableSlot(ItemType.Valve));
        Assert.Equal(ItemType.Valve, Game.Stats.itemSlots[1]);
        Assert.False(CollectableUtility.AllSlotsFull());
    }

    [Fact]
    public void FullSlotsRefuseAndAnIndexOutsideThemThrows()
    {
        Game.Stats.itemSlots = Enumerable.Repeat(ItemType.Battery, 5).ToArray();
        Assert.True(CollectableUtility.AllSlotsFull());
        Assert.Throws<ItemSlotsFullException>(() => CollectableUtility.StoreInFirstAvailableSlot(ItemType.Valve));

        CollectableUtility.EmptyItemSlot(4);
        Assert.Equal(ItemType.None, Game.Stats.itemSlots[4]);
        Assert.Throws<ArgumentOutOfRangeException>(() => CollectableUtility.EmptyItemSlot(5));
        Assert.Throws<ArgumentOutOfRangeException>(() => CollectableUtility.EmptyItemSlot(-1));
    }
}
