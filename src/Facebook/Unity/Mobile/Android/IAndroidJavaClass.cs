/*
 * Abstracts static calls into a Java class, with or without return value.
 */
namespace Facebook.Unity.Mobile.Android {
    internal interface IAndroidJavaClass {
        T CallStatic<T>(string methodName);
        void CallStatic(string methodName, params object[] args);
    }
}
