// The game's two scenes, built in code and set as their scene files would set them: build index 0 is
// the menu, 1 the game. The art is blank placeholder sprites that carry only a name.
using System.Collections.Generic;
using System.Reflection;
using AYellowpaper.SerializedCollections;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Playables;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public static class Scenes
{
    static readonly string[] itemNames = { "Candle", "Salt", "Feather", "Bone", "Herb", "Crystal" };
    static readonly Vector3[] itemPlaces = { new Vector3(50, 0, 0), new Vector3(-50, 0, 0), new Vector3(0, 50, 0), new Vector3(0, -50, 0), new Vector3(50, 50, 0), new Vector3(-50, -50, 0) };

    public static void Register()
    {
        Engine.scenes.Clear();
        Engine.scenes.Add(Menu);
        Engine.scenes.Add(Game);
    }

    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    static EventReference Event(string path) => new EventReference { Path = path };

    static Sprite Art(string name) => new Sprite { name = name };

    static void Menu()
    {
        var config = Make("Config Panel", active: false);
        foreach (var type in System.Enum.GetValues<AudioVolumeSliderType>())
        {
            var slider = Make(type + " Slider", parent: config);
            slider.AddComponent<Slider>();
            slider.AddComponent<AudioVolumeSlider>().audioType = type;
        }
        var menu = Make("Menu").AddComponent<MenuManager>();
        Set(menu, "musicMenu", Event("event:/Music/Menu"));
        Set(menu, "configMenu", config);
        Make("Audio Manager").AddComponent<AudioManager>();
    }

    static void Game()
    {
        var day = Make("Day Manager").AddComponent<DayManager>();
        day.globalLight = Make("Global Light").AddComponent<Light2D>();
        day.dayDurationSeconds = 240;
        day.dayAmbience = Event("event:/Ambience/Day");
        day.nightAmbience = Event("event:/Ambience/Night");
        day.dayMusic = Event("event:/Music/Day");
        day.nightMusic = Event("event:/Music/Night");

        var inventory = Make("Inventory Manager").AddComponent<InventoryManager>();
        for (int i = 0; i < 3; i++)
        {
            inventory.playerInventory.inventory.Add(new ItemObject());
        }

        var itemDataBase = new List<ItemData>();
        var pickups = new SerializedDictionary<ItemData, GameObject>();
        for (int i = 0; i < itemNames.Length; i++)
        {
            var data = new ItemData { name = itemNames[i], itemName = itemNames[i], itemID = i + 1, itemIcon = Art(itemNames[i] + " Icon") };
            var pickup = Make(itemNames[i], itemPlaces[i].x, itemPlaces[i].y);
            var item = pickup.AddComponent<ItemPickup>();
            Set(item, "itemData", data);
            item.quantity = 1;
            item.itemPickup = Event("event:/SFX/Pickup");
            pickup.AddComponent<Collider2D>().radius = 5;
            itemDataBase.Add(data);
            pickups.Add(data, pickup);
        }
        var randomizer = Make("Item Randomizer").AddComponent<ItemRandomizer>();
        Set(randomizer, "itemDataBase", itemDataBase);
        Set(randomizer, "numberOfRecipes", 3);
        Set(randomizer, "objectsToActivate", pickups);
        randomizer.quantityPerItem = 1;

        var ui = Make("UI").AddComponent<UIManager>();
        for (int i = 0; i < 3; i++)
        {
            var slot = Make("Slot " + (i + 1), parent: ui.gameObject).AddComponent<ItemSlot>();
            slot.slotIndex = i;
            slot.itemIcon = Make("Icon", parent: slot.gameObject).AddComponent<Image>();
            slot.itemQuantity = Make("Quantity", parent: slot.gameObject).AddComponent<TextMeshProUGUI>();
            slot.checkIcon = Make("Check", parent: slot.gameObject, active: false).AddComponent<Image>();
            ui.itemSlots.Add(slot);
        }
        ui.dayNumberText = Make("Day Number", parent: ui.gameObject).AddComponent<TextMeshProUGUI>();
        ui.dayNumberCanvas = ui.dayNumberText.gameObject.AddComponent<CanvasGroup>();
        ui.dayNumberCanvas.alpha = 0;
        ui.nightClockBackground = Make("Night Clock Background", 0, 166.8f, ui.gameObject).AddComponent<Image>();
        ui.clockHandleParent = Make("Clock Hand", parent: ui.gameObject);

        var start = Make("Start Position");
        var player = Make("Player");
        var controller = player.AddComponent<PlayerController>();
        Set(controller, "animator", player.AddComponent<Animator>());
        Set(controller, "playerLight", player.AddComponent<Light2D>());
        controller.grassFootsteps = Event("event:/SFX/Footsteps/Grass");
        controller.woodFootsteps = Event("event:/SFX/Footsteps/Wood");
        controller.dirtFootsteps = Event("event:/SFX/Footsteps/Dirt");
        player.AddComponent<Collider2D>();

        var cutscene = Make("Cutscene", active: false);
        var game = Make("Game Manager").AddComponent<GameManager>();
        game.player = player;
        game.playerInput = player.AddComponent<PlayerInput>();
        game.playerInput.actionEvents["Move"] = controller.OnMove;
        game.playerInput.actionEvents["Interact"] = controller.OnInteract;
        game.startPosition = start;
        game.cutsceneFinalParent = cutscene;
        game.cutsceneFinal = Make("Timeline", parent: cutscene).AddComponent<PlayableDirector>();
        game.cutsceneFinal.duration = 5;
        for (int i = 1; i <= 3; i++)
        {
            game.fotosCutscene.Add(Make("Photo " + i, parent: cutscene).AddComponent<Image>());
            game.fotosCutsceneDerrota.Add(Art("Defeat " + i));
            game.fotosCutsceneVitoria.Add(Art("Victory " + i));
        }
        game.totalDeDias = 5;

        var npc = Make("Hermit", 100, 0);
        var talk = npc.AddComponent<NPCInteraction>();
        Set(talk, "npcName", "Hermit");
        Set(talk, "opcoesDeEmoji", new List<Sprite> { Art("Emoji Happy"), Art("Emoji Angry"), Art("Emoji Question") });
        Set(talk, "opcoesDeSom", new List<EventReference> { Event("event:/SFX/NPC/Hum"), Event("event:/SFX/NPC/Grunt") });
        var displays = new List<SpriteRenderer> { Make("Bubble", 0, 3, npc).AddComponent<SpriteRenderer>(), Make("Portrait").AddComponent<SpriteRenderer>(), null };
        Set(talk, "locaisDeExibicao", displays);
        npc.AddComponent<Collider2D>().radius = 5;

        var sign = Make("Sign", -100, 0);
        sign.AddComponent<Dialogue>();
        sign.AddComponent<Collider2D>().radius = 5;

        Set(Make("River", 0, 100).AddComponent<PlayLoopingAmbienceWorld>(), "ambienceToPlay", Event("event:/Ambience/River"));
        Make("Return Button").AddComponent<ReturnMenu>();
    }
}
