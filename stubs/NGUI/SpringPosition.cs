// Stands in for NGUI's SpringPosition: pulls the object to a target position like a spring, then reports it finished.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    /// <summary>The spring whose onFinished is running.</summary>
    public static SpringPosition current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace = false;
    public bool ignoreTimeScale = false;
    public OnFinished onFinished;

    float mThreshold = 0f;

    Vector3 position
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        Vector3 from = position;
        // The stop distance is set against the distance at the start, so long and short moves settle alike.
        if (mThreshold == 0f) mThreshold = Mathf.Max((target - from).sqrMagnitude * 0.00001f, 1e-10f);
        Vector3 after = NGUIMath.SpringLerp(from, target, strength, delta);
        if ((after - target).sqrMagnitude <= mThreshold)
        {
            position = target;
            enabled = false;
            SpringPosition previous = current;
            current = this;
            try { if (onFinished != null) onFinished(); }
            finally { current = previous; }
        }
        else position = after;
    }

    /// <summary>Starts the object's spring (added if missing) towards the position, with no onFinished yet.</summary>
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition[] found = go.GetComponents<SpringPosition>();
        SpringPosition sp = found.Length > 0 ? found[0] : go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.mThreshold = 0f;
        sp.enabled = true;
        return sp;
    }
}
