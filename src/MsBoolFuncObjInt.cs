/// <summary>
/// Predicate over an object and an integer, returning a bool.
/// </summary>
public delegate bool MsBoolFuncObjInt(object obj, int val);
