/*
 * One reel column of the slot machine. Start fills the elements from a shuffled slot config list.
 * StartSpin runs a repeating timer that springs the panel 112 units further down on each tick. At
 * tick 20 it writes the server result into the first three sprites, and at tick 30 it stops and
 * calls the finish callback after a short pause. The column index staggers the start of each
 * column.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ConfigData;

public class TigerSlotColScroll : MonoBehaviour {
	
	public GameObject  panelGo;

	public GameObject[] slotElement;

	int yindex;

	public int col;
	int circleCount;
	private List<gateproto.S_SyncSlotInfo> spinResult;
	MsFunc scrollFinishCallBack;
	float speed = 0.03f;

	public TweenPosition tweenPosition;


	bool HasScatter;
	AudioClip scatterShow;

	void Start()
	{
		scatterShow = Resources.Load("sound/slotscattershow") as AudioClip;
		InitSlot();

	}

	void OnDestroy()
	{
		// Cancels the repeating scroll and drops the callback reference, so neither runs on a
		// destroyed column.
		CancelInvoke("StartScroll");

		scrollFinishCallBack = null;
	}

	public void StartSpin(List<gateproto.S_SyncSlotInfo> slotinfos,MsFunc p_scrollFinishCallBack)
	{
		HasScatter = false;
		scrollFinishCallBack = p_scrollFinishCallBack;
		spinResult = slotinfos;
		circleCount = 0;
		try
		{
		// The first tick waits col/3 seconds, then ticks repeat every 0.03 seconds. Column 0
		// starts at once and column 2 after about 0.67 seconds.
		InvokeRepeating("StartScroll",col/3f,speed);
		}
		catch(System.Exception e)
		{
			Debug.Log("e"+e.ToString());
		}
	}



	void StartScroll()
	{
		// yindex keeps adding up across ticks, so each tick targets a position 112 units below the
		// last.
		yindex = yindex+112;
		circleCount++;

		if(circleCount == 20)
		{
			// The result is placed while the panel is still moving. spinResult and slotElement
			// need at least three entries each.
			for(int i=0;i<=2;i++)
			{
				string iconstr = string.Empty;
				tigerslotconfig tconf = ConfigDataManager.instance.GetTigerslotconfigById(spinResult[i].elementId);
				if(tconf != null)
				{
					iconstr = tconf.icon;
					// A slottype of 2 sets HasScatter, which StartSpin clears at the start of each
					// spin.
					if(tconf.slottype == 2)
					{
						HasScatter = true;
					}
				}
				// An id that is not in the config leaves an empty sprite name.
				slotElement[i].GetComponent<UISprite>().spriteName = iconstr;
			}
		}


		if(circleCount == 30)
		{
			// Tick 30 stops the timer without a further move. The 29 earlier ticks each moved the
			// panel.
			CancelInvoke("StartScroll");
			StartCoroutine(DelayFinish());
		}
		else
		{		
			SpringPanel.Begin(panelGo ,new Vector3(0,-yindex,0),8f);
		}
	}

	private IEnumerator DelayFinish()
	{
		yield return new WaitForSeconds(0.3f);
		// After a 0.3 second pause the tween is rewound to its start and played forward, before
		// the callback runs.
		if(tweenPosition != null)
		{
			tweenPosition.tweenFactor = 0;
			tweenPosition.PlayForward();
		}
		
		if(scrollFinishCallBack != null)
		{
			scrollFinishCallBack();
		}
	}

	void InitSlot()
	{
		int i =0;

		List<tigerslotconfig> tigerconf = MsUtils.GetRandomList<tigerslotconfig>(ConfigDataManager.instance.tigerslotconfigList);
		tigerconf = RandomSortList<tigerslotconfig>(tigerconf);
		// The loop follows the config list's length, so slotElement must have at least as many
		// entries as the list.
		for( i =0;i<tigerconf.Count;i++)
		{
			slotElement[i].GetComponent<TigerSlotElement>().SetData(tigerconf[i],i);
			slotElement[i].GetComponent<UISprite>().spriteName = tigerconf[i].icon;
		}
		
	}

	/*************************************************/
	/*  [随机属性排序]                                 */
	/*************************************************/
	private List<T> RandomSortList<T>(List<T> ListT)
	{
		
		// Each item is inserted at a random index from 0 to the current count. Inserting A, B, C
		// with picks 0, 0, 1 gives B, C, A.
		int randomSeed = NGUITools.RandomRange(0, 1000);
		System.Random rd = new System.Random(randomSeed);
		List<T> newList = new List<T>();
		foreach (T item in ListT)
		{
			newList.Insert(rd.Next(newList.Count + 1), item);
		}
		return newList;

		
	}

}
