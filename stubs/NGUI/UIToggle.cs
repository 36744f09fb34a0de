// Stand-in for NGUI's UIToggle: a checkbox, or a radio option when it has a group; a click flips it.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour {
    private static List<UIToggle> activeToggles = new List<UIToggle>();

    // Toggles of the same non-zero group are exclusive: turning one on turns the others off.
    public int group = 0;
    public bool startsActive = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool? mValue;

    public bool value {
        get { return mValue ?? startsActive; }
        set { Set(value); }
    }

    void OnEnable() {
        activeToggles.Add(this);
    }

    void OnDisable() {
        activeToggles.Remove(this);
    }

    void OnClick() {
        if (enabled) value = !value;
    }

    /// <summary>
    /// Changes the state and fires onChange. A grouped option is only turned off by another one of
    /// its group being turned on, unless optionCanBeNone.
    /// </summary>
    public void Set(bool state) {
        if (state == value) return;
        if (!state && group != 0 && !optionCanBeNone) return;
        mValue = state;
        if (state && group != 0) {
            foreach (UIToggle other in activeToggles.ToArray()) {
                if (other != null && other != this && other.group == group && other.value) {
                    other.mValue = false;
                    EventDelegate.Execute(other.onChange);
                }
            }
        }
        EventDelegate.Execute(onChange);
    }
}
