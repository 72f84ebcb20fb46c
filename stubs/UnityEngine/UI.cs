// Stand-in for the Unity engine (the engine itself is not rebuilt): UI text drawn to the console,
// scene loading, and the UI types the Rewired control mapper's interface names.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }
}

namespace UnityEngine.EventSystems
{
    public interface ICancelHandler { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        /// <summary>Setting it prints the object's name and the text.</summary>
        public string text
        {
            get;
            set
            {
                field = value;
                Console.WriteLine(gameObject.name + ": " + value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Ends the scene, destroying every object, and tells the host the index.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Clear();
            Engine.loadedScene = sceneBuildIndex;
        }
    }
}
