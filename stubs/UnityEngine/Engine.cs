// Stand-in for the Unity engine's services (UnityEngine): maths types, Debug, Time, Input,
// Application, PlayerPrefs, Resources, Camera, Collider2D, art assets, WWW and the attributes the
// game's files use. Only what the game calls; no rendering.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f);
		public static Color grey => new Color(0.5f, 0.5f, 0.5f);
		/// <summary>
		/// Exact comparison of all four channels here; Unity's Color == counts colours as equal
		/// when they differ only by a tiny amount.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object other) => other is Color c && this == c;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 size => new Vector2(width, height);
		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
		public static float Round(float f) => (float)Math.Round(f, MidpointRounding.ToEven);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
	}

	/// <summary>Unity's log, written to the console.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
		public static void LogWarningFormat(string format, params object[] args) => Console.WriteLine("Warning: " + format, args);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
	}

	/// <summary>Game time, advanced by StandIn.Frame; real time from a stopwatch.</summary>
	public static class Time
	{
		/// <summary>
		/// This clock starts when Time's static fields are first initialised, not at process start
		/// as Unity's realtimeSinceStartup does.
		/// </summary>
		static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
	}

	/// <summary>Keys and mouse as the device stand-in in StandIn holds them.</summary>
	public static class Input
	{
		public static Vector3 mousePosition => StandIn.mousePosition;
		/// <summary>
		/// Only keys count here; in Unity anyKeyDown is also true on the frame a mouse button goes
		/// down.
		/// </summary>
		public static bool anyKeyDown => StandIn.keysDown.Count > 0;
		public static bool GetKey(KeyCode key) => StandIn.keysHeld.Contains(key);
		public static bool GetKeyDown(KeyCode key) => StandIn.keysDown.Contains(key);
		public static bool GetMouseButtonDown(int button) => StandIn.mouseButtonsDown.Contains(button);
		public static bool GetMouseButtonUp(int button) => StandIn.mouseButtonsUp.Contains(button);
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		R = 114,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
	}

	public enum FullScreenMode
	{
		ExclusiveFullScreen,
		Windowed,
	}

	public static class Application
	{
		/// <summary>The last URL given to OpenURL: the stand-in for the browser.</summary>
		public static string lastOpenedURL { get; private set; }

		public static bool isEditor => false;

		public static string persistentDataPath
		{
			get
			{
				// Unity uses a fixed folder for each platform; this stub takes GAME_DATA_PATH,
				// else a folder in the user's profile, and creates it on every read.
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".colony-game");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
		}
	}

	/// <summary>Player preferences in a file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(FilePath)
						? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	/// <summary>Art loads as a blank placeholder named after its path.</summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			// Any path gives a blank placeholder named after it, so Texture2D and Sprite never
			// load as null here, unlike Unity, which returns null when no asset exists at the
			// path; other types always give null.
			if (typeof(T) == typeof(Texture2D)) return new Texture2D(1, 1) { name = path } as T;
			if (typeof(T) == typeof(Sprite)) return new Sprite { name = path } as T;
			return null;
		}
	}

	public class Sprite : Object
	{
	}

	public enum FilterMode { Bilinear }
	public enum TextureFormat { RGBA32 = 4 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	/// <summary>A blank placeholder picture of the given size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public bool streamingMipmaps => false;
		public TextureFormat format => TextureFormat.RGBA32;
		public int graphicsFormat => 8;
		public int requestedMipmapLevel { get; set; }

		byte[] loaded;

		/// <summary>Keeps the image's bytes and takes its size from a PNG header (ImageConversion.LoadImage).</summary>
		public bool LoadImage(byte[] data)
		{
			// Always returns true and decodes no pixels; only a PNG header changes width and
			// height. Unity's LoadImage decodes PNG or JPG into the texture and returns false on
			// bad data.
			loaded = data;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			return true;
		}

		/// <summary>The image it loaded, else a valid PNG of the placeholder's size, all transparent.</summary>
		public byte[] EncodeToPNG()
		{
			// Returns the loaded bytes as given, PNG or not; Unity encodes the texture's current
			// pixels.
			if (loaded != null) return loaded;
			using (var ms = new MemoryStream())
			{
				void Chunk(string type, byte[] data)
				{
					var t = System.Text.Encoding.ASCII.GetBytes(type);
					ms.Write(BigEndian((uint)data.Length));
					ms.Write(t);
					ms.Write(data);
					ms.Write(BigEndian(Crc(t.Concat(data).ToArray())));
				}
				ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				Chunk("IHDR", BigEndian((uint)width).Concat(BigEndian((uint)height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
				var raw = new byte[(width * 4 + 1) * height];
				using (var z = new MemoryStream())
				{
					using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) zs.Write(raw);
					Chunk("IDAT", z.ToArray());
				}
				Chunk("IEND", new byte[0]);
				return ms.ToArray();
			}
		}

		static byte[] BigEndian(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

		static uint Crc(byte[] data)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return c ^ 0xFFFFFFFF;
		}
	}

	/// <summary>An orthographic camera as a plain linear mapping: the camera's position at the screen's centre, orthographicSize world units from there to the top.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// A fixed 1920 by 1080 screen; Unity reports the camera's real pixel size.
		/// </summary>
		public int pixelWidth => 1920;
		public int pixelHeight => 1080;
		public float orthographicSize = 16.875f; // 32 pixels a world unit on the 1080-pixel-high screen
		float pixelsPerUnit => pixelHeight / (2f * orthographicSize);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) * pixelsPerUnit + pixelWidth / 2f, (p.y - c.y) * pixelsPerUnit + pixelHeight / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var c = transform.position;
			return new Vector3((s.x - pixelWidth / 2f) / pixelsPerUnit + c.x, (s.y - pixelHeight / 2f) / pixelsPerUnit + c.y, s.z + c.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			return ScreenToViewportPoint(WorldToScreenPoint(p));
		}

		public Vector3 ScreenToViewportPoint(Vector3 s)
		{
			return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		}

		public void Render()
		{
		}
	}

	/// <summary>A 2D collider as the rectangle of its object's RectTransform at the transform's position.</summary>
	public class Collider2D : Behaviour
	{
		public bool OverlapPoint(Vector2 point)
		{
			var rt = (RectTransform)transform;
			var p = transform.position;
			return new Rect(p.x, p.y, rt.rect.width, rt.rect.height).Contains(point);
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public static class RectTransformUtility
	{
		// The UI is an overlay canvas: with no camera, screen points are world points.
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out var world);
			// Only the offset from the rect's position; Unity measures the point in the rect's own
			// space, relative to its pivot and after rotation and scale.
			localPoint = new Vector2(world.x - rect.position.x, world.y - rect.position.y);
			return true;
		}
	}

	/// <summary>A web request that posts its data through HttpClient; yielding it waits until it is done.</summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient();
		readonly System.Threading.Tasks.Task task;

		public WWW(string url, byte[] postData = null)
		{
			task = RunAsync(url, postData);
		}

		public bool isDone => task.IsCompleted;
		public override bool keepWaiting => !isDone;

		async System.Threading.Tasks.Task RunAsync(string url, byte[] postData)
		{
			await (postData == null ? client.GetAsync(url) : client.PostAsync(url, new ByteArrayContent(postData)));
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type m_Type0, m_Type1;

		public RequireComponent(Type requiredComponent, Type requiredComponent2 = null)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}
	}
}
