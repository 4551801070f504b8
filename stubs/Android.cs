// A plain stand-in of Unity's bridge to Java on Android (AndroidJavaClass, AndroidJavaObject) and
// of the Java class com.unity3d.player.UnityPlayer. A Java class here is the C# class of the same
// full name in this assembly, and its methods are called by reflection. Not Unity's code.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>
    /// A reference to a Java object.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly object target;

        internal AndroidJavaObject(object target)
        {
            this.target = target;
        }

        /// <summary>
        /// Calls the method of that name and number of arguments. As on a device, it throws when
        /// the object has no such method.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods()
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException(target.GetType().FullName, methodName);
            }
            method.Invoke(target, args);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A reference to a Java class, found by its full name; a missing class throws.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className) : base(null)
        {
            type = Type.GetType(className, true);
        }

        /// <summary>
        /// Reads a static field that holds an object; a null field gives null.
        /// </summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            object value = type.GetField(fieldName).GetValue(null);
            return value == null ? default(FieldType) : (FieldType)(object)new AndroidJavaObject(value);
        }
    }
}

namespace com.unity3d.player
{
    /// <summary>
    /// The Java side of the Unity player.
    /// </summary>
    public static class UnityPlayer
    {
        /// <summary>
        /// The activity that runs the game: null until the host sets it.
        /// </summary>
        public static object currentActivity;

        /// <summary>
        /// Calls the method on the GameObject of that name through SendMessage.
        /// </summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            GameObject.Find(objectName).SendMessage(methodName, message);
        }
    }
}
