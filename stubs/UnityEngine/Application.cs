// Stand-in for Unity's engine API (UnityEngine): Unity is the host and is not rebuilt here.
// Application (paths under one root folder the host sets), Screen, SystemInfo, Resources, TextAsset,
// AssetBundle, AsyncOperation, WWW, Handheld, Profiler and the Android bridge, which answers defaults.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Unknown = 42
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    [Flags]
    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public static class Application
    {
        static string s_root = Path.Combine(Directory.GetCurrentDirectory(), "UnityData");

        // the folder under which every path of the application lies; the host may set it
        public static string rootFolder
        {
            get { return s_root; }
            set { s_root = Path.GetFullPath(value); }
        }

        public static string dataPath { get { return Path.Combine(s_root, "Data").Replace('\\', '/'); } }
        public static string persistentDataPath { get { return Path.Combine(s_root, "Persistent").Replace('\\', '/'); } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string temporaryCachePath { get { return Path.Combine(s_root, "Cache").Replace('\\', '/'); } }
        public static string absoluteURL { get { return "file://" + dataPath; } }
        public static string srcValue { get { return string.Empty; } }
        public static int streamedBytes { get { return 0; } }

        public static RuntimePlatform platform { get; set; } =
            Environment.OSVersion.Platform == PlatformID.Win32NT ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Chinese;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        public static string unityVersion { get { return "4.7.2f1"; } }
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static bool isPlaying { get { return true; } }
        public static bool isWebPlayer { get { return false; } }
        // no integrity check can be made here: the stand-in never vouches for the build
        public static bool genuine { get { return false; } }
        public static bool genuineCheckAvailable { get { return false; } }
        public static bool webSecurityEnabled { get { return false; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;

        public static int levelCount { get; set; } = 1;
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = string.Empty;
        public static bool isLoadingLevel { get { return false; } }

        // set by Quit; OpenURL and CaptureScreenshot keep what they were asked, for the host to see
        public static bool quitRequested { get; private set; }
        public static string lastOpenedURL { get; private set; }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void CallLogCallback(string condition, string stackTrace, LogType type)
        {
            LogCallback hook = logMessageReceived;
            if (hook != null)
                hook(condition, stackTrace, type);
        }

        public static void Quit() { quitRequested = true; }
        public static void CancelQuit() { quitRequested = false; }
        public static void OpenURL(string url) { lastOpenedURL = url; }
        // nothing is drawn, so the screen is a blank image of the screen's size
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }
        public static bool HasProLicense() { return false; }
        public static bool CanStreamedLevelBeLoaded(string levelName) { return true; }
        public static float GetStreamProgressForLevel(string levelName) { return 1f; }

        static readonly HashSet<UserAuthorization> s_authorized = new HashSet<UserAuthorization>();
        public static bool HasUserAuthorization(UserAuthorization mode) { return s_authorized.Contains(mode); }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            s_authorized.Add(mode);
            return new AsyncOperation();
        }

        public static void LoadLevel(string name) { loadedLevelName = name; }
        public static void LoadLevel(int index) { loadedLevel = index; }
        public static void LoadLevelAdditive(string name) { }
        public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return new AsyncOperation(); }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get; set; } = 160f;
        public static bool fullScreen { get; set; }
        public static bool lockCursor { get; set; }
        public static bool showCursor { get; set; } = true;
        public static int sleepTimeout { get; set; } = -2;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
        }

        public static Resolution[] resolutions { get { return new Resolution[] { currentResolution }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            SetResolution(width, height, fullscreen, 0);
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public enum NPOTSupport
    {
        None = 0,
        Restricted = 1,
        Full = 2
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "None"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsPixelFillrate { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static int maxTextureSize { get { return 4096; } }
        public static NPOTSupport npotSupport { get { return NPOTSupport.Full; } }
        public static int supportedRenderTargetCount { get { return 1; } }
        public static bool supports3DTextures { get { return false; } }
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsComputeShaders { get { return false; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsInstancing { get { return false; } }
        public static bool supportsLocationService { get { return false; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsRenderToCubemap { get { return false; } }
        public static bool supportsShadows { get { return false; } }
        public static bool supportsSparseTextures { get { return false; } }
        public static int supportsStencil { get { return 0; } }
        public static bool supportsVertexPrograms { get { return false; } }
        public static bool supportsVibration { get { return false; } }
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        public TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public byte[] bytes { get { return (byte[])m_bytes.Clone(); } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
        public override string ToString() { return text; }
    }

    // Resources.Load finds first an object the host registered under the path, then a file
    // <folder>/<path>.<any extension>, which it gives back as a TextAsset; a .prefab file (the art is not carried)
    // gives a blank GameObject template of that name.
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        static string s_folder;

        public static string folder
        {
            get { return s_folder ?? Path.Combine(Application.dataPath, "Resources"); }
            set { s_folder = value; }
        }

        public static void Register(string path, Object asset)
        {
            s_registered[path] = asset;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found;
            if (s_registered.TryGetValue(path, out found) && found && systemTypeInstance.IsInstanceOfType(found))
                return found;
            string dir = Path.GetDirectoryName(Path.Combine(folder, path));
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                if (file.EndsWith(".prefab") && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
                    return GameObject.CreateAsset(Path.GetFileName(path));
                if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    // A bundle keeps its bytes; what assets they hold is read by the host's Reader (Unity's format is not
    // decoded here). Without a Reader a bundle holds no assets.
    public class AssetBundle : Object
    {
        public static Func<byte[], Dictionary<string, Object>> Reader;

        readonly Dictionary<string, Object> m_assets;

        AssetBundle(byte[] data)
        {
            bytes = data;
            m_assets = (Reader == null ? null : Reader(data)) ?? new Dictionary<string, Object>();
        }

        public byte[] bytes { get; private set; }

        public static AssetBundle CreateFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle(File.ReadAllBytes(path)) : null;
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return binary == null ? null : new AssetBundle(binary);
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return binary == null ? null : new AssetBundleCreateRequest { assetBundle = new AssetBundle(binary) };
        }

        public bool Contains(string name)
        {
            return m_assets.ContainsKey(name);
        }

        public Object Load(string name)
        {
            return Load(name, typeof(Object));
        }

        public Object Load(string name, Type type)
        {
            Object o;
            return m_assets.TryGetValue(name, out o) && type.IsInstanceOfType(o) ? o : null;
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            return new AssetBundleRequest { asset = Load(name, type) };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_assets.Values)
                    DestroyImmediate(o);
            }
            m_assets.Clear();
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class WWW
    {
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s).Replace("%20", "+");
        }

        public static string UnEscapeURL(string s)
        {
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }

    public enum FullScreenMovieControlMode
    {
        Full = 0,
        Minimal = 1,
        CancelOnInput = 2,
        Hidden = 3
    }

    public enum FullScreenMovieScalingMode
    {
        None = 0,
        AspectFit = 1,
        AspectFill = 2,
        Fill = 3
    }

    public static class Handheld
    {
        // nothing is played: the movie counts as shown when its file exists
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            return File.Exists(path) || File.Exists(Path.Combine(Application.streamingAssetsPath, path));
        }
    }

    public static class Profiler
    {
        public static uint usedHeapSize { get { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); } }

        // the samples begun and not yet ended, innermost last
        public static readonly Stack<string> openSamples = new Stack<string>();

        public static void BeginSample(string name) { openSamples.Push(name); }

        public static void EndSample()
        {
            if (openSamples.Count > 0)
                openSamples.Pop();
        }
    }

    // The Android bridge answers defaults (default(T)); where the caller goes on calling the answer,
    // an AndroidJavaObject is handed back in place of null.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public string className { get; private set; }

        internal static T Default<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject("java.lang.Object");
            return default(T);
        }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Default<T>(); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Default<T>(); }
        public T Get<T>(string fieldName) { return Default<T>(); }
        public T GetStatic<T>(string fieldName) { return Default<T>(); }
        public void Set<T>(string fieldName, T val) { }
        public void SetStatic<T>(string fieldName, T val) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
