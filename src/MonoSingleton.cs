/*
 * Gives each subclass one shared instance, found in the scene or created on demand, and keeps the
 * first instance to wake across scene loads.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T m_Instance;
 
    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType(typeof(T)) as T;
 
                if(m_Instance == null)
                {
                    // Adding T runs its Awake at once, which registers it and marks it
                    // DontDestroyOnLoad; Init then runs only for instances created here.
                    m_Instance = new GameObject("Singleton of " + typeof(T), typeof(T)).GetComponent<T>();
                    m_Instance.Init();
                }
            }
            return m_Instance;
        }
    }
 
    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this as T;
            GameObject.DontDestroyOnLoad(this.gameObject);
        }
    }
 
    public virtual void Init() { }
	
	private void OnApplicationQuit()
	{
		m_Instance = null;
	}
}
