// Stand-in for the rest of the Unity engine API the scripts use: maths and value types, time,
// logging, files, web requests, and plain components for colliders, rigid bodies, rendering,
// animation, particles and sound. Nothing is drawn or simulated; state is kept so the scripts run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float a_x, float a_y, float a_z)
		{
			x = a_x;
			y = a_y;
			z = a_z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }

		/// <summary>Rotations are not used by the stand-in: the angles are kept as they are given.</summary>
		public static Quaternion Euler(float a_x, float a_y, float a_z)
		{
			return new Quaternion { x = a_x, y = a_y, z = a_z, w = 1f };
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float a_r, float a_g, float a_b, float a_a)
		{
			r = a_r;
			g = a_g;
			b = a_b;
			a = a_a;
		}

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		/// <summary>
		/// For a negative t the C# remainder is negative, so the result can fall below zero;
		/// Unity's PingPong wraps t first and always stays within 0..length.
		/// </summary>
		public static float PingPong(float t, float length)
		{
			float cycle = t % (length * 2f);
			return length - Math.Abs(cycle - length);
		}
	}

	public static class Random
	{
		static readonly System.Random s_random = new System.Random();

		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_random.Next(min, max);
		}

		/// <summary>Both ends are included.</summary>
		public static float Range(float min, float max)
		{
			double t = s_random.Next(0, 1 << 24) / (double)((1 << 24) - 1);
			return (float)(min + t * (max - min));
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + message);
		}
	}

	public static class Application
	{
		/// <summary>A folder under $XDG_CONFIG_HOME (else ~/.config), made when missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
				if (string.IsNullOrEmpty(config))
					config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
				string path = Path.Combine(config, "heist-runner");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Only writes a console line; Unity hands the address to the system browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("Application: open " + url);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> s_ints = new Dictionary<string, int>();

		/// <summary>
		/// Values live only in this in-memory dictionary and are lost when the process ends,
		/// whereas Unity's PlayerPrefs keep them on disk between runs.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			s_ints[key] = value;
		}
	}

	/// <summary>An HTTP GET through .NET's HttpClient, which honours http_proxy.</summary>
	public class WWW
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> m_download;

		public WWW(string url)
		{
			m_download = Download(url);
		}

		static async Task<string> Download(string url)
		{
			using (HttpResponseMessage response = await s_client.GetAsync(url))
			{
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsStringAsync();
			}
		}

		public bool isDone { get { return m_download.IsCompleted; } }

		public string error
		{
			get
			{
				Wait();
				return m_download.IsFaulted ? m_download.Exception.GetBaseException().Message : null;
			}
		}

		public string text
		{
			get
			{
				Wait();
				return m_download.IsFaulted ? string.Empty : m_download.Result;
			}
		}

		/// <summary>The frame that yielded this request waits for it, so a run does not depend on the wall clock.</summary>
		internal void Wait()
		{
			try
			{
				m_download.Wait();
			}
			catch (AggregateException)
			{
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float a_seconds)
		{
			seconds = a_seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public class Material : Object
	{
		[NonSerialized]
		public readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public void SetColor(string a_name, Color a_value)
		{
			properties[a_name] = a_value;
		}

		public void SetFloat(string a_name, float a_value)
		{
			properties[a_name] = a_value;
		}

		public void SetTexture(string a_name, Texture a_value)
		{
			properties[a_name] = a_value;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Collider : Component
	{
		/// <summary>Host-side: the trigger box, centred on the transform.</summary>
		public Vector3 size = new Vector3(1f, 1f, 1f);

		public bool enabled
		{
			get { return m_enabled; }
			set { SetEnabled(value); }
		}

		internal override bool IsEnabled
		{
			get { return m_enabled; }
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position;
			Vector3 b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2f < size.x + other.size.x
				&& Math.Abs(a.y - b.y) * 2f < size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2f < size.z + other.size.z;
		}
	}

	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	/// <summary>Keeps velocities; nothing moves by itself.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + Change(force, mode);
		}

		public void AddTorque(float x, float y, float z, ForceMode mode)
		{
			angularVelocity = angularVelocity + Change(new Vector3(x, y, z), mode);
		}

		Vector3 Change(Vector3 a_force, ForceMode a_mode)
		{
			switch (a_mode)
			{
				case ForceMode.Impulse: return a_force * (1f / mass);
				case ForceMode.Acceleration: return a_force * Time.deltaTime;
				case ForceMode.VelocityChange: return a_force;
				default: return a_force * (Time.deltaTime / mass);
			}
		}
	}

	public class Renderer : Component
	{
		[NonSerialized]
		private Material m_material;
		public bool enabled = true;

		public Material material
		{
			get { return m_material ?? (m_material = new Material { name = name }); }
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// Empty body: no trigger is set, unlike Unity's Animator.
		/// </summary>
		public void SetTrigger(string a_name)
		{
		}
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		public bool enabled;
		public float weight = 1f;
		internal bool playing;

		/// <summary>Every clip is blank and one second long.</summary>
		public float length { get { return 1f; } }

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour
	{
		[NonSerialized]
		private Dictionary<string, AnimationState> m_states;

		/// <summary>
		/// Any name gets a fresh state that is created on first use; Unity returns null for a name
		/// with no clip.
		/// </summary>
		public AnimationState this[string a_name]
		{
			get
			{
				if (m_states == null)
					m_states = new Dictionary<string, AnimationState>();
				if (!m_states.TryGetValue(a_name, out AnimationState state))
					m_states[a_name] = state = new AnimationState();
				return state;
			}
		}

		/// <summary>
		/// Returns true even for a name that had no clip; Unity returns false when the animation
		/// cannot be played.
		/// </summary>
		public bool Play(string a_name)
		{
			AnimationState state = this[a_name];
			state.enabled = true;
			state.playing = true;
			return true;
		}

		public void Stop()
		{
			if (m_states == null)
				return;
			foreach (AnimationState state in m_states.Values)
			{
				state.playing = false;
				state.time = 0f;
			}
		}

		/// <summary>
		/// Empty body; Unity applies the current state of each animation to the object.
		/// </summary>
		public void Sample()
		{
		}

		internal override void Tick()
		{
			if (m_states == null)
				return;
			foreach (AnimationState state in m_states.Values)
			{
				if (!state.playing)
					continue;
				state.time += Time.deltaTime * state.speed;
				if (state.time > state.length || state.time < 0f)
				{
					state.playing = false;
					state.time = Mathf.Clamp(state.time, 0f, state.length);
				}
			}
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor;

		public void Emit(int count)
		{
			Console.WriteLine("ParticleSystem " + name + ": emit " + count);
		}
	}

	/// <summary>The speaker's stand-in: it writes a line when it starts or stops a clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private float m_volume = 1f;

		public float volume
		{
			get { return m_volume; }
			set { m_volume = Mathf.Clamp(value, 0f, 1f); }
		}

		public void Play()
		{
			Console.WriteLine("AudioSource " + name + ": play " + (clip != null ? clip.name : "nothing"));
		}

		public void Stop()
		{
			Console.WriteLine("AudioSource " + name + ": stop");
		}

		public void PlayOneShot(AudioClip a_clip)
		{
			Console.WriteLine("AudioSource " + name + ": one shot " + (a_clip != null ? a_clip.name : "nothing"));
		}
	}
}
