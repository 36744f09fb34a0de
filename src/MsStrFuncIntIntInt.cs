/// <summary>
/// Callback mapping three integers to a string result.
/// </summary>
public delegate string MsStrFuncIntIntInt(int val1, int val2, int val3);
