/*
 * Holds the slot config and position index given to the element during its reel column's first
 * fill.
 */
using UnityEngine;
using ConfigData;

public class TigerSlotElement : MonoBehaviour {
	
	tigerslotconfig slotconf ;
	int index;
	
	public void SetData(tigerslotconfig p_conf ,int p_index)
	{
		slotconf = p_conf;
		index =  p_index;

	}
}
