using UnityEngine;

/// <summary>
/// A timer on a GameObject. While Run and not paused, time counts the seconds run and step is
/// called every frame with it. scheduleOnce adds one that calls back once after a delay and then
/// removes itself.
/// </summary>
public class Schedule : MonoBehaviour
{
    public bool Run;
    public bool pause;
    public float time;
    public event ED_Void_F step;

    protected ED_Void_F onceCall;
    protected float delay;

    public static void scheduleOnce(GameObject go, ED_Void_F callback, float delay)
    {
        Schedule schedule = go.AddComponent<Schedule>();
        schedule.onceCall = callback;
        schedule.delay = delay;
        schedule.Run = true;
    }

    public static void stopAllSchedule(GameObject go)
    {
        foreach (Schedule schedule in go.GetComponents<Schedule>())
        {
            schedule.Run = false;
            Destroy(schedule);
        }
    }

    public static void pauseAllSchedule(GameObject go)
    {
        foreach (Schedule schedule in go.GetComponents<Schedule>())
        {
            schedule.pause = true;
        }
    }

    public static void resumeAllAction(GameObject go)
    {
        foreach (Schedule schedule in go.GetComponents<Schedule>())
        {
            schedule.pause = false;
        }
    }

    void Update()
    {
        if (!Run || pause)
        {
            return;
        }
        time += Time.deltaTime;
        if (step != null)
        {
            step(time);
        }
        if (onceCall != null && time >= delay)
        {
            ED_Void_F callback = onceCall;
            onceCall = null;
            Run = false;
            Destroy(this);
            callback(time);
        }
    }
}

/// <summary>
/// The same pause and resume, called on the GameObject.
/// </summary>
public static class ScheduleExtensions
{
    public static void pauseAllSchedule(this GameObject go)
    {
        Schedule.pauseAllSchedule(go);
    }

    public static void resumeAllAction(this GameObject go)
    {
        Schedule.resumeAllAction(go);
    }
}
