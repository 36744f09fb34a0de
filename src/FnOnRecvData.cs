/// <summary>
/// Receive handler given a buffer and its size; returns an int and reports a remaining size through
/// the out parameter.
/// </summary>
public delegate int FnOnRecvData(byte[] pReciveBuffer	, int i32BufferSize	, out int i32RemainSize);
