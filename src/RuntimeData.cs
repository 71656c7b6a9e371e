using UnityEngine;

public abstract class RuntimeData : SaveLoadMonoBehaviour
{
    void Start()
    {
        this.Initialize();
    }

    public virtual void Initialize()
    {
        this.Load();
    }

    // A changed property is written through at once.
    protected void OnPropertyChanged(string property, object value)
    {
        this.Save(true);
    }
}
