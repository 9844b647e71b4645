using UnityEngine;

/// <summary>
/// A timed action on a GameObject: calls step with its progress (0 to 1) every frame for duration
/// seconds, then overCall, and removes itself.
/// </summary>
public class WJAction : MonoBehaviour
{
    public event ED_Void overCall;

    protected ED_Void_F step;
    protected float duration;
    protected float time;

    public static WJAction runAction(GameObject go, ED_Void_F step, float duration)
    {
        WJAction action = go.AddComponent<WJAction>();
        action.step = step;
        action.duration = duration;
        return action;
    }

    void Update()
    {
        time += Time.deltaTime;
        if (step != null)
        {
            step(duration > 0 ? Mathf.Min(time / duration, 1f) : 1f);
        }
        if (time >= duration)
        {
            enabled = false;
            Destroy(this);
            if (overCall != null)
            {
                overCall();
            }
        }
    }
}
