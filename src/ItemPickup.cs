/*
 * World pickup that, when interacted with, adds its item and quantity to the inventory, plays its
 * pickup sound and hides itself.
 */
using UnityEngine;

public class ItemPickup : Interactable
{
    [SerializeField] private ItemData itemData;
    public int quantity;

    public FMODUnity.EventReference itemPickup;
    public override void Interact()
    {
        InventoryManager.Instance.AddItem(itemData, quantity);
        FMODUnity.RuntimeManager.PlayOneShot(itemPickup);
        gameObject.SetActive(false);
    }
}
