// Stand-in for the Unity engine UI (UnityEngine.UI) and RectTransform: plain state holders written
// for this game (nothing is drawn), not the engine.
namespace UnityEngine
{
	/// <summary>Marks the root of a screen (for the host); it draws nothing.</summary>
	public class Canvas : Behaviour { }

	/// <summary>A plain component (not a Transform) holding a UI element's placement.</summary>
	public class RectTransform : Component
	{
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class Image : Behaviour
	{
		float fill = 1f;

		public Color color { get; set; } = Color.white;
		/// <summary>From 0 to 1.</summary>
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Slider : Behaviour
	{
		float current;

		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		/// <summary>Kept between minValue and maxValue.</summary>
		public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
	}
}
