using UnityEngine;

/// <summary>
/// Moves its object in local space from the start through the points of a path (a sampled
/// Bezier curve ending at the target) over a fixed time.
/// </summary>
public class BezireMove : MonoBehaviour
{
    private const float moveTime = 0.8f;

    private Vector3[] points;
    private bool destroyOnArrive;
    private float passedTime;
    private bool moving;

    public void SetMovePath(Vector3 p_start, Vector3 p_end, Vector3[] p_path, bool p_destroyOnArrive)
    {
        points = new Vector3[p_path.Length + 2];
        points[0] = p_start;
        p_path.CopyTo(points, 1);
        points[points.Length - 1] = p_end;
        destroyOnArrive = p_destroyOnArrive;
        passedTime = 0f;
        moving = true;
        transform.localPosition = p_start;
    }

    void Update()
    {
        if (!moving)
        {
            return;
        }
        passedTime += Time.deltaTime;
        // Each segment between two points takes an equal share of the time.
        float pos = Mathf.Clamp01(passedTime / moveTime) * (points.Length - 1);
        int index = Mathf.Min((int)pos, points.Length - 2);
        transform.localPosition = Vector3.Lerp(points[index], points[index + 1], pos - index);
        if (passedTime >= moveTime)
        {
            moving = false;
            if (destroyOnArrive)
            {
                Destroy(gameObject);
            }
        }
    }
}
