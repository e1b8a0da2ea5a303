// Stand-in for the Unity engine's UI, scene loading and ads service. The UI draws nothing; every ad
// is ready and finishes at once.
using System;

namespace UnityEngine
{
    public class CanvasRenderer : Component
    {
        Color color = Color.white;
        public void SetColor(Color color) => this.color = color;
        public Color GetColor() => color;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    /// <summary>onClick is set in the scene and called when the button is pressed.</summary>
    public class Button : Component
    {
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The named scene replaces this one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadLater(sceneName);

        /// <summary>Loads the scene at the end of the first frame in which allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadAsync(sceneName);
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady() => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("ad: " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
