/*
 * Shows queued server scroll broadcasts one at a time on a label, but only while the player is in
 * a room. Enqueue appends a batch of messages, creating the queue lazily. A repeating timer calls
 * Show every 15 seconds after a one-second delay; each call dequeues at most one message, builds
 * its text from a localized template chosen by the message Id, writes it into the UILabel on this
 * object and restarts the TweenPosition so the text scrolls again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using gateproto;
public class ScrollBroadCastAtRoom : MonoBehaviour
{
    /// <summary>
    /// Created on the first Enqueue and null until then, which Show treats as nothing to display.
    /// </summary>
    Queue<S_ScrollBroadcastInfo> scrollInfoQueue;

	void Start () {
        // InvokeRepeating finds Show by its string name, so renaming the method stops the
        // broadcasts without a compile error.
        InvokeRepeating("Show", 1f, 15f);
	}


    public void Enqueue(List<S_ScrollBroadcastInfo> p_list)
    {
        if (scrollInfoQueue == null)
            scrollInfoQueue = new Queue<S_ScrollBroadcastInfo>();
        // p_list must be non-null; its items keep their order and go behind any messages already
        // waiting.
        for (int i = 0; i < p_list.Count; i++)
            scrollInfoQueue.Enqueue(p_list[i]);
    }

    private void Show()
    {
        if (scrollInfoQueue == null)
            return;
        // Outside a room, messages stay queued rather than dropped, and display resumes once
        // IsAtRoom is true again.
        if (!TigerGameLogic.IsAtRoom)
            return;
        if (scrollInfoQueue.Count > 0)
        {
            // Only one message per tick: after the first of a batch of five is shown, the other
            // four take 60 more seconds.
            S_ScrollBroadcastInfo info = scrollInfoQueue.Dequeue();

            // Stays empty for Ids without a branch, such as 5; if a step throws, the exception is
            // caught and whatever text was built so far is shown.
            string showTxt = string.Empty;
            try
            {
                if (info.Id == 0)
                {
                    // Id 0 shows param1 as-is, with no template and no truncation.
                    showTxt = info.param1;
                }
                else if (info.Id == 1)
                {
                    // param1 is capped at 15 characters, so a 20-character value keeps only its
                    // first 15.
                    int len = 15;
                    string unTranslate = info.param1;
                    if (unTranslate.Length > len)
                        unTranslate = unTranslate.Substring(0, len);

                    // The template key is built from the Id, so Id 1 reads ui_scroll_1, and {0}
                    // receives the truncated text.
                    showTxt = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_scroll_" + info.Id).Replace("{0}", unTranslate);
                    // {1} gets the localized title named by param2, wrapped in square brackets; a
                    // param2 of 3 looks up ui_title_3.
                    showTxt = showTxt.Replace("{1}", "[" + MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_title_" + info.param2) + "]");

                }
                else if (info.Id == 2)
                {
                    int len = 15;
                    // From Id 2 on, the roles swap: param2 is the text truncated to 15 characters,
                    // and param1 selects the title.
                    string unTranslate = info.param2;
                    if (unTranslate.Length > len)
                        unTranslate = unTranslate.Substring(0, len);
                    // {0} takes the bracketed localized title named by param1, {1} the truncated
                    // param2 and {2} the raw param3.
                    showTxt = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_scroll_" + info.Id).Replace("{0}", "[" + MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_title_" + info.param1) + "]");
                    showTxt = showTxt.Replace("{1}", unTranslate);
                    showTxt = showTxt.Replace("{2}", info.param3);
                }
                else if (info.Id == 3)
                {
                    int len = 15;
                    string unTranslate = info.param2;
                    if (unTranslate.Length > len)
                        unTranslate = unTranslate.Substring(0, len);
                    // Same substitution as Id 2; only the template key differs (ui_scroll_3).
                    showTxt = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_scroll_" + info.Id).Replace("{0}", "[" + MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_title_" + info.param1) + "]");
                    showTxt = showTxt.Replace("{1}", unTranslate);
                    showTxt = showTxt.Replace("{2}", info.param3);
                }
                else if (info.Id == 4)
                {
                    int len = 15;
                    string unTranslate = info.param2;
                    if (unTranslate.Length > len)
                        unTranslate = unTranslate.Substring(0, len);
                    showTxt = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_scroll_" + info.Id).Replace("{0}", "[" + MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_title_" + info.param1) + "]");
                    showTxt = showTxt.Replace("{1}", unTranslate);
                    // Id 4 instead parses param3 as an exchange-item id and shows that item's
                    // name; a non-numeric param3 makes int.Parse throw, which leaves {2}
                    // unreplaced in the shown text.
                    showTxt = showTxt.Replace("{2}", SeverConfig.GetExchangeItemById(int.Parse(info.param3)).name);
                }
                else if (info.Id == 6)
                {
                    int len = 15;
                    string unTranslate = info.param2;
                    if (unTranslate.Length > len)
                        unTranslate = unTranslate.Substring(0, len);
                    // Id 6 substitutes the same way as Ids 2 and 3, using ui_scroll_6.
                    showTxt = MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_scroll_" + info.Id).Replace("{0}", "[" + MonoSingleton<ConfigDataManager>.instance.GetLanguageStrById("ui_title_" + info.param1) + "]");
                    showTxt = showTxt.Replace("{1}", unTranslate);
                    showTxt = showTxt.Replace("{2}", info.param3);
                }
            }
            catch (Exception e)
            {
            }
            //滚动播放
            gameObject.GetComponent<UILabel>().text = showTxt;
            // Rewinding tweenFactor to 0 before PlayForward restarts the scroll from its start
            // position, whether the previous run has finished or is still midway.
            TweenPosition posTween = gameObject.GetComponent<TweenPosition>();
            posTween.tweenFactor = 0f;
            posTween.PlayForward();
        }
    }
}
