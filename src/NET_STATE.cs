/// <summary>
/// Connection lifecycle states ordered from no network, through server connection and login, to
/// role creation and game entry.
/// </summary>
public enum NET_STATE {
    NETWORK_NOT_REACHABLE = 0,  //没有网络连接可用
    SERVER_DISCONNECT = 1,
    SERVER_CONNECTING = 2,
    SERVER_CONNECT_OK = 3,

    LOGINING = 4,               //玩家进入服务器准备开始登陆
    LOGIN_FAIL = 5,             //登陆失败.

    ROLE_CREATE = 6,            //角色创建.
    ROLE_CREATINT = 7,
    ENTER_GAMEWORLD = 8,          //进入游戏世界
};
