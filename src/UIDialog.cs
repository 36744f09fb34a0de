/*
 * Dialog pane that, on Init, adds a wide box collider and a dark backdrop texture behind its
 * contents, then places itself in front at z -100. Clicks on the collider go to ClickCallback.
 * That callback pops the top pane only when the top pane is a dialog that allows click-to-close.
 */
using UnityEngine;

public class UIDialog : UIBase
{
    public bool clickToClose = true;

	private static Texture2D mMaskTex;
    /// <summary>
    /// Lazily creates one small texture shared by every dialog's backdrop; the black tint comes
    /// from the widget colour, not the texture.
    /// </summary>
    private static Texture2D maskTex
    {
        get
        {
            if (mMaskTex == null) {
				mMaskTex =new Texture2D(2,2);
            }
            return mMaskTex;
        }
    }

    public bool IsNoMask;
    public bool IsNoCollcideer;

    public override void Init() {
        base.Init();
        AddCollider(gameObject, this); 
        AddMask();
        this.transform.localPosition = new Vector3(0, 0, -100);
        this.transform.localScale = Vector3.one;
    }

    public void AddMask() {
        if (IsNoMask) 
            return;
        GameObject go = new GameObject("dlg_mask");
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;  
        UITexture uiTexture = go.AddComponent<UITexture>();
        uiTexture.mainTexture = maskTex;
        uiTexture.color = new Color32(0,0, 0, 255);
        uiTexture.width = 2000;
        uiTexture.height = 2000;
		// The negative depth keeps the backdrop drawn beneath the dialog's own widgets, which use
		// higher depths.
		uiTexture.depth = -10;
    }
	
	public void AddCollider (GameObject go,UIDialog dlg){
		if (IsNoCollcideer) 
			return ;
		Collider c = go.GetComponent<Collider>();
		// An existing collider that is not a box is removed and replaced, using DestroyImmediate
		// outside play mode.
		BoxCollider b = c as BoxCollider;
		if (b == null)
		{
			if (c != null) {
                if (Application.isPlaying)
                {
                    Destroy(c);
                }
                else
                {
                    DestroyImmediate(c);
                }
            }
			b = go.AddComponent<BoxCollider>();
		}
		b.center = new Vector3(0,0,10);
		b.size = new Vector3(2000,1000);
        UIEventListener.Get(b.gameObject).onClick = delegate(GameObject p) { 
            dlg.ClickCallback(p);
        };
	}
	
	public virtual void CloseDialog(){
			
	}

    public virtual void ClickCallback(GameObject go)
    {
        // Checks the top pane in the manager, not this instance, so a click here acts on whichever
        // dialog is on top.
        UIDialog dlg = UIManager.instance.GetTopType() as UIDialog;

        if (dlg != null && dlg.clickToClose)
        {
            UIManager.instance.PopPane(false);

            if (dlg != null) {
                dlg.CloseDialog();
            }
        }
    }
}
