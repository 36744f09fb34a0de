/*
 * Declares a callback that receives a Unity GameObject and returns nothing.
 */
using UnityEngine;

public delegate void MsFuncGo(GameObject go);
