/// <summary>
/// Predicate taking a left and a right object, returning a bool.
/// </summary>
public delegate bool MsBoolFuncObjObj(object objLeft, object objRight);
