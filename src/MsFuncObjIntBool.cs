/// <summary>
/// Callback receiving an object, an integer and a boolean flag.
/// </summary>
public delegate void MsFuncObjIntBool(object obj, int val, bool b);
