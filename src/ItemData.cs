/*
 * Asset describing one item; itemID is the key other code matches and randomizes on.
 */
using AYellowpaper.SerializedCollections;
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "ScriptableObjects/ItemData", order = 0)]
public class ItemData : ScriptableObject
{
    public string itemName;
    public int itemID;
    public Sprite itemIcon;
}
