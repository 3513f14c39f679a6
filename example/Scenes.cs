// The game's five scenes, built in code with the names, tags, components and field values that the
// scripts read; there is no art. Each scene's buttons are kept with what shows them, for clicks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// Holds one entry per button of the loaded scene: its label, the object whose activeSelf shows
    /// it, and an optional cover that hides it while active.
    /// </summary>
    public static readonly List<(string label, GameObject shownBy, GameObject cover)> buttons = new List<(string, GameObject, GameObject)>();
    /// <summary>
    /// This is the loaded scene's button handler, which receives the clicked label; each scene
    /// builder sets it last.
    /// </summary>
    public static Action<string> menu;

    public static void Register()
    {
        // The order fixes the build indices: 0 is the main menu, 1 is level selection, and 2 to 4
        // are the three hunting grounds. Clearing first keeps a second Register from adding
        // duplicates.
        Engine.scenes.Clear();
        Engine.scenes.Add(("MainMenu", MainMenu));
        Engine.scenes.Add(("LevelSelection", LevelSelection));
        Engine.scenes.Add(("HuntingGround1", () => HuntingGround(1)));
        Engine.scenes.Add(("HuntingGround2", () => HuntingGround(2)));
        Engine.scenes.Add(("HuntingGround3", () => HuntingGround(3)));
    }

    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        // The new object adds itself to the engine's object list, so it belongs to the scene being
        // built.
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Places the object on the ground plane: y is 0, and the two values become x and z.
    /// </summary>
    static GameObject At(GameObject o, double x, double z)
    {
        o.transform.position = new Vector3((float)x, 0, (float)z);
        return o;
    }

    // A button shows while its own object, or the panel it sits on, is active and no overlay covers it.
    static GameObject Button(string label, GameObject shownBy = null, GameObject cover = null)
    {
        // Without a shownBy, the button gets an object of its own, named by its label, and that
        // object shows it.
        buttons.Add((label, shownBy = shownBy ?? Make(label), cover));
        return shownBy;
    }

    static GameObject Music()
    {
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        return music;
    }

    // What every scene holds: a camera, the ads and the analytics.
    static adsManagerScript Common()
    {
        // The previous scene's buttons are dropped first, so clicks see only the buttons built
        // from here on.
        buttons.Clear();
        Make("Main Camera", "MainCamera").AddComponent<Camera>();
        GameObject analytics = Make("Analytics");
        analytics.AddComponent<GoogleAnalytics>();
        analytics.AddComponent<gAnalPluginScript>();
        return Make("Ads").AddComponent<adsManagerScript>();
    }

    static void MainMenu()
    {
        adsManagerScript aids = Common();
        foreach (string label in new[] { "Play", "More", "Rate", "Link" })
            Button(label);
        GameObject quitBox = Make("Quit Box");
        // Yes and No show only while the quit box is active.
        Button("Yes", quitBox);
        Button("No", quitBox);
        mainMenuScript main = Make("Main Menu").AddComponent<mainMenuScript>();
        main.sON = Button("Sound On");
        main.sOFF = Button("Sound Off");
        main.sound = Music();
        main.quitBox = quitBox;
        main.aids = aids;
        menu = main.buttFunc;
    }

    // Fifteen level buttons on a strip of 400-unit slots, each under its lock overlay.
    static void LevelSelection()
    {
        adsManagerScript aids = Common();
        GameObject strip = Make("Level Strip"), background = Make("Background");
        strip.AddComponent<RectTransform>();
        background.AddComponent<RectTransform>();
        GameObject[] locks = new GameObject[15];
        for (int i = 0; i < locks.Length; i++)
            Button("Level " + (i + 1), strip, locks[i] = Make("Lock " + (i + 1)));
        GameObject holder = Make("Level Menu");
        levelSelectionScript selection = holder.AddComponent<levelSelectionScript>();
        selection.sound = Music();
        selection.buttonHolder = strip;
        selection.locked = locks;
        selection.maxLevels = locks.Length;
        selection.aids = aids;
        SwipeScript swipe = holder.AddComponent<SwipeScript>();
        swipe.levels = strip;
        swipe.background = background;
        // This is the strip's x range: 14 slots of 400 to the left give -5600 up to 0.
        swipe.clamp = new float[] { -400 * (locks.Length - 1), 0 };
        swipe.multiplyer = 1280;
        menu = selection.buttFunc;
    }

    // Starters 8 from the middle, a ring of 8 nodes 20 out, spawners 30 out: no lion comes within
    // attackDist (6) of a player who stays near the starter.
    static void HuntingGround(int ground)
    {
        adsManagerScript aids = Common();
        GameObject endCamera = Make("End Camera", active: false);
        endCamera.AddComponent<Camera>();
        GameObject player = Make("Player", "Player");
        player.AddComponent<BoxCollider>();
        player.AddComponent<clampScript>().limit = 10;
        for (int i = 0; i < 3; i++)
        {
            // Starter i stands 8 out at an angle of (2i + 1) × 60 degrees, so Starter 1 is at (4,
            // 0, 6.93). Spawners stand 30 out at 0, 120 and 240 degrees, so Spawner 1 is at (30,
            // 0, 0).
            At(Make("Starter " + (i + 1), "Starter"), 8 * Math.Cos((2 * i + 1) * Math.PI / 3), 8 * Math.Sin((2 * i + 1) * Math.PI / 3));
            At(Make("Spawner " + (i + 1), "Spawner"), 30 * Math.Cos(2 * i * Math.PI / 3), 30 * Math.Sin(2 * i * Math.PI / 3));
        }
        GameObject[] nodes = new GameObject[8];
        for (int i = 0; i < nodes.Length; i++)
        {
            // Nodes are 45 degrees apart on a ring of radius 20.
            nodes[i] = At(Make("Node " + (i + 1), "Node"), 20 * Math.Cos(i * Math.PI / 4), 20 * Math.Sin(i * Math.PI / 4));
            nodes[i].AddComponent<Rigidbody>();
            nodes[i].AddComponent<BoxCollider>();
        }
        // Neighbours are set in a second loop because node i + 1 does not exist yet while the
        // first loop makes node i. Each node links to the nodes before and after it, wrapping
        // around: Node 1 links to Node 8 and Node 2. The testing flag is set only on the first
        // ground.
        for (int i = 0; i < nodes.Length; i++)
        {
            pointScript point = nodes[i].AddComponent<pointScript>();
            point.neighbours = new[] { nodes[(i + 7) % 8], nodes[(i + 1) % 8] };
            point.forTestingPurposes = ground == 1;
        }
        GameObject pauseBox = Make("Pause Box"), quitBox = Make("Quit Box");
        // Replay and Menu appear in both boxes, so a click on either works while one of the boxes
        // shows.
        foreach (string label in new[] { "Resume", "Replay", "Menu" })
            Button(label, pauseBox);
        foreach (string label in new[] { "Replay", "Menu", "Rate" })
            Button(label, quitBox);

        // The manager comes before the lion, so that it hides the template before the lion starts.
        GameObject manager = Make("Manager", "Manager");
        manager.AddComponent<gameEngineScript>().difficulty = 4;
        manager.AddComponent<idAssignerScript>();
        manager.AddComponent<scoreScript>().scoreText = Make("Score").AddComponent<Text>();
        inGameMenuScript game = manager.AddComponent<inGameMenuScript>();
        game.finalScore = Make("Final Score").AddComponent<Text>();
        // Only the camera made in Common carries the MainCamera tag, so this gets that camera and
        // not the end camera.
        game.pehlaCamera = GameObject.FindGameObjectWithTag("MainCamera");
        game.dusraCamera = endCamera;
        game.pauseBox = pauseBox;
        game.quitBox = quitBox;
        game.pauseButt = Button("Pause");
        game.player = player;
        game.scratches = Make("Scratches");
        game.victoryImage = Make("Victory Image");
        game.sound = Music();
        game.aids = aids;
        animatorScript tutorial = manager.AddComponent<animatorScript>();
        tutorial.rot = Make("Rotate Arrow", active: false);
        tutorial.mov = Make("Move Arrow", active: false);
        tutorial.zoom = Make("Zoom Arrow", active: false);
        tutorial.player = player;
        menu = game.buttFunc;

        // The lion starts 100 back along z, far outside the ring, so its box meets nothing there.
        GameObject lion = At(Make("Lion", "Janwar"), 0, -100);
        lion.AddComponent<Rigidbody>();
        lion.AddComponent<BoxCollider>();
        lion.AddComponent<Animation>();
        lion.AddComponent<AudioSource>();
        // The first ground gets the first AI script and the other grounds get the second, both
        // with the same speed and attack distance.
        if (ground == 1)
        {
            ArtificialIntelligenceScript ai = lion.AddComponent<ArtificialIntelligenceScript>();
            ai.speed = 0.1f;
            ai.attackDist = 6;
        }
        else
        {
            ArtificialIntelligenceScript2 ai = lion.AddComponent<ArtificialIntelligenceScript2>();
            ai.speed = 0.1f;
            ai.attackDist = 6;
        }
    }
}
