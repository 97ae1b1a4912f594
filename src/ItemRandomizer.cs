/*
 * Builds each day's ritual recipe and shows only the pickups it needs. On each full day passed,
 * StartSystem clears the old recipe and used IDs, hides every pickup, draws distinct items,
 * reactivates their pickups and redraws the UI. On each day passed, ResetItems hides all pickups.
 * GameManager and UIManager read ritualRecipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AYellowpaper.SerializedCollections;
using NaughtyAttributes;
using UnityEngine;

[Serializable]
public class RitualRecipe
{
    public SerializedDictionary<ItemData, int> recipeItems;
}

public class ItemRandomizer : MonoBehaviour
{
    public RitualRecipe ritualRecipe = new RitualRecipe();
    /// <summary>
    /// IDs already chosen since the last StartSystem; keeps one recipe from repeating an item.
    /// </summary>
    private HashSet<int> itemsAlreadyInstantiated = new HashSet<int>();

    [SerializeField] private SerializedDictionary<ItemData, GameObject> objectsToActivate;
    [SerializeField] private int numberOfRecipes;
    [SerializeField] public int quantityPerItem;
    [SerializeField] private List<ItemData> itemDataBase;
    private int minItemID, maxItemID;

    public static ItemRandomizer Instance { get; private set; }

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

    private void OnEnable()
    {
        DayManager.CompleteDayPassedEvent += StartSystem;
        DayManager.DayPassedEvent += ResetItems;
    }

    private void OnDisable()
    {
        DayManager.CompleteDayPassedEvent -= StartSystem;
        DayManager.DayPassedEvent -= ResetItems;
    }


    private void StartSystem()
    {
        ritualRecipe.recipeItems.Clear();
        itemsAlreadyInstantiated.Clear();
        ResetItems();

        // The ID range comes from the first and last entries of itemDataBase, e.g. IDs 1 and 4
        // give draws of 1 to 4.
        minItemID = itemDataBase[0].itemID;
        maxItemID = itemDataBase[itemDataBase.Count - 1].itemID;

        GenerateRecipe();
        SpawnItems();
        UIManager.UpdateUIEvent();
    }

    public void GenerateRecipe()
    {
        Dictionary<ItemData, int> newRecipeItems = new Dictionary<ItemData, int>();

        do
        {
            // Random.Range with ints excludes the upper bound, hence the +1. Every ID in the range
            // needs an entry in itemDataBase, since First requires a match. The loop runs until
            // numberOfRecipes distinct items are drawn, each wanting quantityPerItem.
            int numberID = UnityEngine.Random.Range(minItemID, maxItemID + 1);

            if (!itemsAlreadyInstantiated.Contains(numberID))
            {
                itemsAlreadyInstantiated.Add(numberID);

                ItemData selectedItem = itemDataBase.First(item => item.itemID == numberID);

                newRecipeItems.Add(selectedItem, quantityPerItem);
            }

        } while (newRecipeItems.Count < numberOfRecipes);

        foreach (var item in newRecipeItems)
        {
            ritualRecipe.recipeItems.Add(item.Key, item.Value);
            // Adding with quantity 0 reserves an inventory slot for each recipe item, in recipe
            // order, which UIManager.UpdateUI pairs with recipe entries by position.
            InventoryManager.Instance.AddItem(item.Key, 0);
        }
    }

    [Button]
    public void SpawnItems()
    {
        List<GameObject> objectsToDeactive = new List<GameObject>();

        foreach (var item in objectsToActivate)
        {
            ItemData objData = item.Key;
            GameObject obj = item.Value;

            if (ritualRecipe.recipeItems.ContainsKey(objData))
            {
                obj.SetActive(true);
            }
            else
            {
                objectsToDeactive.Add(obj);
            }
        }

        objectsToDeactive.ForEach(obj => obj.SetActive(false));
    }

    public void ResetItems()
    {
        foreach (var item in objectsToActivate)
        {
            GameObject obj = item.Value;

            obj.SetActive(false);

        }
    }

}
