using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        this.Initialize();
    }

    // Subclasses that override this must call base.Initialize() to register the instance.
    protected virtual void Initialize()
    {
        Singleton<T>.Instance = this as T;
    }
}
