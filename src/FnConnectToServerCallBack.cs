/// <summary>
/// Callback that receives a NET_STATE value describing connection progress.
/// </summary>
public delegate void FnConnectToServerCallBack(NET_STATE stat);
