// Stand-in for NGUI's UIGrid: lays its children out in cells, a row or column at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour {
    public enum Arrangement {
        Horizontal,
        Vertical,
    }

    public enum Sorting {
        None,
        Alphabetic,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    // Cells per row (or column when vertical); 0 puts every child on one line.
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start() {
        Reposition();
    }

    void Update() {
        if (repositionNow) Reposition();
    }

    /// <summary>
    /// Children in order (by name when sorting is Alphabetic) go to x = column * cellWidth,
    /// y = -row * cellHeight, keeping their z.
    /// </summary>
    public void Reposition() {
        repositionNow = false;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++) {
            Transform child = transform.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
        }
        if (sorting == Sorting.Alphabetic) children = children.OrderBy(t => t.name, StringComparer.Ordinal).ToList();

        for (int i = 0; i < children.Count; i++) {
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            int col = arrangement == Arrangement.Horizontal ? along : across;
            int row = arrangement == Arrangement.Horizontal ? across : along;
            Vector3 pos = children[i].localPosition;
            children[i].localPosition = new Vector3(col * cellWidth, -row * cellHeight, pos.z);
        }
    }
}
