/// <summary>
/// Callback accepting any number of string arguments, including none.
/// </summary>
public delegate void FuncCallBack(params string[] p_params);
