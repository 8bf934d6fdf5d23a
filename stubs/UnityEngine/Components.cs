// Stand-in for the Unity engine: renderers, text, sprites, camera, colliders, raycasts and audio,
// kept as data; nothing is drawn or heard.
namespace UnityEngine
{
	public class Material : Object { }

	public class Renderer : Behaviour
	{
		public Material material;
		/// <summary>
		/// In this stub the bounds have zero size at the object's position; Unity's renderer bounds
		/// enclose the drawn sprite or mesh.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>
	/// The bounds of this object's TextMesh: monospace, each character characterSize wide and each
	/// line characterSize high, from the object's position.
	/// </summary>
	public class MeshRenderer : Renderer
	{
		public override Bounds bounds
		{
			get
			{
				TextMesh aText = GetComponent<TextMesh>();
				string[] aLines = (aText.text ?? string.Empty).Split('\n');
				int aWidest = 0;
				foreach (string aLine in aLines) aWidest = System.Math.Max(aWidest, aLine.Length);
				Vector3 aSize = new Vector3(aWidest, aLines.Length, 0f) * aText.characterSize;
				return new Bounds(transform.position + aSize * 0.5f, aSize);
			}
		}
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = string.Empty;
		public float characterSize = 1f;
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int iWidth, int iHeight) { width = iWidth; height = iHeight; }

		/// <summary>
		/// Reads the size from a PNG's header (the IHDR chunk's width and height, big-endian).
		/// </summary>
		public bool LoadImage(byte[] iData)
		{
			if (iData == null || iData.Length < 24 || iData[1] != 'P' || iData[2] != 'N' || iData[3] != 'G') return false;
			width = (iData[16] << 24) | (iData[17] << 16) | (iData[18] << 8) | iData[19];
			height = (iData[20] << 24) | (iData[21] << 16) | (iData[22] << 8) | iData[23];
			return true;
		}
	}

	public class Sprite : Object
	{
		private Rect mRect;
		private float mPixelsPerUnit;

		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(mRect.width, mRect.height, 0f) * (1f / mPixelsPerUnit)); } }

		/// <summary>
		/// This stub ignores the texture and pivot, and its bounds stay centred on the origin;
		/// Unity offsets sprite bounds by the pivot.
		/// </summary>
		public static Sprite Create(Texture2D iTexture, Rect iRect, Vector2 iPivot, float iPixelsPerUnit = 100f)
		{
			return new Sprite { mRect = iRect, mPixelsPerUnit = iPixelsPerUnit };
		}

		internal static Sprite Load(byte[] iPng, string iName)
		{
			Texture2D aTexture = new Texture2D(2, 2);
			aTexture.LoadImage(iPng);
			Sprite aSprite = Create(aTexture, new Rect(0, 0, aTexture.width, aTexture.height), new Vector2(0.5f, 0.5f));
			aSprite.name = iName;
			return aSprite;
		}
	}

	/// <summary>
	/// Orthographic, looking along +z, on a fixed screen size.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5.68f;
		public int pixelWidth = 640;
		public int pixelHeight = 1136;

		public static Camera main
		{
			// This stub takes the first enabled camera on an active object and ignores tags;
			// Unity's Camera.main looks for the MainCamera tag.
			get
			{
				foreach (GameObject aObject in Engine.sObjects)
				{
					Camera aCamera = aObject.GetComponent<Camera>();
					if (aCamera != null && aCamera.enabled && aObject.activeInHierarchy) return aCamera;
				}
				return null;
			}
		}

		private float unitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }

		public Ray ScreenPointToRay(Vector3 iPoint)
		{
			Vector3 aEye = transform.position;
			return new Ray(new Vector3(aEye.x + (iPoint.x - pixelWidth * 0.5f) * unitsPerPixel, aEye.y + (iPoint.y - pixelHeight * 0.5f) * unitsPerPixel, aEye.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 iPoint)
		{
			Vector3 aEye = transform.position;
			return new Vector3((iPoint.x - aEye.x) / unitsPerPixel + pixelWidth * 0.5f, (iPoint.y - aEye.y) / unitsPerPixel + pixelHeight * 0.5f, iPoint.z - aEye.z);
		}
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The distance along the ray to this box in world space, or -1 for a miss.
		/// </summary>
		internal float distance(Ray iRay, float iMaxDistance)
		{
			// This stub ignores rotation and keeps the box aligned to the world axes, unlike
			// Unity's BoxCollider, which turns with its transform.
			Vector3 aScale = transform.lossyScale;
			Vector3 aCenter = transform.position + Vector3.Scale(center, aScale);
			Vector3 aHalf = Vector3.Scale(size, aScale) * 0.5f;
			float aNear = 0f, aFar = iMaxDistance;
			for (int i = 0; i < 3; i++)
			{
				float aLow = aCenter[i] - System.Math.Abs(aHalf[i]), aHigh = aCenter[i] + System.Math.Abs(aHalf[i]);
				if (iRay.direction[i] == 0f)
				{
					if (iRay.origin[i] < aLow || iRay.origin[i] > aHigh) return -1f;
					continue;
				}
				float t1 = (aLow - iRay.origin[i]) / iRay.direction[i], t2 = (aHigh - iRay.origin[i]) / iRay.direction[i];
				aNear = System.Math.Max(aNear, System.Math.Min(t1, t2));
				aFar = System.Math.Min(aFar, System.Math.Max(t1, t2));
				if (aNear > aFar) return -1f;
			}
			return aNear;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled BoxCollider of an active object along the ray.
		/// </summary>
		public static bool Raycast(Ray iRay, out RaycastHit oHit, float iMaxDistance)
		{
			oHit = new RaycastHit();
			foreach (GameObject aObject in Engine.sObjects)
			{
				if (!aObject.activeInHierarchy) continue;
				foreach (Component aComponent in aObject.mComponents)
				{
					BoxCollider aBox = aComponent as BoxCollider;
					float aDistance = aBox != null && aBox.enabled ? aBox.distance(iRay, iMaxDistance) : -1f;
					if (aDistance >= 0f && (oHit.collider == null || aDistance < oHit.distance))
					{
						oHit = new RaycastHit { collider = aBox, distance = aDistance };
					}
				}
			}
			return oHit.collider != null;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string iName, int iLengthSamples, int iChannels, int iFrequency, bool iStream)
		{
			return new AudioClip { name = iName, length = iLengthSamples / (float)iFrequency };
		}
	}

	/// <summary>
	/// Plays for the clip's simulated length, or until stopped when it loops.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f;
		private bool mPlaying;
		private float mStart;

		public bool isPlaying { get { return mPlaying && clip != null && (loop || Time.time - mStart < clip.length); } }
		public void Play() { mPlaying = true; mStart = Time.time; }
		public void Stop() { mPlaying = false; }
	}
}
