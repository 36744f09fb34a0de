/*
 * Base pane behaviour: Init registers listeners, Show and Hide toggle the object, and Hide either
 * deactivates or destroys it. Listeners are removed when the object is destroyed, and the delayed
 * variants defer through the UI manager's coroutine.
 */
using UnityEngine;

public class UIBase:MonoBehaviour {

    public bool cached;
 
    public virtual void Refresh() {
    }

    void OnDestroy() {
        RemoveEventLisenter();
    }

    public virtual void RemoveEventLisenter() { 
    
    }

    public virtual void AddEventLisenter() {
    
    }

    public virtual void Hide() {
        // Panes not flagged as cached are destroyed; cached ones are only deactivated so they can
        // be reused.
        Hide(!cached);
    }

    public virtual void Init() {
        AddEventLisenter();
    }

    public virtual void Hide(bool destory) {
        if(destory) {
            Destroy(gameObject);
        }else {
            if (IsActive()) {
                NGUITools.SetActive(gameObject, false);
            }
        }
    }

    public virtual void Hide(bool destory,float delay) {
        UIManager.instance.DelayRun(() =>
        {
            Hide(destory);
        },delay);
    }

    public virtual void Show() {
        if (!IsActive()) {
            NGUITools.SetActive(gameObject, true);
        }
    }

    public virtual void Show(float delay) {
        UIManager.instance.DelayRun(() =>
        {
            Show();
        }, delay);
    }

    public bool IsActive() {
        return NGUITools.GetActive(gameObject);
    }
}
