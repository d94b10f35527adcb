/*
 * Awake stores the object as instance, per T, and the last one woken wins.
 */
using UnityEngine;

/// <summary>
/// T のひとつだけのインスタンスを渡す
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T instance;

	protected void Awake()
	{
		instance = this as T;
	}
}
