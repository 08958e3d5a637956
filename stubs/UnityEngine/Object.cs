// Plain stand-in for the Unity engine (not Unity itself): objects, components and transforms,
// with only the members that the game and its host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool mDestroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.mDestroyed, bNull = b is null || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Equals compares references only, so a destroyed object does not equal null through it
        /// here, unlike Unity, whose Equals treats a destroyed object as null just as == does.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        // Copies the object with its components and children; the copy's references to its own
        // parts point at the copy.
        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name in this stub, whereas Unity appends "(Clone)" to
            // the name of an instantiated object.
            var map = new Dictionary<object, object>();
            GameObject copy = original.Copy(map);
            foreach (Component component in map.Values.OfType<Component>())
            {
                for (System.Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value != null && map.TryGetValue(value, out object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        // Takes effect after the physics step or at the end of the frame, or after t seconds of game time.
        public static void Destroy(Object obj, float t = 0f)
        {
            // Destroying a component here queues its whole GameObject for removal, unlike Unity,
            // which removes only that component and leaves the GameObject in place.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            Engine.mDestroys.Add((go, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Find<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool mActive = true;
        internal readonly List<Component> mComponents = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "New Game Object") : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene)
            {
                Engine.mRoots.Add(this);
            }
        }

        // The host's part: a prefab is an asset outside the scene until Instantiate copies it.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public GameObject gameObject => this;
        public bool activeSelf => mActive;
        public bool activeInHierarchy => mActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            if (!value && mActive)
            {
                Engine.Disable(this);
            }
            mActive = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { mGameObject = this, name = name };
            mComponents.Add(component);
            return component;
        }

        public T GetComponent<T>() => mComponents.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Engine.Tree(this, true).SelectMany(g => g.mComponents.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t is not null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        internal GameObject Copy(Dictionary<object, object> map)
        {
            var copy = new GameObject(name) { tag = tag, mActive = mActive };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in mComponents.Where(c => c is not Transform))
            {
                Component clone = component.Clone();
                clone.mGameObject = copy;
                copy.mComponents.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform.mChildren)
            {
                Transform childCopy = child.gameObject.Copy(map).transform;
                childCopy.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        public GameObject gameObject => mGameObject;
        public Transform transform => mGameObject.transform;
        public string tag { get => mGameObject.tag; set => mGameObject.tag = value; }
        public bool CompareTag(string value) => mGameObject.CompareTag(value);
        public T GetComponent<T>() => mGameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => mGameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => mGameObject.GetComponentInParent<T>();

        /// <summary>
        /// MemberwiseClone copies every field, private and unserialized ones included, whereas
        /// Unity's Instantiate copies serialized fields and leaves the others at their initial
        /// values.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mLive;
        internal bool mStarted;

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.mLive = clone.mStarted = false;
            return clone;
        }

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        public Transform parent { get => mParent; set => SetParent(value); }
        public int childCount => mChildren.Count;
        public Transform GetChild(int index) => mChildren[index];

        public Vector3 position
        {
            // Transforms carry no scale in this stub, so world position ignores parent scale,
            // unlike Unity, where a parent's scale also moves its children.
            get => mParent is null ? localPosition : mParent.position + mParent.rotation * localPosition;
            set => localPosition = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
        }

        public Quaternion rotation
        {
            get => mParent is null ? localRotation : mParent.rotation * localRotation;
            set => localRotation = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            if (mParent is null)
            {
                Engine.mRoots.Remove(gameObject);
            }
            else
            {
                mParent.mChildren.Remove(this);
            }
            mParent = newParent;
            if (newParent is null)
            {
                Engine.mRoots.Add(gameObject);
            }
            else
            {
                newParent.mChildren.Add(this);
            }
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
        }
    }
}
