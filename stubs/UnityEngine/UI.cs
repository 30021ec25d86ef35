// Stand-in for Unity's scene manager, UI and TextMeshPro types, written from what the game's
// scripts call; not Unity's own code. UI elements hold their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		private static string _activeScene = "";

		public static Scene GetActiveScene() => new Scene { name = _activeScene };

		/// <summary>
		/// Empties the scene, names the active scene and restarts level time.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			foreach (var gameObject in Objects.ToArray())
			{
				if (gameObject.transform.parent == null)
				{
					Object.Destroy(gameObject);
				}
			}
			Host.Timers.Clear();
			Time.timeSinceLevelLoad = 0f;
			_activeScene = sceneName;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Image : Behaviour
	{
		public Color color;
	}
}

namespace TMPro
{
	public class TextMeshProFont : Object
	{
	}

	public class TextMeshProUGUI : Behaviour
	{
		public string text;
		public TextMeshProFont font;
		public Vector4 margin;
	}
}
