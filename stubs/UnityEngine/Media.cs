// Stand-in for the Unity engine's curves, animation, audio, meshes, renderers, colliders and Android bridge
// (not Unity itself). Curves and animation states compute for real; nothing is drawn or heard: a renderer
// or an audio source only keeps its state, and the Android bridge logs the calls it gets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		List<Keyframe> keyList;
		public WrapMode preWrapMode, postWrapMode;

		public AnimationCurve(params Keyframe[] keys) { keyList = keys.OrderBy(k => k.time).ToList(); }
		public void RemoveKey(int index) { keyList.RemoveAt(index); }

		public float Evaluate(float time)
		{
			if (keyList.Count == 0) return 0;
			float start = keyList[0].time, length = keyList[keyList.Count - 1].time - start;
			WrapMode mode = time < start ? preWrapMode : postWrapMode;
			if (length > 0 && (mode == WrapMode.Loop || mode == WrapMode.PingPong))
			{
				float u = time - start, period = mode == WrapMode.Loop ? length : 2 * length;
				u -= (float)Math.Floor(u / period) * period;
				time = start + (u > length ? period - u : u);
			}
			if (time <= start) return keyList[0].value;
			for (int i = 1; i < keyList.Count; i++)
			{
				Keyframe a = keyList[i - 1], b = keyList[i];
				if (time <= b.time)
				{
					// Flat tangents, as keys made from a time and a value have.
					float s = (time - a.time) / (b.time - a.time);
					return a.value + (b.value - a.value) * s * s * (3 - 2 * s);
				}
			}
			return keyList[keyList.Count - 1].value;
		}
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public float speed = 1;
		public WrapMode wrapMode;
		public float time;
		public bool enabled;
		public float length { get; internal set; }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, length = clip.length });
		}

		public WrapMode wrapMode { set { foreach (AnimationState s in states) s.wrapMode = value; } }
		public bool isPlaying { get { return states.Any(s => s.enabled); } }

		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in states.Where(s => s != target)) Stop(s);
			target.enabled = true;
			return true;
		}

		// The fade is not blended: the clip takes over at once.
		public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }

		public void Stop(string name) { Stop(this[name]); }

		static void Stop(AnimationState s)
		{
			s.enabled = false;
			s.time = 0;
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states.Where(s => s.enabled))
			{
				s.time += deltaTime * s.speed;
				if ((s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once) && s.time >= s.length) Stop(s);
			}
		}

		internal override void OnCloned()
		{
			states = states.Select(s => new AnimationState { name = s.name, length = s.length, speed = s.speed, wrapMode = s.wrapMode }).ToList();
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float maxDistance = 500;
		public AudioRolloffMode rolloffMode;
		/// <summary>
		/// isPlaying stays true until Pause or Stop because the clip's length is never counted
		/// down, unlike Unity, where it turns false when a clip that does not loop has ended.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is ignored: this stub keeps no pixels or dimensions, unlike Unity's Texture2D.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material own;
		public Material sharedMaterial;

		public Material material
		{
			get
			{
				// The copy keeps the shared material's name unchanged, unlike Unity, which appends
				// (Instance) to the copied material's name.
				if (own == null || own != sharedMaterial)
					sharedMaterial = own = sharedMaterial == null ? new Material() : new Material { name = sharedMaterial.name, mainTexture = sharedMaterial.mainTexture, mainTextureOffset = sharedMaterial.mainTextureOffset };
				return own;
			}
			set { sharedMaterial = own = value; }
		}

		internal override void OnCloned() { own = null; }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		Vector3[] vertexArray = new Vector3[0];
		Vector2[] uvArray = new Vector2[0];
		Color[] colorArray = new Color[0];

		public Vector3[] vertices { get { return (Vector3[])vertexArray.Clone(); } set { vertexArray = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvArray.Clone(); } set { uvArray = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])colorArray.Clone(); } set { colorArray = (Color[])value.Clone(); } }

		// The stand-in keeps no triangles, so there are no normals to recompute.
		public void RecalculateNormals() { }

		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			// Vertex colours keep their old array and mergeSubMeshes is ignored, unlike Unity,
			// which combines colours along with positions and UVs.
			vertexArray = combine.SelectMany(c => c.mesh.vertexArray.Select(v => useMatrices ? c.transform.MultiplyPoint3x4(v) : v)).ToArray();
			uvArray = combine.SelectMany(c => c.mesh.uvArray).ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Reading mesh returns the shared mesh itself, unlike Unity, where the first read makes a
		/// copy owned by this filter.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	// A unit box at the transform, scaled with it.
	public class Collider : Component
	{
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class ParticleEmitter : Component { }

	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		internal AndroidJavaObject(string className) { this.className = className; }

		/// <summary>
		/// No Java field is read: any type but AndroidJavaObject gives its default value, and an
		/// AndroidJavaObject result holds only the joined name.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + className + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose() { }
		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { Debug.Log("Android: class " + className); }
	}
}
