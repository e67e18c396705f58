// Does Unity's part for the game on the engine stand-in: builds the four scenes that the scripts name, as their scene
// files would, with blank placeholder art, and plays them from standard input, each line a frame of 1/30 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each input line is one frame of this length, so Time.time grows by 1/30 s per line. For
    /// example, "wait 0.05" runs two frames: 0.05 and then about 0.0167 are above 0, and the third
    /// check finds a negative value.
    /// </summary>
    const float Frame = 1 / 30f;

    static void Main()
    {
        // Registration must come before the first frame. LoadScene on the next line only records
        // the name, and Engine.Frame looks the builder up at the end of the frame that follows, so
        // the first input line builds Splash.
        Register();
        SceneManager.LoadScene("Splash");
        // hasQuit is checked before each read, so no line is read after Application.Quit; the end
        // of input also ends the loop.
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
            Play(line);
    }

    // "Horizontal=1 Player2X=1 Escape": one frame with those axes and keys; "": a frame with nothing; "wait 2.5": 2.5 s of those.
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Only exactly two words, the second a number, count as a wait. "wait x" or "wait 1
        // Escape" become an ordinary frame with those words as input, and a wait stops early once
        // the game quits.
        if (words is ["wait", var text] && float.TryParse(text, out var seconds))
            for (; seconds > 0 && !Application.hasQuit; seconds -= Frame)
                Engine.Frame(Frame);
        else
            Engine.Frame(Frame, words);
    }

    public static void Register()
    {
        // Each builder runs inside Engine.Frame while building is set, so AddComponent holds back
        // Awake. Set therefore fills the serialized fields first, and Awake runs across the whole
        // scene once it exists.
        Engine.Scenes["Splash"] = () =>
        {
            AddCamera(Vector3.zero, Vector3.forward);
            var splash = new GameObject("Splash");
            // A name that the component's class has no field for makes Field return null, and the
            // call then throws.
            Set(splash.AddComponent<Splash>(), "MenuSceneName", "MainMenu", "LoadMenuIn", 3f);
            splash.AddComponent<FadeSoundIn>();
        };
        Engine.Scenes["MainMenu"] = () =>
        {
            AddCamera(Vector3.zero, Vector3.forward);
            var menu = new GameObject("Players");
            Set(menu.AddComponent<NumPlayers>(), "DisplayObj", menu.AddComponent<Text>());
            menu.AddComponent<StartGameScript>();
            menu.AddComponent<QuitGame>();
            menu.AddComponent<ControllerInput>();
            // Prefab takes the line out of the scene list, so it is neither updated nor found and
            // its own components never get Awake; only copies made by Instantiate run.
            var line = Engine.Prefab(new GameObject("Instruction"));
            Set(line.AddComponent<Instructions>(), "tmpTxt", line.AddComponent<TextMesh>(), "TextMovement", Vector3.right * 2, "FirstDistance", 4f, "KillDistance", 6f);
            // HighscoreIndex 3 points at the fourth line, "best time".
            Set(new GameObject("Instructions").AddComponent<InstructionList>(), "InstructionLinePrefab", line, "timeBetweenInstructions", 2.5f,
                "StartPos", new Vector3(-4, 2, 10), "HighscoreIndex", 3, "SetLinesHere", new[] {
                    "Left and right: fewer or more players", "Any button: start",
                    "A red, B green, X blue, Y yellow: send your message to Earth", "best time", "Cancel: quit" });
        };
        Engine.Scenes["MainGame"] = () =>
        {
            // The camera sits 20 units along -x and looks along +x at the origin, where Earth is
            // placed.
            AddCamera(new Vector3(-20, 0, 0), Vector3.right);
            var earth = Add("Earth", null, Vector3.zero);
            earth.tag = "Earth";
            earth.AddComponent<SphereCollider>().radius = 3;
            // Moon and Mars are children of Orbits, so their offsets (0, 8, 0) and (0, 0, 13) are
            // measured from it at the origin.
            var sun = Add("Orbits", null, Vector3.zero);
            var moon = Add("Moon", sun, new Vector3(0, 8, 0));
            moon.AddComponent<SphereCollider>().radius = 1.5f;
            Set(moon.AddComponent<PlanetRotator>(), "PlanetSpeed", 10f);
            Add("Moon's face", moon, Vector3.zero).AddComponent<CameraAlignment>();
            var mars = Add("Mars", sun, new Vector3(0, 0, 13));
            mars.AddComponent<SphereCollider>().radius = 2;
            Set(mars.AddComponent<PlanetRotator>(), "PlanetSpeed", 6f, "PlanetRotationTime", 0.5f);

            var symbol = Engine.Prefab(Add("Symbol", null, Vector3.zero));
            symbol.AddComponent<Rigidbody>();
            symbol.AddComponent<MeshFilter>();
            symbol.AddComponent<Renderer>();
            symbol.AddComponent<SphereCollider>();
            symbol.AddComponent<SymbolMover>();
            // Material i takes colour i - 1, so the materials run red, green, blue, yellow in list
            // order, matching A, B, X, Y in the menu text.
            var colours = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
            var wardrobe = new GameObject("Symbol Wardrobe");
            Set(wardrobe.AddComponent<SymbolWardrobe>(), "SymbolPrefab", symbol,
                "_symbolMeshes", Enumerable.Range(1, 4).Select(i => new Mesh { name = "Symbol" + i }).ToList(),
                "_symbolMaterials", Enumerable.Range(1, 4).Select(i => new Material { name = "Symbol" + i, color = colours[i - 1] }).ToList(),
                "_symbolSuccessSFX", Enumerable.Range(1, 4).Select(i => new AudioClip { name = "Success" + i }).ToList(),
                "_symbolMistake", new AudioClip { name = "Mistake" }, "_symbolLost", new AudioClip { name = "Lost" },
                "_GamesAudioSource", wardrobe.AddComponent<AudioSource>());

            var players = new List<PlayerScript>();
            // All four players and panels are built whatever the chosen count. Each panel's four
            // slots sit 10, 20, 30 and 40 units along x from it.
            for (int id = 1; id <= 4; id++)
            {
                var panel = new GameObject("P" + id + " message");
                var slots = Enumerable.Range(1, 4).Select(i => Add("P" + id + " slot " + i, panel, Vector3.right * 10 * i).AddComponent<Image>()).ToList();
                var player = new GameObject("Player " + id);
                Add("Player " + id + " body", player, Vector3.zero).AddComponent<Renderer>();
                // Set returns its component, so the inner call fills SymbolUI and passes the
                // finished display to _playersUI.
                players.Add(Set(player.AddComponent<PlayerScript>(), "PlayerID", id, "_playersUI", Set(panel.AddComponent<MessageUIDisplay>(), "SymbolUI", slots)));
            }
            var message = new GameObject("Message");
            Set(message.AddComponent<TimedMessageManager>(), "messageText", message.AddComponent<Text>(), "panelImage", message.AddComponent<Image>());
            Set(new GameObject("Input Router").AddComponent<InputRouter>(), "Players", players);
        };
        Engine.Scenes["Credits"] = () => new GameObject("Credits").AddComponent<CreditCountdown>();
    }

    static void AddCamera(Vector3 position, Vector3 forward)
    {
        var camera = Add("Main Camera", null, position);
        // forward must not be parallel to up, or the cross product in LookRotation is zero; both
        // cameras here look horizontally.
        camera.transform.rotation = Quaternion.LookRotation(forward, Vector3.up);
        camera.AddComponent<Camera>();
    }

    static GameObject Add(string name, GameObject parent, Vector3 localPosition)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    // A serialized field, public or private, as a scene file sets it.
    public static FieldInfo Field(object component, string name) =>
        component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    /// <summary>
    /// fields alternates name and value, so its length must be even. The pairs are applied in
    /// order, and the component is returned for chaining.
    /// </summary>
    static T Set<T>(T component, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
            Field(component, (string)fields[i]).SetValue(component, fields[i + 1]);
        return component;
    }
}
