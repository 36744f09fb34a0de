// Stand-in for NGUI's UIButtonColor and UIButton: the button state, and isEnabled switching the
// object's collider so clicks are refused.
using UnityEngine;

public class UIButtonColor : MonoBehaviour {
    public enum State {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    protected State mState = State.Normal;

    public State state {
        get { return mState; }
        set { SetState(value, false); }
    }

    public virtual void SetState(State state, bool instant) {
        mState = state;
    }
}

public class UIButton : UIButtonColor {
    public bool isEnabled {
        get {
            Collider c = GetComponent<Collider>();
            return enabled && c != null && c.enabled;
        }
        set {
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }
}
