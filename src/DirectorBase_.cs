using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System;
using Funly.SkyStudio;
using DG.Tweening;
using DG.Tweening.Core;

/// <summary>
/// Base director for the dance scene: maps particle anchor names to scene objects and steps through
/// the saved dance order one move at a time.
/// </summary>
public class DirectorBase_ : MonoBehaviour
{
    /// <summary>
    /// Values of the scene cameras' "dance" Animator parameter (CameraManager.Play): 1 and 2 are
    /// the idle moves, Exit hands back to the main camera, and 100 is back to idle as for the
    /// dancers (AnimationOrder).
    /// </summary>
    public enum CameraAnimation
    {
        OneFormation = 3,
        Princess_Strong = 4,
        Princess_Happy = 5,
        Exit = 6,
        Stoping = 100,
    }

    /// <summary>
    /// Position in roleXML.savedType.orderList of the move now playing; only ever incremented, so
    /// it has to start at zero for each show.
    /// </summary>
    protected int princessDanceIndex= 0;
    public AnimationManager mRole;
    public RoleXML roleXML;
    [SerializeField]
    protected List<GameObject> particlePosList = new List<GameObject>();
    protected Dictionary<string, List<GameObject>> particleDic = new Dictionary<string, List<GameObject>>();
    public CameraManager camManager;
    protected Schedule schedule;
    protected GameObject bodyParticleRoot;
    protected float videoIndex = -1;
    protected string lastSoundKey = string.Empty;
    
    protected virtual void Awake()
    { 
    }

    // Use this for initialization
    protected virtual void Start()
    {
        // particlePosList is reassigned before each key so that "hand", "feet" and "body" each own
        // a separate list; reusing one list would put every anchor under every key.
        particlePosList = new List<GameObject>();
        foreach (P001Role temp in mRole.teamList)
        {
            GameObject teamRole = temp.gameObject;
            // Every team member adds two anchors, left hand then right, so "hand" holds twice as
            // many entries as teamList.
            GameObject left_hand = WJUtils.FindGameObjectByNameInAllChildren(teamRole, "location_l_hand");
            GameObject right_hand = WJUtils.FindGameObjectByNameInAllChildren(teamRole, "location_r_hand");
            particlePosList.Add(left_hand);
            particlePosList.Add(right_hand);
        }
        // Dictionary.Add throws on a duplicate key, so Start must run only once per instance.
        particleDic.Add("hand", particlePosList);
        particlePosList = new List<GameObject>();
        GameObject rootposition = GameObject.Find("Art/FootParticleRoot");
        particlePosList.Add(rootposition);
        particleDic.Add("feet", particlePosList);
        particlePosList = new List<GameObject>();
        bodyParticleRoot = GameObject.Find("Art/bodyParticlePos");
        particlePosList.Add(bodyParticleRoot);
        particleDic.Add("body", particlePosList);
    }


    /// <summary>
    /// Starts from orderList[princessDanceIndex]; an empty order ends the show straight away with
    /// "DanceEnd" so listeners are not left waiting.
    /// </summary>
    public virtual void autoDance()
    {
        GameUtils.LogList<int>(roleXML.savedType.orderList, "current order: ");
        // A new Schedule component is added on every call, so calling this twice leaves two on the
        // object.
        schedule = this.gameObject.AddComponent<Schedule>();
        if (roleXML.savedType.orderList.Count > 0)
        {

            schedule.Run = true;
            // reset is false so the move's completion chains into PrincessCompleteDance rather
            // than returning to idle.
            dance(roleXML.savedType.orderList[princessDanceIndex], false);
        }
       else
        {
            Debug.LogWarning("orderList is zero");
            PrefabSingleton<GameUtils>.Instance.invokEvent("DanceEnd");
        }

    }

    public virtual void startDance(List<int> temp, int video)
    {
    }

    public virtual void dance(int index, bool reset = true)
    {
       
    }

