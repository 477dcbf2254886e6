// Stand-in for Unity's engine (UnityEngine.SceneManagement): scene loading through the builders the host registers.
namespace UnityEngine {
	public class AsyncOperation : YieldInstruction {
		internal string scene;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static AsyncOperation LoadSceneAsync(string sceneName) {
			var op = new AsyncOperation { scene = sceneName, progress = 0.9f };
			Engine.loads.Add(op);
			return op;
		}
	}
}
