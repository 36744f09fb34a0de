/*
 * Plays coin and diamond fly effects in two ways. One pushes a pane through UIManager and pops
 * that pane type after a coroutine delay. The other instantiates a prefab under the UI root and
 * lets Destroy remove it on a timer. The pane-based paths depend on PushPane returning the
 * requested component type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using gateproto;

public class EffectManager : MonoSingleton<EffectManager> {

	public void CreateGoldsFly(Vector3 p_StartPos,Vector3 p_EndPos)
	{
		GoldsFlyMainUI target = UIManager.instance.PushPane(typeof(GoldsFlyMainUI), false) as GoldsFlyMainUI;

		target.StartFly(p_StartPos,p_EndPos);
		// The pane is popped by type after 1.2 seconds, so the fly animation has to fit within
		// that time.
		StartCoroutine(PopGoldsFlyMainUIDelay(1.2f));

	}
	IEnumerator PopGoldsFlyMainUIDelay(float delay)
	{
		
		yield return new WaitForSeconds(delay); 
		UIManager.instance.PopType(typeof(GoldsFlyMainUI), true);
	}

	public void CreateTigerGameGoldsFly(Vector3 p_StartPos,Vector3 p_EndPos,int p_goldsCount)
	{
		GameObject selfGo = (GameObject)Instantiate(Resources.Load("Prefabs/tiger/TigerGameGoldsFlyContainer"));

		// The container is parented to the UI root, then scale and local position are reset. This
		// places it at the root's origin at unit scale.
		selfGo.transform.parent = UIManager.instance.GetRoot();
		selfGo.transform.localScale = Vector3.one;
		selfGo.transform.localPosition = Vector3.zero;
			
		// This call differs from the diamond call only in the sign of the first of its two
		// trailing numbers.
		selfGo.GetComponent<GoldsFly>().StartFlyDuplica(p_StartPos,p_EndPos,p_goldsCount,350,400);
		
		// Every branch sets 2.4 seconds. A count of exactly 100 matches no branch and keeps 1
		// second, while 99 or 150 give 2.4.
		float delay = 1f;
		if(p_goldsCount<100)
		{
			delay = 2.4f;
		}
		else if(p_goldsCount>100 && p_goldsCount<=200)
		{
			delay = 2.4f;
		}
		else if(p_goldsCount>200 && p_goldsCount<=400)
		{
			delay = 2.4f;
		}
		else if(p_goldsCount>400)
		{
			delay = 2.4f;
		}

		Destroy(selfGo,delay);

	}

	public void CreateTigerGameDiamondFly(Vector3 p_StartPos,Vector3 p_EndPos,int p_goldsCount)
	{
	
		GoldsFly target = UIManager.instance.PushPane(typeof(GoldsFly), false) as GoldsFly;
		target.StartFlyDuplica(p_StartPos,p_EndPos,p_goldsCount,-350,400);

		float delay = 1f;
		if(p_goldsCount<100)
		{
			delay = 2.4f;
		}
		else if(p_goldsCount>100 && p_goldsCount<=200)
		{
			delay = 2.4f;
		}
		else if(p_goldsCount>200 && p_goldsCount<=400)
		{
			delay = 2.4f;
		}
		else if(p_goldsCount>400)
		{
			delay = 2.4f;
		}

		// Uses the same delay table as the coin path, then pops the GoldsFly pane by type.
		StartCoroutine(PopGoldsFlyDelay(delay));

	}
	IEnumerator PopGoldsFlyDelay(float delay)
	{
		
		yield return new WaitForSeconds(delay); 
		UIManager.instance.PopType(typeof(GoldsFly), true);
	}
}
