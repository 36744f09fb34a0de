// Stand-in for NGUI's UICamera: the UI event camera and its message delivery to widgets.
using UnityEngine;

public class UICamera : MonoBehaviour {
    public LayerMask eventReceiverMask = -1;

    /// <summary>
    /// Sends the event message to every component of the object, if it is active in the scene.
    /// </summary>
    public static void Notify(GameObject go, string funcName, object obj) {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
