// Stand-in for the Unity engine's runtime services: time, input, camera, application, player
// prefs, resources, web requests, Android calls, audio, animation, physics and renderers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public enum KeyCode { Space, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

    /// <summary>Keys and the mouse are set by the start program from typed lines.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;
        public static Vector3 mousePosition;

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }
        public static void SetMouse(bool pressed, Vector3 position)
        {
            mousePosition = position;
            if (pressed) mouseDown = true; else mouseUp = true;
        }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked in this stub, so any other button always gives false; Unity
        /// also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        internal static void EndFrame()
        {
            down.Clear();
            mouseDown = mouseUp = false;
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect { get { return Screen.width / (float)Screen.height; } }
        public static Camera main
        {
            get
            {
                return Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }
        /// <summary>
        /// This stub ignores the camera's rotation and always maps as an orthographic camera,
        /// keeping the given z; Unity also handles perspective cameras and rotated views.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
        }
    }

    public enum RuntimePlatform { Android, WindowsPlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>From the setting UNITY_PLATFORM; Android, the game's target, by default.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                string value = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                return string.IsNullOrEmpty(value) ? RuntimePlatform.Android : (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value);
            }
        }
        public static int loadedLevel { get { return Engine.SceneIndex; } }
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            Engine.RequestLoad(name);
        }
        public static void LoadLevel(int index) { LoadLevel(Engine.SceneAt(index)); }
        /// <summary>
        /// This stub only prints the address; Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.Quit();
        }
    }

    /// <summary>Kept in a file (setting PLAYER_PREFS, default PlayerPrefs.txt), one key a line,
    /// written on every change as a phone keeps them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;
        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.txt"; } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string[] f in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                        _values[f[1]] = f[0] == "i" ? (object)int.Parse(f[2]) : f[2];
                return _values;
            }
        }
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }
        static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => (p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value));
        }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }
        /// <summary>Forgets every key, in memory and in the file.</summary>
        public static void DeleteAll()
        {
            _values = new Dictionary<string, object>();
            Save();
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Text assets come from the Resources folder beside the program; prefabs are
    /// registered by the scenes that hold them.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        public static void Register(string path, Object asset) { registered[path] = asset; }
        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out Object asset)) return asset;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class Texture2D : Object
    {
        public int width = 8, height = 8;
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect and pivot are ignored in this stub, and the sprite takes its texture's name;
        /// Unity uses them to cut and place the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A real HTTP GET. The setting WWW_HOST (e.g. http://127.0.0.1:8765) replaces the
    /// scheme and host of every URL.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly string url;
        readonly Task<byte[]> task;

        public WWW(string url)
        {
            this.url = url;
            string host = Environment.GetEnvironmentVariable("WWW_HOST");
            if (!string.IsNullOrEmpty(host)) url = new Uri(new Uri(host), new Uri(url).PathAndQuery).ToString();
            task = client.GetByteArrayAsync(url);
        }
        internal void Wait() { ((IAsyncResult)task).AsyncWaitHandle.WaitOne(); }
        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
        public byte[] bytes { get { return task.IsCompletedSuccessfully ? task.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        /// <summary>Width and height are read from the PNG header.</summary>
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                var t = new Texture2D { name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath) };
                if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                {
                    t.width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
                    t.height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
                }
                return t;
            }
        }
    }

    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        /// <summary>
        /// This stub only prints the class, method and arguments; Unity calls the Java method on
        /// the device.
        /// </summary>
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        static bool _pause;
        public static bool pause
        {
            get { return _pause; }
            set
            {
                if (_pause != value) Debug.Log(value ? "AudioListener paused" : "AudioListener resumed");
                _pause = value;
            }
        }
    }

    /// <summary>Prints each sound it starts; nothing is heard while the listener is paused.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void PlayOneShot(AudioClip clip)
        {
            if (!AudioListener.pause) Debug.Log("Sound " + clip.name);
        }
        public void Play()
        {
            isPlaying = true;
            if (!AudioListener.pause) Debug.Log("Sound " + clip.name + (loop ? " (loop)" : ""));
        }
        public void Stop()
        {
            if (isPlaying && !AudioListener.pause) Debug.Log("Sound " + clip.name + " stopped");
            isPlaying = false;
        }
    }

    /// <summary>Plays its clip when enabled or triggered; the clip's events (seconds, method), set
    /// by the scene, are sent to the object's scripts as the clip reaches them.</summary>
    public class Animator : Behaviour
    {
        public List<KeyValuePair<float, string>> Events = new List<KeyValuePair<float, string>>();
        public string state;
        float _clock = -1;
        int _next;

        /// <summary>
        /// This stub only records the state name; Unity switches the animation state.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// The trigger id is ignored in this stub, and any trigger restarts the clip's events from
        /// zero; Unity sets a parameter that the state machine reads.
        /// </summary>
        public void SetTrigger(int id) { Restart(); }
        internal void Restart()
        {
            _clock = 0;
            _next = 0;
        }
        internal void Advance(float dt)
        {
            if (_clock < 0) return;
            _clock += dt;
            while (_next < Events.Count && Events[_next].Key <= _clock + 1e-4f)
                Engine.SendMessage(gameObject, Events[_next++].Value);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal Vector2 Center { get { return (Vector2)transform.position + offset; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        Material _material;
        /// <summary>Each renderer gets its own material on first use.</summary>
        public Material material { get { return _material ?? (_material = new Material()); } }
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }
}
