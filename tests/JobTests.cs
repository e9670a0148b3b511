/*
 * Drives the game's scripts through the console host. Each test resets the scripts' static flags
 * and the clock, opens a scene with Program.Open, feeds lines through Program.Do, and then checks
 * positions, animator parameters, UI text or the active scene. Each frame is 0.02 s of scaled
 * time, so 50 frames make one second. A scene load asked for during a frame happens at the end of
 * that frame. The helpers read Engine.objects directly, so they also see objects that are
 * inactive.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job, through the host's scenes and the stand-in's frames. The scripts keep static
// state, so all tests stay in this one class, which xunit runs one test at a time.
public class JobTests
{
    static string Scene => SceneManager.GetActiveScene().name;
    static GameObject Player => GameObject.FindWithTag("Player Tag");
    static Animator Animator => Player.GetComponent<Animator>();
    static float Facing => Player.transform.eulerAngles.z;
    static GameObject[] Greenies => Engine.objects.Where(o => o.tag == "greenie").ToArray();
    /// <summary>
    /// Takes the first object in scene order that has a T, active or not, and throws if none has
    /// one.
    /// </summary>
    static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    // A freshly loaded scene, with the static state that a new start has.
    static void Open(string scene)
    {
        // One chained assignment sets all four flags to false. Time.time restarts at 0 because
        // waits are stored as absolute times.
        PauseMenu.GameIsPaused = tutorial.TutorialIsOn = PlayerMove.shiftPressed = Engine.quit = false;
        Time.timeScale = 1;
        Time.time = 0;
        Program.Open(scene);
    }

    static void Do(params string[] lines) => Array.ForEach(lines, Program.Do);

    /// <summary>
    /// Putting the player's centre on a greenie makes their solid circles overlap, so the next
    /// frame's physics sends the collision.
    /// </summary>
    static void CatchAll(GameObject[] greenies)
    {
        foreach (var greenie in greenies)
        {
            Player.transform.position = greenie.transform.position;
            Do("");
        }
    }

    [Fact]
    public void WalkMovesByAxesStepAndVelocity()
    {
        Open("GamePlay");
        Do("RightArrow *3"); // velocity applies from the next step: 0, then 10, 10
        // Two moving steps at 10 units a second, 0.02 s each, give 0.4.
        Assert.Equal(0.4f, Player.transform.position.x, 0.001f);
        Assert.Equal(10, Animator.GetFloat("Speed"));
        Do("W LeftShift *2");
        Assert.Equal(0.3f, Player.transform.position.y, 0.001f);
        Assert.Equal(5, Animator.GetFloat("Speed"));
        // An empty line releases every key, so the speed parameter drops to 0.
        Do("");
        Assert.Equal(0, Animator.GetFloat("Speed"));
    }

    [Fact]
    public void FaceSnapsToTheKeysDirectionButNotWhilePaused()
    {
        Open("GamePlay");
        // Each angle is the z turn that points the player's up along the key's direction, with -90
        // being right.
        foreach (var (key, angle) in new[] { ("D", -90f), ("UpArrow", 0f), ("A", 90f), ("DownArrow", 180f) })
        {
            Do(key);
            Assert.Equal(angle, Facing);
        }
        // Escape pauses first, so the later D leaves the facing at 180 from DownArrow.
        Do("Escape", "D");
        Assert.Equal(180f, Facing);
    }

    [Fact]
    public void SwingLasts088Seconds()
    {
        Open("GamePlay");
        // Space's frame and 43 more make 44 frames, or 0.88 s, with the swing still on. Three more
        // frames pass its end.
        Do("Space", "*43");
        Assert.True(Animator.GetBool("IsSwinging"));
        Do("*3");
        Assert.False(Animator.GetBool("IsSwinging"));
    }

    [Fact]
    public void GreeniesWanderTurnAtBonksAndEvery3SecondsAndFleeThePlayer()
    {
        Open("GamePlay");
        // The first frame runs every Start, so the greenie has its speed and heading before its
        // position is taken.
        Do("");
        var greenie = Greenies[0];
        var move = greenie.GetComponent<littlemanmove>();
        var start = greenie.transform.position;
        Do("");
        Assert.Equal(start.x + move.movementSpeed.x * 0.02f, greenie.transform.position.x, 0.0001f);
        Assert.Equal(start.y + move.movementSpeed.y * 0.02f, greenie.transform.position.y, 0.0001f);
        var heading = move.newDirection;
        // Dropping the greenie on a rock overlaps two solid circles, so the greenie gets
        // OnCollisionEnter2D and turns.
        greenie.transform.position = GameObject.FindWithTag("bonk").transform.position;
        Do("");
        Assert.NotEqual(heading, move.newDirection);
        heading = move.newDirection;
        // 140 frames are 2.8 s, with no turn. Ten more reach 3 s, and the heading changes.
        Do("*140");
        Assert.Equal(heading, move.newDirection);
        Do("*10");
        Assert.NotEqual(heading, move.newDirection);
        // A greenie 1.5 from the player is inside the 2.5 trigger reach, so it flees, and one
        // frame carries it past 1.6.
        greenie.transform.position = new Vector3(1.5f, 0, 0);
        Do("");
        Assert.True(greenie.transform.position.x > 1.6f);
    }

    [Fact]
    public void SneakingPlayerIsNotFledFrom()
    {
        Open("GamePlay");
        // Shift is held for two frames first, so it is already down when the greenie is placed.
        Do("LeftShift *2");
        Greenies[0].transform.position = new Vector3(1.5f, 0, 0);
        Do("LeftShift");
        Assert.True(Greenies[0].transform.position.x < 1.55f);
    }

    [Fact]
    public void CatchingAGreenieRemovesItAndPlaysANoise()
    {
        Open("GamePlay");
        Do("");
        var screen = Console.Out;
        var heard = new StringWriter();
        Console.SetOut(heard);
        CatchAll(Greenies.Take(2).ToArray());
        Console.SetOut(screen);
        // Four greenies were in the scene after the first frame, and two are caught.
        Assert.Equal(2, Greenies.Length);
        Assert.Equal(2, Find<GameController>().numberOfGreenies);
        Assert.Equal(2, Regex.Matches(heard.ToString(), @"noises plays hehoo\d").Count);
    }

    [Theory]
    [InlineData("GamePlay", "WinScreen1")]
    [InlineData("GamePlay2", "WinScreen2")]
    public void CountShowsEveryGreenieAndZeroWins(string level, string win)
    {
        Open(level);
        Do("");
        // After one frame the scene holds four greenies, the spawner's copy among them.
        Assert.Equal("Greenies Left: 4", Find<GameController>().greeniesLeft.text);
        // The last catch's frame asks for the win scene, and the load happens at the end of that
        // frame.
        CatchAll(Greenies);
        Assert.Equal(win, Scene);
    }

    [Theory]
    [InlineData("GamePlay", "GameOver")]
    [InlineData("GamePlay2", "GameOver2")]
    public void CountdownStopsWhilePausedAndEndsTheGame(string level, string over)
    {
        Open(level);
        Do("");
        Assert.Equal("01:00", Find<Timer>().timeText.text);
        // 60 frames are 1.2 s, so the display has dropped a second. The 500 paused frames add
        // nothing, since deltaTime is 0.02 × 0.
        Do("*60", "Escape", "*500", "Escape");
        Assert.Equal("00:59", Find<Timer>().timeText.text);
        // 2930 more running frames leave the total just under 60 s. Twenty more, or 0.4 s, pass it
        // and load the game-over scene.
        Do("*2930");
        Assert.Equal(level, Scene);
        Do("*20");
        Assert.Equal(over, Scene);
    }

    [Fact]
    public void PauseMenuStopsTimeAndResumesOrLeaves()
    {
        Open("GamePlay");
        var panel = Find<PauseMenu>().pauseMenuUI;
        Do("Escape");
        Assert.Equal((true, 0f), (panel.activeSelf, Time.timeScale));
        Do("Escape");
        Assert.Equal((false, 1f), (panel.activeSelf, Time.timeScale));
        // The click runs before that line's frame, after the Escape line's frame has already
        // paused.
        Do("Escape", "click Resume");
        Assert.Equal((false, 1f), (panel.activeSelf, Time.timeScale));
        Do("Escape", "click MainMenu");
        // Leaving for the menu also sets timeScale back to 1.
        Assert.Equal(("TitleScene", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void TutorialOverlayStopsTimeAndBlocksPauseAndTurning()
    {
        Open("Tutorial");
        var overlay = Find<tutorial>().tutorialUI;
        Do("T");
        Assert.Equal((true, 0f), (overlay.activeSelf, Time.timeScale));
        // While the overlay is on, Escape opens no pause menu, and D leaves the facing at 0.
        Do("Escape", "D");
        Assert.Equal((false, 0f), (Find<PauseMenu>().pauseMenuUI.activeSelf, Facing));
        Do("T");
        Assert.Equal((false, 1f), (overlay.activeSelf, Time.timeScale));
        Do("Escape", "T");
        Assert.False(overlay.activeSelf);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndQuit()
    {
        Open("TitleScene");
        // Each scene has its own button handler, so the next click is found in whatever scene the
        // last one loaded.
        foreach (var (button, scene) in new[] { ("loadNextScene", "GamePlay"), ("loadMainMenu", "TitleScene"),
            ("RepeatLevel", "GamePlay"), ("RepeatLevelTwo", "GamePlay2"), ("RepeatLevelThree", "GamePlay3"),
            ("gameOver", "GameOver"), ("gameOverTwo", "GameOver2"), ("gameOverThree", "GameOver3"),
            ("Credits", "Credits"), ("Tutorial", "Tutorial"), ("Settings", "Settings") })
        {
            Do("click " + button);
            Assert.Equal(scene, Scene);
        }
        Do("click quitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SliderSetsMusicVolume()
    {
        Open("TitleScene");
        Do("click changeVolume 0.25");
        Assert.Equal(0.25f, Find<Volume>().GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void CameraKeepsItsOffset()
    {
        Open("GamePlay");
        Do("D W *20");
        var offset = Find<camerafollow>().transform.position - Player.transform.position;
        Assert.Equal((0f, 0f, -10f), (offset.x, offset.y, offset.z));
    }

    [Fact]
    public void SpawnerMakesOneCopyAtThePrefabEachLoad()
    {
        Open("GamePlay");
        var prefab = Find<lewspawn>().lewprefabVar.transform.position;
        for (int load = 0; load < 2; load++)
        {
            // The reload happens at the end of the click's frame, and the empty line's frame runs
            // the new scene's Start calls. Load clears the old objects, so exactly one clone is
            // expected each time.
            Do("click RepeatLevel", "");
            var copy = Assert.Single(Engine.objects, o => o.name == "greenie(Clone)").transform.position;
            Assert.Equal(prefab.x, copy.x, 0.05f);
            Assert.Equal(prefab.y, copy.y, 0.05f);
        }
    }
}
