// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): every static call is
// handed to JavaSide, the stand-in for the SDK's Java side.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public string ClassName { get; }

        public AndroidJavaObject(string className)
        {
            ClassName = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            JavaSide.Call(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = JavaSide.Call(methodName, args);
            if (result == null) return default(T);
            if (result is T t) return t;
            return (T)Convert.ChangeType(result, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
