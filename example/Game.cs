// The start: plays the engine's part for the scene "Earth". Scene files are not written, so it
// builds the scene in code, then runs input lines "FRAMES Action[=value] ..." read from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// The only action names Read accepts; the hint lists them too.
    /// </summary>
    static readonly string[] actions = { "MoveHorizontal", "AimHorizontal", "AimVertical", "Jump", "Dig", "Interact", "Restart" };
    /// <summary>
    /// Set by BuildEarth on each scene load, so they point at the newest scene's objects, which
    /// Play and the tests read.
    /// </summary>
    public static ShovelKid Kid;
    public static Friend Friend;
    public static Tilemap Ground;

    public static void Main()
    {
        // Begin must come first, because Play reads Kid and Friend, which exist only once the
        // scene is built.
        Begin();
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Play(line));
    }

    public static void Begin()
    {
        // The builder is set before LoadScene because LoadScene clears the engine's objects and
        // then calls it.
        SceneManager.sceneBuilder = BuildEarth;
        SceneManager.LoadScene("Earth");
    }

    /// <summary>Runs one input line's frames with its actions held and answers the status line.</summary>
    public static string Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var held = new Dictionary<string, float>();
        // Example: "60 Dig AimVertical=-1" runs 60 frames with Dig=1 and AimVertical=-1. An empty
        // line, a negative or non-numeric count, or any bad word gives the hint. "0" runs no frame
        // and only reports.
        if (words.Length == 0 || !uint.TryParse(words[0], out uint frames) || !words.Skip(1).All(w => Read(w, held)))
            return "hint: FRAMES Action[=value] ..., e.g. 60 Dig AimVertical=-1; actions: " + string.Join(" ", actions);
        for (int i = 0; i < frames; i++)
        {
            // The same dictionary is passed every frame, so from the second frame on the stub
            // player's previous and current values match. A held button is therefore pressed at
            // most on a line's first frame, and not then if the previous line held it.
            ReInput.players.GetPlayer(0).SetActions(held);
            Engine.Frame();
        }
        var p = Kid.transform.position;
        string said = Friend.textFieldGO.activeSelf ? Friend.dialogTextField.text : "";
        // Invariant formatting keeps a dot as the decimal separator in any culture.
        return FormattableString.Invariant($"t={Time.time:0.00} kid=({p.x:0.00},{p.y:0.00}) milestone={ShovelKid.Accomplishment} flipped={ShovelKid.IsFlipped} rocket={ShovelKid.HasRocketPack} friend=\"{said}\"");
    }

    static bool Read(string word, Dictionary<string, float> held)
    {
        var parts = word.Split('=');
        float value = 1;
        // A word without a value means 1, and a repeated action keeps the last value. The entry is
        // stored even when the word fails, but Play then runs no frame.
        bool ok = actions.Contains(parts[0]) && parts.Length <= 2
            && (parts.Length == 1 || float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value));
        held[parts[0]] = value;
        return ok;
    }

    static void BuildEarth(string scene)
    {
        // Ground cells span x -10 to 9 and y -60 to -1, so the surface is at y = 0.
        Ground = new GameObject("Ground").AddComponent<Tilemap>();
        Ground.gameObject.AddComponent<TilemapCollider2D>();
        var tile = new TileBase();
        for (int x = -10; x < 10; x++)
            for (int y = -60; y < 0; y++)
                Ground.SetTile(new Vector3Int(x, y, 0), tile);

        var earth = new GameObject("Earth").transform;
        earth.gameObject.AddComponent<EarthFlipper>();
        // USA spans y 0 to -24, HELL -24 to -36 and CHINA -36 to -60, each 20 wide and centred on
        // x = 0.
        foreach (var (region, y, height) in new[] { (RegionADPEnum.USA, -12, 24), (RegionADPEnum.HELL, -30, 12), (RegionADPEnum.CHINA, -48, 24) })
            Box(region.ToString(), 0, y, 20, height, true, earth).AddComponent<RegionDetectionADP>().myRegion = region;
        var milestones = new[] { -1, -10, -24.5f, -30, -58.5f }; // BROKEGROUND to MADEITTOCHINA
        for (int i = 0; i < milestones.Length; i++)
            Box(((AccomplishmentEnum)i + 1).ToString(), 0, milestones[i], 20, 1, true).AddComponent<Accomplishment>().value = (AccomplishmentEnum)i + 1;

        var friend = Box("Friend", 2.5f, 0.5f, 1, 1, true);
        Friend = friend.AddComponent<Friend>();
        Friend.artSpriteRender = friend.AddComponent<SpriteRenderer>();
        Friend.textFieldGO = new GameObject("Speech");
        Friend.textFieldGO.transform.parent = friend.transform;
        Friend.dialogTextField = Friend.textFieldGO.AddComponent<Text>();
        Friend.wordsNOTHING = "Dig to China!";
        Friend.wordsGOTDOWNABIT = "Keep going!";
        Friend.wordsSAWHELL = "Hot down there?";

        // At 0.9 wide the kid fits a one-cell hole. Being solid, it falls from y 0.5 until its box
        // would reach the row at y -1.
        var kid = Box("Kid", 0.5f, 0.5f, 0.9f, 0.9f, false);
        kid.tag = "Player";
        kid.AddComponent<Rigidbody2D>();
        Kid = kid.AddComponent<ShovelKid>();
        Kid.moveForce = 500;
        Kid.jumpForce = 300;
        Kid.rocketForce = 1000;
        Kid.maxSpeed = 5;

        var tool = Box("DigTool", 0, 0, 0.01f, 0.01f, true);
        tool.AddComponent<Rigidbody2D>();
        Kid.currentDigTool = tool.AddComponent<DigTool>();
        Kid.currentDigTool.rate = 0.25f;
        Kid.currentDigTool.distanceTilDestroy = 1;
        // It is inactive, so this object gets no messages or physics, and Tools in the tests
        // counts only active ones.
        tool.SetActive(false);
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool isTrigger, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.transform.parent = parent;
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return go;
    }
}
