using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Runs each queued action once, after its trigger time on the real-time clock has passed. Names
/// need not be unique.
/// </summary>
public class TaskManager : MonoSingleton<TaskManager>
{
	public float currentTime;
	[Serializable]
	public class TimeAction
	{
		public string actionName;
		public float triggerTime;
		public Action action;
	}
	
	public List<TimeAction> actions = new List<TimeAction> ();
	
	public void Clear ()
	{
		actions.Clear ();
	}

	/// <summary>
	/// realtimeSinceStartup ignores Time.timeScale, so slowing or pausing the game does not delay
	/// these actions.
	/// </summary>
	public void DelayAction (float delay, Action act, string name = "Null")
	{
		actions.Add (new TimeAction{triggerTime =Time.realtimeSinceStartup + delay, action = act, actionName = name});
	}

	/// <summary>
	/// Reschedules the first action with this name, or queues a new one when none has it.
	/// </summary>
	public void ReplaceAction (int delay, Action act, string name = "Null")
	{
		var action = actions.Find (p => p.actionName == name);
		if (action != null) {
			action.triggerTime = Time.realtimeSinceStartup + delay;
			action.action = act;
		} else {
			actions.Add (new TimeAction { triggerTime = Time.realtimeSinceStartup + delay, action = act,actionName = name });
		}
	}

	/// <summary>
	/// Runs the first action with this name immediately and takes it off the queue.
	/// </summary>
	public void FinishAction (string name)
	{
		TimeAction action = actions.Find (p => p.actionName == name);
		if (action != null && action.action != null) {
			action.action ();
			actions.Remove (action);
		}
	}

	public void Update ()
	{
		currentTime = Time.realtimeSinceStartup;
		// The reverse walk keeps removals from skipping entries. Actions queued by a callback land
		// past the start index and wait for the next frame; entries a callback clears or finishes
		// shorten the list, so indices past its end are passed over and each action is removed by
		// reference.
		for (int i = actions.Count; i > 0; i--) {
			if (i > actions.Count) {
				continue;
			}
			TimeAction act = actions [i - 1];
			if (act.triggerTime <= Time.realtimeSinceStartup) {
				if (act.action != null) {
					act.action ();
				}
				actions.Remove (act);
			}
		}
	}
}
