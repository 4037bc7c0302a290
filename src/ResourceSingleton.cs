using UnityEngine;

/// <summary>
/// The one component of type T: found in the scene, else created on its own object.
/// </summary>
public static class ResourceSingleton<T> where T : Component
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Object.FindObjectOfType<T>();
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
