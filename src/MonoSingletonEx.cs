/*
 * Resolves one component per subclass T on demand. The accessor searches the scene first; if
 * nothing is found, it creates a GameObject holding T and calls Init on it, without marking it to
 * survive scene loads. Awake keeps the first instance and destroys any later one. Destroying any
 * component of this type runs DestorySelf, which clears the reference so the next access resolves
 * it again.
 */
using UnityEngine;

public abstract class MonoSingletonEx<T> : MonoBehaviour where T : MonoSingletonEx<T>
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
                if (mInstance == null)
                {
                    GameObject singleton = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T));
                    mInstance = singleton.GetComponent<T>();
                    Debug.LogError("create " + typeof(T));
                    mInstance.Init();
                }

            }

            return mInstance;
        }
    }

    protected void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this as T;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public virtual void Init(){}

    void OnApplicationQuit()
	{	
        mInstance = null;
    }

    /// <summary>
    /// Overrides that skip the base call leave the static reference set.
    /// </summary>
    public virtual void DestorySelf()
    {
        mInstance = null;
    }

    protected void OnDestroy()
    {
		DestorySelf ();
    }
}
