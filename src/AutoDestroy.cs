using UnityEngine;

public class AutoDestroy : MonoBehaviour 
{
	public float LifeTime;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		Destroy(gameObject,LifeTime);
	}
}
