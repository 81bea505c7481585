// The start: does the engine's part and no more. It makes the scenes, runs the frames, turns typed
// lines into clicks, key presses and trigger contacts, and prints what the screen and speakers show.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Splash");
        Run(1);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Do(line);
        }
    }

    // One typed line, then one second of frames and what they show.
    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : "";
        GameObject target = GameObject.Find(name);
        Button button = target == null ? null : target.GetComponent<Button>();
        Gameplay gameplay = UnityEngine.Object.FindObjectOfType<Gameplay>();
        KeyCode key;
        float seconds;
        if (words[0] == "click" && button != null && button.interactable)
        {
            button.onClick();
        }
        else if (words[0] == "click")
        {
            Debug.Log(button == null ? "(no button " + name + " on screen)" : "(" + name + " is not interactable)");
        }
        else if ((words[0] == "down" || words[0] == "up") && target != null && Scenes.holds.ContainsKey(name))
        {
            Scenes.holds[name](words[0] == "down");
        }
        else if (words[0] == "key" && Enum.TryParse(name, out key))
        {
            Input.Press(key);
        }
        else if (words[0] == "enter" && gameplay != null && target != null && target.GetComponent<Collider>() != null)
        {
            target.SendMessage("OnTriggerEnter", gameplay.Bike.GetComponent<Collider>());
        }
        else if (words[0] == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            Run(seconds);
        }
        else
        {
            Debug.Log("(no " + name + " shown to " + words[0] + ": try click NAME, down NAME, up NAME, key Escape, enter NAME or wait SECONDS)");
        }
        Run(1);
        Show();
    }

    // Frames at 30 a second.
    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 30); i++)
        {
            Engine.Frame(1f / 30);
        }
    }

    static void Show()
    {
        Console.WriteLine("-- screen");
        foreach (RectTransform r in UnityEngine.Object.FindObjectsOfType<RectTransform>())
        {
            string shown = r.gameObject.name;
            for (Transform p = r.parent; p != null; p = p.parent)
            {
                shown = p.gameObject.name + "/" + shown;
            }
            Text text = r.GetComponent<Text>();
            Image image = r.GetComponent<Image>();
            Button button = r.GetComponent<Button>();
            shown += text == null ? "" : " \"" + text.text + "\"";
            shown += image == null || !image.sprite ? "" : " [" + image.sprite.name + "]";
            shown += image == null || image.fillAmount >= 1 ? "" : " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
            shown += button == null || button.interactable ? "" : " (not interactable)";
            Console.WriteLine("  " + shown);
        }
        Console.WriteLine("-- speakers");
        foreach (AudioSource s in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (s.clip)
            {
                Console.WriteLine("  " + s.gameObject.name + ": " + s.clip.name + (s.loop ? ", looped" : "") + (s.mute ? ", muted" : ""));
            }
        }
        Gameplay gameplay = UnityEngine.Object.FindObjectOfType<Gameplay>();
        if (gameplay != null)
        {
            controlHub hub = gameplay.hub;
            Transform checkPoints = gameplay.levels[gameplay.currentLevel].checkPoints.transform;
            for (int i = 0; i < checkPoints.childCount; i++)
            {
                if (checkPoints.GetChild(i).gameObject.activeInHierarchy)
                {
                    Console.WriteLine("-- " + checkPoints.GetChild(i).gameObject.name + " shown");
                }
            }
            Console.WriteLine("-- bike at " + gameplay.Bike.transform.position + ", colour " + gameplay.bikeMaterial.color + ", throttle " + hub.Vertical + ", steering " + hub.Horizontal + ", brake " + hub.rearBrakeOn + ", reverse " + hub.reverse + ", crashed " + hub.crashed + ", time scale " + Time.timeScale);
        }
    }
}
