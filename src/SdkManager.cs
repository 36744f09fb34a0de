/*
 * Singleton front end for the channel SDK. InitSDK picks the wrapper through SDKFactory, and Login
 * and Pay forward to it, so InitSDK must be called first. Results come back through
 * OnLoginCallBackByJava, OnPayCallBackByJava and the HTTP check coroutine, which call the public
 * handlers when they are set.
 */
using UnityEngine;
using System.Collections;

public class SdkManager : MonoSingleton<SdkManager>
{
    
    public delegate void LoginCallBack(params string[] p_params);
    public LoginCallBack LoginCallBackHandler;

    public delegate void PayCallBack(params string[] p_params);
    public PayCallBack PayCallBackHandler;

    private SDKBase sdk;

    public void InitSDK(ChannelID p_channel)
    {
        name = "SDKManager";

        sdk = SDKFactory.GetSDKByChannel(p_channel);
		// For channels where the factory returns null, sdk stays null and this call throws.
		sdk.InitSDK(new string[]{string.Empty});

    }

    public void Login(params string[] p_params)
    {

		sdk.SLogin(p_params);

    }
	private IEnumerator LoginDelay(params string[] p_params)
	{

		yield return new WaitForSeconds(2); 
		
	}
    public void Pay(params string[] p_params)
    {
		sdk.SPay(p_params);
    }

    public void Exit(params string[] p_params)
    {
		
    }

    public void LogOut()
    {
		
    }

    public void OnLoginCallBackByJava(params string[] p_params)
    {
		// A first parameter of "0" returns without calling the handler. Otherwise the handler gets
		// the text before the first '|' and an empty token, so "abc|xyz" yields "abc".
		if(p_params[0] =="0")
		{
			if(ClientLuancher.instance.channelId == ChannelID.GooglePlay)
			{

			}
			return;
		}
		if (LoginCallBackHandler != null)
		{
			LoginCallBackHandler.Invoke(new string[] {p_params[0].Split('|')[0],string.Empty});
		}
    }

    public IEnumerator startLoginHttpRequest(string p_uid, string p_token)
    {
        WWW wwwLoader = new WWW(string.Empty);

        yield return wwwLoader;

        // Errors are ignored. Only a body of exactly "ok" calls the handler, passing the given uid
        // and token.
        if (!string.IsNullOrEmpty(wwwLoader.error))
        {
        }
        else if (wwwLoader.isDone && wwwLoader.text == "ok")
        {
            if (LoginCallBackHandler != null)
            {
                LoginCallBackHandler.Invoke(new string[] {p_uid,p_token});
            }
        }
    }



    public void OnPayCallBackByJava(params string[] p_params)
    {
		if (PayCallBackHandler != null)
		{
			// Pay results are passed to the handler unchanged.
			PayCallBackHandler.Invoke(p_params);
		}
    }
}
