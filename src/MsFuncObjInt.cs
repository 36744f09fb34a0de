/// <summary>
/// Callback receiving an untyped object and an integer, returning nothing.
/// </summary>
public delegate void MsFuncObjInt(object obj, int val);
