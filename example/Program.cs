// The host's part, as Unity's would be: loads scene 0, then reads commands from standard input, one
// a line, and runs a frame after each, until the input ends or the game quits.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main()
    {
        // Registering comes first, since Load builds the scene at index 0 of the list that
        // Register fills.
        Scenes.Register();
        Engine.Load(0);
        string line;
        // Reading stops at the end of input or once Application.Quit has set the quit flag.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // rest holds the words after the command, joined by single spaces: "click Level 3" gives
        // "Level 3".
        string rest = string.Join(" ", words, 1, Math.Max(words.Length - 1, 0));
        GameObject bullet = null;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "click":
                Click(rest);
                break;
            case "key":
                // The key is held only for the frame run after the switch, because the engine
                // clears it after each frame.
                Input.heldKey = Enum.Parse<KeyCode>(rest);
                break;
            case "drag":
                Drag(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "wait":
                // frames is the wait counted in 0.02 s steps, and the loop runs one fewer because
                // the frame after the switch completes the count: "wait 1" gives 50, which is 49
                // here plus that one.
                for (int frames = (int)Math.Round(float.Parse(rest) / Engine.frame); frames > 1 && !Engine.quit; frames--)
                    Engine.Frame();
                break;
            case "move":
                // The last three words are the position and every word before them is the name:
                // "move Player 1 0 2" puts Player at (1, 0, 2), even if it is inactive.
                string name = string.Join(" ", words, 1, words.Length - 4);
                GameObject moved = Engine.objects.Find(o => o.name == name);
                if (moved)
                    moved.transform.position = new Vector3(float.Parse(words[^3]), float.Parse(words[^2]), float.Parse(words[^1]));
                else
                    Console.WriteLine("no object named " + name);
                break;
            case "shoot":
                bullet = Shoot();
                break;
            case "look":
                // look runs its single frame first and then returns, so it prints the state after
                // that frame and skips the frame below.
                Engine.Frame();
                Look();
                return;
            default:
                Console.WriteLine("commands: click NAME, key Escape, drag X1 X2, wait SECONDS, move NAME X Y Z, shoot, look");
                break;
        }
        // Every other command ends with one frame; the bullet is removed only after that frame, so
        // its box can meet the lion in that frame's physics.
        Engine.Frame();
        if (bullet)
            UnityEngine.Object.Destroy(bullet);
    }

    static void Click(string name)
    {
        // A click counts only if some button with that label has an active showing object and no
        // active cover; the label then goes to the loaded scene's handler.
        if (Scenes.buttons.Exists(b => b.label == name && b.shownBy.activeSelf && !(b.cover && b.cover.activeSelf)))
            Scenes.menu(name);
        else
            Console.WriteLine(name + " is not on screen");
    }

    // Presses the mouse at x1, moves it to x2 over a few frames and lets go on the last.
    static void Drag(float x1, float x2)
    {
        // Only the first of the five frames sees the press, since the engine clears it afterwards;
        // y 360 is mid-height on the 720-pixel screen. "drag 0 400" passes x 0, 80, 160, 240 and
        // 320.
        Input.mouseWentDown = true;
        for (int step = 0; step < 5; step++)
        {
            Input.mousePosition = new Vector3(x1 + (x2 - x1) * step / 5, 360, 0);
            Engine.Frame();
        }
        Input.mousePosition = new Vector3(x2, 360, 0);
        // The release at x2 is seen in the frame that Run runs after this.
        Input.mouseWentUp = true;
    }

    // A bullet where the live lion nearest the player stands, for one frame.
    static GameObject Shoot()
    {
        Vector3 player = Engine.objects.Find(o => o.tag == "Player").transform.position;
        GameObject target = null;
        // Only active lions are searched, and a lion whose last animation was death is skipped.
        foreach (GameObject lion in GameObject.FindGameObjectsWithTag("Janwar"))
            if (lion.GetComponent<Animation>().played != "death" && (!target || Vector3.Distance(lion.transform.position, player) < Vector3.Distance(target.transform.position, player)))
                target = lion;
        if (!target)
        {
            Console.WriteLine("no live lion to shoot");
            return null;
        }
        GameObject bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        bullet.AddComponent<BoxCollider>();
        bullet.transform.position = target.transform.position;
        return bullet;
    }

    static void Look()
    {
        Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("F2") + ", time scale " + Time.timeScale);
        List<string> shown = new List<string>();
        foreach (GameObject o in Engine.objects)
            if (o.activeSelf && (o.tag == "Untagged" || o.tag == "MainCamera"))
                shown.Add(o.name);
        Console.WriteLine("shown: " + string.Join(", ", shown));
        foreach (GameObject o in Engine.objects)
        {
            if (o.GetComponent<Text>())
                Console.WriteLine(o.name + ": " + o.GetComponent<Text>().text);
            if (o.activeSelf && (o.tag == "Player" || o.tag == "Janwar" || o.GetComponent<RectTransform>()))
                Console.WriteLine(o.name + " at " + o.transform.position + (o.GetComponent<Animation>() ? " " + o.GetComponent<Animation>().played : ""));
        }
        List<string> prefs = new List<string>();
        foreach (string key in new[] { "Sound", "Virgin", "Locker", "Level", "Wave" })
            if (PlayerPrefs.HasKey(key))
                prefs.Add(key + "=" + PlayerPrefs.GetInt(key));
        Console.WriteLine("saved: " + string.Join(", ", prefs));
    }
}
