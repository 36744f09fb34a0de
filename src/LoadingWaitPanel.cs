/*
 * Shows a blocking wait overlay, reachable through a static instance set in Awake. StartLoading
 * shows the mask at once and shows the spinner only if loading still runs after 3 s. The load also
 * ends by itself after timeoutCount seconds (30). EndLoading hides both and stops the timers.
 * StartLoading is ignored while a load is running.
 */
using UnityEngine;
using System.Collections;

public class LoadingWaitPanel : UIDialog {
    public GameObject spriteWaiting;
    public GameObject mask;
    public bool IsLoading = false;

    public static LoadingWaitPanel instance;
    private float timeoutCount = 30;
    void Awake() { LoadingWaitPanel.instance = this; }


    // Use this for initialization
    public void Init () {
        this.SetSpriteWaitingActive(false);
        this.SetMask(false);
	}

    public void StartLoading()
    {
        // A repeated call during a load does not restart the 30 s timeout.
        if (IsLoading)
        {
            return;

        }
        IsLoading = true;

        StartCoroutine("TimeOutHandlerDelay");
        SetMask(true);
        this.SetSpriteWaitingActive(false);
        StartCoroutine("delayShowWaitingSprite");

    }
    IEnumerator TimeOutHandlerDelay()
    {
        yield return new WaitForSeconds(timeoutCount);
        // Ends the load after timeoutCount seconds, even if nothing calls EndLoading.
        if (IsLoading)
        {
            this.EndLoading();
        }
    }

    IEnumerator delayShowWaitingSprite()
    {
        yield return new WaitForSeconds(3);
        if (IsLoading)
        {
            SetSpriteWaitingActive(true);
        }
    }

    public void EndLoading()
    {
        // Calling this when nothing is loading just hides the mask and spinner again.
        IsLoading = false;
        SetMask(false);
        // Both coroutines were started by name, so they stop by name and cannot reach a later load.
        StopCoroutine("delayShowWaitingSprite");
        StopCoroutine("TimeOutHandlerDelay");
        CancelInvoke("TimeOutHandler");
        SetSpriteWaitingActive(false);
    }

    private void SetSpriteWaitingActive(bool p)
    {
        spriteWaiting.SetActive(p);
    }

    private void SetMask(bool p)
    {
        mask.SetActive(p);
    }
}
