/*
 * Maps a channel to its wrapper. Editor, amazon or any unmatched value returns null.
 */
using UnityEngine;

public class SDKFactory
{
	public static SDKBase GetSDKByChannel(ChannelID p_channel)
	{
		SDKBase sdk = null;

		switch(p_channel)
		{
			case ChannelID.GooglePlay:
				sdk = new GooglePlaySDK();
				break;
			case ChannelID.AppStore:
				sdk = new AppStoreSDK();
				break;
		}

		return sdk;
	}
}
