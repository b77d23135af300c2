/*
 * Gives SetActive extension syntax; the call resolves to GameObject's own instance method.
 */
using UnityEngine;

public static class GameObjectExtensions
{
	public static void SetActive(this GameObject go, bool isActive)
	{
		go.SetActive(isActive);
	}
}
