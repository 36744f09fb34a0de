/*
 * Keeps one process-wide registry that maps each event code to its listeners and calls them when
 * that code is dispatched. A handler is added at most once per code and removed individually. A
 * code's entry is dropped as soon as its list empties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class EventManager{

	private static EventManager _instance;
	private Dictionary<MsEventCodes, List<MsEventHandle>> msgDic = new Dictionary<MsEventCodes, List<MsEventHandle>>();

	public static EventManager getInstance(){
		if (_instance == null) {
			_instance = new EventManager();
		}
		return _instance;
	}

	public void AddEventListener(MsEventCodes eventCode, MsEventHandle handler){
		if (!this.msgDic.ContainsKey(eventCode)) {
			this.msgDic.Add(eventCode, new List<MsEventHandle>());
		}
		List<MsEventHandle> eventHandleList = this.msgDic[eventCode];
		if (!eventHandleList.Contains(handler)) {
			this.msgDic[eventCode].Add(handler);
		}
	}

	public void RemoveEventListener(MsEventCodes eventCode, MsEventHandle handler){
		if (this.msgDic.ContainsKey(eventCode)) {
			List<MsEventHandle> eventHandleList = this.msgDic[eventCode];
			if (eventHandleList.Contains(handler)) {
				eventHandleList.Remove(handler);
			}
			if (eventHandleList.Count == 0 ) {
				this.msgDic.Remove(eventCode);
			}
		}
	}

	public void DispatchEvent(MsEventCodes eventCode, System.Object param = null){
		if (this.msgDic.ContainsKey(eventCode)) {
			List<MsEventHandle> eventHandleList = this.msgDic[eventCode];
			// Runs handlers from the last added to the first, so a handler that removes itself
			// only shifts entries that were already called.
			for (int i = eventHandleList.Count; i > 0; i--) {
				MsEventHandle handle = eventHandleList [i - 1];
				handle (param);
			}
		}
	}
}
