// Stand-in for the Rewired input library (a paid package no registry serves): players whose axes and
// pressed buttons the host sets each frame.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        public static readonly Players players = new Players();
    }

    public class Players
    {
        readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

        public Player GetPlayer(int id) => byId.TryGetValue(id, out var player) ? player : byId[id] = new Player();
    }

    public class Player
    {
        public readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>The buttons pressed this frame.</summary>
        public readonly HashSet<string> buttonsDown = new HashSet<string>();

        public float GetAxis(string name) => axes.GetValueOrDefault(name);
        public bool GetButtonDown(string name) => buttonsDown.Contains(name);
    }
}
