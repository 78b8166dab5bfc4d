// A stand-in for Unity's engine, written for this project from the calls in src/:
// the UI widgets keep their values and draw nothing; LoadScene asks the host for a scene.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component { }

	public class Slider : Component
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Takes effect at the start of the next frame, as the host builds the scene anew.
		public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
	}
}
