// Stand-in for the Unity engine's UI, event system, scene and advertisement namespaces
// (UnityEngine.UI, .EventSystems, .SceneManagement, .Advertisements), not the engine itself.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : MonoBehaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>Raised once the old scene's objects are gone: the host builds the named scene here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Unload(false);
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }

        internal static void Unload(bool forgetHandlers)
        {
            foreach (var script in GameObject.scene.ToArray().SelectMany(g => g.Scripts))
                script.Activated(false);
            GameObject.scene.Clear();
            if (forgetHandlers)
                sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>The scripts only import this namespace; nothing in it is called.</summary>
    static class Advertisement { }
}
