/*
 * Plays coin-flight effects inside a dialog. StartFly reuses the coins already placed in
 * goldsList. Each coin has two TweenPosition components: the first lifts the coin from an offset
 * of the start point, and the second flies it from that raised point to the end. StartFlyDuplica
 * hides the template coin instead and spawns clones that all follow one shared Bezier path. A
 * coroutine staggers the start of each clone.
 */
using UnityEngine;
using System.Collections;


public class GoldsFly : UIDialog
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
            // Both tweens are rewound to factor 0 before new endpoints are set, so the effect can
            // be replayed. Example: a coin at local (10,20) with start (0,0) rises from (10,0) to
            // (10,100), then flies from (10,100) to p_end.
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
        // Clone count by amount: below 100 gives 4, 100 to 299 keeps 8, 300 to 1000 gives 10, 1001
        // to 3000 gives 20, and above 3000 gives 38.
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
        
        // The template coin is parked far from view; clones copy this position and are then moved
        // to p_Start.
        goldsList[0].transform.localPosition = new Vector3(5000, 5000, 0);
        Vector3[] path = MsUtils.GetBezierPath(p_Start, x_off, y_off, p_end);

        for (int i = 0; i < num; i++)
        {
            // Each clone starts 0.04 s after the one before, so 10 clones span 0 to 0.36 s.
            StartCoroutine(this.CreateDelay(p_Start, p_end, path, i * 0.04f));
           
        }

      
    }

    private IEnumerator CreateDelay(Vector3 p_Start, Vector3 p_end, Vector3[] path, float delay)
    {

        yield return new WaitForSeconds(delay);
        // The clone is parented to this dialog before p_Start is applied as its local position,
        // and its scale is reset to one after reparenting.
        GameObject golds = GameObject.Instantiate(goldsList[0]);
        golds.transform.parent = base.gameObject.transform;
        golds.transform.localPosition = p_Start;
        golds.transform.localScale = Vector3.one;
        golds.GetComponent<BezireMove>().SetMovePath(p_Start, p_end, path, true);
    }
}
