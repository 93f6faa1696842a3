/*
 * Gives each subclass T a static Instance that is found in the scene or created on first use.
 * Static fields are separate for each closed generic type, so each T has its own instance and quit
 * flag.
 */
using UnityEngine;

/// <summary>
/// シングルトン
/// </summary>
/// <typeparam name="T"></typeparam>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static volatile T instance;
    private static object syncObj = new object();
    private static bool applicationIsQuitting = false;

    protected SingletonMonoBehaviour()
    {
    }

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }

            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));

                // When several T objects exist, the first one found is kept and none is created.
                if (FindObjectsOfType(typeof(T)).Length > 1)
                {
                    return instance;
                }

                if (instance == null)
                {

                    lock (syncObj)
                    {
                        // With none in the scene, a new GameObject named after T plus "
                        // (singleton)" gets the component and survives scene loads.
                        var singletonObject = new GameObject();
                        singletonObject.name = typeof(T).ToString() + " (singleton)";
                        instance = singletonObject.AddComponent<T>();
                        DontDestroyOnLoad(singletonObject);
                    }
                }

                
            }

            return instance;
        }

        private set {
            instance = value;
        }
    }

    void OnApplicationQuit()
    {
        applicationIsQuitting = true;
    }

    void OnDestroy()
    {
        // Destroying any T clears the cache, so the next Instance call searches again.
        instance = null;
    }

    /// <summary>
    /// Destroy singleton instance
    /// </summary>
    public void Destroy()
    {
        instance = null;
    }
}
