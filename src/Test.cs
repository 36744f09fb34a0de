using UnityEngine;

public class Test : MonoBehaviour
{
    private int i = 100;
	// Use this for initialization
	void Start (){
        UIEventListener.Get(btngo).onClick = onCliCkBtn;
        // After 3 seconds, scrolls the panel 100 units further every 0.05 seconds with no end.
        InvokeRepeating("Sroloo", 3, 0.05f);
	}

    private void onCliCkBtn(GameObject go) {
    }

    private void Sroloo(){
        i = i + 100;
        SpringPanel.Begin(gameObject, new Vector3(0, i, 0), 8f);
    }

    public GameObject btngo;
}
