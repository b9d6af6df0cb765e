// Stand-in for the Unity engine: the UI parts (buttons, texts, images), events, the event system,
// scene management and TextMesh Pro text, as far as the scripts use them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void OnEnable() => current = this;

        /// <summary>Answers from the host's input: whether the pointer is over a UI element.</summary>
        public bool IsPointerOverGameObject(int pointerId) => Engine.pointerOverUI;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scripts import this namespace and call nothing of it.</summary>
    public static class SceneManager
    {
    }
}

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
