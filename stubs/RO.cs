// Stand-ins for the RO plug-in: PersistentSingleton<T> keeps one GameObject with T; RONativeBridge is the
// platform's sign-in bridge, a plain stand-in that prints the call (no sign-in service here); ROHelper reads
// the root canvas size.
using UnityEngine;

public static class PersistentSingleton<T> where T : Component {
	static T instance;
	public static T Instance { get { return instance ?? (instance = new GameObject(typeof(T).Name).AddComponent<T>()); } }
}
public class RONativeBridge : MonoBehaviour {
	public void CallFromUnity(string method, string arg) { Debug.Log("sign-in stand-in: " + method + "(" + arg + ")"); }
}
public static class ROHelper {
	public static Vector2 GetUIRootCanvasSize(Transform transform) {
		while (transform.parent != null) transform = transform.parent;
		return ((RectTransform)transform).sizeDelta;
	}
}
