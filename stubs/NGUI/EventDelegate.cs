// Stand-in for NGUI's EventDelegate: a callback kept in the onChange/onFinished lists of widgets.
using System.Collections.Generic;

public class EventDelegate {
    public delegate void Callback();

    private Callback mCallback;

    public EventDelegate(Callback call) {
        mCallback = call;
    }

    public void Execute() {
        if (mCallback != null) mCallback();
    }

    public static void Execute(List<EventDelegate> list) {
        if (list == null) return;
        // A copy, so a callback may change the list.
        foreach (EventDelegate del in list.ToArray()) del.Execute();
    }
}
