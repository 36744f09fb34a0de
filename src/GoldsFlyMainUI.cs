/*
 * Plays the same two kinds of coin flight as GoldsFly for this dialog. StartFly replays the two
 * TweenPosition components on each coin in goldsList: first a rise from an offset start, then a
 * flight to the end point. StartFlyDuplica hides the first coin, builds one Bezier path, and
 * spawns a number of clones chosen by the gold amount. The clones start one after another through
 * delayed coroutines.
 */
using UnityEngine;
using System.Collections;


public class GoldsFlyMainUI : UIDialog
{
    public GameObject[] goldsList;
    // Use this for initialization
    void Start()
    {
    }

    public void StartFly(Vector3 p_Start, Vector3 p_end)
    {
        int i = 0;
        for (i = 0; i < goldsList.Length; i++)
        {
            // Both tweens are reset to factor 0 before their from and to change, so a replay
            // begins at the start. Example: a coin at local (-30,10) with start (100,0) rises from
            // (70,0) to (70,90), then heads to p_end.
            goldsList[i].GetComponents<TweenPosition>()[0].tweenFactor = 0f;
            goldsList[i].GetComponents<TweenPosition>()[1].tweenFactor = 0f;
            goldsList[i].GetComponents<TweenPosition>()[0].from = p_Start + new Vector3(goldsList[i].transform.localPosition.x, 0, 0);
            goldsList[i].GetComponents<TweenPosition>()[1].from = goldsList[i].GetComponents<TweenPosition>()[0].from + new Vector3(0, goldsList[i].transform.localPosition.y + 80, 0);
            goldsList[i].GetComponents<TweenPosition>()[0].to = goldsList[i].GetComponents<TweenPosition>()[0].from + new Vector3(0, goldsList[i].transform.localPosition.y + 80, 0);
            goldsList[i].GetComponents<TweenPosition>()[1].to = p_end;
            goldsList[i].GetComponents<TweenPosition>()[0].PlayForward();
            goldsList[i].GetComponents<TweenPosition>()[1].PlayForward();
        }
    }


    public void StartFlyDuplica(Vector3 p_Start, Vector3 p_end, int p_goldsCount, float x_off, float y_off)
    {
        // Clone count by amount: under 100 gives 4, 100 to 299 keeps the default 8, 300 to 1000
        // gives 10, 1001 to 3000 gives 20, and over 3000 gives 38.
        int num = 8;

        
        if (p_goldsCount < 100)
        {
            num = 4;
        }
        else if (p_goldsCount >= 300 && p_goldsCount <= 1000)
        {
            num = 10;
        }
        else if (p_goldsCount > 1000 && p_goldsCount <= 3000)
        {
            num = 20;
        }
        else if (p_goldsCount > 3000)
        {
            num = 38;
        }

        // The template is moved off view so that only clones are visible. Clones inherit this
        // position until it is set to p_Start.
        goldsList[0].transform.localPosition = new Vector3(5000, 5000, 0);
        Vector3[] path = MsUtils.GetBezierPath(p_Start, x_off, y_off, p_end);

        for (int i = 0; i < num; i++)
        {
            // Clone i waits i times 0.04 s, so 38 clones span 0 to 1.48 s.
            StartCoroutine(this.CreateDelay(p_Start, p_end, path, i * 0.04f));
           
        }

      
    }

    private IEnumerator CreateDelay(Vector3 p_Start, Vector3 p_end, Vector3[] path, float delay)
    {

        yield return new WaitForSeconds(delay);
        // The clone is parented to this dialog first, so p_Start and the unit scale are applied in
        // the dialog's local space.
        GameObject golds = GameObject.Instantiate(goldsList[0]);
        golds.transform.parent = base.gameObject.transform;
        golds.transform.localPosition = p_Start;
        golds.transform.localScale = Vector3.one;
        golds.GetComponent<BezireMove>().SetMovePath(p_Start, p_end, path, true);
    }
}
