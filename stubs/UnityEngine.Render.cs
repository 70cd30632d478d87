// Stand-in for the Unity engine (UnityEngine) rendering, animation and sound: plain state holders
// written for this game (nothing is drawn or heard), not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Visible when enabled, on an active object, and its position is in view of an
	/// enabled camera on an active object.</summary>
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public bool isVisible => enabled && !IsDead && owner.activeInHierarchy && Camera.AnySees(transform.position);
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	/// <summary>A perspective camera looking along its transform's forward.</summary>
	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();

		public Camera() => cameras.Add(this);

		public float fieldOfView { get; set; } = 60f;
		public float aspect { get; set; } = 16f / 9f;
		public float farClipPlane { get; set; } = 1000f;

		/// <summary>x and y from 0 to 1 across the view, z the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float z = Mathf.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
			float tanHalf = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(0.5f + 0.5f * p.x / (z * tanHalf * aspect), 0.5f + 0.5f * p.y / (z * tanHalf), p.z);
		}

		internal static bool AnySees(Vector3 position)
		{
			cameras.RemoveAll(c => c.IsDead);
			foreach (Camera c in cameras)
			{
				if (!c.isActiveAndEnabled)
					continue;
				Vector3 v = c.WorldToViewportPoint(position);
				if (v.z > 0f && v.z <= c.farClipPlane && v.x >= 0f && v.x <= 1f && v.y >= 0f && v.y <= 1f)
					return true;
			}
			return false;
		}
	}

	/// <summary>No state machine: SetTrigger makes states[trigger] the current state when the
	/// scene maps that trigger (e.g. "Run" to "running"), else the trigger's own name.</summary>
	public class Animator : Behaviour
	{
		string state = "";

		/// <summary>Trigger name to state name, set by the scene.</summary>
		public Dictionary<string, string> states { get; } = new Dictionary<string, string>();
		public float speed { get; set; } = 1f;
		public void SetTrigger(string name) => state = states.TryGetValue(name, out string mapped) ? mapped : name;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) => this.state = state;
		public bool IsName(string name) => state == name;
	}

	/// <summary>No clip is modelled: Play makes isPlaying true for one second of game time (for
	/// ever when loop is set), or until Stop. A source that is disabled or on an inactive object
	/// does not play.</summary>
	public class AudioSource : Behaviour
	{
		internal const float PlaySeconds = 1f;
		double startedAt = double.NaN;

		public bool loop { get; set; }
		public bool isPlaying => !double.IsNaN(startedAt) && isActiveAndEnabled && (loop || EngineHost.gameTime < startedAt + PlaySeconds);

		public void Play()
		{
			if (isActiveAndEnabled)
				startedAt = EngineHost.gameTime;
		}

		public void Stop() => startedAt = double.NaN;
	}

	/// <summary>Plays from Play until Stop; nothing is emitted.</summary>
	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying => playing && !IsDead && owner.activeInHierarchy;
		public void Play() => playing = true;
		public void Stop() => playing = false;
	}
}
