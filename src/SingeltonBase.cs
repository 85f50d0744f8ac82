using UnityEngine;

/// <summary>
/// Base of the managers. Instance is the scene's T, found once and kept; when the scene has none, a new
/// GameObject is made for it. Managers that must outlive a scene keep themselves with DontDestroyOnLoad.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so a scene load leads to a fresh lookup.
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}
