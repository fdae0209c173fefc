using UnityEngine;

/// <summary>
/// One instance of T for the whole game, on a game object named after T (so messages sent to
/// that name reach it). It is found or created on first use, and again after it is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_instance;

	public static T Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject xObject = GameObject.Find(typeof(T).Name);
				s_instance = (xObject != null) ? xObject.GetComponent<T>() : null;
				if (s_instance == null)
				{
					s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return s_instance;
		}
	}

	public static T GetInstance()
	{
		return Instance;
	}
}
