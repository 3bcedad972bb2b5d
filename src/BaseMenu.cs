using UnityEngine;

/// <summary>
/// A scene's menu: Awake hands on to OnAwake, where each menu sets itself up.
/// </summary>
public abstract class BaseMenu : MonoBehaviour
{
	protected virtual void Awake()
	{
		OnAwake();
	}

	protected virtual void OnAwake()
	{
	}
}
