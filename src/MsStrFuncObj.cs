/// <summary>
/// Callback mapping one untyped object to a string result.
/// </summary>
public delegate string MsStrFuncObj(object obj);
