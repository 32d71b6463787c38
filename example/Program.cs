/*
 * Runs the game without a screen. Start sets the save folder, registers the three scene builders,
 * loads the menu and steps three frames. Main then turns each console line into one UI action
 * followed by one engine frame. Commands find an active GameObject by name and act on its Button,
 * EventTrigger or Slider, pass seconds to Engine.Run, or print every Text. A failing command is
 * printed instead of ending the loop, and PlayerPrefs are saved only when input runs out.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part that a phone would play: loads the menu, runs the frames and turns typed
// commands into taps. Tests drive it the same way.
public static class Host
{
    public static void Main(string[] args)
    {
        // With no argument, saves go to a folder named "save".
        Start(args.Length > 0 ? args[0] : "save");
        string line;
        // ReadLine gives null at end of input, which ends the loop.
        while ((line = Console.ReadLine()) != null)
            Command(line);
        PlayerPrefs.Save();
    }

    public static void Start(string saveFolder)
    {
        // Set before any scene loads, so scripts started by the menu already see this folder.
        Application.persistentDataPath = saveFolder;
        Engine.RegisterScene("MainMenu", MenuScene.Build);
        Engine.RegisterScene("1", GameScene.Build);
        Engine.RegisterScene("EndScene", EndScene.Build);
        SceneManager.LoadScene("MainMenu");
        Engine.Frame(); // builds the menu at its end
        Engine.Frame(); // its scripts start
        Engine.Frame(); // and the shop cards they made
    }

    public static void Command(string line)
    {
        // RemoveEmptyEntries lets repeated spaces pass; a blank line does nothing, not even a
        // frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // A missing second word becomes "", which Find treats as no name.
        try { Run(words, words.Length > 1 ? words[1] : ""); }
        catch (Exception e) { Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message); } // logged, as the event system does
        // Every non-empty command gets a frame, failed or not, so its effects settle before the
        // next line.
        Engine.Frame();
    }

    static void Run(string[] words, string name)
    {
        float number;
        switch (words[0])
        {
            case "click":
                var button = Find<Button>(name);
                if (button == null) break;
                if (button.interactable) button.onClick.Invoke();
                else Console.WriteLine(name + " is not interactable");
                break;
            case "down":
                var down = Find<EventTrigger>(name);
                if (down != null && down.enabled) down.OnPointerDown(null);
                break;
            case "up":
                var up = Find<EventTrigger>(name);
                if (up != null && up.enabled) up.OnPointerUp(null);
                break;
            case "slide":
                var slider = Find<Slider>(name);
                if (slider == null) break;
                // The invariant culture makes "0.5" parse the same under any locale.
                if (words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) slider.value = number;
                else Console.WriteLine("slide NAME VALUE: no value");
                break;
            case "wait":
                if (float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) Engine.Run(number);
                else Console.WriteLine("wait SECONDS: no seconds");
                break;
            case "show":
                foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
                    Console.WriteLine(text.name + ": " + text.text);
                break;
            default:
                Console.WriteLine("unknown command: " + words[0] + " (click NAME, down NAME, up NAME, slide NAME VALUE, wait SECONDS, show)");
                break;
        }
    }

    static T Find<T>(string name) where T : Component
    {
        // GameObject.Find returns only active objects, hence the "no active" message.
        var go = name == "" ? null : GameObject.Find(name);
        var found = go == null ? null : go.GetComponent<T>();
        if (found == null)
            Console.WriteLine("no active " + typeof(T).Name + " named " + name);
        return found;
    }
}
