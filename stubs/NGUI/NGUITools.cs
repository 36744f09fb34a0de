// Stand-in for NGUI's NGUITools and NGUIDebug helpers.
using UnityEngine;

public static class NGUITools {
    /// <summary>
    /// Random integer from min to max, both included.
    /// </summary>
    public static int RandomRange(int min, int max) {
        if (min == max) return min;
        return Random.Range(min, max + 1);
    }

    public static void SetActive(GameObject go, bool state) {
        if (go != null) go.SetActive(state);
    }

    public static bool GetActive(GameObject go) {
        return go != null && go.activeInHierarchy;
    }
}

public static class NGUIDebug {
    public static void Log(params object[] objs) {
        Debug.Log(string.Join(", ", objs));
    }
}
