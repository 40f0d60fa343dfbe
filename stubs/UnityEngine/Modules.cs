// Part of the plain stand-in for the Unity engine (see UnityEngine.cs): the engine's other namespaces that the
// scripts use, with only what they call.
namespace UnityEngine.UI {
    public class Slider : Component { public float value; }
}

namespace UnityEngine.SceneManagement {
    public struct Scene { public int buildIndex; }
    // The scene is laid out anew at the end of the frame.
    public static class SceneManager {
        public static Scene GetActiveScene() => new();
        public static void LoadScene(int buildIndex) => Engine.reload = true;
    }
}

namespace UnityEngine.Assertions {
    public static class Assert { }
}
