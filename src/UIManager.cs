/*
 * Draws the HUD: the recipe slots with collected against required quantities, the day-number
 * banner, and a clock hand. UpdateUI runs whenever UpdateUIEvent is raised. Each full day passed
 * shows the banner and slides the night clock background to its day position. Update turns the
 * hand every frame from DayManager's time.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Static event other managers raise after inventory or recipe changes.
    /// </summary>
    public static System.Action UpdateUIEvent;

    public List<ItemSlot> itemSlots;

    public static UIManager Instance { get; private set; }

    public TextMeshProUGUI dayNumberText;
    public CanvasGroup dayNumberCanvas;
    public Image nightClockBackground;
    public GameObject clockHandleParent;

    private void Awake()
    {
        if (Instance == null)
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
        UpdateUIEvent += UpdateUI;
        DayManager.CompleteDayPassedEvent += CallUpdate;
        DayManager.CompleteDayPassedEvent += RemoveNightClockBackground;
    }

    private void OnDisable()
    {
        UpdateUIEvent -= UpdateUI;
        DayManager.CompleteDayPassedEvent -= CallUpdate;
        DayManager.CompleteDayPassedEvent -= RemoveNightClockBackground;
    }

    private void Update()
    {
        float normalizedTime = DayManager.Instance.currentDayTime / DayManager.Instance.dayDurationSeconds;
        normalizedTime = Mathf.Clamp01(normalizedTime);

        // The hand sweeps from 40 to 320 degrees over the day, e.g. halfway through gives 180.
        clockHandleParent.transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(40, 320, normalizedTime));
    }


    private void UpdateUI()
    {
        int slotIndex = 0;

        foreach (var recipe in ItemRandomizer.Instance.ritualRecipe.recipeItems)
        {
            ItemData itemToDisplay = recipe.Key;
            int qtd = recipe.Value;

            // Recipe entry i is shown in itemSlots[i] against inventory slot i, so both lists need
            // at least as many entries as the recipe.
            ItemSlot slotAtual = itemSlots[slotIndex];
            ItemObject inventarioSlot = InventoryManager.Instance.GetItemInSlot(slotIndex);

            if (itemToDisplay == null)
            {
                slotAtual.itemIcon.sprite = null;
                slotAtual.itemQuantity.text = "";
            }
            else
            {
                slotAtual.itemIcon.sprite = itemToDisplay.itemIcon;
                slotAtual.itemQuantity.text = $"{inventarioSlot.quantity} / {qtd}";

                // A met requirement hides the text, e.g. "3 / 3", and shows the check icon
                // instead.
                if (inventarioSlot.quantity >= qtd)
                {
                    slotAtual.itemQuantity.text = "";
                    slotAtual.checkIcon.gameObject.SetActive(true);
                }
                else
                {
                    slotAtual.checkIcon.gameObject.SetActive(false);
                }
            }

            slotIndex++;
        }
    }

    private void CallUpdate()
    {
        StartCoroutine(UpdateDay());
    }

    private IEnumerator UpdateDay()
    {
        dayNumberText.text = $"Dia {GameManager.Instance.diaAtual}";

        LeanTween.alphaCanvas(dayNumberCanvas, 1f, 2);

        // The wait counts from the fade-in start, so the banner stays fully visible about 2
        // seconds before its 2-second fade-out.
        yield return new WaitForSeconds(4f);

        LeanTween.alphaCanvas(dayNumberCanvas, 0f, 2);
    }

    public void NightClockBackground()
    {
        LeanTween.moveLocalY(nightClockBackground.gameObject, 39.9f, 2);
    }

    public void RemoveNightClockBackground()
    {
        LeanTween.moveLocalY(nightClockBackground.gameObject, 166.8f, 2);
    }
}
