/*
 * Drives the queen character in the P006 scene: gives it a random skin and hairstyle, plays
 * requested animations and returns it to idle. Init, run from SuperAwake, caches the animator
 * entity, loads the P006 animator controller and finds P006Scenes and RandomIdleController on
 * "PBase". PlayAnimation starts a clip only when no timed window is open, moves the camera for
 * "Run_04" clips, and chains completion handlers: names containing "a" pass through
 * PlayNextAnimation to a "_b" clip, then GoBackIdle restores idle. Update closes the window after
 * durationTime seconds of unpaused time.
 */
using UnityEngine;

public class P006Role : QueenRole
{


    public enum E_P006RoleDress
    {
        Hair,               //发型
        FullColor,          //全套
        Clothes,            //上衣
        Skirt,             //裙子
        Socks,              //袜子
        Eyeshadow,          // 眼影
        Facepaint,          //腮红
        /// <summary>
        /// Being last, Count equals 7, the number of dress slots listed above it.
        /// </summary>
        Count

    }

    private AnimatorEntity mAnimatiorEntity;

    public AnimatorEntity OldAnimatorEntity
    {
        get { return mAnimatiorEntity; }
    }
    public GameObject mP006Game;

    public P006Scenes mP006Scenes;

    protected RandomIdleController mRandomIdleController;

    /// <summary>
    /// Starts empty so the first Run_04 request passes the "not already Run_04" check.
    /// </summary>
    protected string mCurAnimation = string.Empty;

    protected bool isPause;
    protected float tempTime;
    /// <summary>
    /// True while a requested clip's window is open; PlayAnimation ignores requests while it is
    /// set, except a switch into Run_04.
    /// </summary>
    protected bool isStart;
    protected bool isPlayGym04;

    /// <summary>
    /// Window length in seconds: 3 for normal clips and 9 for Run_04.
    /// </summary>
    protected float durationTime = 3;


    public static P006Role Replace(string key, GameObject go)
    {
        return QueenRole.Replace<P006Role>(key, go);
    }

#region override QueenRole function

    protected override void SuperAwake()
    {
        base.SuperAwake();
        Init();
    }

    protected override void SuperStart()
    {
        // An object named "Quee_2" runs the base start; any other object gets a random skin and
        // hair and skips base.SuperStart.
        if (gameObject.name != "Quee_2")
        {
            InitSkins();
            InitHair();
        }
        else
        {
            base.SuperStart();
        }

    }
#endregion 


    #region interface
    protected void Init()
    {
        mAnimatiorEntity = gameObject.GetComponent<AnimatorEntity>();
        gameObject.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Entities/Character/Animation/P006_Quee_anim");

       
        mP006Game = GameObject.Find("PBase");
        mP006Scenes = mP006Game.GetComponent<P006Scenes>();
        mRandomIdleController = mP006Game.GetComponent<RandomIdleController>();

        if (gameObject.GetComponent<HandFloral>() == null)
        {
            gameObject.AddComponent<HandFloral>();
        }

    }

    /// <summary>
    /// Rerolls until ranSkin + 1 differs from the saved role skin, then maps 1, 2 and anything else
    /// to "_02_d", "_d" and "_03_d". Example: with saved skin 2, a roll of 1 gives 2 and is
    /// rerolled; a roll of 0 gives 1, so "_02_d".
    /// </summary>
    protected void InitSkins()
    {
        int Skins = Singleton<GameProgressData>.Instance.GetRoleSkin();
        int ranSkin = WJUtils.RandomInt(3);

        while (Skins == ranSkin + 1)
        {
            ranSkin = WJUtils.RandomInt(3);
        }


        string str = "" + (ranSkin + 1);
        if (str == "1")
        {
            str = "_02_d";
        }
        else if (str == "2")
        {
            str = "_d";
        }
        else
        {
            str = "_03_d";
        }

        // Unity's materials property gives this renderer its own material instances, so the
        // texture swap affects only this character.
        Material mHeadMaterial = WJUtils.FindGameObjectByName(gameObject, "Head").GetComponent<SkinnedMeshRenderer>().materials[0];
        Material mBodyMaterial = WJUtils.FindGameObjectByName(gameObject, "Body").GetComponent<Renderer>().materials[0];

        Texture mHeadTexture = Resources.Load<Texture>("Entities/Character/Texture/Quee_head" + str);
        Texture mBodyTexture = Resources.Load<Texture>("Entities/Character/Texture/Quee_body" + str);

        mHeadMaterial.mainTexture = mHeadTexture;
        mBodyMaterial.mainTexture = mBodyTexture;
    }

