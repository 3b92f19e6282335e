// Stand-in for Unity's engine (no registry serves it): objects, components, behaviours, sound, logging, time and input, written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null counts as false here. Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null;
        }

        public override string ToString()
        {
            return name;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            SceneManager.kept.Add(target is Component c ? c.gameObject : target as GameObject);
        }

        /// <summary>
        /// Clones the whole hierarchy with its components' public fields. A reference to a part of
        /// the original points at the clone's own part.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            // Only a GameObject can be cloned here; a component throws an InvalidCastException.
            // Unity clones a component's whole object and returns the copied component.
            GameObject clone = Clone(((GameObject)original).transform, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    // Only public fields are copied. Unity also copies private fields marked
                    // SerializeField. A list or array field is shared with the original here,
                    // where Unity gives the clone its own copy.
                    foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        object value = f.GetValue(pair.Key);
                        f.SetValue(pair.Value, value is Object o && map.ContainsKey(o) ? map[o] : value);
                    }
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
            {
                PlayerLoop.Send(b, "Awake");
            }
            return clone;
        }

        static GameObject Clone(Transform original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(original.gameObject.name);
            SceneManager.objects.Add(go);
            go.layer = original.gameObject.layer;
            go.transform.parent = parent;
            map[original.gameObject] = go;
            map[original] = go.transform;
            foreach (Component c in original.gameObject.components.Skip(1))
            {
                map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in original.children)
            {
                Clone(child, go.transform, map);
            }
            return go;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// An object made while a scene is being built belongs to that scene. One made outside is an
        /// asset, such as a prefab: it neither updates nor collides.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (SceneManager.building)
            {
                SceneManager.objects.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Children follow their parent's position and scale, so a negative x scale mirrors them.
    /// Rotation turns only the object itself.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Transform parent
        {
            get { return _parent; }
            // Setting the parent keeps localPosition, so the world position moves. Unity's parent
            // setter keeps the world position and adjusts the local one.
            set
            {
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        Vector3 TransformPoint(Vector3 p)
        {
            p = localPosition + new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            p = (_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition;
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            PlayerLoop.coroutines.Add(c);
            PlayerLoop.Advance(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in PlayerLoop.coroutines)
            {
                if (c.owner == this)
                {
                    c.done = true;
                }
            }
        }
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    /// <summary>A blank named placeholder for art.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A blank named placeholder for a sound.</summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        /// <summary>There is no sound device, so the clip's name is printed.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            if (clip != null)
            {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }

    public static class Application
    {
        public static bool isPlaying = true;

        public static void Quit()
        {
            isPlaying = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>There is no renderer, so nothing is drawn.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f)
        {
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds for every frame. Unity's deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    /// <summary>
    /// The host writes pad values by name into values, such as "Joy1A" or "Joy2Hori". A button is
    /// held while its value is not zero.
    /// </summary>
    public static class Input
    {
        public static Dictionary<string, float> values = new Dictionary<string, float>();
        private static HashSet<string> _held = new HashSet<string>();
        private static HashSet<string> _wasHeld = new HashSet<string>();

        internal static void NextFrame()
        {
            _wasHeld = _held;
            _held = new HashSet<string>(values.Where(v => v.Value != 0).Select(v => v.Key));
        }

        /// <summary>
        /// An unknown name gives 0 here. Unity throws an ArgumentException for an axis or button
        /// that the input settings do not define.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float value;
            values.TryGetValue(axisName, out value);
            return value;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return _held.Contains(buttonName) && !_wasHeld.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return _wasHeld.Contains(buttonName) && !_held.Contains(buttonName);
        }
    }
}
