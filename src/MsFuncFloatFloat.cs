/// <summary>
/// Callback receiving two float values and returning nothing.
/// </summary>
public delegate void MsFuncFloatFloat(float val1, float val2);
