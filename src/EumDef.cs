/// <summary>
/// Declares an empty holder class, followed by enums for the distribution channel, login progress
/// steps and login result codes. Zero means success and failures are negative.
/// </summary>
public class EumDef
{
}

/// <summary>
/// SDKFactory builds wrappers only for GooglePlay and AppStore.
/// </summary>
public enum ChannelID
{
	Editor,
	GooglePlay,
	AppStore,
	amazon
}
public enum LogType
{
	LOGIN_START,	// 开始请求登录
	NEXT_SERVER,	// 请求下一个游戏服务器
	CreateRole_Start,	// 登录成功
	IN_GAME_IN,		// 请求登录角色
	LOGIN_IN		// 成功登录并进入游戏
}

public enum LogResultCode
{
	LOGIN_RESULT_OK = 0,
	LOGIN_RESULT_REQUEST_SERVERS  = -1,
	LOGIN_RESULT_REQUEST_NEXT_SERVERS = -2,
	LOGIN_RESULT_REQUEST_LOGIN_BANCK = -3,
	LOGIN_RESULT_REQUEST_LOGIN = -4,
	LOGIN_RESULT_REQUEST_NEXT_LOGIN_BANCK = -5,
	LOGIN_RESULT_REQUEST_NEXT_LOGIN = -6,
	LOGIN_RESULT_REQUEST_UPDATE_SERVERS = -7,

}
