// Stands in for Unity (UnityEngine and UnityEngine.UI), which is not here: plain components that
// hold what the scripts set. No rendering and no sound output.
namespace UnityEngine {
	public class HideInInspector : System.Attribute { }

	public class AudioClip : Object { }
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		public AudioRolloffMode rolloffMode;

		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Animation : Behaviour {
		// The name of the clip played last.
		internal string played;

		public void Play(string animation) {
			played = animation;
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour { }
}
