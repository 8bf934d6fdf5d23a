// Stand-in for the Unity engine: value types and the static services (time, input, log,
// application, saved preferences, resources, file loading).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float iX, float iY) { x = iX; y = iY; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float iX, float iY, float iZ) { x = iX; y = iY; z = iZ; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		/// <summary>
		/// Unlike Unity, which throws for an index other than 0, 1 or 2 and allows setting by
		/// index, this stub returns z for any other index and has no setter.
		/// </summary>
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0f, 1f); }
		internal Vector3 inverse() { return new Vector3(x == 0 ? 0 : 1 / x, y == 0 ? 0 : 1 / y, z == 0 ? 0 : 1 / z); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float iR, float iG, float iB, float iA = 1f) { r = iR; g = iG; b = iB; a = iA; }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float iX, float iY, float iWidth, float iHeight) { x = iX; y = iY; width = iWidth; height = iHeight; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 iCenter, Vector3 iSize) { center = iCenter; size = iSize; }
		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 iOrigin, Vector3 iDirection) { origin = iOrigin; direction = iDirection; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Mathf
	{
		public static float Clamp(float iValue, float iMin, float iMax) { return Math.Max(iMin, Math.Min(iMax, iValue)); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
	}

	/// <summary>
	/// A fixed simulated 60 frames a second.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
	}

	/// <summary>
	/// Mouse button 0 only, as the driver sets it.
	/// </summary>
	public static class Input
	{
		private static bool sDown, sUp, sHeld;
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int iButton) { return iButton == 0 && sDown; }
		public static bool GetMouseButtonUp(int iButton) { return iButton == 0 && sUp; }
		public static bool GetMouseButton(int iButton) { return iButton == 0 && sHeld; }

		internal static void set(Vector3 iPosition, bool iDown, bool iUp, bool iHeld)
		{
			mousePosition = iPosition;
			sDown = iDown;
			sUp = iUp;
			sHeld = iHeld;
		}
	}

	/// <summary>
	/// The log goes to standard error, so that the host's own output stays apart.
	/// </summary>
	public static class Debug
	{
		public static void Log(object iMessage) { Console.Error.WriteLine("[log] " + iMessage); }
		public static void Log(object iMessage, Object iContext) { Log(iMessage); }
		public static void LogError(object iMessage) { Console.Error.WriteLine("[error] " + iMessage); }
	}

	public static class Application
	{
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		/// <summary>
		/// Unlike Unity, where Quit ends the player, this stub only sends OnApplicationQuit to live
		/// scripts and the program keeps running.
		/// </summary>
		public static void Quit()
		{
			foreach (MonoBehaviour aBehaviour in Engine.Behaviours(null)) Engine.Send(aBehaviour, "OnApplicationQuit");
		}

		/// <summary>
		/// Prints the address to standard output instead of opening it, as Unity would.
		/// </summary>
		public static void OpenURL(string iUrl) { Console.WriteLine("OpenURL: " + iUrl); }
	}

	/// <summary>
	/// Kept in PlayerPrefs.json in the working folder, which Save writes.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> sValues;
		private static string path { get { return Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json"); } }

		private static Dictionary<string, string> values
		{
			get
			{
				if (sValues == null) sValues = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				return sValues;
			}
		}

		/// <summary>
		/// The stored text of a key of that type (i, f or s), else null.
		/// </summary>
		private static string get(string iKey, char iType)
		{
			string aValue;
			return values.TryGetValue(iKey, out aValue) && aValue[0] == iType ? aValue.Substring(1) : null;
		}

		public static bool HasKey(string iKey) { return values.ContainsKey(iKey); }
		public static void SetInt(string iKey, int iValue) { values[iKey] = "i" + iValue.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string iKey, float iValue) { values[iKey] = "f" + iValue.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string iKey, string iValue) { values[iKey] = "s" + iValue; }
		public static int GetInt(string iKey, int iDefault = 0) { string v = get(iKey, 'i'); return v == null ? iDefault : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string iKey, float iDefault = 0f) { string v = get(iKey, 'f'); return v == null ? iDefault : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string iKey, string iDefault = "") { return get(iKey, 's') ?? iDefault; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Unlike Unity, which also writes the preferences to disk when the application quits, this
		/// stub writes them only when Save is called.
		/// </summary>
		public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(values)); }

		internal static void reset(bool iKeepFile)
		{
			sValues = null;
			if (!iKeepFile) File.Delete(path);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string iText) { text = iText; }
	}

	/// <summary>
	/// TextAsset from Resources/PATH.xml, Sprite from Resources/PATH.png, GameObject from the
	/// prefab builder registered for PATH.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string iPath) where T : Object
		{
			string aFile = Path.Combine(AppContext.BaseDirectory, "Resources", iPath);
			if (typeof(T) == typeof(GameObject)) return Engine.LoadPrefab(iPath) as T;
			if (typeof(T) == typeof(TextAsset) && File.Exists(aFile + ".xml")) return new TextAsset(File.ReadAllText(aFile + ".xml")) { name = iPath } as T;
			if (typeof(T) == typeof(Sprite) && File.Exists(aFile + ".png")) return Sprite.Load(File.ReadAllBytes(aFile + ".png"), iPath) as T;
			return null;
		}
	}

	/// <summary>
	/// Reads a local file (file://) at once.
	/// </summary>
	public class WWW
	{
		private readonly byte[] mBytes;
		public string error { get; private set; }

		public WWW(string iUrl)
		{
			try { mBytes = File.ReadAllBytes(iUrl.StartsWith("file://") ? iUrl.Substring(7) : iUrl); }
			catch (Exception e) { error = e.Message; }
		}

		public Texture2D texture
		{
			get
			{
				Texture2D aTexture = new Texture2D(2, 2);
				aTexture.LoadImage(mBytes);
				return aTexture;
			}
		}
	}
}
