/*
 * Routes scrolling broadcast messages to one of two places. Outside a room they go to a banner
 * pane created in Init. While TigerGameLogic.IsAtRoom is true they go to an in-room text object
 * found by name. Init and SetRoomBroadCast must run first, or the null checks drop the messages.
 */
using UnityEngine;
using System.Collections.Generic;
using gateproto;

public class ScrollBroadCastManager : MonoSingleton<ScrollBroadCastManager> {

	private GameObject scrollGo;
	private GameObject txtScrollContent;

	public void Init()
	{
		ScrollBroadCast target = UIManager.instance.PushPane(typeof(ScrollBroadCast), false) as ScrollBroadCast;
		scrollGo = target.gameObject;
	}
	public void SetRoomBroadCast()
	{
		if(scrollGo != null)
		{
			// The lobby banner is hidden so only the in-room text shows.
			scrollGo.SetActive(false);
		}


		// GameObject.Find only returns active objects, so the in-room text must be active when
		// this runs.
		txtScrollContent = GameObject.Find("TxtScrollContent");
		Debug.Log("txtScrollContent"+txtScrollContent);
	}

	public void Enqueue(List<S_ScrollBroadcastInfo> scrollinfos)
	{
		if(TigerGameLogic.IsAtRoom)
		{
			if(scrollGo != null)
			{
				scrollGo.SetActive(false);
			}

			if(txtScrollContent!=null)
			{
				txtScrollContent.GetComponent<ScrollBroadCastAtRoom>().Enqueue(scrollinfos);
			}
		}
		else
		{
			if(scrollGo != null)
			{
				scrollGo.SetActive(true);
				scrollGo.GetComponent<ScrollBroadCast>().Enqueue(scrollinfos);
			}
		}


	}
	
}
