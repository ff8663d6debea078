using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
	public static T instance;

	void Awake()
	{
		// The last instance to wake replaces any earlier one.
		instance = (T)this;
		OnSingletonAwake();
	}

	protected virtual void OnSingletonAwake()
	{
	}
}
