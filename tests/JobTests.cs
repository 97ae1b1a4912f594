/*
 * Plays whole runs through Session's text commands (play, menu, config, volume, wait, move, stop,
 * interact, button). The results are checked in scene objects, in RuntimeManager.Playing's sounds
 * and in the printed console text. Each test starts fresh with Session.Start, on the menu for 0 or
 * already past play for 1. Tests never run in parallel, so the shared singletons and captured
 * output belong to one test at a time.
 */
using System.Linq;
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests
{
    /// <summary>
    /// These query on every access instead of caching, because menu and play rebuild the scene and
    /// an older reference would point at destroyed objects.
    /// </summary>
    static Transform Player => GameManager.Instance.player.transform;
    static ItemPickup[] Pickups => Object.FindObjectsOfType<ItemPickup>();
    static bool Playing(string path) => RuntimeManager.Playing.Any(sound => sound.path == path);

    /// <summary>
    /// Puts the player on the target and lets 0.02 s of game time run there before the caller
    /// interacts.
    /// </summary>
    static void Reach(Component target)
    {
        Player.position = target.transform.position;
        Session.Do("wait 0.02");
    }

    /// <summary>
    /// Interacts at every pickup present when called; on a fresh day these match the recipe's three
    /// items, so this fills the recipe.
    /// </summary>
    static void CollectRecipe()
    {
        foreach (var pickup in Pickups)
        {
            Reach(pickup);
            Session.Do("interact");
        }
    }

    [Fact]
    public void MenuPlaysMusicOpensConfigStartsTheGameReturnsAndQuits()
    {
        Session.Start(0);
        Assert.True(Playing("event:/Music/Menu"));
        Session.Do("config");
        Assert.Equal(3, Object.FindObjectsOfType<Slider>().Length);
        Session.Do("close");
        Assert.Empty(Object.FindObjectsOfType<Slider>());

        Session.Do("play");
        var firstRun = GameManager.Instance;
        Assert.False(Playing("event:/Music/Menu"));
        Session.Do("menu");
        Assert.True(Playing("event:/Music/Menu"));
        Session.Do("play");
        // Under Unity's destroyed-object equality, the first run's manager compares to null,
        // showing the return to menu discarded it and the second play built new managers.
        Assert.True(firstRun == null && GameManager.Instance != null && DayManager.Instance != null);
        Assert.Equal(3, Pickups.Length);
        Assert.All(UIManager.Instance.itemSlots, slot => Assert.Equal("0 / 1", slot.itemQuantity.text));

        Session.Do("menu", "quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheStoredVolumesReachTheBusesAndSlidersAndEachSliderSetsItsOwnBusAndKey()
    {
        PlayerPrefs.SetFloat("MusicVolume", 0.1f);
        PlayerPrefs.SetFloat("AmbienceVolume", 0.2f);
        PlayerPrefs.SetFloat("SFXVolume", 0.3f);
        Session.Start(0);
        Session.Do("config");
        // The sliders are expected in music, ambience, SFX order, matching the bus order checked
        // next.
        Assert.Equal(new[] { 0.1f, 0.2f, 0.3f }, Object.FindObjectsOfType<Slider>().Select(slider => slider.value));
        Assert.Equal(new[] { 0.1f, 0.2f, 0.3f }, new[] { "bus:/Music", "bus:/Ambience", "bus:/SFX" }.Select(path => { RuntimeManager.GetBus(path).getVolume(out float volume); return volume; }));

        // Each pair gets a distinct value, so a command that set another bus or key would fail the
        // loop below.
        Session.Do("volume music 0.4", "volume ambience 0.5", "volume sfx 0.6");
        foreach (var (bus, key, value) in new[] { ("bus:/Music", "MusicVolume", 0.4f), ("bus:/Ambience", "AmbienceVolume", 0.5f), ("bus:/SFX", "SFXVolume", 0.6f) })
        {
            RuntimeManager.GetBus(bus).getVolume(out float volume);
            Assert.Equal(value, volume);
            Assert.Equal(value, PlayerPrefs.GetFloat(key));
        }
    }

    [Fact]
    public void TheDayRunsTheClockTurnsToNightAtEighteenAndEndsAfterItsDuration()
    {
        Session.Start(1);
        var day = DayManager.Instance;
        // Timeline: 125 s plus SetDay gives hour 12; 57 s more (182 s) reaches the switch to night
        // music and ambience; 58 s more (240 s) prints the day's closing.
        Session.Do("wait 125", "button DayManager SetDay");
        Assert.Equal(12, day.currentHour);
        Assert.Equal(0.48, day.globalLight.intensity, 2);
        Assert.InRange(UIManager.Instance.clockHandleParent.transform.rotation.eulerAngles.z, 185.7f, 186f);
        Assert.False(Playing("event:/Music/Night"));

        Session.Do("wait 57");
        Assert.True(Playing("event:/Ambience/Night") && Playing("event:/Music/Night") && !Playing("event:/Music/Day"));
        Assert.Equal(39.9f, UIManager.Instance.nightClockBackground.transform.localPosition.y);
        // Night alone does not close the day; the summary appears only after the final wait.
        Assert.DoesNotContain("Fechamento", Session.Printed);

        Session.Do("wait 58");
        Assert.Contains("=== Fechamento do Dia 1 ===", Session.Printed);
    }

    [Fact]
    public void EachDayDrawsThreeDistinctItemsAndShowsJustTheirPickups()
    {
        Session.Start(1);
        var recipe = ItemRandomizer.Instance.ritualRecipe.recipeItems.Keys;
        // Distinct IDs show this day's draw has no repeats; pickup names must match the draw as a
        // set, HUD icons in recipe order.
        Assert.Equal(3, recipe.Select(item => item.itemID).Distinct().Count());
        Assert.Equal(recipe.Select(item => item.itemName).OrderBy(name => name), Pickups.Select(pickup => pickup.gameObject.name).OrderBy(name => name));
        Assert.Equal(recipe.Select(item => item.itemIcon), UIManager.Instance.itemSlots.Select(slot => slot.itemIcon.sprite));
        Assert.All(UIManager.Instance.itemSlots, slot => Assert.Equal("0 / 1", slot.itemQuantity.text));
    }

    [Fact]
    public void MovingFlipsTheFacingAnimatesAndSoundsStepsAndTheNightFollowsTheHour()
    {
        Session.Start(1);
        var animator = GameManager.Instance.player.GetComponent<Animator>();
        Session.Do("move -1 0", "wait 1");
        Assert.True(Player.localScale.x < 0 && animator.GetBool("isMoving"));
        Session.Do("move 1 0", "stop");
        // Split yields one more piece than there are "Footsteps/Grass" prints, so steps > 2 means
        // at least two footstep prints.
        int steps = Session.Printed.Split("Footsteps/Grass").Length;
        Assert.True(Player.localScale.x > 0 && !animator.GetBool("isMoving") && steps > 2);

        Session.Do("wait 180");
        // An unchanged count shows footsteps stop with the player; after 180 s it is still day
        // with the player light at 0.75, and 10 s more brings night.
        Assert.Equal(steps, Session.Printed.Split("Footsteps/Grass").Length);
        Assert.False(animator.GetBool("isNight"));
        Assert.Equal(0.75, GameManager.Instance.player.GetComponent<UnityEngine.Rendering.Universal.Light2D>().intensity, 2);
        Session.Do("wait 10");
        Assert.True(animator.GetBool("isNight"));
    }

    [Fact]
    public void InteractingPicksUpAnItemUsesTheEarliestInteractableAndMeetsTheNpc()
    {
        Session.Start(1);
        int printed = Session.Printed.Length;
        // With nothing in reach, interact prints nothing.
        Session.Do("interact");
        Assert.Equal(printed, Session.Printed.Length);

        var pickup = Pickups[0];
        // Links the pickup to its recipe item by name and to its HUD slot by icon, so the right
        // slot is checked.
        var item = ItemRandomizer.Instance.ritualRecipe.recipeItems.Keys.First(data => data.itemName == pickup.gameObject.name);
        var slot = UIManager.Instance.itemSlots.First(hud => hud.itemIcon.sprite == item.itemIcon);
        Reach(pickup);
        Session.Do("interact");
        Assert.Equal(1, InventoryManager.Instance.GetItemQuantity(item));
        Assert.True(!pickup.gameObject.activeSelf && slot.checkIcon.gameObject.activeSelf);
        // Going past the needed amount keeps the check icon and clears the quantity text.
        InventoryManager.Instance.AddItem(item, 1);
        Assert.True(slot.checkIcon.gameObject.activeSelf && slot.itemQuantity.text == "");

        var sign = Object.FindObjectOfType<Dialogue>();
        Reach(Object.FindObjectOfType<NPCInteraction>());
        // With the sign moved onto the player beside the NPC, the first interact only shows two
        // displays sharing one sprite, the second starts the dialogue, and a third prints nothing.
        sign.transform.position = Player.position;
        Session.Do("wait 0.02", "interact");
        var displays = Object.FindObjectsOfType<SpriteRenderer>();
        Assert.True(displays.Length == 2 && displays[0].sprite != null && displays[1].sprite == displays[0].sprite);
        Assert.DoesNotContain("Starting dialogue...", Session.Printed);
        Session.Do("interact");
        Assert.Contains("Starting dialogue...", Session.Printed);
        printed = Session.Printed.Length;
        Session.Do("interact");
        Assert.Equal(printed, Session.Printed.Length);
    }

    [Fact]
    public void ACompleteRecipeStartsTheNextDay()
    {
        Session.Start(1);
        CollectRecipe();
        // With the recipe complete, SetNight advances to day 2, empties every slot and spawns
        // pickups for a new draw.
        Session.Do("button DayManager SetNight");
        Assert.Equal(2, GameManager.Instance.diaAtual);
        Assert.Equal("Dia 2", UIManager.Instance.dayNumberText.text);
        Assert.All(InventoryManager.Instance.playerInventory.inventory, slot => Assert.Equal(0, slot.quantity));
        var recipe = ItemRandomizer.Instance.ritualRecipe.recipeItems.Keys;
        Assert.Equal(recipe.Select(item => item.itemName).OrderBy(name => name), Pickups.Select(pickup => pickup.gameObject.name).OrderBy(name => name));
    }

    [Fact]
    public void AnIncompleteRecipeWalksThePlayerBackAndPlaysTheDefeat()
    {
        Session.Start(1);
        // The player first moves off the start; until the 15 s wait ends, input stays disabled and
        // the final cutscene hidden, and then the player stands at the start again.
        Session.Do("move 1 1", "wait 0.5", "button DayManager SetNight");
        Assert.False(GameManager.Instance.playerInput.enabled);
        Assert.False(GameManager.Instance.cutsceneFinalParent.activeSelf);
        Session.Do("wait 15");
        Assert.Equal(GameManager.Instance.startPosition.transform.position.ToString(), Player.position.ToString());
        Assert.Equal(new[] { "Defeat 1", "Defeat 2", "Defeat 3" }, GameManager.Instance.fotosCutscene.Select(photo => photo.sprite.name));
        Assert.True(GameManager.Instance.cutsceneFinalParent.activeSelf);
        Session.Do("wait 5");
        Assert.True(Object.FindObjectOfType<MenuManager>() != null);
    }

    [Fact]
    public void CompletingTheLastDayPlaysTheVictory()
    {
        Session.Start(1);
        // Five completed days in a row lead to the victory photos and, 5 s later, the menu scene.
        for (int day = 1; day <= 5; day++)
        {
            Assert.Equal(day, GameManager.Instance.diaAtual);
            CollectRecipe();
            Session.Do("button DayManager SetNight");
        }
        Assert.Equal(new[] { "Victory 1", "Victory 2", "Victory 3" }, GameManager.Instance.fotosCutscene.Select(photo => photo.sprite.name));
        Session.Do("wait 5");
        Assert.True(Object.FindObjectOfType<MenuManager>() != null);
    }

    [Fact]
    public void TheWorldAmbienceStartsAtItsEmitterAndStopsWhenTheSceneIsLeft()
    {
        Session.Start(1);
        var emitter = Object.FindObjectOfType<PlayLoopingAmbienceWorld>();
        // The river ambience is a single sound placed at the emitter's position, and leaving for
        // the menu stops it.
        Assert.Equal(emitter.transform.position, RuntimeManager.Playing.Single(sound => sound.path == "event:/Ambience/River").position);
        Session.Do("menu");
        Assert.False(Playing("event:/Ambience/River"));
    }
}
