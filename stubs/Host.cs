// The engine stand-in's own host calls, not part of the engine's API: the example and the tests play the
// engine's part through them.
namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float seconds) => Scene.Frame(seconds);

		/// <summary>Presses or releases a key or mouse button (KeyCode.Mouse0) before the next frame.</summary>
		public static void Press(KeyCode key) => Input.Press(key);
		public static void Release(KeyCode key) => Input.Release(key);

		/// <summary>
		/// Keeps an object and its children out of the scene, for use as Instantiate's original: mark it
		/// before adding its components or children's, so none of them wakes.
		/// </summary>
		public static void Prefab(GameObject root) => root.prefab = true;

		/// <summary>Points PlayerPrefs at another file, read on next use.</summary>
		public static void PrefsFile(string path)
		{
			PlayerPrefs.file = path;
			PlayerPrefs.values = null;
		}

		/// <summary>True once Application.Quit has been called.</summary>
		public static bool quit => Application.quit;

		/// <summary>Empties the scene and resets time and input.</summary>
		public static void Clear()
		{
			Scene.Clear();
			Physics.Clear();
			Input.Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			Application.quit = false;
		}
	}
}
