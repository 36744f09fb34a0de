/*
 * Base payload type holding the event code it travels with.
 */
using UnityEngine;

public class EventParam {

	public MsEventCodes eventCode;
}
