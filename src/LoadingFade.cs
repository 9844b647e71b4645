/*
 * Base for the loading transitions. Each fade takes a duration and a callback that the subclass
 * runs when it finishes. LoadingScene picks one subclass at runtime.
 */
using UnityEngine;

public abstract class LoadingFade : MonoBehaviour
{
    public abstract void FadeIn(float duration, ED_Void callback);
    public abstract void FadeOut(float duration, ED_Void callback);
}
