using UnityEngine;

/// <summary>
/// Base of the one-of-a-kind managers: Instance finds the live object of type T in the scene and
/// keeps it until it is destroyed. While applicationIsQuitting is set, Instance is null.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static bool applicationIsQuitting = false;

	public static T Instance {
		get {
			if (applicationIsQuitting) {
				return null;
			}
			if (instance == null) {
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
