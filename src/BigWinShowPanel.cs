/*
 * Shows the big-win popup: on start it sets the panel's sorting order to 10000, replays the
 * sprite's scale tween from its beginning, plays the big-win sound and closes itself after two
 * seconds.
 */
using UnityEngine;

public class BigWinShowPanel : UIDialog {

    public GameObject SpriteBigWin;

	// Use this for initialization
	void Start () {
        gameObject.GetComponent<UIPanel>().sortingOrder = 10000;
        SpriteBigWin.GetComponent<TweenScale>().tweenFactor = 0.0f;
        SpriteBigWin.GetComponent<TweenScale>().PlayForward();
        SoundKit.instance.playOneShot(Resources.Load("sound/bigwin") as AudioClip);
        Invoke("Close", 2);
	}

    void Close() {
        MonoSingleton<UIManager>.instance.PopType(typeof(BigWinShowPanel), true);
    }
}
