// Stand-in for UnityEngine's plain component and asset types (camera, renderers, material, audio, animation),
// the inspector attributes, and the namespaces the scripts only name in `using`.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class Projector : Behaviour
	{
		public float orthographicSize = 10;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } }
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class Shader : Object { }

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		/// <summary>
		/// Empty in this stub, so the vector is dropped; Unity sets the named vector property on
		/// the material.
		/// </summary>
		public void SetVector (string propertyName, Vector4 vector) { }
	}

	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }
	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Only logs here; Unity plays the clip from a temporary audio source placed at that point.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Debug.Log("[audio] " + (clip ? clip.name : "(no clip)") + " at " + position); }
	}

	public class Animation : Behaviour { }
	public class AnimationState { }
	public class AnimationClip : Object { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
}

namespace UnityEngine.SceneManagement { internal class Placeholder { } }
namespace UnityEngine.SocialPlatforms { internal class Placeholder { } }
namespace UnityEngine.SocialPlatforms.GameCenter { internal class Placeholder { } }
namespace UnityStandardAssets.ImageEffects { internal class Placeholder { } }
