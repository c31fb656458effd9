// Stand-in for Unity's Android bridge and for the game's Android activity with its ad service
// (not rebuilt): each call is printed with its arguments; AD and QuitGameCtr answer 1, anything
// else the type's default. It shows no ad and never reports one as watched.

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string mClassName;

        public AndroidJavaObject(string className, params object[] args) { mClassName = className; }

        public T GetStatic<T>(string fieldName)
        {
            object value = mClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? new AndroidJavaObject("currentActivity") : null;
            return value is T t ? t : default(T);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("Android " + mClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
            object answer = methodName == "AD" || methodName == "QuitGameCtr" ? 1 : null;
            return answer is T t ? t : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
