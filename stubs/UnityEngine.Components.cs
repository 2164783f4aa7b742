// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.EventSystems): the
// built-in components the game's scripts read and write (audio, animation, renderers, camera,
// 2D colliders) and UnityEvent. They hold their state and record what they were told to play;
// nothing is drawn or heard. Only what the game's scripts call is here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        /// <summary>Every clip played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public class Animator : Behaviour
    {
    }

    public class Animation : Behaviour
    {
        public string playing;
        public bool Play(string animation) { playing = animation; return true; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { var go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
        }

        /// <summary>Screen pixels to world units: the screen's centre is the camera's position, its height 2 * orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static int NameToLayer(string layerName) { return 0; }
    }

    public static class Physics2D
    {
        /// <summary>The enabled colliders of active objects in the mask whose circle meets the given one.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Engine.AllActive()
                .Where(g => ((1 << g.layer) & layerMask) != 0)
                .SelectMany(g => g.GetComponents<Collider2D>())
                .Where(c => c.enabled && Vector2.Distance(c.transform.position, point) <= radius + c.radius)
                .ToArray();
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Instantiate gives each copy its own event, holding the listeners the original had then.</summary>
    internal interface IEventCopy { object Copy(); }

    public class UnityEvent : IEventCopy
    {
        List<UnityAction> listeners = new List<UnityAction>();
        object IEventCopy.Copy() { var c = (UnityEvent)MemberwiseClone(); c.listeners = listeners.ToList(); return c; }
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }

    public class UnityEvent<T0> : IEventCopy
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        object IEventCopy.Copy() { var c = (UnityEvent<T0>)MemberwiseClone(); c.listeners = listeners.ToList(); return c; }
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToList()) l(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Only imported by the scripts.</summary>
    public class EventSystem : Behaviour
    {
    }
}
