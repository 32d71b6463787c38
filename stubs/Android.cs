// Stands in for Unity's Android bridge (AndroidJavaClass / AndroidJavaObject) and the phone behind
// it: every call is logged; the device answers Build.VERSION.SDK_INT, the Intent constants,
// UnityPlayer.currentActivity, Uri.parse and Intent.createChooser; an intent keeps its action, type
// and extras, so startActivity's log shows them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly AndroidJavaObject currentActivity = Device("com.unity3d.player.UnityPlayerActivity", null);

        protected string className;
        object value;
        string action;
        string type;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        protected AndroidJavaObject()
        {
        }

        /// <summary>
        /// Only logs and creates no Java object, unlike Unity, which builds one through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("Android: new " + className + "(" + Join(args) + ")");
        }

        static AndroidJavaObject Device(string className, object value)
        {
            var obj = new AndroidJavaObject();
            obj.className = className;
            obj.value = value;
            return obj;
        }

        /// <summary>
        /// Apart from setAction, setType and putExtra, calls here only log and return nothing,
        /// whereas Unity invokes the Java method.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object result = Invoke(methodName, args);
            return result == null ? default(T) : (T)result;
        }

        object Invoke(string methodName, object[] args)
        {
            Debug.Log("Android: " + className + "." + methodName + "(" + Join(args) + ")");
            switch (methodName)
            {
                case "setAction":
                    action = (string)args[0];
                    return this;
                case "setType":
                    type = (string)args[0];
                    return this;
                case "putExtra":
                    extras[(string)args[0]] = args[1];
                    return this;
            }
            return null;
        }

        public T GetStatic<T>(string fieldName)
        {
            object result;
            switch (className + "." + fieldName)
            {
                // The API level is fixed at 30 here, where Unity reads the device's value.
                case "android.os.Build$VERSION.SDK_INT": result = 30; break;
                case "android.content.Intent.ACTION_SEND": result = "android.intent.action.SEND"; break;
                case "android.content.Intent.EXTRA_STREAM": result = "android.intent.extra.STREAM"; break;
                case "android.content.Intent.EXTRA_TEXT": result = "android.intent.extra.TEXT"; break;
                case "android.content.Intent.EXTRA_SUBJECT": result = "android.intent.extra.SUBJECT"; break;
                case "android.content.Intent.EXTRA_TITLE": result = "android.intent.extra.TITLE"; break;
                case "com.unity3d.player.UnityPlayer.currentActivity": result = currentActivity; break;
                default: throw new Exception("Android: no static field " + className + "." + fieldName);
            }
            Debug.Log("Android: " + className + "." + fieldName + " = " + result);
            return (T)result;
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Debug.Log("Android: " + className + "." + methodName + "(" + Join(args) + ")");
            switch (className + "." + methodName)
            {
                case "android.net.Uri.parse":
                    return (T)(object)Device("android.net.Uri", args[0]);
                case "android.content.Intent.createChooser":
                    AndroidJavaObject chooser = Device("android.content.Intent", null);
                    chooser.action = "android.intent.action.CHOOSER";
                    chooser.extras["android.intent.extra.INTENT"] = args[0];
                    chooser.extras["android.intent.extra.TITLE"] = args[1];
                    return (T)(object)chooser;
            }
            throw new Exception("Android: no static method " + className + "." + methodName);
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Dispose releases the Java object reference.
        /// </summary>
        public void Dispose()
        {
        }

        public override string ToString()
        {
            if (className == "android.net.Uri")
                return (string)value;
            if (className != "android.content.Intent")
                return className;
            var parts = new List<string>();
            if (action != null) parts.Add("act=" + action);
            if (type != null) parts.Add("typ=" + type);
            foreach (var extra in extras)
                parts.Add(extra.Key + "=" + extra.Value);
            return "Intent { " + string.Join(" ", parts) + " }";
        }

        static string Join(object[] args)
        {
            return string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            this.className = className;
            Debug.Log("Android: class " + className);
        }
    }
}
