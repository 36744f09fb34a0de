// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture) and UIPanel: holders of what
// the game sets and reads; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public Color color = Color.white;
    public int depth = 0;
    public int width = 100;
    public int height = 100;

    public float alpha {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    /// <summary>
    /// Sizes the widget to its picture's own size; with nothing drawn there is no size to take.
    /// </summary>
    public virtual void MakePixelPerfect() {
    }
}

public class UILabel : UIWidget {
    public string text = "";
    public bool applyGradient = false;
}

public class UISprite : UIWidget {
    public string spriteName;
}

public class UITexture : UIWidget {
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour {
    public int depth = 0;
    public int sortingOrder = 0;
    public float alpha = 1f;
}
