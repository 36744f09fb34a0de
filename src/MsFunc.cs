/// <summary>
/// Callback taking no arguments and returning no value.
/// </summary>
public delegate void MsFunc();
