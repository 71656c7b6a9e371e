using UnityEngine;

// Scene object holding the shared managers; the static accessors read from the instance.
public class GameManager : Singleton<GameManager>
{
    public ServiceManager ServiceManager;

    public SoundManager SoundManager;

    public Camera UICamera;

    public static ServiceManager Service
    {
        get { return Instance.ServiceManager; }
    }

    public static SoundManager Sound
    {
        get { return Instance.SoundManager; }
    }

    public static GameManager Display
    {
        get { return Instance; }
    }

    // Instantiates the prefab registered in Resources under name and returns its T component.
    public static T Load<T>(string name) where T : Component
    {
        GameObject instance = (GameObject)Object.Instantiate(Resources.Load(name));
        return instance.GetComponent<T>();
    }

    public static new T Instantiate<T>(T original) where T : Object
    {
        return (T)Object.Instantiate((Object)original);
    }

    public void GameSave()
    {
        if (ItemController.Instance != null)
        {
            ItemController.Instance.Save(true);
        }
        if (EscapeGameController.Instance != null)
        {
            EscapeGameController.Instance.Save(true);
        }
        this.SoundManager.Save();
        this.ServiceManager.Save(true);
        PlayerPrefs.Save();
    }
}
