/*
 * Starts every scenario from a clean engine: xUnit builds a new GameTests for each test, and the
 * constructor resets the engine's static state and registers the scene builders again. The tests
 * then feed input lines through Game.Play, just as the console host does. Everything the engine
 * prints goes to a StringWriter, so a test checks printed lines such as "scene MainGame" or "sound
 * Mistake". It also reads the scripts' private fields through Game.Field. Because that engine
 * state is static and shared, the assembly attribute below turns off parallel runs; Round builds
 * on Load, and Win builds on Message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes on the engine stand-in as a player does, then reads what the scripts left.
public class GameTests
{
    /// <summary>
    /// Collects every Engine.Print line, each prefixed with the time, so assertions use Contains or
    /// EndsWith rather than whole-output equality.
    /// </summary>
    readonly StringWriter screen = new StringWriter();

    public GameTests()
    {
        // Clears objects, pending Invokes, contacts, the clock and the quit flag, and sets the
        // volume back to 1, so an earlier test leaves nothing in the engine.
        Engine.Reset();
        Game.Register();
        Console.SetOut(screen);
    }

    /// <summary>
    /// Each string is one Game.Play line, so Play("", "") is two frames of 1/30 s and "wait 1" is
    /// about 30 frames.
    /// </summary>
    static void Play(params string[] lines) => Array.ForEach(lines, Game.Play);
    /// <summary>
    /// Reads a field by its exact name, public or private; a wrong name makes Game.Field return
    /// null and GetValue throw.
    /// </summary>
    static T Get<T>(object component, string field) => (T)Game.Field(component, field).GetValue(component);
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    static void Load(string scene)
    {
        // LoadScene only records the name. The first frame builds the scene at its end and calls
        // Awake, and the second runs Start and the first Update.
        SceneManager.LoadScene(scene);
        Play("", "");
    }

    // A round of the given number of players, with the planets taken out of the way.
    static List<PlayerScript> Round(int players)
    {
        Singleton.SI.NumPlayers = players;
        Load("MainGame");
        // Destroy takes effect at once here, so each Find returns the next remaining
        // PlanetRotator. Destroying its object also marks its children, and the loop ends when
        // Find gives null.
        while (Find<PlanetRotator>() != null)
            UnityEngine.Object.Destroy(Find<PlanetRotator>().gameObject);
        // The router's list holds all four players in ID order 1 to 4, whatever the count.
        return Get<List<PlayerScript>>(Find<InputRouter>(), "Players");
    }

    static List<Image> Slots(PlayerScript player) => Get<List<Image>>(Get<MessageUIDisplay>(player, "_playersUI"), "SymbolUI");

    static List<Material> Materials() => Get<List<Material>>(Find<SymbolWardrobe>(), "_symbolMaterials");

    // The buttons that send a player's message, read from its panel's colours.
    static string Message(PlayerScript player)
    {
        var materials = Materials();
        // Each slot maps to the index of the material with exactly its colour, and that index
        // picks a letter: a slot coloured (0, 0, 1) matches the third material and gives X. A slot
        // that matches no material, such as a grey one, makes FindIndex give -1 and the indexing
        // throw, so this reads only untouched messages.
        return string.Concat(Slots(player).Select(slot => "ABXY"[materials.FindIndex(m => m.color.Equals(slot.color))]));
    }

    /// <summary>
    /// Holds the button for one frame, then waits one second, which these tests take as long enough
    /// for the symbol's outcome to print.
    /// </summary>
    static void Send(char button) => Play("Player1" + button + "=1", "wait 1");

    /// <summary>
    /// Always presses Player 1's buttons, so it fits only player 1. It waits half a second between
    /// presses, then waits up to 30 more empty frames for messageText to fill, and it returns the
    /// Text even if that stays empty.
    /// </summary>
    static Text Win(PlayerScript player)
    {
        var text = Get<Text>(Find<TimedMessageManager>(), "messageText");
        foreach (var button in Message(player))
            Play("Player1" + button + "=1", "wait 0.5");
        for (int frame = 0; frame < 30 && text.text == ""; ++frame)
            Play("");
        return text;
    }

    [Fact]
    public void SplashFadesTheSoundInThenLoadsTheMenu()
    {
        Load("Splash");
        // Load has run two frames, so this is about 0.07 s into the splash.
        Assert.InRange(AudioListener.volume, 0, 0.05f);
        Play("wait 1");
        Assert.InRange(AudioListener.volume, 0.45f, 0.55f);
        Play("wait 1.2");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Find<FadeSoundIn>() == null);
        // At about 2.27 s (two frames, plus 1 s, plus 1.2 s) the menu is not yet loaded; Game set
        // LoadMenuIn to 3 s, and the next second passes that.
        Assert.DoesNotContain("scene MainMenu", screen.ToString());
        Play("wait 1");
        Assert.Contains("scene MainMenu", screen.ToString());
    }

    [Fact]
    public void MenuCountsPlayersOneStepPerDelayWithinOneToFourAndKeepsTheCount()
    {
        Load("MainMenu");
        var shown = Get<Text>(Find<NumPlayers>(), "DisplayObj");
        Assert.Equal("4", shown.text);
        // Three frames of -1 in a row move the count from 4 only to 3. The 90 frames, 3 s, that
        // follow are enough to reach the floor of 1.
        Play("Horizontal=-1", "Horizontal=-1", "Horizontal=-1");
        Assert.Equal("3", shown.text);
        Play(Enumerable.Repeat("Horizontal=-1", 90).ToArray());
        Assert.Equal("1", shown.text);
        Play("wait 0.5", "Horizontal=1", "Horizontal=1", "Horizontal=1");
        Assert.Equal("2", shown.text);
        Play(Enumerable.Repeat("Horizontal=1", 90).ToArray());
        Assert.Equal("4", shown.text);
        // Two steps down, each after a pause, give 2. The round is then started and left with
        // Escape, and the new menu's NumPlayers still shows 2.
        Play("wait 0.5", "Horizontal=-1", "wait 0.5", "Horizontal=-1", "AnyButton=1", "", "Escape", "");
        Assert.Equal("2", Get<Text>(Find<NumPlayers>(), "DisplayObj").text);
    }

    [Fact]
    public void AnyButtonStartsTheGame()
    {
        Load("MainMenu");
        Play("AnyButton=1", "");
        Assert.Contains("scene MainGame", screen.ToString());
        Assert.NotNull(Find<PlayerScript>());
    }

    [Fact]
    public void CancelShowsTheCreditsThatQuitFiveSecondsLater()
    {
        Load("MainMenu");
        // Just under 5 s of credits have passed here, and another 0.2 s passes 5 s and quits.
        Play("Cancel=1", "wait 4.9");
        Assert.Contains("scene Credits", screen.ToString());
        Assert.False(Application.hasQuit);
        Play("wait 0.2");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void InstructionsComeRoundOneAfterAnotherAndSlideInThenDropAway()
    {
        Load("MainMenu");
        var list = Find<InstructionList>();
        var lines = Get<string[]>(list, "SetLinesHere");
        Assert.Equal("No times recorded yet", lines[Get<int>(list, "HighscoreIndex")]);
        // 2.6 s is past the 2.5 s timeBetweenInstructions that Game sets, so the first line is
        // showing.
        Play("wait 2.6");
        var line = Find<Instructions>();
        var start = line.transform.position;
        Play("wait 1");
        Assert.True(line.transform.position.x > start.x + 2 && line.transform.position.y == start.y);
        Play("wait 1");
        Assert.True(line.transform.position.y < start.y);
        // Five lines at 2.5 s each make 12.5 s, and by then the first copy is gone.
        Play("wait " + 2.5 * lines.Length);
        Assert.True(line == null);
        // Each TextMesh change prints "name: text", and copies are named "Instruction(Clone)".
        // Splitting at the first ": " keeps a line that holds a colon whole, and the expected
        // order ends with the first line again, so the list starts over.
        var shown = screen.ToString().Split('\n').Where(l => l.Contains("Instruction(Clone): ")).Select(l => l.Split(": ", 2)[1]);
        Assert.Equal(lines.Append(lines[0]), shown);

        Singleton.SI.Highscore = 7.04f;
        Load("MainMenu");
        // 7.04 is shown with one decimal. The index is read from the earlier list, whose fields
        // stay readable after it was destroyed.
        Assert.Equal("Best Time: 7.0", Get<string[]>(Find<InstructionList>(), "SetLinesHere")[Get<int>(list, "HighscoreIndex")]);
    }

    [Fact]
    public void RoundGivesEachPlayerAMessageWithNoSymbolTwiceInARowAndStandsThemAtTheCorners()
    {
        // The pattern (.)\1 matches any letter followed by itself, as in ABBX, and five rounds
        // give the random messages several chances to break the rule.
        for (int round = 0; round < 5; ++round)
            foreach (var player in Round(4))
                Assert.DoesNotMatch("(.)\\1", Message(player));

        var players = Round(2);
        var materials = Materials();
        var corners = new List<(float, float)>();
        foreach (var player in players)
        {
            var at = player.transform.position;
            // The signs of y and z name a corner, so four distinct pairs across all four players
            // mean each stands at a different corner.
            corners.Add((Math.Sign(at.y), Math.Sign(at.z)));
            Assert.Equal(0, at.x);
            // rotation * forward plus the unit direction to the player comes to zero only if the
            // player faces the origin. For a player at (0, 5, 5), that facing is about (0, -0.707,
            // -0.707).
            Assert.InRange((player.transform.rotation * Vector3.forward + at.normalized).magnitude, 0, 1e-4f);
            Assert.Equal(materials[player.PlayerID - 1], player.transform.GetChild(0).GetComponent<Renderer>().material);
            // In a two-player round, players 3 and 4 and their panels are inactive.
            Assert.Equal(player.PlayerID <= 2, player.gameObject.activeSelf);
            Assert.Equal(player.PlayerID <= 2, Get<MessageUIDisplay>(player, "_playersUI").gameObject.activeSelf);
        }
        Assert.Equal(4, corners.Distinct().Count());
        var slots = Slots(players[0]);
        Assert.Equal(4, slots.Count);
        // The slots end 5 apart in local y, though Game placed them 10 apart along x.
        Assert.Equal(5, slots[0].transform.localPosition.y - slots[1].transform.localPosition.y);
    }

    [Fact]
    public void FireSendsTheButtonsSymbolThenReloadsWhileThePlayerTilts()
    {
        var player = Round(2)[0];
        var upright = player.transform.rotation;
        // X is the third button, so the symbol takes the mesh and material named Symbol3.
        Play("Player1X=1");
        var symbol = Find<SymbolMover>();
        Assert.Equal("Symbol3", symbol.GetComponent<MeshFilter>().mesh.name);
        Assert.Equal("Symbol3", symbol.GetComponent<Renderer>().material.name);
        Assert.InRange((symbol.transform.position - player.transform.position).magnitude, 0, 0.5f);
        Play("Player1A=1", "wait 0.3");
        Assert.NotEqual(upright, player.transform.rotation);
        Play("Player1A=1", "wait 1", "Player1B=1", "wait 1", "Player3A=1");
        Assert.Equal(2, screen.ToString().Split("sound ").Length - 1);
        Assert.True(Find<SymbolMover>() == null);
    }

    [Fact]
    public void SymbolsReachingEarthMoveThePanelOnOnlyWhenRightAndOthersAreLost()
    {
        var player = Round(1)[0];
        var message = Message(player);
        var slots = Slots(player);
        var first = slots[0].color;
        // Picks the first button in ABXY that differs from the message's first, so this send is
        // always wrong.
        Send("ABXY".First(b => b != message[0]));
        Assert.EndsWith("sound Mistake", screen.ToString().Trim());
        Assert.Equal(first, slots[0].color);
        Assert.True(Find<SymbolMover>() == null);

        Send(message[0]);
        // Success clips are numbered by button, so X gives Success3.
        Assert.Contains("sound Success" + ("ABXY".IndexOf(message[0]) + 1), screen.ToString());
        Assert.Equal(Color.grey, slots[0].color);
        Assert.Equal(5, slots[1].transform.localPosition.y - slots[2].transform.localPosition.y);

        var planet = new GameObject("Planet");
        planet.AddComponent<SphereCollider>().radius = 2;
        // A planet of radius 2, halfway between the player and Earth at the origin, stands in the
        // symbol's path.
        planet.transform.position = player.transform.position * 0.5f;
        Send(message[1]);
        Assert.EndsWith("sound Lost", screen.ToString().Trim());
        Assert.NotEqual(Color.grey, slots[1].color);
        Assert.True(Find<SymbolMover>() == null);
    }

    [Fact]
    public void FirstCompleteMessageWinsSetsTheBestTimeAndGoesBackToTheMenu()
    {
        var text = Win(Round(1)[0]);
        var panel = Get<Image>(Find<TimedMessageManager>(), "panelImage");
        Assert.Equal("Player 1 got their message through first!!", text.text);
        Assert.True(panel.enabled);
        var best = Singleton.SI.Highscore;
        Assert.True(best > 0);
        // The win text holds until just under 2 s and has changed by 2.1 s. Two more seconds clear
        // it and hide the panel, and the menu loads within the next half second.
        Play("wait 1.9");
        Assert.Equal("Player 1 got their message through first!!", text.text);
        Play("wait 0.2");
        Assert.Equal("They've made a new Highscore!!\n" + best.ToString("N1"), text.text);
        Play("wait 2");
        Assert.Equal("", text.text);
        Assert.False(panel.enabled);
        Assert.DoesNotContain("scene MainMenu", screen.ToString());
        Play("wait 0.5");
        Assert.Contains("scene MainMenu", screen.ToString());
    }

    [Fact]
    public void BestTimeOnlyImproves()
    {
        Singleton.SI.Highscore = 0.5f;
        // The test expects this larger value to leave 0.5 in place.
        Singleton.SI.Highscore = 9;
        Win(Round(1)[0]);
        Play("wait 2.5");
        Assert.DoesNotContain("Highscore", screen.ToString());
        Assert.Equal(0.5f, Singleton.SI.Highscore);
        Assert.Contains("scene MainMenu", screen.ToString());
    }

    [Fact]
    public void EscapeLeavesTheGame()
    {
        Round(1);
        Play("Escape", "");
        Assert.Contains("scene MainMenu", screen.ToString());
    }

    [Fact]
    public void PlanetsOrbitAndSpinWhileCameraAlignmentKeepsItsRotation()
    {
        Load("MainGame");
        var planet = Find<PlanetRotator>().transform;
        var face = Find<CameraAlignment>().transform;
        var (from, spin, facing) = (planet.localPosition, planet.localRotation, face.rotation);
        Play("wait 1");
        // A distance from the parent that changes by at most 0.001, while the planet moves more
        // than 1, means it circles its parent.
        Assert.InRange(planet.localPosition.magnitude - from.magnitude, -1e-3f, 1e-3f);
        Assert.True((planet.localPosition - from).magnitude > 1);
        Assert.NotEqual(spin, planet.localRotation);
        // The absolute dot product of two unit quaternions is 1 when they give the same rotation;
        // taking the absolute value covers q and -q, which rotate alike.
        Assert.InRange(Math.Abs(face.rotation.x * facing.x + face.rotation.y * facing.y + face.rotation.z * facing.z + face.rotation.w * facing.w), 1 - 1e-4f, 1);
    }
}
