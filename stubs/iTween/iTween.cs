// Stand-in for iTween: FadeTo of a GameObject's renderers over game time, ending in its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// An odd last argument is dropped here; iTween logs an error and returns null instead.
/// </summary>
public class iTween : MonoBehaviour
{
    private Hashtable args;
    private Material[] materials;
    private float[] from;
    private float to, time, delay, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // Fades the alpha of the materials of the target's renderers and its children's to "alpha"
    // (or "amount") over "time" seconds (1 by default) after "delay", easing out exponentially.
    public static void FadeTo(GameObject target, Hashtable args)
    {
        // Keys such as easetype and includechildren are ignored, so every fade eases out
        // exponentially over all child renderers, unlike iTween, which honours them.
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.to = Convert.ToSingle(args.ContainsKey("alpha") ? args["alpha"] : args["amount"]);
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        if (materials == null)
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            materials = new Material[renderers.Length];
            from = new float[renderers.Length];
            for (int i = 0; i < renderers.Length; i++)
            {
                materials[i] = renderers[i].material;
                from[i] = materials[i].color.a;
            }
        }
        float t = time <= 0 ? 1f : Math.Min((elapsed - delay) / time, 1f);
        float eased = t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
        for (int i = 0; i < materials.Length; i++)
        {
            Color c = materials[i].color;
            c.a = from[i] + (to - from[i]) * eased;
            materials[i].color = c;
        }
        if (t < 1f) return;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }
}
