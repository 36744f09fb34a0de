/**
 * 滚动幸运奖励
 */
using UnityEngine;
using System.Collections;

public class NumColScroll : MonoBehaviour {

    /// <summary>
    /// The interval in seconds between StartScroll steps.
    /// </summary>
    private float speed = 0.1f;

    public GameObject panelGo;

    public GameObject[] slotElement;

    public int col = 0;

    /// <summary>
    /// The scroll offset grows by 100 each step and StartSpin never resets it, so each spin
    /// continues from where the previous one stopped.
    /// </summary>
    private int yindex = 0;

    private int circleCount = 0;

    private int num = 0;

    public TweenPosition tweenPosition;

    private MsFunc scrollFinishCallBack;

    // Use this for initialization
    void Start() {
        InitSlot();
    }

    void OnDestroy() {
        scrollFinishCallBack = null;
    }

    /// <summary>
    /// Stores the target digit and the callback, then calls StartScroll every 0.1 s after delay.
    /// Twenty steps make one spin of about 2 s.
    /// </summary>
    public void StartSpin(int p_num, MsFunc p_scrollFinishCallBack, float delay) {
        scrollFinishCallBack = p_scrollFinishCallBack;
        num = p_num;
        circleCount = 0;
        InvokeRepeating("StartScroll", delay, speed);
    }

    private void StartScroll() {
        yindex += 100;
        circleCount++;

        // On step 10 the second slot's sprite is swapped to the target digit; for example, num 7
        // gives "atlas3_7".
        if (circleCount == 10) {
            Debug.Log("num" + num);
            slotElement[1].GetComponent<UISprite>().spriteName = "atlas3_" + num.ToString();
        }

        // Step 20 stops the repetition and does not move the panel. Steps 1–19 spring the panel to
        // minus the offset; starting from 0, step 19 targets y = -1900.
        if (circleCount == 20) {
            CancelInvoke("StartScroll");
            StartCoroutine(DelayFinish());
        }
        else {
            SpringPanel.Begin(panelGo, new Vector3(0, -yindex, 0), 8f);
        }
    }

    /// <summary>
    /// After 0.3 s, replays tweenPosition from the start if one is set, then calls the finish
    /// callback.
    /// </summary>
    private IEnumerator DelayFinish() {
        yield return new WaitForSeconds(0.3f);
        if (tweenPosition != null) {
            tweenPosition.tweenFactor = 0f;
            tweenPosition.PlayForward();
        }
        
        if (scrollFinishCallBack != null) {
            scrollFinishCallBack.Invoke();
        }
    }

    /// <summary>
    /// Needs at least ten slotElement entries. The digits 0–9 are shuffled twice, then slot 0 is
    /// forced to "atlas3_8" whatever it drew.
    /// </summary>
    private void InitSlot() {
        int i = 0;
        System.Collections.Generic.List<int> slot_list_new = new System.Collections.Generic.List<int>();
        slot_list_new.Add(0);
        slot_list_new.Add(1);
        slot_list_new.Add(2);
        slot_list_new.Add(3);
        slot_list_new.Add(4);
        slot_list_new.Add(5);
        slot_list_new.Add(6);
        slot_list_new.Add(7);
        slot_list_new.Add(8);
        slot_list_new.Add(9);
        System.Collections.Generic.List<int> slot_list_old = MsUtils.GetRandomList<int>(slot_list_new);
        slot_list_old = RandomSortList<int>(slot_list_old);
        for (i = 0; i < slot_list_old.Count; i++) {
            slotElement[i].GetComponent<UISprite>().spriteName = "atlas3_" + slot_list_old[i].ToString();
            if (i == 0) {
                slotElement[i].GetComponent<UISprite>().spriteName = "atlas3_8";
            }
        }
    }

    /// <summary>  
    /// 返回一个随机排序的List  
    /// </summary>  
    /// <typeparam name="T">泛型</typeparam>  
    /// <param name="ListT">需要排序的原始List</param> 
    private System.Collections.Generic.List<T> RandomSortList<T>(System.Collections.Generic.List<T> ListT) {
        // Seeded from NGUITools.RandomRange(0, 1000). Each item is inserted at a random index from
        // 0 to the current count, which shuffles the list.
        System.Random random = new System.Random(NGUITools.RandomRange(0, 1000));
        System.Collections.Generic.List<T> newList = new System.Collections.Generic.List<T>();
        foreach (T item in ListT) {
            newList.Insert(random.Next(newList.Count + 1), item);
        }
        return newList;
    }
}
