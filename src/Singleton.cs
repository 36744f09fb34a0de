/// <summary>
/// Creates one T on the first read of instance, calls Init on it, and then always returns that
/// object.
/// </summary>
public class Singleton<T> where T : Singleton<T>, new ()
{
    private static T mInstance;

    public static T instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new T();
				mInstance.Init ();

            }

            return mInstance;
        }
    }

    public virtual void Init()
    {

    }
}
