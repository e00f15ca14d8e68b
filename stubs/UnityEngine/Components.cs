// Stand-in for Unity's components, UI, events and attributes (part of the engine, which can't be
// had here): the members the game calls. Nothing is drawn or heard; the host prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// There are no clips here: a looping source plays until stopped, any other for one second.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        private bool playing;
        private double playedAt;

        public bool isPlaying => playing && (loop || Engine.time < playedAt + 1);

        public void Play()
        {
            playing = true;
            playedAt = Engine.time;
        }

        public void Stop() => playing = false;
    }

    /// <summary>
    /// There are no clips here: playing one shows nothing.
    /// </summary>
    public class Animation : Behaviour
    {
        public bool Play(string animation) => true;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;

        /// <summary>
        /// Sprites have no size here.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<(Object target, string method, object argument)> persistentCalls = new List<(Object, string, object)>();
        private List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>
        /// The stand-in's own, for the host: a call set in the scene, as Unity's inspector sets one:
        /// a public method of target and its one optional argument. Instantiate points it at the copy.
        /// </summary>
        public void AddPersistentListener(Object target, string method, object argument = null) => persistentCalls.Add((target, method, argument));

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach ((Object target, string method, object argument) in persistentCalls.ToArray())
                if (target != null)
                    target.GetType().GetMethod(method, argument == null ? Type.EmptyTypes : new[] { argument.GetType() }).Invoke(target, argument == null ? null : new[] { argument });
            foreach (UnityAction listener in listeners.ToArray())
                listener();
        }

        /// <summary>
        /// Unity copies the persistent calls and not the listeners added at run time.
        /// </summary>
        internal UnityEvent Copy(Dictionary<Object, Object> copies)
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.listeners = new List<UnityAction>();
            copy.persistentCalls = persistentCalls.Select(call => (call.target != null && copies.TryGetValue(call.target, out Object made) ? made : call.target, call.method, call.argument)).ToList();
            return copy;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Named by a using only; there is one scene here.
    /// </summary>
    public static class SceneManager
    {
    }
}
