// The console host: the engine's host part. It gives the engine the build list, builds each scene's
// objects when it loads (what the engine's scene files would hold), feeds typed keys and button
// clicks a line at a time, steps frames and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Shows the title scene, then runs each input line and shows the screen again. It stops at the
    /// end of input, or once a script sets Engine.quit.
    /// </summary>
    static void Main()
    {
        Open("TitleScene");
        Show();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null; Show())
        {
            Do(line);
        }
    }

    public static void Open(string scene)
    {
        // The order gives each scene its build index, so LoadScene(1) and LoadScene("GamePlay")
        // pick the same scene. The scene passed in must be one of these names.
        Engine.scenes = new[] { "TitleScene", "GamePlay", "GamePlay2", "GamePlay3", "Credits", "GameOver", "GameOver2",
            "GameOver3", "Tutorial", "Settings", "WinScreen1", "WinScreen2" };
        // Load clears the old scene's objects before calling Build, so whatever Build creates is
        // the whole new scene.
        Engine.buildScene = Build;
        Engine.Load(Array.IndexOf(Engine.scenes, scene));
    }

    // Key names pressed and held for one frame, or for N frames with *N, then released; or
    // "click Method [number]", then one frame.
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        // Clearing lastKeys too makes every key on the line count as newly pressed on its first
        // frame. Each frame copies keys into lastKeys, so later frames of a *N run see the key as
        // held. For example, "Space *3" gives GetKeyDown(Space) true on frame 1 only.
        Engine.keys.Clear();
        Engine.lastKeys.Clear();
        if (words.Length > 0 && words[0] == "click")
        {
            // The click runs at once, before the line's single frame. Any words after the method
            // name become its arguments.
            Click(words.Length > 1 ? words[1] : "", words.Skip(2).ToArray());
        }
        else foreach (var w in words)
        {
            // A later *N overrides an earlier one. A failed parse such as "*x" leaves frames at 0,
            // so no frame runs. IsDefined turns away numeric words like "7" that TryParse alone
            // would accept.
            if (w.StartsWith("*")) int.TryParse(w.Substring(1), out frames);
            else if (Enum.TryParse(w, out KeyCode key) && Enum.IsDefined(key)) Engine.keys.Add(key);
            else Console.WriteLine("unknown key " + w);
        }
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame();
        }
    }

    static void Click(string method, string[] number)
    {
        // Objects are searched in scene order, and the first behaviour with a public method of
        // that name is used. Build creates "buttons" first, so fartloader's methods win.
        foreach (var b in Engine.Active().OfType<MonoBehaviour>())
        {
            var m = b.GetType().GetMethod(method);
            if (m == null) continue;
            // Each argument is parsed as an invariant-culture float, so "0.25" works in any
            // locale. The count must match the method's parameters, or Invoke throws.
            m.Invoke(b, number.Select(n => (object)float.Parse(n, CultureInfo.InvariantCulture)).ToArray());
            return;
        }
        Console.WriteLine("no button " + method);
    }

    static void Show()
    {
        Console.WriteLine($"== {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}");
        foreach (var c in Engine.Active())
        {
            var at = $"({c.transform.position.x:0.00}, {c.transform.position.y:0.00})";
            Console.Write(c switch
            {
                Text t => $"  text: {t.text}\n",
                littleman => $"  greenie at {at}\n",
                PauseMenu m => $"  pause menu shows: {m.pauseMenuUI.activeSelf}\n",
                tutorial t => $"  tutorial shows: {t.tutorialUI.activeSelf}\n",
                Volume => $"  music volume: {c.GetComponent<AudioSource>().volume}\n",
                PlayerMove m => $"  player at {at} facing {c.transform.eulerAngles.z}, Speed {m.animator.GetFloat("Speed")}, IsSwinging {m.animator.GetBool("IsSwinging")}\n",
                _ => ""
            });
        }
    }

    // What each scene holds, with the fields the engine's inspector would set.
    static void Build(string scene)
    {
        // Every scene gets the button handler, so a click works in any scene.
        new GameObject("buttons").AddComponent<fartloader>();
        if (scene == "TitleScene")
        {
            var music = new GameObject("music");
            music.AddComponent<AudioSource>();
            music.AddComponent<Volume>();
        }
        // Names starting with GamePlay cover the three levels. Every other scene stops here, with
        // only the buttons, plus the music on the title.
        if (!scene.StartsWith("GamePlay") && scene != "Tutorial") return;
        new GameObject("GameController") { tag = "GameController" }.AddComponent<GameController>().greeniesLeft = new GameObject("count").AddComponent<Text>();
        var noises = new GameObject("noises");
        noises.AddComponent<AudioSource>();
        var player = Body("player", "Player Tag", 0, 0, 0.5f);
        var move = player.AddComponent<PlayerMove>();
        move.animator = player.AddComponent<Animator>();
        // PlayNoises sits with the AudioSource on "noises", so each sound is printed as "noises
        // plays" followed by the clip name.
        move.theSounds = noises.AddComponent<PlayNoises>();
        (move.pressW, move.pressS, move.pressD, move.pressA) = (KeyCode.W, KeyCode.S, KeyCode.D, KeyCode.A);
        (move.pressUp, move.pressDown, move.pressRight, move.pressLeft) = (KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.LeftArrow);
        var camera = new GameObject("camera");
        // The camera starts 10 units behind the player at the origin; this is the offset the
        // camera test expects to stay the same.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<camerafollow>().littleman = player;
        new GameObject("timer").AddComponent<Timer>().timeText = new GameObject("time").AddComponent<Text>();
        new GameObject("pause").AddComponent<PauseMenu>().pauseMenuUI = Panel("pause menu");
        Greenie(6, 0);
        Greenie(-6, 4);
        Greenie(0, -6);
        // The fourth greenie becomes the spawner's prefab. Once taken out of Engine.objects, it
        // gets no messages or collisions and is never shown.
        var prefab = Greenie(-6, -4);
        Engine.objects.Remove(prefab);
        new GameObject("spawner").AddComponent<lewspawn>().lewprefabVar = prefab;
        Body("rock", "bonk", 9, 7, 1);
        Body("rock", "bonk", -9, 8, 1);
        Body("rock", "bonk", 7, -9, 1);
        if (scene != "Tutorial") return;
        var help = new GameObject("tutorial").AddComponent<tutorial>();
        help.tutorialUI = Panel("tutorial overlay");
        help.activateTutorial = KeyCode.T;
    }

    /// <summary>
    /// A greenie has two circles. The solid one, of radius 0.3, collides with the player's 0.5 once
    /// the centres are within 0.8. The trigger, of radius 2, reports OnTriggerStay2D while the
    /// player is within 2.5.
    /// </summary>
    static GameObject Greenie(float x, float y)
    {
        var greenie = Body("greenie", "greenie", x, y, 0.3f);
        greenie.AddComponent<littleman>();
        greenie.AddComponent<littlemanmove>();
        var range = greenie.AddComponent<Collider2D>();
        range.radius = 2;
        range.isTrigger = true;
        return greenie;
    }

    static GameObject Body(string name, string tag, float x, float y, float radius)
    {
        var body = new GameObject(name) { tag = tag };
        body.transform.position = new Vector3(x, y, 0);
        body.AddComponent<Collider2D>().radius = radius;
        return body;
    }

    static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        // Panels start hidden, and as inactive objects their components get no messages until
        // SetActive(true) is called.
        panel.SetActive(false);
        return panel;
    }
}
