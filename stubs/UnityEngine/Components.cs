// Stand-in for Unity's engine (UnityEngine): renderers, materials, animation, particles, audio and
// cameras. Nothing is drawn or played: each holds its state, and audio remembers what was heard.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Reading material here gives the same object each time. Unity's Renderer.material instead
	/// makes a copy of the shared material for this renderer the first time it is read.
	/// </summary>
	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Color color { get; set; } = Color.white;
	}

	public class Material : Object {
		public Texture mainTexture { get; set; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Animator : Behaviour {
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public float speed { get; set; } = 1f;
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.ContainsKey(name) ? (int)parameters[name] : 0; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
	}

	public class Animation : Behaviour {
		/// <summary>
		/// This Play always returns true and plays nothing. Unity's Animation.Play returns false
		/// when the named clip cannot be played.
		/// </summary>
		public bool Play(string animation) { return true; }
	}

	public class ParticleSystem : Component {
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object {
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		// What the player heard since the host last printed it: "clip (pitch p, volume v)".
		public static List<string> heard = new List<string>();

		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public AudioClip clip { get; set; }
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = clip != null;
			Hear(clip);
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Hear(clip); }

		void Hear(AudioClip sound) {
			if (sound != null && enabled)
				heard.Add(sound.name + " (pitch " + pitch.ToString("0.##") + ", volume " + volume.ToString("0.##") + ")");
		}
	}

	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public Color backgroundColor { get; set; }

		// The enabled camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return Physics.OrthoWorldToScreenPoint(this, position); }
		public Ray ScreenPointToRay(Vector3 position) { return Physics.OrthoScreenPointToRay(this, position); }
	}
}
