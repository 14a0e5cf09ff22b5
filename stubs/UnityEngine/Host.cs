// Stand-in for the Unity engine: the Host does what the Unity player does around the scripts. It builds
// scenes from builders registered by name (there are no scene files), steps frames with a fixed delta time,
// presses keys and the mouse button for a frame, sends pointer and drag events to an object's
// EventSystems handlers (Unity would find the object by a raycast from the screen), sends the application
// to the background and back, and reads the scene back: objects by path, the texts that are shown.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        const float FrameTime = 1f / 60f;

        // Set by Application.Quit; Step runs no more frames once it is set.
        public static bool QuitRequested { get; internal set; }

        internal static bool InFrame { get; private set; }

        // Application.persistentDataPath; the folder is made when set.
        public static string DataPath
        {
            get { return Application.persistentDataPath; }
            set
            {
                Directory.CreateDirectory(value);
                Application.persistentDataPath = value;
                PlayerPrefs.Forget();
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Destroys the scene's objects (not those kept by DontDestroyOnLoad) and builds the named scene.
        public static void LoadScene(string name)
        {
            foreach (GameObject go in World.objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.isAsset && !go.keepOnLoad)
                {
                    World.DestroyNow(go);
                }
            }
            scenes[name]();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                InFrame = true;
                try
                {
                    World.Frame(FrameTime);
                }
                finally
                {
                    InFrame = false;
                    Input.Clear();
                }
            }
        }

        // In the background no frame runs, but the wall clock goes on.
        public static void Wait(float seconds)
        {
            if (paused)
            {
                System.Threading.Thread.Sleep((int)(seconds * 1000));
                return;
            }
            Step((int)Math.Round(seconds / FrameTime));
        }

        // Down in one frame (GetKeyDown), up in the next (GetKeyUp).
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
            Step(1);
            Input.keysUp.Add(key);
            Step(1);
        }

        // The mouse button released: GetMouseButtonUp(0) is true for one frame.
        public static void MouseUp()
        {
            Input.mouseUp = true;
            Step(1);
        }

        public static void PointerDown(GameObject target)
        {
            Send<IPointerDownHandler>(target, Pointer(target), (h, d) => h.OnPointerDown(d));
        }

        public static void PointerUp(GameObject target)
        {
            Send<IPointerUpHandler>(target, Pointer(target), (h, d) => h.OnPointerUp(d));
        }

        // Press on `dragged`, drag it to where `onto` is, release there; in Unity's order (up before end drag).
        public static void Drag(GameObject dragged, GameObject onto)
        {
            PointerEventData data = Pointer(dragged);
            Send<IPointerDownHandler>(dragged, data, (h, d) => h.OnPointerDown(d));
            Send<IBeginDragHandler>(dragged, data, (h, d) => h.OnBeginDrag(d));
            data.position = onto.transform.position;
            data.pointerEnter = onto;
            Send<IDragHandler>(dragged, data, (h, d) => h.OnDrag(d));
            Send<IPointerUpHandler>(dragged, data, (h, d) => h.OnPointerUp(d));
            Send<IEndDragHandler>(dragged, data, (h, d) => h.OnEndDrag(d));
        }

        static PointerEventData Pointer(GameObject target)
        {
            return new PointerEventData { position = target.transform.position, pointerEnter = target };
        }

        // As Unity's ExecuteHierarchy: the first object from the target up that has a handler gets the event.
        static void Send<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> handle) where T : class
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (c is T h && (!(c is Behaviour b) || b.enabled))
                    {
                        handled = true;
                        try
                        {
                            handle(h, data);
                        }
                        catch (Exception e)
                        {
                            World.LogException(e);
                        }
                    }
                }
                if (handled)
                {
                    return;
                }
            }
        }

        // OnApplicationPause(true) to every behaviour on an active object.
        public static void Pause()
        {
            SendPause(true);
        }

        public static void Resume()
        {
            SendPause(false);
        }

        static bool paused;

        static void SendPause(bool pause)
        {
            paused = pause;
            foreach (MonoBehaviour mb in World.behaviours.ToArray())
            {
                if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    World.Call(mb, "OnApplicationPause", pause);
                }
            }
        }

        // The scene's objects, depth first, roots in the order they were made.
        public static List<GameObject> SceneObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject go in World.objects)
            {
                if (go.transform.parent == null && !go.isAsset && !go.destroyed)
                {
                    AddTree(go, all);
                }
            }
            return all;
        }

        static void AddTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children)
            {
                AddTree(child.gameObject, all);
            }
        }

        // "Name" is an object of that name anywhere; "Parent/Child" a Child at any depth under a Parent.
        // An active object is preferred over an inactive one. Null when there is none.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            GameObject inactive = null;
            foreach (GameObject go in SceneObjects())
            {
                if (go.name == parts[parts.Length - 1] && Under(go.transform.parent, parts, parts.Length - 2))
                {
                    if (go.activeInHierarchy)
                    {
                        return go;
                    }
                    if (inactive == null)
                    {
                        inactive = go;
                    }
                }
            }
            return inactive;
        }

        static bool Under(Transform t, string[] parts, int i)
        {
            if (i < 0)
            {
                return true;
            }
            for (; t != null; t = t.parent)
            {
                if (t.name == parts[i] && Under(t.parent, parts, i - 1))
                {
                    return true;
                }
            }
            return false;
        }

        static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            return path;
        }

        // Every text that shows (enabled, not fully transparent, not empty) on an active object, with its path,
        // in scene order.
        public static List<(string path, string text)> ActiveTexts()
        {
            List<(string, string)> texts = new List<(string, string)>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is Text text && text.enabled && text.color.a > 0 && !string.IsNullOrEmpty(text.text))
                    {
                        texts.Add((PathOf(go), text.text));
                    }
                }
            }
            return texts;
        }

        // Drops every object without running callbacks and starts time again, for a fresh scene in tests.
        public static void Reset()
        {
            foreach (GameObject go in World.objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            World.objects.Clear();
            World.behaviours.Clear();
            World.invokes.Clear();
            World.destroyQueue.Clear();
            World.timedDestroys.Clear();
            World.pendingScene = null;
            Resources.Forget();
            PlayerPrefs.Forget();
            Input.Clear();
            Time.time = 0;
            Time.deltaTime = 0;
            QuitRequested = false;
            paused = false;
        }
    }
}
