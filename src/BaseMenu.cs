/*
 * Base for menus: Awake forwards to OnAwake, which subclasses override.
 */
using UnityEngine;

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
