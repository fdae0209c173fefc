using UnityEngine;

/// <summary>
/// Base of the GL library's components: Unity's Awake and OnDestroy messages arrive as the
/// overridable OnAwake and OnDestroyed.
/// </summary>
public class GLMonoBehaviour : MonoBehaviour
{
	void Awake()
	{
		OnAwake();
	}

	void OnDestroy()
	{
		OnDestroyed();
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnDestroyed()
	{
	}

	/// <summary>
	/// Adds a component to this behaviour's game object.
	/// </summary>
	public T AddComponent<T>() where T : Component
	{
		return gameObject.AddComponent<T>();
	}
}
