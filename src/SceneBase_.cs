/*
 * Base for dance scenes: Start finds a PMiniGame when none is assigned, then calls the overridable
 * Init.
 */
using UnityEngine;

public class SceneBase_ : MonoBehaviourBase
{
    public DanceProgressBar danceProgressBar;
    public PMiniGame pbase;

    public virtual void Start()
    {
        if (!pbase)
        {
            pbase = FindObjectOfType<PMiniGame>();
        }
        Init();
    }

    protected virtual void Init()
    {

    }
}
