using UnityEngine;

/// <summary>
/// Countdown shown on the UILabel of its own object as hh:mm:ss. It counts from the start time
/// down by the step each step seconds, and calls back once it reaches the end time.
/// </summary>
public class TimeCal : MonoBehaviour
{
    private int curTime;
    private int step;
    private int endTime;
    private MsFunc finishCallBack;

    /// <summary>
    /// A new call restarts the countdown, replacing the running one.
    /// </summary>
    public void SetStartTime(int p_startTime, int p_step, int p_endTime, MsFunc p_finishCallBack)
    {
        curTime = p_startTime;
        step = p_step;
        endTime = p_endTime;
        finishCallBack = p_finishCallBack;
        CancelInvoke("CountDown");
        ShowTime();
        InvokeRepeating("CountDown", step, step);
    }

    void CountDown()
    {
        curTime -= step;
        if (curTime <= endTime)
        {
            CancelInvoke("CountDown");
            if (finishCallBack != null)
            {
                finishCallBack();
            }
            return;
        }
        ShowTime();
    }

    void ShowTime()
    {
        GetComponent<UILabel>().text = string.Format("{0:D2}:{1:D2}:{2:D2}", curTime / 3600, curTime / 60 % 60, curTime % 60);
    }
}
