// Stand-in for the Unity engine's host side (what no game script calls): the start example and
// the tests use it to start afresh, set the active scene, run frames on the simulated clock, press
// keys, tap objects, deliver 2D trigger and collision messages, send application pause and quit,
// and register prefabs as engine assets.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class UnityHost
    {
        static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
        static readonly List<int> pendingMouse = new List<int>();

        /// <summary>Unloads every object (OnDisable, OnDestroy), drops timers and assets, and points PlayerPrefs at prefsFolder (empty when new).</summary>
        public static void Reset(string prefsFolder)
        {
            foreach (var root in Engine.Roots()) Engine.DestroyNow(root);
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.destroyQueue.Clear();
            Engine.deferred.Clear();
            Resources.assets.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            pendingKeys.Clear();
            pendingMouse.Clear();
            Input.down.Clear();
            Input.mouseDown.Clear();
            Input.mouseUp.Clear();
            SceneManager.active = "";
            SceneManager.Loaded.Clear();
            Application.quitRequested = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.openedUrls.Clear();
            lock (Debug.Messages) Debug.Messages.Clear();
            PlayerPrefs.Folder = prefsFolder;
        }

        public static void SetScene(string name) { SceneManager.active = name; }

        /// <summary>Registers a prefab or other asset that Resources.Load(path) then returns.</summary>
        public static void RegisterAsset(string path, Object asset) { Resources.assets[path] = asset; }

        public static void PressKey(KeyCode key) { pendingKeys.Add(key); }

        /// <summary>The mouse button goes down at screenPosition in the next frame and up in the one after.</summary>
        public static void Click(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            pendingMouse.Add(0);
        }

        /// <summary>A tap on an object with a collider: its scripts get OnMouseDown.</summary>
        public static void Tap(GameObject target) { Send(target, "OnMouseDown"); }

        /// <summary>2D physics: other's collider enters (or leaves) target's trigger; target's scripts get OnTriggerEnter2D (or OnTriggerExit2D).</summary>
        public static void Trigger(GameObject target, GameObject other, bool entering)
        {
            Send(target, entering ? "OnTriggerEnter2D" : "OnTriggerExit2D", other.GetComponent<Collider2D>());
        }

        /// <summary>2D physics: other hits target; target's scripts get OnCollisionEnter2D.</summary>
        public static void Collide(GameObject target, GameObject other)
        {
            Send(target, "OnCollisionEnter2D", new Collision2D { gameObject = other, collider = other.GetComponent<Collider2D>() });
        }

        static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var c in target.components.ToList())
                if (c is Behaviour b && b.isActiveAndEnabled) Engine.Call(b, message, args);
        }

        /// <summary>Runs one frame: SDK answers, Start where due, Update, invokes, coroutines, end of frame, destroys.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.mouseUp.Clear();
            foreach (var b in Input.mouseDown) Input.mouseUp.Add(b);
            Input.mouseDown.Clear();
            Input.down.Clear();
            foreach (var k in pendingKeys) Input.down.Add(k);
            pendingKeys.Clear();
            foreach (var b in pendingMouse) Input.mouseDown.Add(b);
            pendingMouse.Clear();

            Engine.RunDeferred();
            foreach (var b in Behaviours())
            {
                if (b.started || !b.awoken || !b.isActiveAndEnabled || b.destroyed) continue;
                b.started = true;
                Engine.Call(b, "Start");
            }
            foreach (var b in Behaviours())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Engine.Call(b, "Update");
            Engine.RunInvokes();
            Engine.RunCoroutines(false);
            Engine.RunCoroutines(true);
            Engine.RunDestroyQueue(false);
            Input.down.Clear();
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        /// <summary>Runs frames of deltaTime until the given seconds have passed on the clock.</summary>
        public static void Advance(float seconds, float deltaTime = 0.1f)
        {
            float end = Time.time + seconds - deltaTime / 2;
            while (Time.time < end) Frame(deltaTime);
        }

        public static void Pause(bool paused) { Send("OnApplicationPause", paused); }

        /// <summary>OnApplicationQuit on every active script, then PlayerPrefs are saved, as on quit.</summary>
        public static void Quit()
        {
            Send("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Exceptions the scripts threw and the engine logged.</summary>
        public static List<string> Exceptions
        {
            get { lock (Debug.Messages) return Debug.Messages.Where(m => m.StartsWith("Exception")).ToList(); }
        }

        static void Send(string message, params object[] args)
        {
            foreach (var b in Behaviours())
                if (b.isActiveAndEnabled && b.awoken) Engine.Call(b, message, args);
        }

        static List<Behaviour> Behaviours()
        {
            return Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
        }
    }
}
