// Stand-in for the engine's UI (UnityEngine.Events, UnityEngine.UI) and for TextMesh Pro's text
// (TMPro), which are not on this machine: only the members this project calls.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1.0f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>The host's click: it fires only on an active, enabled, interactable button.</summary>
        public bool Click()
        {
            if (!gameObject.activeInHierarchy || !enabled || !interactable)
                return false;
            onClick.Invoke();
            return true;
        }
    }

    public class HorizontalLayoutGroup : Behaviour { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        public float fontSize = 36;
        public bool enableAutoSizing;
    }
}
