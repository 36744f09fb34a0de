/*
 * Resolves one component per subclass T on demand. The accessor searches the scene first; if
 * nothing is found, it creates a GameObject holding T, marks it to survive scene loads and calls
 * Init on it. Awake keeps the first registered instance and destroys the GameObject of any later
 * one. Quitting the application clears the reference.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T mInstance = null;

    public static bool exist
    {
        get
        {
            return mInstance != null;
        }
    }

    public static T instance
    {
        get
        {
            if (mInstance == null)
            {
                // Find first
                mInstance = FindObjectOfType(typeof(T)) as T;

                // Create instance if not exist
                if (mInstance == null )
                {
                    mInstance = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
                    Debug.Log("create "+typeof(T));
                    DontDestroyOnLoad(mInstance);
                    // Init runs only for instances created here, not for ones found in the scene
                    // or registered through Awake.
                    mInstance.Init();
                }

            }

            return mInstance;
        }
    }


    protected void Awake()
    {
        if(mInstance == null)
        {
            mInstance = this as T;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public virtual void Init(){ }

    void OnApplicationQuit()
    {
		mInstance = null;
    }
}
