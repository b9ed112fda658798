// Stand-in for the Unity engine: a plain library that lets the project's scripts run outside Unity.
// It is not Unity. This file: UnityEngine.UI widgets (plain properties, nothing is drawn), UnityEvent, SceneManager.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : EventSystems.UIBehaviour { }

    // Clicks are the host's business: it calls the public method a scene would wire to the button.
    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }

        bool _isOn;
        // Setting a new value notifies onValueChanged, as in Unity.
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (value == _isOn) return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : Events.UnityEvent<float> { }

        float _value;
        // Setting a new value (clamped to 0..1) notifies onValueChanged, as in Unity.
        public float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp(value, 0f, 1f);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        // At the end of the frame: all but the kept objects are destroyed and the named scene is built.
        public static void LoadScene(string sceneName) { EngineHost.RequestSceneLoad(sceneName); }
    }
}
