/*
 * Queues tip messages. Once Init starts a repeating timer, it shows at most one tip every half
 * second, beginning after one second. Each tip appears in a pushed pane that is popped by type two
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrollTipBarMananger : MonoSingleton<ScrollTipBarMananger> {

	Queue<TipInfo> infoQueue = new Queue<TipInfo>();

	public void Init()
	{
		InvokeRepeating("ShowTip",1f,0.5f);
	
	}
	
	public void Enqueue(TipInfo p_TipInfo)
	{
		infoQueue.Enqueue(p_TipInfo);
	}

	public void ShowTip()
	{
		// With an empty queue, the repeating timer keeps firing and simply returns.
		if(infoQueue.Count<=0)
		{
			return ;
		}

		TipInfo target = infoQueue.Dequeue();

		ScrollTipBar scrollTipBar = UIManager.instance.PushPane(typeof(ScrollTipBar), false) as ScrollTipBar;
		scrollTipBar.ShowData(target);

		StartCoroutine(DestoryDelay());
	}
	IEnumerator DestoryDelay()
	{
		
		yield return new WaitForSeconds(2f); 
		UIManager.instance.PopType(typeof(ScrollTipBar), true);
	}
}

/// <summary>
/// Holds an error response's packet type, error code and parameters, for display on the tip bar.
/// </summary>
public class TipInfo
{
	public int packType ;

	public string param1;
	public string param2 ;
	public int  errorCode ;

	public string str ;
}
