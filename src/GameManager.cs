using UnityEngine;

public class GameManager {

	/// <summary>
	/// Static, so callers need no instance; it only forwards the scene name.
	/// </summary>
	public static void LoadLevel (string name) {
		Application.LoadLevel(name);
	}
}
