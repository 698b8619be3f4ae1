// Stand-in for the Unity engine: level loading (Application.LoadLevel*, AsyncOperation).
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal float m_Progress;
		internal bool m_IsDone;
		internal object m_Scene;
		internal bool m_Additive;

		public bool isDone { get { return m_IsDone; } }

		// Rises to 0.9 over a few frames; stays there until allowSceneActivation; 1 when done.
		public float progress { get { return m_Progress; } }

		public int priority { get; set; }

		public bool allowSceneActivation { get; set; } = true;
	}

	public static partial class Application
	{
		public static string loadedLevelName { get { return EngineHost.s_LoadedLevelName; } }

		// Destroys what is not DontDestroyOnLoad and builds the registered scene, at the end of
		// the current frame (at once when called outside a frame).
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name, false); }
		public static void LoadLevel(int index) { EngineHost.RequestLoad(index, false); }

		public static AsyncOperation LoadLevelAsync(string levelName) { return EngineHost.RequestLoadAsync(levelName, false); }
		public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.RequestLoadAsync(index, false); }
	}
}
