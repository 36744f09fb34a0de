/*
 * Declares a callback receiving a Unity Texture and returning nothing.
 */
using UnityEngine;

public delegate void MsFuncTex(Texture tex);
