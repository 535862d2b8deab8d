// Stand-in for the Unity engine (not Unity): the UI, event, scene and audio namespaces, holding
// only what the game's scripts and the start (player/) call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    /// <summary>A Text or an Image; a new one is opaque white.</summary>
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;

        public TextGenerationSettings GetGenerationSettings(Vector2 extents) =>
            new TextGenerationSettings { generationExtents = extents, fontSize = fontSize };
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Component
    {
        float current;

        public Events.UnityEvent onValueChanged = new Events.UnityEvent();

        /// <summary>Setting it raises onValueChanged.</summary>
        public float value
        {
            get => current;
            set
            {
                current = value;
                onValueChanged.Invoke();
            }
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static Action[] scenes = new Action[0];
        internal static readonly List<GameObject> roots = new List<GameObject>();

        /// <summary>The start registers the builders of the scenes, by build index.</summary>
        public static void Register(params Action[] builders) => scenes = builders;

        /// <summary>Drops every object of the loaded scene and builds scene index; its behaviours start on the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            roots.Clear();
            scenes[sceneBuildIndex]();
        }

        /// <summary>Every object of the loaded scene, depth first, active or not.</summary>
        public static IEnumerable<GameObject> Hierarchy() => roots.ToList().SelectMany(Below);

        static IEnumerable<GameObject> Below(GameObject o) =>
            new[] { o }.Concat(o.transform.children.ToList().SelectMany(c => Below(c.gameObject)));
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Placeholder: the scripts import this namespace but use nothing of it.</summary>
    public class AudioMixer { }
}
