/*
 * Talks to Android through the current Unity activity. InitSDK caches the activity in the base
 * class fields, and login and payment call Java methods on it, so InitSDK must run before them.
 */
using UnityEngine;

public class GooglePlaySDK:SDKBase
{

	public override void InitSDK(params string[] p_params)
	{
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public override void SLogin(params string[] p_params)
	{
		jo.Call("login");
	}
	
	public override void SPay(params string[] p_params)
	{
		// Needs at least five parameters, and the third must parse as an int. Empty strings are
		// sent as the first and last Java arguments.
		jo.Call("Pay", string.Empty, p_params[0],p_params[1] ,int.Parse(p_params[2]), p_params[3], p_params[4],string.Empty);
	}
	
	public override void SExit(params string[] p_params)
	{
		
	}
	
	public override void SLogOut ()
	{
		
	}
	
	public override void RequestLoginCheck(FuncCallBack p_callback,params string[] p_params)
	{
		
	}
	
	public override void RequestPayCheck(FuncCallBack p_callback,params string[] p_params)
	{
		
	}
	
}
