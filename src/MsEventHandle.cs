/// <summary>
/// Event listener receiving a single untyped parameter supplied at dispatch.
/// </summary>
public delegate void MsEventHandle(object param);
