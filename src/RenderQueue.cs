/*
 * Forces a render queue and sorting order onto every Renderer under this object, including
 * inactive ones. OnEnable collects the renderers and Start applies the values once. Reset, which
 * can also be run from the inspector context menu, collects and applies again.
 */
using UnityEngine;


class RenderQueue : MonoBehaviour
{
    public Renderer[] renderers;

    public int renderQueue = 5000;
    /// <summary>
    /// renderer sorting order
    /// </summary>
    public int sortingOrder = 300;
    void OnEnable()
    {
        renderers = GetComponentsInChildren<Renderer>(true);
    }

    // Use this for initialization
    void Start()
    {
        
        foreach (Renderer render in renderers)
        {
            if (render != null && render.sharedMaterial != null)
            {
                // Writing to sharedMaterial changes the shared material itself, so every renderer
                // using it gets this queue.
                render.sharedMaterial.renderQueue = renderQueue;
                render.sortingOrder = sortingOrder;
            }
        }
        
    }

    [ContextMenu("Reset")]
    public void Reset()
    {
        renderers = GetComponentsInChildren<Renderer>(true);
        foreach (Renderer render in renderers)
        {
            if (render != null && render.sharedMaterial != null)
            {
                render.sharedMaterial.renderQueue = renderQueue;
                render.sortingOrder = sortingOrder;
            }
        }
    }
}