    /// <summary>
    /// Expects names such as "P001_Flower3": the prefix picks the anchor group and the final
    /// character must be one digit, or int.Parse throws.
    /// </summary>
    public virtual void playParticle(string name)
    {

        string urlHeader = "Particles/P001/";
        bool findParticle =false  ;
        int index = int.Parse(name.Substring(name.Length-1, 1));
        if (name.StartsWith("P001_Flower"))
        {
            if (!Common.IsPlaySoundEffect("Common:012"))
            {
                Common.PlaySoundEffect("Common:012");
            }
            findParticle = true;
            List<GameObject> positionList = particleDic["hand"];
            for (int i = 0; i < positionList.Count; i++)
            {
                // Children starting with "SC_PR_" are kept. Others go only when more than one
                // child exists, so a single leftover effect stays.
                if (positionList[i].transform.childCount > 1)
                {
                    foreach (Transform child in positionList[i].transform)
                    {
                        if (!child.name.StartsWith("SC_PR_"))
                        {
                            // Destroy is deferred to the end of the frame, so removing children
                            // here does not disturb the foreach over the transform.
                            UnityEngine.Object.Destroy(child.gameObject);
                        }
                    }
                }
                Debug.Log("particleName: " + name);
                // The same effect is spawned on every anchor in the group, for example on both
                // hands of every dancer.
                Common.ShowParticles(urlHeader + name, positionList[i], 12);
            }

        }
        else if (name.StartsWith("P001_Stage"))
        {
            if (!Common.IsPlaySoundEffect("Common:012"))
            {
                Common.PlaySoundEffect("Common:012");
            }
            findParticle = true;

            List<GameObject> positionList = particleDic["feet"];
            for (int i = 0; i < positionList.Count; i++)
            {
                if (positionList[i].transform.childCount > 1)
                {
                    foreach (Transform child in positionList[i].transform)
                    {
                        if (!child.name.StartsWith("SC_PR_"))
                        {
                            UnityEngine.Object.Destroy(child.gameObject);
                        }
                    }
                }
                Debug.Log("particleName: " + name);
                Common.ShowParticles(urlHeader + name, positionList[i], 12);
            }

        }
        else if (name.StartsWith("P001_Body"))
        {
            if (!Common.IsPlaySoundEffect("Common:012"))
            {
                Common.PlaySoundEffect("Common:012");
            }
            findParticle = true;

            List<GameObject> positionList = particleDic["body"];
            for (int i = 0; i < positionList.Count; i++)
            {
                if (positionList[i].transform.childCount > 1)
                {
                    foreach (Transform child in positionList[i].transform)
                    {
                        if (!child.name.StartsWith("SC_PR_"))
                        {
                            UnityEngine.Object.Destroy(child.gameObject);
                        }
                    }
                }
                Debug.Log("particleName: " + name);
                Common.ShowParticles(urlHeader + name, positionList[i], 12);
            }


        }

        // Unknown prefixes only log; no sound plays and nothing is spawned.
        if(!findParticle)
    {
            Debug.LogError("Not Found Particle "+name);
    }
    }


    public void StopParticle()
    {
        foreach (string key in particleDic.Keys)
        {
            foreach (GameObject item in particleDic[key])
            {
                // Only the first child is stopped, and only when it carries a ParticleSystem; any
                // other spawned effects keep running.
                if (item.transform.childCount != 0 && item.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>() != null)
                {
                    item.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Stop();
                }
            }
        }
    }

    protected void PlayParticle()
    {
        foreach (string key in particleDic.Keys)
        {
            foreach (GameObject item in particleDic[key])
            {
                if (item.transform.childCount != 0 && item.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>() != null)
                {
                    item.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
                }
            }
        }
    }
    public virtual void PlayCameraAni(int index, bool reset = true)
    {

    }

    /// <summary>
    /// Moves to the next entry in the order. After the last one, ends the team routine, switches to
    /// camera 6 and raises "DanceEnd" after 4 seconds.
    /// </summary>
    protected virtual void PrincessCompleteDance()
    {
        princessDanceIndex++;
        if (!Common.IsPlaySoundEffect("P001:001"))
        {
            Common.PlaySoundEffect("P001:001");
        }
        if (princessDanceIndex < roleXML.savedType.orderList.Count)
        {
            dance(roleXML.savedType.orderList[princessDanceIndex], false);
        }

        else
        {
            // The effect picker UI is hidden only in the manual scene, found by object name.
            if (this.gameObject.name == "SceneManual")
            {
                GameObject ui_root = GameObject.Find("UI Root");
                ScrollLayer scrollLayer = WJUtils.FindComponent<ScrollLayer>(ui_root, "P001EffectScrollLayer");
                scrollLayer.enabled = false;
                KeepSideWidget keepSideWidget = scrollLayer.gameObject.GetComponent<KeepSideWidget>();
                keepSideWidget.MoveOut(0.5f, DG.Tweening.Ease.InOutBack, (KeepSideWidget widget) => { }, 0f);
                P001Base pBase = transform.parent.GetComponent<P001Base>();
                if (pBase != null)
                {
                    pBase.HideJumpDanceNextBtn();
                }
            }
            mRole.TeamEnd();
            camManager.Play(6);
            Schedule.scheduleOnce(this.gameObject, (float a) =>
            {
                StopParticle();
                PrefabSingleton<GameUtils>.Instance.invokEvent("DanceEnd");
            }, 4f);
        }
    }
    protected void StartDance()
    {
        PrefabSingleton<GameUtils>.Instance.invokEvent("autoDance");
    }
    protected void Reset()
    {
        mRole.ResetIdle();
    }
    protected void StartShow()
    {
        camManager.InitCamera();
        camManager.Play(1);
        // The short delay lets the camera set from InitCamera and Play(1) take effect before
        // dancing begins.
        Schedule.scheduleOnce(this.gameObject, (float a) =>
        {
            PrefabSingleton<GameUtils>.Instance.invokEvent("autoDance");
        }, 0.1f);
    }
}
