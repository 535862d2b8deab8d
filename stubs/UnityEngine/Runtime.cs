// Stand-in for the Unity engine (not Unity): time, input, screen, application, JSON, sound and
// the frame loop, holding only what the game's scripts and the start (player/) call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Set by Frame.Run for the frame it runs.</summary>
        public static float deltaTime;
    }

    public enum KeyCode { Space }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>Set by the start while it drags.</summary>
        public static Vector3 mousePosition;

        /// <summary>True during the one frame after the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        /// <summary>The key goes down; it is cleared at the end of the next frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        internal static void ClearKeys() => pressed.Clear();
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PrisonOfWord");

        /// <summary>The folder where data.json lives, created when first used.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>Stand-in for the sound device: Play writes the sound's object and volume to standard output.</summary>
    public class AudioSource : Component
    {
        public float volume = 1;

        public void Play() => Console.WriteLine($"sound: {gameObject.name} (volume {volume:0.##})");

        public void Stop() { }

        public void Pause() { }
    }

    public class Font
    {
        public string name;
    }

    public class Sprite
    {
        public string name;
    }

    public class Canvas : Component { }

    public struct UIVertex
    {
        public Vector3 position;
    }

    public struct TextGenerationSettings
    {
        public Vector2 generationExtents;
        public int fontSize;
    }

    /// <summary>
    /// Stand-in for Unity's text renderer: lays the string out left to right from the top-left
    /// corner of the rect, each character fontSize/2 wide and fontSize high, wrapping at the rect's
    /// width; four vertices per character (top-left, top-right, bottom-right, bottom-left),
    /// relative to the rect's centre.
    /// </summary>
    public class TextGenerator
    {
        public readonly List<UIVertex> verts;

        public TextGenerator(int initialCapacity) => verts = new List<UIVertex>(initialCapacity * 4);

        public bool Populate(string str, TextGenerationSettings settings)
        {
            verts.Clear();
            float advance = settings.fontSize / 2f, height = settings.fontSize;
            Vector2 extents = settings.generationExtents;
            int perLine = Math.Max(1, (int)(extents.x / advance));
            for (int k = 0; k < str.Length; k++)
            {
                float x = -extents.x / 2 + k % perLine * advance;
                float y = extents.y / 2 - k / perLine * height;
                foreach (var (dx, dy) in new[] { (0f, 0f), (advance, 0f), (advance, -height), (0f, -height) })
                    verts.Add(new UIVertex { position = new Vector3(x + dx, y + dy) });
            }
            return true;
        }
    }

    /// <summary>The engine's frame, in Unity's order.</summary>
    public static class Frame
    {
        const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Starts every behaviour on an object active in the hierarchy that has not started, then
        /// updates every started one on an active object, in hierarchy order (depth first,
        /// components in the order added); then clears key presses. An exception thrown by a
        /// behaviour is written to standard error and the frame goes on.
        /// </summary>
        public static void Run(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started || !b.gameObject.activeInHierarchy)
                    continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.gameObject.activeInHierarchy)
                    Call(b, "Update");
            }
            Input.ClearKeys();
        }

        static List<MonoBehaviour> Behaviours() =>
            SceneManager.Hierarchy().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Call(MonoBehaviour b, string method)
        {
            try
            {
                b.GetType().GetMethod(method, Instance, Type.EmptyTypes)?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{b.GetType().Name}.{method} on {b.gameObject.name}: {e.InnerException}");
            }
        }
    }
}
