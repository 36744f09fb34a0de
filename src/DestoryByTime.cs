using UnityEngine;

public class DestoryByTime : MonoBehaviour {

	public float time = 0;
	
	// Use this for initialization
	protected void Awake () {
		// Removal happens time seconds after Awake, so time must be set beforehand, e.g. in the
		// Inspector.
		Destroy (gameObject, time);
	}
}
