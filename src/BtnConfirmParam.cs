/*
 * Event payload carrying two integer values alongside the inherited event code.
 */
using UnityEngine;

public class BtnConfirmParam : EventParam {

	public int param1;
	public int param2;
}
