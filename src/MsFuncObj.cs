/// <summary>
/// Callback receiving one untyped object and returning nothing.
/// </summary>
public delegate void MsFuncObj(object obj);
