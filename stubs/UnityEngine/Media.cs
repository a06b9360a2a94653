// Stand-in for what Unity draws, animates and plays (Camera, Animator, Animation, AudioSource,
// AudioClip, Sprite, SpriteRenderer, Material, Texture2D, Gizmos). Nothing is drawn and no clip
// plays: what a player would see or hear and cannot read from an object is printed. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 3.6f;
		public float aspect = 16f / 9f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
			.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	// Parameters are kept; no clip plays, so its events are the host's to send.
	public class Animator : Behaviour {
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetTrigger(string name) => Engine.print(gameObject.name + " animator: " + name);
	}

	public class Animation : Behaviour {
		public void Play() => Engine.print(gameObject.name + " animation plays");
	}

	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	// A clip that does not loop stops after its length.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		private AudioClip playing;
		private float startedAt;

		public bool isPlaying => playing != null && (loop || Time.realTime - startedAt < playing.length);

		public void Play() {
			playing = clip;
			startedAt = Time.realTime;
			Engine.print(gameObject.name + " plays " + clip?.name);
		}

		public void Stop() {
			if (isPlaying)
				Engine.print(gameObject.name + " stops " + playing.name);
			playing = null;
		}
	}

	public class Sprite : Object {
		public Sprite(string name) => this.name = name;
	}

	public class Texture2D : Object {
	}

	public class Material {
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public Material material = new Material();
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) {
		}
	}
}
