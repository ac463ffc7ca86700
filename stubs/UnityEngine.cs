// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only what
// the game's scripts call, and the player loop that the example host drives. The player is an
// Android phone; there is no renderer, no physics and no device, so each effect that a person would
// see prints one line to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using BigGustave;

namespace UnityEngine
{
	/// <summary>
	/// The engine's frame loop over the one loaded scene; the host builds each scene's objects.
	/// </summary>
	public static class PlayerLoop
	{
		public static Action<int> BuildScene;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static int activeScene = -1;
		internal static int? pendingScene;

		/// <summary>
		/// One frame: Start for new components, FixedUpdate, the frame's physics and input events,
		/// then Update; a scene load takes effect at its end. The first frame builds scene 0.
		/// </summary>
		public static void Frame(Action events = null) {
			if (activeScene < 0)
				Load(0);
			foreach (Component component in Active().Where(c => !c.started)) {
				component.started = true;
				component.Message("Start");
			}
			foreach (Component component in Active())
				component.Message("FixedUpdate");
			events?.Invoke();
			foreach (Component component in Active())
				component.Message("Update");
			Input.keyDown = Input.keyUp = null;
			if (pendingScene is int index) {
				pendingScene = null;
				foreach (Component component in Components())
					component.Message("OnDestroy");
				Load(index);
			}
		}

		static Component[] Components() {
			return scene.SelectMany(o => o.components).ToArray();
		}

		static Component[] Active() {
			return scene.Where(o => o.activeSelf).SelectMany(o => o.components).ToArray();
		}

		static void Load(int index) {
			Console.WriteLine("Scene " + index + " loaded");
			scene.Clear();
			activeScene = index;
			BuildScene(index);
			// The inspector leaves an unset public string empty, not null.
			foreach (Component component in Components())
				foreach (FieldInfo field in component.GetType().GetFields())
					if (field.FieldType == typeof(string) && field.GetValue(component) == null)
						field.SetValue(component, "");
			foreach (Component component in Components())
				component.Message("Awake");
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform = new Transform();
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			PlayerLoop.scene.Add(this);
		}

		public static GameObject Find(string name) {
			return PlayerLoop.scene.FirstOrDefault(o => o.name == name);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		/// <summary>
		/// Calls the named method, public or private, of every component, as the engine does.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			if (activeSelf)
				foreach (Component component in components)
					component.Message(methodName, value);
		}

		public override string ToString() {
			return name;
		}
	}

	public class Component
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.components.FirstOrDefault(type.IsInstanceOfType);
		}

		internal void Message(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method != null)
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		public override string ToString() {
			return gameObject.name + " (" + GetType().Name + ")";
		}

		/// <summary>
		/// Frees an object's native memory; here there is none to free.
		/// </summary>
		public static void Destroy(object obj) {
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the coroutine at once to its end: nothing it yields is left to wait for here.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			while (routine.MoveNext()) {
			}
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Vector3 up = Vector3.up;
	}

	public class Camera : Component
	{
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main { get { return PlayerLoop.scene.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		// Screen units are world units here.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public class Canvas : Component
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public enum ForceMode2D { Force }

	public class Rigidbody2D : Component
	{
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			Console.WriteLine(gameObject.name + ": force " + force);
		}

		public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) {
			Console.WriteLine(gameObject.name + ": torque " + torque);
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Sprite
	{
		public string name;
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture };
		}

		public override string ToString() {
			return name ?? texture.width + "x" + texture.height;
		}
	}

	public enum TextureFormat { RGB24 }

	/// <summary>
	/// A texture of a size only: with no renderer, its pixels stay blank.
	/// </summary>
	public class Texture2D
	{
		public int width;
		public int height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) {
		}

		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}

		public byte[] EncodeToPNG() {
			return PngBuilder.Create(width, height, false).Save();
		}
	}

	/// <summary>
	/// A real HTTP GET, made when it is created; a failed request leaves text empty and sets error.
	/// </summary>
	public class WWW
	{
		byte[] bytes = new byte[0];
		public string text = "";
		public string error;

		public WWW(string url) {
			try {
				using (HttpClient client = new HttpClient())
					bytes = client.GetByteArrayAsync(url).Result;
				text = System.Text.Encoding.UTF8.GetString(bytes);
			} catch (Exception e) {
				error = e.GetBaseException().Message;
				Debug.Log("WWW " + url + " failed: " + error);
			}
		}

		public void LoadImageIntoTexture(Texture2D texture) {
			try {
				Png png = Png.Open(bytes, (PngOpenerSettings)null);
				texture.width = png.Width;
				texture.height = png.Height;
			} catch (Exception e) {
				Debug.Log("WWW: no image: " + e.Message);
			}
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() {
			return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")";
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public override string ToString() {
			return "(" + x + ", " + y + ")";
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator *(Vector3 v, float d) {
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}

		public static bool operator ==(Vector3 a, Vector3 b) {
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Vector3 v && this == v;
		}

		public override int GetHashCode() {
			return (x, y, z).GetHashCode();
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) {
			return Math.Abs(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// The host sets the pointer, and the key that goes down or up in this frame.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static KeyCode? keyDown;
		public static KeyCode? keyUp;

		public static bool GetKeyDown(KeyCode key) {
			return keyDown == key;
		}

		public static bool GetKeyUp(KeyCode key) {
			return keyUp == key;
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; } }

		public static void OpenURL(string url) {
			Console.WriteLine("Application: open URL " + url);
		}

		public static void Quit() {
			Console.WriteLine("Application: quit");
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
	}

	/// <summary>
	/// There is no Java here: each call is logged and answered with the default value, or a new
	/// object where an object is asked for.
	/// </summary>
	public class AndroidJavaObject
	{
		protected string className;

		protected AndroidJavaObject() {
		}

		public AndroidJavaObject(string className, params object[] args) {
			this.className = className;
			Console.WriteLine("Android: new " + className + "(" + string.Join(", ", args) + ")");
		}

		public void Call(string methodName, params object[] args) {
			Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");
		}

		public T Call<T>(string methodName, params object[] args) {
			Call(methodName, args);
			return Answer<T>(methodName);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return Call<T>(methodName, args);
		}

		public T GetStatic<T>(string fieldName) {
			Console.WriteLine("Android: " + className + "." + fieldName);
			return Answer<T>(fieldName);
		}

		T Answer<T>(string memberName) {
			if (typeof(T) != typeof(AndroidJavaObject))
				return default(T);
			return (T)(object)new AndroidJavaObject { className = className + "." + memberName };
		}

		public override string ToString() {
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) {
			this.className = className;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		// Takes effect at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) {
			PlayerLoop.pendingScene = sceneBuildIndex;
		}

		public static Scene GetActiveScene() {
			return new Scene { buildIndex = PlayerLoop.activeScene };
		}
	}
}
