// Stand-in for the Unity engine's renderers, camera, text, animation, audio and particles (not the engine's
// code): plain holders of their values that draw, play and emit nothing.
namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float aspect = (float)Screen.width / Screen.height;
		public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
		public float orthographicSize = 5;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (g.camera)
						return g.camera;
				return null;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Keeps the name of the state last played.</summary>
	public class Animator : Behaviour
	{
		public string stateName;
		public void Play(string stateName) => this.stateName = stateName;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Plays until Stop or until its clip's length has passed in real time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		bool playing;
		float startTime;

		public bool isPlaying => playing && clip != null && Time.realtimeSinceStartup - startTime < clip.length;

		public void Play()
		{
			playing = true;
			startTime = Time.realtimeSinceStartup;
		}

		public void Stop() => playing = false;
	}

	/// <summary>Counts the particles it is asked to emit.</summary>
	public class ParticleSystem : Component
	{
		public float startSpeed = 5;
		public bool isPlaying;
		public int particleCount;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Emit(int count) => particleCount += count;
	}
}
