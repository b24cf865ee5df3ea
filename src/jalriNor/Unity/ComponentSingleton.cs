using UnityEngine;

/// <summary>
/// Gives the scene's component of type T as Instance (for AbsGame: the current Game or
/// LevelGame). It is looked up when first asked for and again once the one found is destroyed;
/// null while the scene has none.
/// </summary>
public class ComponentSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T sInstance;

	public static T Instance {
		get {
			if (sInstance == null) {
				sInstance = FindObjectOfType<T> ();
			}
			return sInstance;
		}
	}
}
