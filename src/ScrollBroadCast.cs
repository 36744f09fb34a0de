/*
 * Shows server broadcast messages one at a time in a sliding label. Enqueue sorts each incoming
 * batch by MType and appends it to a queue that is created on first use. Start hides the container
 * and calls Show every 15 s, starting after 1 s. Show takes one item per call, formats it by Id
 * from localized templates, plays the label's TweenPosition, and hides the container after the
 * tween's duration plus 0.5 s. Nothing is taken from the queue while TigerGameLogic.IsAtRoom is
 * true, so messages wait until the player leaves the room.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;

public class ScrollBroadCast : UIDialog {

    public GameObject container;

    public UILabel txtContent;

    /// <summary>
    /// Stays null until the first Enqueue, and Show returns early while it is null.
    /// </summary>
    Queue<gateproto.S_ScrollBroadcastInfo> scrollInfoQueue = null;

    // Use this for initialization
    void Start () {
        SetContainerActive(false);
        InvokeRepeating("Show", 1f, 15f);
	}

    public void Enqueue(List<gateproto.S_ScrollBroadcastInfo> p_list) {
        if (scrollInfoQueue == null) {
            scrollInfoQueue = new Queue<gateproto.S_ScrollBroadcastInfo>();
        }
        // OrderBy is a stable sort, so items with equal MType keep their received order. Sorting
        // applies only within this batch, not across items already queued.
        p_list = p_list.OrderBy(p => p.MType).ToList(); //排序
        for (int i = 0; i < p_list.Count; i++) {
            scrollInfoQueue.Enqueue(p_list[i]);
        }
    }

    private void Show() {
        if (scrollInfoQueue == null) {
            return;
        }
        if (TigerGameLogic.IsAtRoom) {
            return;
        }
        // One message is shown per 15-second tick. For example, three queued items show at 1 s, 16
        // s and 31 s if the player is not in a room.
        if (scrollInfoQueue.Count > 0) {
            SetContainerActive(true);
            gateproto.S_ScrollBroadcastInfo tmpInfo = scrollInfoQueue.Dequeue();
            // Formatting errors, such as int.Parse on a non-numeric param3 or a null name, are
            // swallowed. The label keeps its previous text and the tween still plays.
            try {
                // Id 0 shows param1 as is. Id 5 and any Id not listed here leave the label text
                // unchanged.
                if (tmpInfo.Id == 0) {
                    this.txtContent.text = tmpInfo.param1;
                } else if (tmpInfo.Id == 1) {
                    // Id 1 uses param1 as the player name for "{0}" and param2 as the title key
                    // for "{1}". Names are cut to 15 characters with no ellipsis.
                    int limitNum = 15;
                    string playerName = tmpInfo.param1;
                    if (playerName.Length > limitNum) {
                        playerName = playerName.Substring(0, limitNum);
                    }

                    txtContent.text = ConfigDataManager.instance.GetLanguageStrById("ui_scroll_" + tmpInfo.Id).Replace("{0}", playerName);
                    txtContent.text = txtContent.text.Replace("{1}", "[" + ConfigDataManager.instance.GetLanguageStrById("ui_title_" + tmpInfo.param2) + "]");
                } else if (tmpInfo.Id == 2) {
                    // Ids 2, 3 and 6 share one layout: "{0}" is the bracketed title from param1,
                    // "{1}" is the name from param2, and "{2}" is param3 as is.
                    int limitNum = 15;
                    string playerName = tmpInfo.param2;
                    if (playerName.Length > limitNum) {
                        playerName = playerName.Substring(0, limitNum);
                    }

                    txtContent.text = ConfigDataManager.instance.GetLanguageStrById("ui_scroll_" + tmpInfo.Id).Replace("{0}", "[" + ConfigDataManager.instance.GetLanguageStrById("ui_title_" + tmpInfo.param1) + "]");
                    txtContent.text = txtContent.text.Replace("{1}", playerName);
                    txtContent.text = txtContent.text.Replace("{2}", tmpInfo.param3);
                } else if (tmpInfo.Id == 3) {
                    int limitNum = 15;
                    string playerName = tmpInfo.param2;
                    if (playerName.Length > limitNum) {
                        playerName = playerName.Substring(0, limitNum);
                    }

                    txtContent.text = ConfigDataManager.instance.GetLanguageStrById("ui_scroll_" + tmpInfo.Id).Replace("{0}", "[" + ConfigDataManager.instance.GetLanguageStrById("ui_title_" + tmpInfo.param1) + "]");
                    txtContent.text = txtContent.text.Replace("{1}", playerName);
                    txtContent.text = txtContent.text.Replace("{2}", tmpInfo.param3);
                } else if (tmpInfo.Id == 4) {
                    int limitNum = 15;
                    string playerName = tmpInfo.param2;
                    if (playerName.Length > limitNum) {
                        playerName = playerName.Substring(0, limitNum);
                    }

                    txtContent.text = ConfigDataManager.instance.GetLanguageStrById("ui_scroll_" + tmpInfo.Id).Replace("{0}", "[" + ConfigDataManager.instance.GetLanguageStrById("ui_title_" + tmpInfo.param1) + "]");
                    txtContent.text = txtContent.text.Replace("{1}", playerName);
                    // Id 4 differs only in "{2}": param3 is parsed as an exchange item id, and
                    // that item's name is shown.
                    txtContent.text = txtContent.text.Replace("{2}", SeverConfig.GetExchangeItemById(int.Parse(tmpInfo.param3)).name);
                } else if (tmpInfo.Id == 6) {  //消息公告1类型为 id6
                    int limitNum = 15;
                    string playerName = tmpInfo.param2;
                    if (playerName.Length > limitNum) {
                        playerName = playerName.Substring(0, limitNum);
                    }

                    txtContent.text = ConfigDataManager.instance.GetLanguageStrById("ui_scroll_" + tmpInfo.Id).Replace("{0}", "[" + ConfigDataManager.instance.GetLanguageStrById("ui_title_" + tmpInfo.param1) + "]");
                    txtContent.text = txtContent.text.Replace("{1}", playerName);
                    txtContent.text = txtContent.text.Replace("{2}", tmpInfo.param3);
                }
            } catch (Exception) { 
            }
            
            TweenPosition posTween = txtContent.gameObject.GetComponent<TweenPosition>();
            posTween.tweenFactor = 0f;
            posTween.PlayForward();

            // StartCoroutine cannot run on an inactive object, so the hide is scheduled only when
            // this object is active.
            if (this.gameObject.activeSelf) {
                StartCoroutine(HideDelay(posTween.duration + 0.5f));
            }
        }
        
    }

    private void SetContainerActive(bool p) {
        container.SetActive(p);
    }

    private IEnumerator HideDelay(float delay) {
        yield return new WaitForSeconds(delay);
        SetContainerActive(false);
    }
   
}
