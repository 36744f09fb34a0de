/// <summary>
/// Parameterless predicate; callers act on the bool it returns.
/// </summary>
public delegate bool MsBoolFunc();
