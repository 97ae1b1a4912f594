// The engine's part on the console: registers the game's two scenes, loads the menu and runs the frame
// loop on commands typed on standard input, one a line, until quit or the end of input. The commands
// stand in for the input devices, the UI's event system and the inspector's buttons.
using System;
using System.Globalization;
using System.Linq;
using FMODUnity;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load(0);
        Engine.Frame();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var menu = Object.FindObjectOfType<MenuManager>();
        var input = Object.FindObjectOfType<PlayerInput>();
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return;
                case "wait":
                    Engine.Run(Number(words[1]));
                    return;
                case "show":
                    Show(menu);
                    return;
                case "play" when menu != null:
                    menu.Play();
                    break;
                case "config" when menu != null:
                    menu.Config();
                    break;
                case "close" when menu != null:
                    menu.CloseConfig();
                    break;
                case "quit" when menu != null:
                    menu.QuitGame();
                    return;
                case "volume" when words.Length == 3 && Enum.TryParse(words[1] + "Volume", true, out AudioVolumeSliderType type)
                    && Object.FindObjectsOfType<AudioVolumeSlider>().FirstOrDefault(s => s.audioType == type) is AudioVolumeSlider volume:
                    var slider = volume.GetComponent<Slider>();
                    slider.value = Number(words[2]);
                    volume.UpdateVolume(slider.value);
                    break;
                case "move" when input != null && input.Trigger("Move", true, new Vector2(Number(words[1]), Number(words[2]))):
                case "stop" when input != null && input.Trigger("Move", false):
                case "interact" when input != null && input.Trigger("Interact", true):
                    break;
                case "menu" when Object.FindObjectOfType<ReturnMenu>() is ReturnMenu returnMenu:
                    returnMenu.ReturnToMenu();
                    break;
                case "button" when words.Length == 3 && Button(words[1], words[2]):
                    break;
                default:
                    Console.WriteLine($"'{line}' is unknown or does not apply here");
                    return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine($"'{line}': a number is missing");
            return;
        }
        // A scene loaded at the end of this frame starts on the next one.
        int scene = Engine.activeScene;
        Engine.Frame();
        if (Engine.activeScene != scene)
        {
            Engine.Frame();
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// Calls a method that carries NaughtyAttributes' [Button] on that component in this scene.
    /// </summary>
    static bool Button(string component, string method)
    {
        var target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == component);
        var button = target?.GetType().GetMethod(method);
        if (button == null || !button.IsDefined(typeof(ButtonAttribute), false))
        {
            return false;
        }
        button.Invoke(target, null);
        return true;
    }

    static void Show(MenuManager menu)
    {
        if (menu != null)
        {
            var sliders = Object.FindObjectsOfType<Slider>();
            Console.WriteLine("menu, config panel " + (sliders.Length > 0 ? "open" : "closed"));
            foreach (var slider in sliders)
            {
                Console.WriteLine($"  {slider.gameObject.name} {slider.value:0.##}");
            }
            foreach (var path in new[] { "bus:/Music", "bus:/Ambience", "bus:/SFX" })
            {
                RuntimeManager.GetBus(path).getVolume(out float busVolume);
                Console.WriteLine($"  {path} volume {busVolume:0.##}");
            }
            return;
        }
        var game = GameManager.Instance;
        var day = DayManager.Instance;
        var ui = UIManager.Instance;
        Console.WriteLine($"day {game.diaAtual}, hour {day.currentHour}, light {day.globalLight.intensity:0.00}, clock hand {ui.clockHandleParent.transform.rotation.eulerAngles.z:0.#}, night clock y {ui.nightClockBackground.transform.localPosition.y:0.#}");
        Console.WriteLine($"banner \"{ui.dayNumberText.text}\" alpha {ui.dayNumberCanvas.alpha:0.00}");
        foreach (var slot in ui.itemSlots)
        {
            Console.WriteLine($"  hud {slot.itemIcon.sprite?.name ?? "-"}: {slot.itemQuantity.text}{(slot.checkIcon.gameObject.activeSelf ? " check" : "")}");
        }
        Console.WriteLine("inventory: " + string.Join(", ", InventoryManager.Instance.playerInventory.inventory.Select(slot => $"{slot.itemData?.itemName ?? "empty"} x{slot.quantity}")));
        var player = game.player;
        var animator = player.GetComponent<Animator>();
        Console.WriteLine($"player at {player.transform.position} facing {(player.transform.localScale.x > 0 ? "right" : "left")}, isMoving {animator.GetBool("isMoving")}, isNight {animator.GetBool("isNight")}, light {player.GetComponent<Light2D>().intensity:0.00}, input {(game.playerInput.enabled ? "on" : "off")}");
        foreach (var thing in Object.FindObjectsOfType<Interactable>())
        {
            Console.WriteLine($"  {thing.GetType().Name} {thing.gameObject.name} at {thing.transform.position}");
        }
        foreach (var display in Object.FindObjectsOfType<SpriteRenderer>())
        {
            Console.WriteLine($"  display {display.gameObject.name} shows {display.sprite?.name ?? "nothing"}");
        }
        Console.WriteLine(game.cutsceneFinalParent.activeSelf ? "cutscene showing " + string.Join(", ", game.fotosCutscene.Select(photo => photo.sprite?.name)) : "no cutscene");
    }
}
