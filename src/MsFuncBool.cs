/// <summary>
/// Callback receiving one boolean value and returning nothing.
/// </summary>
public delegate void MsFuncBool(bool val);
