/*
 * Stand-in for the Unity engine's UI, events and scene management.
 */
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private UnityAction mCalls;

        public void AddListener(UnityAction call) => mCalls += call;

        public void Invoke() => mCalls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Image : MonoBehaviour
    {
        private float mFillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return mFillAmount; }
            set { mFillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Selectable : MonoBehaviour
    {
        public Image image { get; set; }

        /// <summary>Takes the Image on the same object where none was assigned.</summary>
        protected virtual void Awake()
        {
            if (image == null)
                image = GetComponent<Image>();
        }
    }

    public class Button : Selectable
    {
        /// <summary>
        /// Only a call to its Invoke raises this event, where Unity also raises it when the button
        /// is clicked.
        /// </summary>
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.Load(Engine.SceneIndex(sceneName));

        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
    }
}
