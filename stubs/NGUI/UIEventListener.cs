// Stand-in for NGUI's UIEventListener: per-object click callbacks, delivered by the OnClick message.
using UnityEngine;

public class UIEventListener : MonoBehaviour {
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick() {
        if (onClick != null) onClick(gameObject);
    }

    /// <summary>
    /// The listener of that object, added when it has none.
    /// </summary>
    public static UIEventListener Get(GameObject go) {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
