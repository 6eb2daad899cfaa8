// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform, RectTransform): only the members that the game's scripts call, plus a few that a host
// needs to build a scene. The engine's own work is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies the object with its children and components into the loaded scene.</summary>
        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original);

        /// <summary>Destroys a GameObject at the end of the current frame phase.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj as GameObject ?? (obj as Component)?.gameObject);

        /// <summary>The first component of type T in the loaded scene, active or not.</summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.SceneObjects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene = true, destroyed;
        public string tag = "Untagged";

        /// <summary>A new object in the loaded scene, with a RectTransform as every UI object has.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
            Engine.Created(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        /// <summary>The first object of that name in the loaded scene, active or not.</summary>
        public static GameObject Find(string name) => Engine.SceneObjects.FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Searches this object, then its children depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool started;

        /// <summary>Runs the routine up to its first yield now, and the rest as its waits end.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        /// <summary>Calls the named method of this script after the given seconds.</summary>
        public void Invoke(string methodName, float time) =>
            Engine.Schedule(this, time, () => Engine.Call(this, methodName));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized]
        internal Transform parentTransform;
        [NonSerialized]
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        /// <summary>World position: parent position plus parent scale times the local position.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition.x, localPosition.y, localPosition.z);
            set => localPosition = parent == null ? value : Unscale(value - parent.position, parent.lossyScale);
        }

        public Vector3 TransformPoint(float x, float y, float z) => position + Vector3.Scale(lossyScale, new Vector3(x, y, z));

        public void Translate(Vector3 translation) => position += translation;

        /// <summary>A descendant by a path of child names such as "a/b", inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.name == part);
            }
            return found;
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        /// <summary>Moves this object under newParent, last among its children; with
        /// worldPositionStays the world position and scale are kept.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            parent?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                localScale = newParent == null ? worldScale : Unscale(worldScale, newParent.lossyScale);
                position = worldPosition;
            }
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        static Vector3 Unscale(Vector3 v, Vector3 scale) =>
            new Vector3(v.x / scale.x, v.y / scale.y, scale.z == 0 ? v.z : v.z / scale.z);
    }

    public class RectTransform : Transform
    {
        /// <summary>Width and height; the pivot is the centre.</summary>
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>Bottom-left, top-left, top-right and bottom-right corners in local space.</summary>
        public void GetLocalCorners(Vector3[] corners)
        {
            float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
            corners[0] = new Vector3(-w, -h, 0);
            corners[1] = new Vector3(-w, h, 0);
            corners[2] = new Vector3(w, h, 0);
            corners[3] = new Vector3(w, -h, 0);
        }
    }
}
