/*
 * Drives the example arena as a player would: each test builds the scene with Arena.Build, feeds
 * input lines through Arena.Step one frame at a time, and checks the captured console output and
 * the objects left in the scene. Because Time.deltaTime is 0.1, ten lines make one second of game
 * time. All the tests share the engine's static object list and the Rewired players, so Build
 * clears the previous arena before each one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each feature through the example's arena and input step; one class, as the engine's state is shared.</summary>
public class ArenaTests
{
    /// <summary>Runs a frame a line and returns what was printed.</summary>
    static string Play(params string[] lines)
    {
        // Console.Out is swapped for a buffer, so the sounds, animations and text lines the engine
        // prints can be searched; finally puts the console back even if a step throws.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { foreach (var line in lines) Arena.Step(line); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Frames("1,0", 5), for example, gives five identical lines, which is half a second of holding
    /// the stick right.
    /// </summary>
    static string[] Frames(string line, int count) => Enumerable.Repeat(line, count).ToArray();
    /// <summary>The numbers of the footstep sounds played, in order.</summary>
    static string Steps(string output) => string.Concat(output.Split("sound step").Skip(1).Select(s => s[0]));

    /// <summary>Builds the arena and plays its first frame, which brings the players.</summary>
    static string Begin(params string[] joysticks)
    {
        // The empty first frame is where the scripts wake and start, so the players exist only
        // after it.
        Arena.Build(joysticks);
        return Play("");
    }

    /// <summary>
    /// The tests index this array by player ID, which relies on the engine listing active objects
    /// in the order they were made; StartMatch checks that order.
    /// </summary>
    static ActionCharacterUserControl[] Players() => UnityEngine.Object.FindObjectsOfType<ActionCharacterUserControl>();
    /// <summary>
    /// Child i of Spawn is one of the points Arena places at (-4,0,0), (4,0,0), (0,0,4) and
    /// (0,0,-4), in that order.
    /// </summary>
    static Vector3 SpawnPoint(int i) => GameObject.Find("Spawn").transform.GetChild(i).position;
    static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 1e-3f;
    /// <summary>
    /// Gives the distance covered in one frame; at 0.1 seconds a frame, 0.3 means 3 units a second.
    /// </summary>
    static float Moved(GameObject o, string line)
    {
        var start = o.transform.position;
        Play(line);
        return Vector3.Distance(start, o.transform.position);
    }

    [Fact]
    public void StartMatch()
    {
        // Three joysticks are connected but only two players are expected; a lone "Keyboard"
        // yields no player at all, as the end of this test shows.
        var output = Begin("Xbox Controller", "Wireless Controller", "Keyboard");
        var players = Players();
        Assert.Equal("0 Bat,1 Whale", string.Join(",", players.Select(p => p.ID + " " + p.team)));
        for (int i = 0; i < 2; i++)
        {
            Assert.True(Near(SpawnPoint(i), players[i].transform.position));
            Assert.Equal(players[0].colorTeam[i], players[i].color);
            var puff = players[i].GetComponent<ActionCharacter>().puff;
            Assert.Equal(players[i].transform, puff.transform.parent);
            Assert.Equal(players[i].color, puff.GetComponentInChildren<Light>().color);
        }
        Assert.Contains("Line 0: Bat : 0", output);
        Assert.Contains("Line 1: Whale : 0", output);

        // Begin clears the first arena, so Players() sees only the new scene.
        Assert.Contains("error", Begin("Keyboard"));
        Assert.Empty(Players());
    }

    [Fact]
    public void RunMovesTurnsAndSteps()
    {
        Begin("Controller");
        var player = Players()[0];
        var animator = player.GetComponent<Animator>();
        Play(Frames("1,0", 5));
        // Running for five frames and then standing for ten must play no footstep.
        Assert.DoesNotContain("sound step", Play(Frames("0,0", 10)));
        var output = Play(Frames("1,0", 16));
        Assert.True(Near(new Vector3(1, 0, 0), player.transform.rotation * Vector3.forward));
        Assert.True(animator.GetBool("Run"));
        // Sixteen running frames play five steps; the sequence wraps from 4 back to 1.
        Assert.Equal("12341", Steps(output));
        // Pushing diagonally is expected to move no farther in a frame than pushing straight
        // ahead.
        Assert.Equal(0.3f, Moved(player.gameObject, "1,1"), 3);
        Play("0,0");
        Assert.False(animator.GetBool("Run"));
        // A shot ends the sequence; the next starts from the first step.
        Play(Frames("1,0", 5));
        Play("1,0,a");
        Assert.Equal("1234", Steps(Play(Frames("1,0", 13))));
    }

    [Fact]
    public void ShootSpawnsTeamBulletAndSlows()
    {
        Begin("Controller", "Controller");
        var player = Players()[0];
        // A shot on the frame right after the start does nothing; ten frames (one second) in, it
        // works.
        Assert.DoesNotContain("sound attack", Play("1,0,a"));
        Assert.Null(GameObject.Find("Bullet 0(Clone)"));
        Play(Frames("0,0", 9));
        var output = Play("1,0,a");
        // Facing +x gives a yaw of atan2(1, 0) = π/2, which turns the Shoot child's local (0,0,1)
        // into (1,0,0); the bullet therefore appears one unit to the right of the player.
        Assert.True(Near(player.transform.position + new Vector3(1, 0, 0), GameObject.Find("Bullet 0(Clone)").transform.position));
        Assert.Contains("sound attack", output);
        Assert.Contains("animation Shoot", output);
        Assert.False(player.GetComponent<Animator>().GetBool("Shoot"));
        Assert.Equal(0.15f, Moved(player.gameObject, "0,1"), 3);
        Play(Frames("0,0", 20));
        Assert.Equal(0.3f, Moved(player.gameObject, "0,1"), 3);
    }

    [Fact]
    public void BulletScoresOnHitAndDiesPastRange()
    {
        Begin("Controller", "Controller", "Controller");
        Play(Frames("0,0", 10));
        Play("0,0 0,1,a");
        Assert.NotNull(GameObject.Find("Bullet 1(Clone)"));
        Play(Frames("0,0", 12));
        Assert.Null(GameObject.Find("Bullet 1(Clone)"));
        // Snake hits Whale first; Bat's bullet comes while Whale is dying and scores nothing.
        Play("1,0,a 0,0 1,-1,a");
        Assert.Contains("Line 2: Snake: 1", Play(Frames("0,0", 8)));
        Assert.Null(GameObject.Find("Bullet 2(Clone)"));
        Assert.Equal(new[] { 0, 0, 1 }, Players().Select(p => p.GetComponent<ActionCharacter>().GetPoint()));
    }

    [Fact]
    public void DeadPlayerRespawnsAtSpawnPoint()
    {
        Begin("Controller", "Controller");
        var victim = Players()[1].gameObject;
        Play(Frames("0,0", 10));
        Play("1,0,a");
        string output = "";
        // Plays single frames, up to ten, until the death sound is heard, so the respawn timeline
        // below starts from the death.
        for (int i = 0; i < 10 && !output.Contains("sound dead"); i++) output = Play("0,0");
        Assert.Contains("sound dead", output);
        // Arena sets TimeToRespawn to 2, which is 20 frames; the victim is still showing after 9,
        // hidden after 20 more, and back on the next frame.
        Play(Frames("0,0", 9));
        Assert.True(victim.activeSelf);
        Play(Frames("0,0", 20));
        Assert.False(victim.activeSelf);
        output = Play("0,0");
        Assert.True(victim.activeSelf);
        Assert.Contains(Enumerable.Range(0, 4), i => Near(SpawnPoint(i), victim.transform.position));
        // One wave as it is enabled again, one as it becomes visible again.
        Assert.Equal(2, output.Split("sound wave").Length - 1);
    }

    [Fact]
    public void RadarWaveOnceWithinItsTime()
    {
        Begin("Controller");
        var player = Players()[0];
        var radar = player.GetComponent<ActionCharacter>().radar;
        // Waits 15 frames first; Arena sets the Wave time to 1 second.
        Play(Frames("0,0", 15));
        Assert.False(radar.activeSelf);
        var output = Play("0,0,w");
        Assert.True(radar.activeSelf);
        Assert.Equal(player.color, radar.GetComponent<ParticleSystem>().startColor);
        Assert.Contains("sound wave", output);
        Assert.Contains("animation Radar", output);
        Assert.False(player.GetComponent<Animator>().GetBool("Radar"));
        // A second press on the very next frame must not wave again.
        Assert.DoesNotContain("sound wave", Play("0,0,w"));
    }

    [Fact]
    public void SessionEndsWithWinner()
    {
        Begin("Controller", "Controller");
        var score = GameObject.Find("ScoreText").GetComponent<Text>();
        Play(Frames("0,0", 10));
        var output = Play("0,0 -1,0,a");
        // Allows up to 150 frames, or 15 seconds, for the 8-second session to end and load scene
        // 0; Whale wins by shooting -x at Bat.
        for (int i = 0; i < 150 && Engine.loadedScene == null; i++) output += Play("");
        Assert.Equal(0, Engine.loadedScene);
        Assert.Contains("sound end", output);
        Assert.Contains("ScoreText: The winner is playerWhale", output);
        Assert.True(score.enabled);
        // Even with no players, the session still ends by loading scene 0.
        Begin("Keyboard");
        for (int i = 0; i < 150 && Engine.loadedScene == null; i++) Play("");
        Assert.Equal(0, Engine.loadedScene);
    }

    [Fact]
    public void MovementPlayerMovesRigidbodyByAxes()
    {
        // Uses a bare engine without Arena.Build, so only the body and its script exist.
        Engine.Clear();
        var body = new GameObject("Body").AddComponent<Rigidbody>();
        body.gameObject.AddComponent<MovementPlayer>();
        // Two frames of (1, 0.5) are expected to reach (2, 1, 0), with the horizontal axis going
        // into x and the vertical axis into y.
        Play("1,0.5", "1,0.5");
        Assert.True(Near(new Vector3(2, 1, 0), body.position));
    }
}
