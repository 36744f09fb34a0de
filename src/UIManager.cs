/*
 * Keeps a stack of shown panes plus a pool of hidden cached ones, loading panes from registered
 * prefab paths on demand. Each pushed pane has all its NGUI panels and render queues lifted above
 * everything shown so far, using high-water marks of sorting order and depth. Opening a non-dialog
 * pane normally hides the panes beneath it. Popping re-shows the new top and, for dialogs, the run
 * of dialogs and the first full pane below it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIManager : MonoSingleton<UIManager>
{
    /// <summary>
    /// High-water marks of the sorting order and panel depth given to pushed panes; they never
    /// drop, since popping leaves them untouched.
    /// </summary>
    public int sortingOrder = 0;
    public int panelDepth = 0;
    public Transform root;

    /// <summary>
    /// Setting this changes which layer the UI camera sends events to; there is no getter.
    /// </summary>
    public bool allowUIEvent
    {
        set
        {
            UICamera uiCam = FindObjectOfType<UICamera>();
            if (uiCam != null)
            {
                if (value)
                {
                    uiCam.eventReceiverMask = 1 << LayerMask.NameToLayer("UI");
                }
                else
                {
                    uiCam.eventReceiverMask = 1 << LayerMask.NameToLayer("Nothing");
                }
            }
        }
    }

    public List<UIBase> showPane;
    public List<UIBase> cachedPane;

    private UIManager()
    {
        showPane = new List<UIBase>();
        cachedPane = new List<UIBase>();
    }

    #region
    private void Push(UIBase pane)
    {
        int maxSortingOrder = 0;
        int minSortingOrder = int.MaxValue;
        int maxPanelDepth = 0;
        int minPanelDepth = int.MaxValue;
        // Callers show the pane before pushing it, because GetComponentsInChildren skips inactive
        // objects by default.
        UIPanel[] uiPanels = pane.GetComponentsInChildren<UIPanel>();
        foreach (UIPanel uiPanel in uiPanels)
        {
            maxSortingOrder = Mathf.Max(uiPanel.sortingOrder, maxSortingOrder);
            minSortingOrder = Mathf.Min(uiPanel.sortingOrder, minSortingOrder);
            maxPanelDepth = Mathf.Max(uiPanel.depth, maxPanelDepth);
            minPanelDepth = Mathf.Min(uiPanel.depth, minPanelDepth);
        }

        RenderQueue[] renderQueues = pane.GetComponentsInChildren<RenderQueue>();
        foreach (RenderQueue renderQueue in renderQueues)
        {
            maxSortingOrder = Mathf.Max(renderQueue.sortingOrder, maxSortingOrder);
            minSortingOrder = Mathf.Min(renderQueue.sortingOrder, minSortingOrder);
        }

        // Lifts the pane's lowest order to one above the high-water mark. Example: mark 5 and pane
        // orders 0..2 give offset max(5-0,0)+1 = 6, so the orders become 6..8 and the new mark is
        // 8. A pane already above the mark, or one with no panels, gets an offset of 1.
        int sortingOrderOffset = Mathf.Max(sortingOrder - minSortingOrder, 0);
        sortingOrderOffset += 1;

        int panelDepthOffset = Mathf.Max(panelDepth - minPanelDepth, 0);
        panelDepthOffset += 1;

        foreach (UIPanel uiPanel in uiPanels)
        {
            uiPanel.sortingOrder += sortingOrderOffset;
            uiPanel.depth += panelDepthOffset;
        }

        foreach (RenderQueue renderQueue in renderQueues)
        {
            renderQueue.sortingOrder += sortingOrderOffset;
        }

        sortingOrder = Mathf.Max(maxSortingOrder + sortingOrderOffset, this.sortingOrder);
        panelDepth = Mathf.Max(maxPanelDepth + panelDepthOffset, this.panelDepth);

        showPane.Add(pane); 
    }

    private void Pop()
    {
        showPane.RemoveAt(showPane.Count - 1);
    }
    #endregion
    
    private void Awake()
    {
        if (root == null)
        {
            UICamera uiCam = FindObjectOfType<UICamera>();
            if (uiCam != null)
            {
                root = uiCam.transform;
            }
        }

        if (root == null)
        {
            Debug.Log("error");
        }
    }

    public Transform GetRoot()
    {
        if (root == null)
        {
            UICamera uiCam = FindObjectOfType<UICamera>();
            if (uiCam != null)
            {
                root = uiCam.transform;
            }
        }
        return root;
    }

    public GameObject GetTopPane()
    {
        if (showPane.Count > 0) {
            return showPane[showPane.Count - 1].gameObject;
        }
        return null;
    }

    public UIBase GetTopType()
    {
        if (showPane.Count > 0) {
            return showPane[showPane.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// Returns the first shown pane of exactly this type, searching from the bottom of the stack;
    /// subclasses do not match.
    /// </summary>
    public UIBase FindPane(System.Type type)
    {
        foreach (UIBase p in showPane) {
            if (p.GetType() == type) {
                return p;
            }
        }

        return null;
    }

    public bool IsPane(System.Type type)
    {
        if (showPane.Count > 0)
        {
            UIBase pane = showPane[showPane.Count - 1];
            if (pane != null && pane.GetType() == type)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Resolves the pane in three steps. It reuses the top pane if its object name equals the type
    /// name, or takes a matching pane from the cache, or instantiates the prefab registered for the
    /// type. Returns null if no path is registered, the prefab is missing, or it lacks a component
    /// of that type.
    /// </summary>
    public UIBase PushPane(System.Type type, bool justPush = false)
    {
        UIBase pane = null;

        //隐藏上一个pane显示的对象
        if (showPane.Count>0) {   
            UIBase top = showPane [showPane.Count - 1];
            
            //在弹出框上继续弹弹出框没销毁，显示新的弹出框
            if (type.Name == top.name) {
                top.Show();
                pane = top;
				return top;
            }
            //隐藏上个pane
            if (!justPush && !type.IsSubclassOf(typeof(UIDialog))){
                foreach (UIBase p in showPane) {
                    p.Hide(false);
                }
            }
        }

        //在缓存里查找
        if (cachedPane.Count > 0) {
            UIBase p = cachedPane.Find(p1 => p1.GetType() == type);

            if (p != null) {
                p.Show();
                cachedPane.Remove(p);
                // Push shifts its panel orders again, so a reused pane is raised above the current
                // top.
                Push(p);
                return p;
            }
        }
        
        //在总资源库里，获取资源实例化后缓存
        UIGameObjectsBase.Entry entry = Singleton<UIGameObjectsBase>.instance.gos.Find((p)=>p.typeName == type.Name);
        if (entry != null && !(string.IsNullOrEmpty(entry.path))){
            var go = Resources.Load(entry.path) as GameObject;
            if (go !=null) {
                go = Instantiate(go);
                go.name = type.Name;
                go.transform.parent = GetRoot();
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                pane = go.GetComponent(type) as UIBase;
                if (pane == null) {
                    UnityEngine.Debug.LogError("uimanger error");
                    return null;
                }
                
                // Init runs before the first Show, so listeners and dialog setup exist when the
                // pane appears.
                pane.Init();
                pane.Show();

                Push(pane);
                
                return pane;
            }else {
                UnityEngine.Debug.LogError("can't find the prefab in " + entry.path);
            }
        }
        else {
            UnityEngine.Debug.LogError("UIGameObjects asset is not correct");
        }

        return null;
    }

    /// <summary>
    /// Removes the top pane, caching or destroying it, then re-shows whatever is now on top unless
    /// justPop is set.
    /// </summary>
    public void PopPane(bool justPop = false)
    {
        UnityEngine.Debug.Log("PopPane");
        bool poppedaDialog = false;
        if (showPane.Count > 0) {
            UIBase pane = showPane[showPane.Count-1];
            poppedaDialog = pane is UIDialog;
            if (pane != null) {
                if (pane.cached) {
                    pane.Hide(false);
                    cachedPane.Add(pane);
                }
                else {
                    pane.Hide(true);
                }
                Pop();
            }
        }

        if (!justPop && showPane.Count > 0) {
            ShowPane();
        }
    }

    /// <summary>
    /// If the new top is a dialog, shows it and walks down the stack showing each dialog below it,
    /// then stops after the first non-dialog pane, which is shown too. Example: stack [Main, DlgA,
    /// DlgB] shows DlgB, then DlgA, then Main.
    /// </summary>
    private void ShowPane()
    {
        var pane = showPane[showPane.Count - 1];
        if (pane is UIDialog)
        {
            pane.Show();
          
            int preIndex = showPane.Count - 1;
            if (preIndex > 0)
            {
                var prePane = showPane[preIndex - 1];
                while (preIndex > 0) {
                    if (prePane is UIDialog)
                    {
                        prePane.Show();
                        preIndex--;
                        if (preIndex > 0) {
                            prePane = showPane[preIndex - 1];
                        }
                    }
                    else
                    {
                        prePane.Show();
                        break; 
                    }
                }
            }

        }
        else {
            pane.Show();
        }

    }

    /// <summary>
    /// Removes every shown pane of exactly this type from anywhere in the stack; the i-- keeps the
    /// loop from skipping the entry that slides into the removed slot.
    /// </summary>
    public void PopType(System.Type type,bool justPop = false)
    {
        bool poppedaDialog = false;
         
        if (showPane.Count > 0) {
            UnityEngine.Debug.Log("poptyp" + type.ToString());
			for(int i = 0; i < showPane.Count; i++) {
                UIBase pane = showPane[i];

                if(pane != null) {
					if(pane.GetType() == type) {
						if (pane.cached) {
							pane.Hide(false);
							cachedPane.Add(pane);
						}
						else {
							pane.Hide(true);
						}
						showPane.RemoveAt(i--);
                    }
                }
            }
        }

        if (!justPop && showPane.Count > 0) {
            UIBase pane = showPane [showPane.Count - 1];
            if (pane != null && !poppedaDialog)
            {
                pane.Show();
            }
        }
    }
    
    /// <summary>
    /// Empties the stack from the top down, caching or destroying each pane; nothing is re-shown
    /// and the order marks stay unchanged.
    /// </summary>
    public void PopAll()
    {
        while (showPane.Count > 0) {
            UIBase pane = showPane[showPane.Count - 1];
            showPane.RemoveAt(showPane.Count-1);
            if (pane.cached) {
                pane.Hide(false);
                cachedPane.Add(pane);
            }
            else {
                pane.Hide(true);
            }
        }
    }

    /// <summary>
    /// Pops panes from the top until one of exactly this type is on top, then returns it, shown if
    /// requested. If none matches, the whole stack is emptied and null is returned.
    /// </summary>
    public UIBase PopToPane(System.Type type,bool show = true)
    {
        UIBase pane = null;
        while (showPane.Count > 0) {
            pane = showPane[showPane.Count - 1];
            if(pane.GetType() == type) {
                break;
            }
            if (pane != null) {
                if (pane.cached) {
                    pane.Hide(false);
                    cachedPane.Add(pane);
                }
                else {
                    pane.Hide(true);
                }
                Pop();
            }
            pane = null;
        }
        if(pane != null) {
            if(show) {
                pane.Show();
            }
        }

        return pane;
    }
    
	/// <summary>
	/// Runs the action after delay seconds of scaled time on this component's coroutine; it does
	/// not run if this object is disabled or destroyed first.
	/// </summary>
	public void DelayRun(Action a,float delay){
		StartCoroutine (CoDelayRun(a,delay));
	}

	IEnumerator CoDelayRun(Action a,float delay){
		yield return new WaitForSeconds (delay);
		a ();
	}

}
