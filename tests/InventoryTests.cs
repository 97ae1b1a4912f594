/*
 * Checks InventoryManager's stacking, ID lookup and reset. Each test builds a manager over a fixed
 * number of empty slots on a cleared scene.
 */
using UnityEngine;
using Xunit;

public class InventoryTests
{
    /// <summary>
    /// Session.Clear destroys every object left by earlier tests, then `slots` empty ItemObject
    /// entries are appended, so the slot count is set only here.
    /// </summary>
    static InventoryManager Inventory(int slots)
    {
        Session.Clear();
        var inventory = new GameObject("Inventory Manager").AddComponent<InventoryManager>();
        for (int i = 0; i < slots; i++)
        {
            inventory.playerInventory.inventory.Add(new ItemObject());
        }
        return inventory;
    }

    static ItemData Item(int id) => new ItemData { itemID = id };

    [Fact]
    public void AddItemStacksOnTheSameIdElseFillsTheFirstEmptySlotElseAddsNothing()
    {
        var inventory = Inventory(2);
        var candle = Item(1);
        inventory.AddItem(candle, 1);
        // Same ID but a new ItemData object: it stacks into slot 0 (1 + 2 = 3), and slot 0 keeps
        // the first object, so matching is by itemID; item 3 then finds both slots taken.
        inventory.AddItem(Item(1), 2);
        inventory.AddItem(Item(2), 1);
        inventory.AddItem(Item(3), 1);

        Assert.Same(candle, inventory.GetItemInSlot(0).itemData);
        Assert.Equal(3, inventory.GetItemInSlot(0).quantity);
        Assert.Equal(2, inventory.GetItemInSlot(1).itemData.itemID);
        Assert.Equal(1, inventory.GetItemInSlot(1).quantity);
    }

    [Fact]
    public void GetItemQuantityMatchesByIdAndGivesZeroWhenNoSlotHoldsIt()
    {
        var inventory = Inventory(2);
        inventory.AddItem(Item(4), 2);

        Assert.Equal(2, inventory.GetItemQuantity(Item(4)));
        Assert.Equal(0, inventory.GetItemQuantity(Item(5)));
    }

    [Fact]
    public void ResetInventoryEmptiesEverySlotAndKeepsThem()
    {
        var inventory = Inventory(2);
        inventory.AddItem(Item(1), 1);
        inventory.AddItem(Item(2), 1);
        inventory.ResetInventory();

        // Reset clears each slot's data and quantity but keeps the two slots.
        Assert.Equal(2, inventory.playerInventory.inventory.Count);
        Assert.All(inventory.playerInventory.inventory, slot => Assert.True(slot.itemData == null && slot.quantity == 0));
    }
}
