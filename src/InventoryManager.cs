/*
 * Keeps the player's items in a fixed list of slots behind a singleton. AddItem merges by itemID
 * or fills the first empty slot, GetItemQuantity and GetItemInSlot read it back, and
 * ResetInventory empties every slot without removing any. Each change that lands raises
 * UIManager.UpdateUIEvent so the recipe display redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InventoryManager : MonoBehaviour
{
    public static InventoryManager Instance { get; private set; }

    public PlayerInventory playerInventory = new PlayerInventory();

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Items match by itemID, not by reference. If the list is empty, or no slot holds the item and
    /// none is empty, nothing changes and no UI update fires. A quantity of 0 still claims a slot.
    /// </summary>
    public void AddItem(ItemData itemToAdd, int quantityToAdd)
    {
        if(playerInventory.inventory.Count > 0)
        {
            foreach(ItemObject io in playerInventory.inventory)
            {
                if(io.itemData != null && io.itemData.itemID == itemToAdd.itemID)
                {
                    io.quantity += quantityToAdd;
                    UIManager.UpdateUIEvent?.Invoke();

                    return;
                }
            }
            foreach(ItemObject io in playerInventory.inventory)
            {
                if(io.itemData == null)
                {
                    io.itemData = itemToAdd;
                    io.quantity = quantityToAdd;

                    UIManager.UpdateUIEvent?.Invoke();

                    return;
                }
            }
        }
    }

    public ItemObject GetItemInSlot(int index)
    {
        return playerInventory.inventory[index];
    }

    public void ResetInventory()
    {
        foreach(var item in playerInventory.inventory)
        {
            item.itemData = null;
            item.quantity = 0;
        }
        UIManager.UpdateUIEvent?.Invoke();
    }
    /// <summary>
    /// Returns the quantity of the first slot matching by itemID, or 0 when the item is absent.
    /// </summary>
    public int GetItemQuantity(ItemData itemToCheck)
    {
        ItemObject itemEncontrado = playerInventory.inventory.Find(i => i.itemData != null && i.itemData.itemID == itemToCheck.itemID);

        if (itemEncontrado != null)
        {
            return itemEncontrado.quantity;
        }

        return 0;
    }
}

[System.Serializable]
public class PlayerInventory
{
    public List<ItemObject> inventory = new List<ItemObject>();
}

[System.Serializable]
public class ItemObject
{
    public ItemData itemData;
    public int quantity;
}
