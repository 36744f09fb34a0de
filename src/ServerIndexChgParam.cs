/*
 * Marker payload type that carries only the inherited event code.
 */
using UnityEngine;

public class ServerIndexChgParam : EventParam {

}
