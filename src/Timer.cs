/*
 * Frame-driven countdown. StartToTick resets the elapsed time and arms a main callback plus an
 * optional earlier one, and Update fires them as Time.deltaTime accumulates.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    public delegate void OnTimeUpEvent(Timer timer);

    protected OnTimeUpEvent OnTimeUp;
    protected OnTimeUpEvent OnTimeUp02;
    protected bool HasOnTimeUp02Played = false; // 是否已经播放了OnTimeUp02行为
    protected float delayTime;
    protected float delayTime02;
    protected float durationTime;

    public bool IsStart = false;   // 开始计时
    public bool IsPause = false;    // 暂停

    void Update()
    {
        if (IsStart)
        {
            if (!IsPause)
            {
                // Pausing only stops the accumulation; the checks below still run every frame.
                durationTime += Time.deltaTime; // 持续时间增量
            }
           
            // 播放delayTime02的行为
            if (durationTime >= delayTime02 && OnTimeUp02 != null && !HasOnTimeUp02Played)
            {
                HasOnTimeUp02Played = true;

                OnTimeUp02(this);
            }

            // 判断delayTime的时间
            if (durationTime >= delayTime && OnTimeUp != null)
            {
                // 播放回调函数的行为
                OnTimeUp(this);

                // 关闭计时器，下次需要计时的时候调用StartToTick方法
                IsStart = false;
            }
        }
    }

    /// <summary>
    /// 开始"计时"动作
    /// </summary>
    public void StartToTick(OnTimeUpEvent timeUpCallBack, float delayTime = 10.0f, OnTimeUpEvent timeUpCallBack02 = null, float delayTime02 = 3.5f)
    {
        this.durationTime = 0;
        this.delayTime = delayTime;
        this.delayTime02  = delayTime02;
        this.OnTimeUp = timeUpCallBack;
        this.OnTimeUp02 = timeUpCallBack02;
        HasOnTimeUp02Played = false;
        IsStart = true;
    }
}
