// Stand-in for NGUI's SpringPanel: springs a panel's local position to a target over a few frames.
using System;
using UnityEngine;

public class SpringPanel : MonoBehaviour {
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update() {
        float t = 1f - (float)Math.Exp(-strength * Time.deltaTime);
        Vector3 next = Vector3.Lerp(transform.localPosition, target, t);
        if (Vector3.Distance(next, target) < 0.01f) {
            next = target;
            enabled = false;
        }
        // Unlike NGUI's SpringPanel, this moves only the local position and leaves the panel's
        // clip offset unchanged.
        transform.localPosition = next;
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
