// A plain stand-in of the Unity engine (UnityEngine): scene objects, components, messages, the
// frame loop and pointer input, as far as the game's scripts call them and the host needs to play
// Unity's part. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene. As in Unity, a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool destroyed
        {
            get { return false; }
        }

        /// <summary>
        /// The first component of that type on a live GameObject, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            return GameObject.LiveComponents().FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Keeps the GameObject alive when Application.LoadLevel loads another scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = ReferenceEquals(a, null) || a.destroyed;
            bool bIsNull = ReferenceEquals(b, null) || b.destroyed;
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// An object of the scene: a name, a Transform and other components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            live.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        internal override bool destroyed
        {
            get { return !live.Contains(this); }
        }

        /// <summary>
        /// The components of every live GameObject, as they are now.
        /// </summary>
        internal static Component[] LiveComponents()
        {
            return live.SelectMany(g => g.components).ToArray();
        }

        /// <summary>
        /// The first live GameObject of that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return live.FirstOrDefault(g => g.name == name);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the components that the type's RequireComponent attributes name and that are not
        /// here yet, then the component itself, and calls its Awake.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.requiredComponent.IsInstanceOfType))
                {
                    AddComponent(required.requiredComponent);
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            component.Message("Awake", null);
            return component;
        }

        /// <summary>
        /// Calls the method of that name, public or private, on every component here: with value
        /// when it takes one parameter, without it when it takes none.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= component.Message(methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool destroyed
        {
            get { return gameObject.destroyed; }
        }

        internal bool Message(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            if (method == null)
            {
                return false;
            }
            method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Position and rotation. The stand-in has no parents, so the local values are the world
    /// values.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
    }

    /// <summary>
    /// Asks GameObject.AddComponent to add a component of that type first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type requiredComponent;

        public RequireComponent(Type requiredComponent)
        {
            this.requiredComponent = requiredComponent;
        }
    }

    /// <summary>
    /// The sound player. The stand-in makes no sound: it only counts the plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public int timesPlayed { get; private set; }

        public void Play()
        {
            timesPlayed++;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes the message to standard output.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The name of the loaded scene; the host may set it.
        /// </summary>
        public static string loadedLevelName = "";

        /// <summary>
        /// For the host: loads a new, empty scene of that name, in which only the GameObjects that
        /// DontDestroyOnLoad kept are left.
        /// </summary>
        public static void LoadLevel(string name)
        {
            GameObject.live.RemoveAll(g => !g.kept);
            loadedLevelName = name;
        }

        /// <summary>
        /// For the host: runs one frame, calling Update on every live MonoBehaviour.
        /// </summary>
        public static void RunFrame()
        {
            foreach (Component component in GameObject.LiveComponents())
            {
                if (component is MonoBehaviour)
                {
                    component.Message("Update", null);
                }
            }
            Input.EndFrame();
        }
    }

    /// <summary>
    /// The pointer, which the host moves and presses. Only button 0, the left one, is there.
    /// </summary>
    public static class Input
    {
        static bool leftButton;
        static bool leftButtonLastFrame;

        public static bool multiTouchEnabled { get; set; } = true;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// True only in the frame in which the button went down.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && leftButton && !leftButtonLastFrame;
        }

        /// <summary>
        /// True in every frame in which the button is down, the first one included.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && leftButton;
        }

        /// <summary>
        /// True only in the frame in which the button went up.
        /// </summary>
        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !leftButton && leftButtonLastFrame;
        }

        /// <summary>
        /// For the host: moves the pointer and sets the left button, for the next frame.
        /// </summary>
        public static void SetMouse(Vector3 position, bool leftButtonDown)
        {
            mousePosition = position;
            leftButton = leftButtonDown;
        }

        internal static void EndFrame()
        {
            leftButtonLastFrame = leftButton;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// The scripts name this namespace and use nothing of it.
    /// </summary>
    internal static class Nothing
    {
    }
}
