// The host's part, as Unity and its arena scene would do it: builds what the scene holds, connects
// the controllers, feeds controller input and runs frames.
using System;
using System.Globalization;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public static class Arena
{
    const float sessionLength = 8;

    /// <summary>
    /// The joystick names are the arguments; each line of standard input is a frame. After the input,
    /// frames go on with released controls until the scene reloads, or a little past the session.
    /// </summary>
    static void Main(string[] args)
    {
        Build(args);
        string line;
        int frames = 0;
        for (; Engine.loadedScene == null && (line = Console.ReadLine()) != null; frames++) Step(line);
        for (; Engine.loadedScene == null && frames * Time.deltaTime < sessionLength + 5; frames++) Step("");
        if (Engine.loadedScene != null) Console.WriteLine("scene " + Engine.loadedScene + " loaded: the run ends");
    }

    /// <summary>Builds the arena scene with these joysticks connected.</summary>
    public static void Build(params string[] joysticks)
    {
        Engine.Clear();
        Time.deltaTime = 0.1f;
        Input.joystickNames = joysticks;
        for (int i = 0; i < 4; i++) new GameObject("Line " + i).AddComponent<Text>();
        new GameObject("ScoreText").AddComponent<Text>().enabled = false;

        var bullets = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            bullets[i] = Prefab("Bullet " + i);
            bullets[i].AddComponent<Collider>().radius = 0.2f;
            bullets[i].AddComponent<bullet>().speed = 10;
        }

        var player = Prefab("Player");
        player.tag = "Player";
        player.AddComponent<CharacterController>().radius = 0.5f;
        Sound(player, "attack", 0.3f);
        var animator = player.AddComponent<Animator>();
        animator.states["Shoot"] = new ShootAnimation();
        animator.states["Radar"] = new RadarAnimation();
        // Before ActionCharacter, so that the team colour is set when ActionCharacter starts.
        var control = player.AddComponent<ActionCharacterUserControl>();
        control.colorTeam = new[] { new Color(0.5f, 0, 1), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 0.5f, 0) };
        var character = player.AddComponent<ActionCharacter>();
        character.reduce = 0.5f;
        player.AddComponent<Wave>().time = 1;
        var step = Child(player, "Step");
        for (int i = 0; i < 4; i++) Sound(Child(step, "Step " + i), "step" + (i + 1), 0.2f);
        Sound(Child(player, "Dead"), "dead", 0.5f);
        Sound(Child(player, "spawn"), "spawn", 1);
        Sound(Child(player, "Wave"), "wave", 1);
        Child(player, "Shoot", Vector3.forward).AddComponent<Shoot>().bullet = bullets;
        character.puff = Child(player, "Puff");
        character.puff.AddComponent<ParticleSystem>();
        character.puff.AddComponent<Light>();
        character.puff.SetActive(false);
        character.radar = Child(player, "Radar");
        character.radar.AddComponent<ParticleSystem>();
        character.radar.SetActive(false);

        var manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.playerPrefab = control;
        manager.TimeToRespawn = 2;
        var spawn = Child(manager.gameObject, "Spawn");
        foreach (var point in new[] { new Vector3(-4, 0, 0), new Vector3(4, 0, 0), new Vector3(0, 0, 4), new Vector3(0, 0, -4) })
            Child(spawn, "Point", point);

        var end = new GameObject("EndSession");
        Sound(end, "end", 2);
        end.AddComponent<EndSession>().timeFinishLevel = sessionLength;
    }

    /// <summary>One frame: a field a player in ID order, "h,v" and ",a" for Attack or ",w" for Wave pressed.</summary>
    public static void Step(string line)
    {
        var fields = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        for (int id = 0; id < 4; id++)
        {
            var parts = (id < fields.Length ? fields[id] : "0,0").Split(',');
            var player = ReInput.players.GetPlayer(id);
            player.axes["Horizontal"] = float.Parse(parts[0], CultureInfo.InvariantCulture);
            player.axes["Vertical"] = float.Parse(parts[1], CultureInfo.InvariantCulture);
            player.buttonsDown.Clear();
            if (parts.Contains("a")) player.buttonsDown.Add("Attack");
            if (parts.Contains("w")) player.buttonsDown.Add("Wave");
        }
        Engine.Frame();
    }

    /// <summary>A prefab: an inactive object that never runs, only copied.</summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject Child(GameObject parent, string name, Vector3 position = new Vector3())
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.position = position;
        return child;
    }

    static void Sound(GameObject owner, string clip, float length) =>
        owner.AddComponent<AudioSource>().clip = new AudioClip { name = clip, length = length };
}
