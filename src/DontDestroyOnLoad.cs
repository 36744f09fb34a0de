/*
 * Keeps the attached GameObject alive across scene loads from Awake onward.
 */
using UnityEngine;

class DontDestroyOnLoad : MonoBehaviour {

	protected void Awake () {
		GameObject.DontDestroyOnLoad (gameObject);
	}
}
