// Stand-in for Unity's UI and its events.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public class UnityEvent
    {
        UnityAction m_Calls;
        public void AddListener(UnityAction call) => m_Calls += call;
        public void Invoke() => m_Calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Taps never reach this Button; only onClick.Invoke runs its listeners.
    /// </summary>
    public class Button : Component { public Events.UnityEvent onClick = new(); }
    public class Text : Component { public string text; }
    public class Image : Component { public Sprite sprite; }
}
