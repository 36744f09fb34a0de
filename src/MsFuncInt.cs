/*
 * Declares a callback receiving a single integer index and returning nothing.
 */
using UnityEngine;

public delegate void MsFuncInt(int index);
