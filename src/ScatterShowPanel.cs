using UnityEngine;

/// <summary>
/// Shows the free spins the scatters won and closes itself after 2 seconds.
/// </summary>
public class ScatterShowPanel : UIDialog {

    public UILabel txtFreeSpinCount;

	void Start () {
        // Drawn above the other panels, like the big-win panel.
        gameObject.GetComponent<UIPanel>().sortingOrder = 10000;
        txtFreeSpinCount.text = TigerGameLogic.LeftFreeSpinCount.ToString();
        SoundKit.instance.playOneShot(Resources.Load("sound/slotscattershow") as AudioClip);
        Invoke("Close", 2);
	}

    void Close() {
        MonoSingleton<UIManager>.instance.PopType(typeof(ScatterShowPanel), true);
    }
}
