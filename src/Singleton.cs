/*
 * Gives each subclass T one lazily found or created instance through Instance. The first read
 * searches the scene. If exactly one T exists, it is cached and renamed after the type. Otherwise
 * any copies are destroyed and a new GameObject carrying T is created and kept across scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                //get if exist
                var objects = FindObjectsOfType(typeof(T)) as T[];
                if (objects.Length > 0)
                {
                    if (objects.Length == 1)
                    {
                        instance = objects[0];
                        instance.gameObject.name = typeof(T).Name;
                        return instance;
                    }
                    else
                    {
                        //autodestroy
                        Debug.LogError("Class " + typeof(T).Name + " exists multiple times in violation of singleton pattern. Destroying all copies");
                        foreach (var o in objects)
                        {
                            Destroy(o.gameObject);
                        }
                    }
                }
                // Only this newly created object gets DontDestroyOnLoad. An instance found in the
                // scene does not.
                var go = new GameObject(typeof(T).Name, typeof(T));
                instance = go.GetComponent<T>();
                DontDestroyOnLoad(go);
            }
            return instance;

        }
        // The setter replaces the cache directly; setting null makes the next read search again.
        set
        {
            instance = value;
        }
    }
}
