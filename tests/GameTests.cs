/*
 * Drives the game's scenes through text commands and checks their on-screen objects, saved
 * PlayerPrefs, time scale and printed ad and analytics lines. Each test loads a scene by index
 * with Engine.Load and then sends commands such as click, key, wait, drag, move and shoot through
 * Run. Engine.Frame steps single frames where a test needs finer control. The constructor resets
 * the shared static state before every test, and console output is captured so tests can check
 * what was printed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the example's own scenes and commands, from cleared PlayerPrefs.
public class GameTests {
    /// <summary>
    /// Holds everything written to the console during one test; xUnit builds a new instance per
    /// test, so each test starts with an empty writer.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Resets static state that every test shares: saved prefs, the ad flags, the time scale and
    /// the quit flag. Because this state is static, tests running in parallel would overwrite each
    /// other, which is why parallelization is turned off for the assembly.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Advertisement.isSupported = true;
        Advertisement.isInitialized = false;
        Time.timeScale = 1;
        Engine.quit = false;
        Scenes.Register();
        Console.SetOut(output);
    }

    /// <summary>
    /// Sends the commands in order, one call per command, so a later command sees the effects of
    /// earlier ones.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }

    /// <summary>
    /// Counts live lions by their scene tag, used as it stands.
    /// </summary>
    static GameObject[] Lions() { return GameObject.FindGameObjectsWithTag("Janwar"); }

    static Vector3 PlayerAt() { return Find("Player").transform.position; }

    [Fact]
    public void MainMenuTogglesSoundAndAsksBeforeQuitting()
    {
        Engine.Load(0);
        Run("click Sound On");
        Assert.False(Find("Sound On").activeSelf || Find("Music").activeSelf);
        Assert.True(Find("Sound Off").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        // Clicking Yes before Escape has opened the quit box must only report that the button is
        // not on screen.
        Run("click Yes", "key Escape");
        Assert.Contains("Yes is not on screen", output.ToString());
        Assert.True(Find("Quit Box").activeSelf);
        Run("click No");
        // Closing the quit box with No must leave an AdMob interstitial line as the very last
        // output.
        Assert.EndsWith("AdMob: an interstitial ad showed" + Environment.NewLine, output.ToString());
        Assert.False(Find("Quit Box").activeSelf);
        Run("click Rate", "key Escape", "click Yes");
        Assert.Contains("Open URL", output.ToString());
        Assert.True(Engine.quit);
        Engine.Load(0);
        Run("click Play");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectionOpensUnlockedLevelsAndStartsOne()
    {
        PlayerPrefs.SetInt("Locker", 3);
        Engine.Load(1);
        Assert.False(Find("Lock 3").activeSelf);
        Assert.True(Find("Lock 4").activeSelf);
        Run("wait 2");
        // With Locker at 3, the strip is expected to have slid to -800 after two seconds.
        Assert.Equal(-800, Find("Level Strip").transform.position.x);
        Run("click Level 3");
        // Level button 3 is expected to store Level 5 and Wave 3 before the hunting scene loads.
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Assert.Equal(3, PlayerPrefs.GetInt("Wave"));
        Assert.Equal("HuntingGround1", Application.loadedLevelName);
        Assert.Contains("AdMob: an interstitial ad showed", output.ToString());
        Engine.Load(1);
        Run("key Escape");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void DragMovesTheStripWithinItsClamp()
    {
        Engine.Load(1);
        Run("drag 900 300");
        // The strip starts at 0, so dragging from 900 to 300 moves it by -600. The next drag of
        // +1280 would carry it to 680, and the clamp holds it at 0.
        Assert.Equal(-600, Find("Level Strip").transform.position.x);
        Assert.True(Find("Background").transform.position.x < 0);
        Run("drag 0 1280");
        Assert.Equal(0, Find("Level Strip").transform.position.x);
    }

    [Fact]
    public void RoundPlacesThePlayerAndSpawnsLions()
    {
        Engine.Load(2);
        GameObject[] starters = GameObject.FindGameObjectsWithTag("Starter");
        Assert.Single(starters);
        Assert.Equal(starters[0].transform.position, PlayerAt());
        Assert.Empty(Lions());
        // The first lion appears shortly after 4 seconds and a second by about 8, so 4.1 and then
        // 8.1 seconds give one lion and then two.
        Run("wait 4.1");
        Assert.Single(Lions());
        Run("wait 4");
        Assert.Equal(2, Lions().Length);
    }

    [Fact]
    public void NodesAreNumberedTurnIntoTriggersAndHandLionsOn()
    {
        Engine.Load(2);
        GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");
        // Checks that the id stored on each node matches its index in the tag search order.
        Assert.Equal(7, nodes[7].GetComponent<pointScript>().id);
        Run("wait 3.1");
        Assert.True(nodes[0].GetComponent<BoxCollider>().isTrigger);
        Run("wait 5");
        GameObject lion = Lions()[0];
        Assert.True(lion.GetComponent<AudioSource>().isPlaying);
        Vector3 before = lion.transform.position;
        Run("wait 3");
        // A gap of more than 10 units after 3 seconds shows the lion has left its spawn point and
        // is heading on.
        Assert.True(Vector3.Distance(before, lion.transform.position) > 10);
    }

    [Fact]
    public void LionWalksTheNodesAndDiesToABullet()
    {
        Engine.Load(2);
        Run("wait 4.1");
        GameObject lion = Lions()[0];
        Assert.Contains(GameObject.FindGameObjectsWithTag("Spawner"), s => Vector3.Distance(s.transform.position, lion.transform.position) < 0.5f);
        Run("wait 3");
        Assert.True(lion.transform.position.magnitude < 21);
        Run("shoot");
        Assert.Equal("death", lion.GetComponent<Animation>().played);
        Assert.Equal(1, Find("Manager").GetComponent<scoreScript>().score);
        // A second bullet or the player touching the dying lion neither scores nor ends the game.
        GameObject bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        bullet.AddComponent<BoxCollider>();
        // The chained assignment puts the lion and the bullet on the player at once, so a single
        // frame produces both contacts.
        lion.transform.position = bullet.transform.position = PlayerAt();
        Engine.Frame();
        Assert.Equal(1, Find("Manager").GetComponent<scoreScript>().score);
        Assert.False(Find("Scratches").activeSelf);
        Run("wait 2.1");
        // A destroyed Unity object converts to false, so this checks the lion has been removed
        // within 2.1 seconds of dying.
        Assert.False(lion);
    }

    // The nodes whose box the lion enters, in order.
    static List<int> NodesReached(GameObject lion, int frames)
    {
        GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");
        List<int> reached = new List<int>();
        for (int frame = 0; frame < frames; frame++)
        {
            Engine.Frame();
            // FindIndex gives -1 when no node is within 1.5 units, so frames spent between nodes
            // record nothing.
            int at = Array.FindIndex(nodes, n => Vector3.Distance(n.transform.position, lion.transform.position) < 1.5f);
            // A node is added only when it differs from the last one recorded. Several frames
            // inside one box count once, and returning to that same node after a gap is not
            // recorded again.
            if (at >= 0 && (reached.Count == 0 || reached[reached.Count - 1] != at))
                reached.Add(at);
        }
        return reached;
    }

    /// <summary>
    /// Treats the eight nodes as a ring. For a=0 and b=7, (0-7+8)%8 is 1, so they are neighbours.
    /// For 3 and 5 both results are 6 and 2, so they are not, and a node is never its own
    /// neighbour.
    /// </summary>
    static bool Neighbours(int a, int b) { return (a - b + 8) % 8 == 1 || (b - a + 8) % 8 == 1; }

    [Fact]
    public void SecondLionWalksFromNodeToNeighbour()
    {
        Engine.Load(3);
        Run("wait 4.1");
        // 700 frames must yield at least three distinct node visits, and each visit must be next
        // to the one before it.
        List<int> reached = NodesReached(Lions()[0], 700);
        Assert.True(reached.Count >= 3);
        for (int i = 1; i < reached.Count; i++)
            Assert.True(Neighbours(reached[i - 1], reached[i]));
    }

    // Every node is more than a hop (15.3) from the player but the two nearest the starter.
    [Fact]
    public void SecondLionChasingTakesANeighbourWhileThePlayerIsFar()
    {
        Engine.Load(3);
        Run("wait 4.1");
        GameObject lion = Lions()[0];
        // Scaling the player's position by 1.4 gives a point on the same ray from the origin, 40%
        // further out. The lion is moved there to start the chase and then sent back to its spawn.
        Vector3 spawn = lion.transform.position, near = PlayerAt() * 1.4f;
        Run("move Lion(Clone) " + near.x + " 0 " + near.z, "move Lion(Clone) " + spawn.x + " 0 " + spawn.z);
        Assert.Equal("run", lion.GetComponent<Animation>().played);
        List<int> reached = NodesReached(lion, 200);
        Assert.True(reached.Count >= 2 && Neighbours(reached[0], reached[1]));
    }

    [Fact]
    public void QuotaWinsUnlocksAndEndsTheRound()
    {
        PlayerPrefs.SetInt("Level", 2);
        PlayerPrefs.SetInt("Wave", 1);
        Engine.Load(2);
        // Level 2 sets a quota of two lions, shown in the score text.
        Assert.Equal("Lions : 0/2", Find("Score").GetComponent<Text>().text);
        Run("wait 8.1", "shoot", "shoot");
        Assert.Equal("Lions : 2/2", Find("Score").GetComponent<Text>().text);
        Assert.Equal(2, PlayerPrefs.GetInt("Locker"));
        Assert.True(Find("Victory Image").activeSelf && Find("End Camera").activeSelf);
        Assert.Equal("Final Score : 2", Find("Final Score").GetComponent<Text>().text);
        Assert.False(Find("Quit Box").activeSelf);
        // The video ad, the quit box, the hidden player and a time scale of 0.0001 are expected
        // only after a further 1.5 seconds.
        Run("wait 1.5");
        Assert.Contains("Unity Ads: a video ad showed", output.ToString());
        Assert.True(Find("Quit Box").activeSelf);
        Assert.False(Find("Player").activeSelf);
        Assert.Equal(0.0001f, Time.timeScale);
    }

    [Fact]
    public void InGameMenuPausesResumesReplaysAndLeaves()
    {
        Engine.Load(2);
        Run("wait 5", "click Pause");
        Vector3 before = Lions()[0].transform.position;
        Run("wait 2");
        // While paused, the lion must not move over two seconds of waiting.
        Assert.Equal(before, Lions()[0].transform.position);
        Assert.False(Find("Player").activeSelf);
        Run("click Resume", "wait 1");
        Assert.True(Find("Player").activeSelf);
        Assert.NotEqual(before, Lions()[0].transform.position);
        Run("click Pause", "click Replay");
        // Replay must clear every lion and restore the time scale to 1.
        Assert.Empty(Lions());
        Assert.Equal(1, Time.timeScale);
        Run("click Pause", "click Menu");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void PlayerStaysWithinTheClampLimit()
    {
        Engine.Load(2);
        Run("wait 1.1");
        Vector3 start = PlayerAt();
        Run("move Player " + (start.x + 30) + " 0 " + start.z);
        // A 30-unit move is expected to leave the player only 10 units along x, compared to three
        // decimal places.
        Assert.Equal(start.x + 10, PlayerAt().x, 3);
    }

    [Fact]
    public void TutorialShowsOnTheFirstLaunchOnly()
    {
        Engine.Load(2);
        Assert.True(Find("Rotate Arrow").activeSelf);
        // The move arrow is expected between 2.4 and 2.6 seconds, the zoom arrow by 5.1, and no
        // arrow by 9.1.
        Run("wait 2.4");
        Assert.False(Find("Move Arrow").activeSelf);
        Run("wait 0.2");
        Assert.True(Find("Move Arrow").activeSelf);
        Run("wait 2.5");
        Assert.True(Find("Zoom Arrow").activeSelf);
        Run("wait 4");
        Assert.False(Find("Rotate Arrow").activeSelf || Find("Move Arrow").activeSelf || Find("Zoom Arrow").activeSelf);
        // PlayerPrefs are cleared only in the constructor, so this second load sees what the first
        // run saved and shows no tutorial.
        Engine.Load(2);
        Assert.False(Find("Rotate Arrow").activeSelf);
    }

    [Fact]
    public void AdsShowVideoWhenReadyElseAdMob()
    {
        Engine.Load(0);
        adsManagerScript ads = Find("Ads").GetComponent<adsManagerScript>();
        ads.unityVideoAds();
        Assert.EndsWith("Unity Ads: a video ad showed" + Environment.NewLine, output.ToString());
        // With ads not initialized, the video request is expected to fall back to AdMob, so two
        // AdMob lines end the output.
        Advertisement.isInitialized = false;
        ads.unityVideoAds();
        ads.admobADS();
        string shown = "AdMob: an interstitial ad showed" + Environment.NewLine;
        Assert.EndsWith(shown + shown, output.ToString());
        Advertisement.isSupported = false;
        Engine.Load(0);
        Assert.Contains("Platform not supported", output.ToString());
        Assert.False(Advertisement.isInitialized);
    }

    [Fact]
    public void AnalyticsLogsTheLoadedScene()
    {
        Engine.Load(1);
        Assert.Contains("Analytics: screen LevelSelection", output.ToString());
    }

    [Fact]
    public void ReplayingALowerLevelUnlocksNothing()
    {
        PlayerPrefs.SetInt("Locker", 3);
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("Wave", 1);
        Engine.Load(2);
        Run("wait 4.1", "shoot");
        Assert.True(Find("Victory Image").activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("Locker"));
    }

    [Fact]
    public void LiveLionsNeverExceedTheCap()
    {
        Engine.Load(2);
        // With difficulty set to 0.1, the live lion count must never pass five in 300 frames and
        // must reach exactly five.
        Find("Manager").GetComponent<gameEngineScript>().difficulty = 0.1f;
        for (int frame = 0; frame < 300; frame++)
        {
            Engine.Frame();
            Assert.True(Lions().Length <= 5);
        }
        Assert.Equal(5, Lions().Length);
    }

    [Fact]
    public void LionPatrolsUntilThePlayerIsNearThenChasesAndEndsTheRound()
    {
        Engine.Load(2);
        Run("wait 6");
        GameObject lion = Lions()[0];
        // A null played name means no animation has started while the lion patrols.
        Assert.Null(lion.GetComponent<Animation>().played);
        Vector3 near = PlayerAt() * 1.4f;
        Run("move Lion(Clone) " + near.x + " 0 " + near.z);
        Assert.Equal("run", lion.GetComponent<Animation>().played);
        Run("wait 20");
        Assert.True(Find("Scratches").activeSelf && Find("Quit Box").activeSelf);
        Assert.Equal("Final Score : 0", Find("Final Score").GetComponent<Text>().text);
    }

    [Fact]
    public void LockedLevelButtonDoesNothing()
    {
        Engine.Load(1);
        Run("click Level 2");
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        // Prefs were cleared in the constructor, so any Wave key could only come from this click.
        Assert.False(PlayerPrefs.HasKey("Wave"));
        Assert.DoesNotContain("AdMob", output.ToString());
    }
}
