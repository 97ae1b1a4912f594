using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI references for one recipe entry. checkIcon marks an entry whose collected quantity reaches the
/// required one.
/// </summary>
public class ItemSlot : MonoBehaviour
{
    public int slotIndex;
    public Image itemIcon;
    public TextMeshProUGUI itemQuantity;
    public Image checkIcon;
}
