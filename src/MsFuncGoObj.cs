/*
 * Declares a callback receiving a GameObject plus an untyped extra parameter.
 */
using UnityEngine;

public delegate void MsFuncGoObj(GameObject go, object param);
