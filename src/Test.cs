/*
 * Starting after three seconds, moves this panel's spring target up by 100 units every 0.05
 * seconds so it keeps scrolling upward; the button handler is empty.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    private int i = 100;
	// Use this for initialization
	void Start (){
        UIEventListener.Get(btngo).onClick = OnClickBtn;
        InvokeRepeating("Scroll", 3, 0.05f);
	}

    private void OnClickBtn(GameObject go) {
    }

    private void Scroll(){
        i = i + 100;
        SpringPanel.Begin(gameObject, new Vector3(0, i, 0), 8f);
    }

    public GameObject btngo;
}
