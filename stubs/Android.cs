// Stand-in for the Android device behind Unity's Android bridge, not a device: the current activity,
// its window manager's display and its resources' configuration answer the calls that src/ makes, from
// the display rotation (Surface, 0-3) and configuration orientation (1 portrait, 2 landscape) that the
// host sets on AndroidDevice. Each object holds a Java reference, counted in AndroidDevice.references
// until it is disposed.
using System;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        public static int rotation;
        public static int orientation = 1;
        public static int references;
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string kind;

        public AndroidJavaObject(string kind)
        {
            this.kind = kind;
            AndroidDevice.references++;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (kind + "." + methodName)
            {
                case "activity.getSystemService":
                    if ((string)args[0] == "window")
                        return (T)(object)new AndroidJavaObject("window");
                    break;
                case "window.getDefaultDisplay":
                    return (T)(object)new AndroidJavaObject("display");
                case "display.getRotation":
                    return (T)(object)AndroidDevice.rotation;
                case "activity.getResources":
                    return (T)(object)new AndroidJavaObject("resources");
                case "resources.getConfiguration":
                    return (T)(object)new AndroidJavaObject("configuration");
            }
            throw new InvalidOperationException("no " + methodName + " on " + kind);
        }

        public T Get<T>(string fieldName)
        {
            if (kind + "." + fieldName != "configuration.orientation")
                throw new InvalidOperationException("no field " + fieldName + " on " + kind);
            return (T)(object)AndroidDevice.orientation;
        }

        public void Dispose()
        {
            AndroidDevice.references--;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            if (kind + "." + fieldName != "com.unity3d.player.UnityPlayer.currentActivity")
                throw new InvalidOperationException("no static " + fieldName + " on " + kind);
            return (T)(object)new AndroidJavaObject("activity");
        }
    }
}