    protected void InitHair()
    {
        // Example: a roll of 4 gives "Hair_05", which is looked up in DressupTemplate and
        // instantiated under mHairRoot.
        string resHair = "Hair_0"+ (WJUtils.RandomInt(9) + 1);
        MHair = WJUtils.InstantiatePrefab(DressupTemplate.Tem(resHair).ResName, mHairRoot);
    }

    protected void InitDress()
    {
    }

    /// <summary>
    /// 暂停动画
    /// </summary>
    public void Pause()
    {
        OldAnimatorEntity.mAnimator.speed = 0;
        // isPause also freezes Update's window timer, so a pause extends the time during which new
        // requests are blocked.
        isPause = true;
    }
    /// <summary>
    /// 继续动画
    /// </summary>
    public void Resume()
    {
        OldAnimatorEntity.mAnimator.speed = 1;
        isPause = false;
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animationName"></param>
    public void PlayAnimation(string animationName)
    {
        // Switching into Run_04 from another clip clears isStart, so it starts even inside an open
        // window; repeating Run_04 does not.
        if (animationName.Contains("Run_04") && !mCurAnimation.Contains("Run_04"))
        {
            isStart = false;
        }

        if (!isStart)
        {
            if (animationName.Contains("Run_04"))
            {
                durationTime = 9;
                mP006Scenes.CameraMoveTargetPos();

            }
            else
            {
                mP006Scenes.CameraMoveOriginPos();
                durationTime = 3;
            }

            mCurAnimation = animationName;
            isStart = true;
            // Random idling is switched off while the requested clip plays; GoBackIdle switches it
            // back on.
            mRandomIdleController.isEnable = false ;
            OldAnimatorEntity.PlayAnimation(animationName, 0.1f, 1, 1f, true);
            // Both handlers are removed before one is added, so repeated requests never stack
            // completion handlers.
            OldAnimatorEntity.OnAnimationCompleted -= PlayNextAnimation;
            OldAnimatorEntity.OnAnimationCompleted -= GoBackIdle;
            if (mCurAnimation.Contains("a"))
            {
                OldAnimatorEntity.OnAnimationCompleted += PlayNextAnimation;
            }
            else
            {
                OldAnimatorEntity.OnAnimationCompleted += GoBackIdle;
            }
            
        }
    }
    
    /// <summary>
    /// 当动画a播放完之后，播放动画b  然后切换会Idle;
    /// </summary>
    public void PlayNextAnimation()
    {
        Debug.Log("<color=yellow> PlayNextAnimation  </color>");
        OldAnimatorEntity.OnAnimationCompleted -= PlayNextAnimation;
        // Keeps the text before the first underscore and appends "_b": "Jump_a" becomes "Jump_b".
        string NextAnimationName = mCurAnimation.Split('_')[0] + "_b";
        OldAnimatorEntity.PlayAnimation(NextAnimationName, 0.1f, 1, 1f, true);
        OldAnimatorEntity.OnAnimationCompleted += GoBackIdle;
    }
    public void GoBackIdle()
    {
        if (mCurAnimation.Contains("Run_04"))
        {
            mP006Scenes.CameraMoveOriginPos();
        }
        OldAnimatorEntity.OnAnimationCompleted -= GoBackIdle;
        // Idle is restarted, and the "run" parameter reset, only when layer 0 is not already
        // playing Idle.
        if (!OldAnimatorEntity.IsPlaying("Idle", 0))
        {
            mRandomIdleController.isEnable = true;
            OldAnimatorEntity.mAnimator.SetInteger("run", 0);
            OldAnimatorEntity.PlayAnimation("Idle", 0.1f, 1, 1f, true);
        }

    }
    #endregion

 

    protected void Update()
    {
        if (isStart)
        {
            if (!isPause)
            {
                tempTime += Time.deltaTime;
            }

            // Example: with durationTime 3, once more than 3 seconds of unpaused frames have
            // passed, tempTime resets and new requests are accepted again.
            if (tempTime > durationTime)
            {
                tempTime = 0;
                isStart = false;
            }
            else
            {
                isStart = true;
            }
        }

    }
}
