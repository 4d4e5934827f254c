/*
 * Provides one shared instance of component type T per run: Instance finds or creates it on
 * demand, and Awake keeps the first copy across scene loads and removes later ones.
 */
using UnityEngine;

public class GenericSingletonClass <T> : MonoBehaviour where T : Component{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject temp = new GameObject();
                    temp.name = typeof(T).Name;
                    instance = temp.AddComponent<T>();
                }
            }
            return instance;
        }
    }
    public virtual void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        if (instance == null)
        {
            instance = this as T;
        }
        else
        {
            // Destroys the whole GameObject, not just this component.
            Destroy(this.gameObject);
        }
    }
}
