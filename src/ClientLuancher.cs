using UnityEngine;

/// <summary>
/// The start scene's object: sets the game going for the store channel of this build.
/// </summary>
public class ClientLuancher : MonoSingleton<ClientLuancher>
{
    public ChannelID channelId;

    void Start()
    {
        SdkManager.instance.InitSDK(channelId);
        // Packet draining, the heartbeat and the free-gold timer run every frame from here.
        gameObject.AddComponent<net_instance>();
        gameObject.AddComponent<TimeGlobal>();
        ScrollTipBarMananger.instance.Init();
        RoleData.GetInstance().GetLocalMailData();
        UIManager.instance.PushPane(typeof(LoginPanel));
    }
}
