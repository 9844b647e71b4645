/*
 * Dresses, makes up and repaints a skinned character model, and saves and restores its look. Awake
 * builds lookup tables for bones, head materials and makeup canvases, then puts on each saved
 * outfit piece, while Start puts on hair and then headwear, which needs the hair to exist.
 * PutonDress is the main entry: it removes the current piece, loads either a default or a chosen
 * template, records the key in mCurrentDresses and writes it back to GameProgressData. Makeup
 * painting goes through XMCanvas components, which PaintBrush draws on, SavePaint bakes into
 * textures and SaveMakeUp or SaveRolePList write out.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.IO;

public class QueenRole : MonoBehaviour
{
    /// <summary>
    /// Values start at 1 so they can be walked with integer loops from Clothes up to Count;
    /// reordering or renumbering members changes which types those loops visit.
    /// </summary>
    public enum E_DressUpTye
    {
        /// <summary>
        /// 短袖
        /// </summary>
        Clothes = 1,
        /// <summary>
        /// 裙子
        /// </summary>
        Skirt = 2,
        /// <summary>
        /// 长袖
        /// </summary>
        Dress = 3,
        /// <summary>
        /// 袜子
        /// </summary>
        Socks = 4,
        /// <summary>
        /// 鞋子
        /// </summary>
        Shoes = 5,
        /// <summary>
        /// 花束
        /// </summary>
        Floral = 6,
        /// <summary>
        /// 眉毛
        /// </summary>
        Brow = 7,
        /// <summary>
        /// 眼睛
        /// </summary>
        Eyes = 8,
        /// <summary>
        /// 睫毛
        /// </summary>
        Eyelash = 9,
        /// <summary>
        /// 眼线
        /// </summary>
        Eyeline = 10,
        /// <summary>
        /// 眼影
        /// </summary>
        Eyeshadow = 11,
        /// <summary>
        /// 腮红
        /// </summary>
        Blusher = 12,
        /// <summary>
        /// 口红
        /// </summary>
        Lipstick = 13,
        /// <summary>
        /// 唇彩
        /// </summary>
        Lipgloss = 14,
        /// <summary>
        /// 上妆
        /// </summary>
        Facepaint = 15,
        /// <summary>
        /// 肤色
        /// </summary>
        Skin = 16,
        /// <summary>
        /// 发型
        /// </summary>
        Hair = 17,
        /// <summary>
        /// 整体
        /// </summary>
        FullColor = 18,
        /// <summary>
        /// 发色
        /// </summary>
        ChooseColor = 19,
        /// <summary>
        /// 头饰
        /// </summary>
        Headwear =20,

        /// <summary>
        /// Count is 21 and serves only as an exclusive loop bound, so loops that stop before it
        /// cover the 20 real types.
        /// </summary>
        Count
    }

    protected GameObject mClothes;
    protected GameObject mSkirt;
    protected GameObject mSocks;
    protected GameObject mDress;
    protected GameObject mShoes;
    protected GameObject mFloral;
    private GameObject mHair;
	protected GameObject mDecorate;

	/// <summary>
	/// Holds every instance spawned by the most recent headwear load, so RemoveDress can destroy
	/// all of them; each headwear load replaces the list with a new one.
	/// </summary>
	protected List<GameObject> decorateList;
    protected GameObject mHairRoot;
    protected GameObject mHandLeft;
    protected GameObject mHandRight;
    /// <summary>
    /// Every transform under the skeleton root, which Skin2Skeleton uses to rebind each newly
    /// instantiated garment to this character's bones.
    /// </summary>
    protected Transform[] mBoneArray;
    protected GameObject BonesRoot;
    protected GameObject mShadow;

    /// <summary>
    /// Maps Brow, Eyes and Eyelash to the same head object, whose material slots 1, 3 and 2 receive
    /// those textures in LoadDress.
    /// </summary>
    protected Dictionary<E_DressUpTye, GameObject> mLocationMaterialObject;
    protected List<Material> mSkins;
    /// <summary>
    /// Lipstick and Lipgloss share one list instance, so both types paint, save and load the same
    /// Lipstick target.
    /// </summary>
    protected Dictionary<E_DressUpTye, List<MakeUpElement>> mMakeUpElements;
    protected Material mFacePaint;
    protected GameObject mCurHair;

    protected string mRoleKey = "1001";
    protected int mLastVoiceSoundID = -1;
    protected string mCurrentAniName = string.Empty;

    protected Dictionary<string, GameObject> mEffectPoints = new Dictionary<string, GameObject>();     //特效需要取的点，比如手       
    /// <summary>
    /// Current key for each dress type, with all 20 keys added in SuperAwake before any dress is
    /// put on; QueryDress reads it and throws for a type that was never added.
    /// </summary>
    protected Dictionary<E_DressUpTye, string> mCurrentDresses = new Dictionary<E_DressUpTye, string>();

    public GameObject MHair
    {
        get
        {
            return mHair;
        }
        set
        {
            mHair = value;
        }
    }
    public string RoleKey
    {
        get { return mRoleKey; }
    }
    public bool NeedVoice
    {
        get;
        set;
    }
    protected bool isFirstHair = true;

    /// <summary>
    /// Instantiates the prefab named by the role template, names it after the key and adds the
    /// component, so Unity runs Awake on the new component, and with it the whole dress setup,
    /// while AddComponent is running.
    /// </summary>
    protected static T Create<T>(string key, GameObject parent) where T : QueenRole
    {
        GameObject go = WJUtils.InstantiatePrefab(RoleTemplate.Tem(key).PrefabPathName, parent);
        go.name = key;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Builds the new role under the old object's parent, copies its local position, scale and
    /// rotation, then destroys the old object.
    /// </summary>
    protected static T Replace<T>(string key, GameObject go) where T : QueenRole
    {
        T queenRole = Create<T>(key, go.transform.parent.gameObject);
        queenRole.transform.localPosition = go.transform.localPosition;
        queenRole.transform.localScale = go.transform.localScale;
        queenRole.transform.localRotation = go.transform.localRotation;
        Destroy(go);
        return queenRole;
    }

    public static QueenRole Create(string key, GameObject parent)
    {
        return Create<QueenRole>(key, parent);
    }

    /// <summary>
    /// The second argument is the object being replaced, not a parent; it is passed straight to the
    /// generic Replace.
    /// </summary>
    public static QueenRole Replace(string key, GameObject parent)
    {
        return Replace<QueenRole>(key, parent);
    }

    /// <summary>
    /// Uses the same "1001" key that mRoleKey defaults to.
    /// </summary>
    public static QueenRole Create(GameObject parent)
    {
        return Create<QueenRole>("1001", parent);
    }

    public static QueenRole Replace(GameObject go)
    {
        return Replace<QueenRole>("1001", go);
    }

    void Awake()
    {
        SuperAwake();
    }

    // Use this for initialization
    void Start()
    {
        SuperStart();
    }

    void OnDestroy()
    {
        SuperDestroy();
    }

    /// <summary>
    /// The order matters: the dictionary is filled first because QueryDress reads it; the bones,
    /// makeup lists and head materials must exist before InitDresses instantiates garments and
    /// textures onto them. Hair and headwear are left for Start.
    /// </summary>
    protected virtual void SuperAwake()
    {
        for (int i = (int)E_DressUpTye.Clothes; i < (int)E_DressUpTye.Count; i++)
        {
            E_DressUpTye dressUpTye = (E_DressUpTye)i;
            mCurrentDresses.Add(dressUpTye, string.Empty);
        }
        InitBones();
        InitLocationMaterialDic();
        InitMakeUp();
        InitDresses();
        ChangeHairMaterial();
        InitSkin();
    }

    /// <summary>
    /// Hair must come before headwear because the headwear attach points are looked up inside the
    /// hair instance stored in mHair.
    /// </summary>
    protected virtual void SuperStart()
    {
        PutonDress(E_DressUpTye.Hair, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, E_DressUpTye.Hair.ToString()), false);
        PutonDress(E_DressUpTye.Headwear, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, E_DressUpTye.Headwear.ToString()), false);
    }

    protected virtual void SuperDestroy()
    {
        StopLastVoiceSound();
    }

    protected virtual void ChangeHairMaterial()
    {

    }

    /// <summary>
    /// Picks a texture suffix from the saved skin value: 1 gives "_02_d", 2 gives "_d" and anything
    /// else "_03_d", so skin 1 loads "Entities/Character/Texture/Quee_head_02_d" and the matching
    /// body texture.
    /// </summary>
    protected void InitSkin()
    {
        string skin = Singleton<GameProgressData>.Instance.GetRoleSkin().ToString();
        if (skin == "1")
        {
            skin = "_02_d";
        }
        else if (skin == "2")
        {
            skin = "_d";
        }
        else
        {
            skin = "_03_d";
        }
        // Slot 0 is the skin material on both the head and the body.
        Material material1 = WJUtils.FindGameObjectByName(gameObject, "Head").GetComponent<SkinnedMeshRenderer>().materials[0];
        Material material2 = WJUtils.FindGameObjectByName(gameObject, "Body").GetComponent<Renderer>().materials[0];

        Texture texture1 = Resources.Load<Texture>("Entities/Character/Texture/Quee_head" + skin);
        Texture texture2 = Resources.Load<Texture>("Entities/Character/Texture/Quee_body" + skin);

        material1.mainTexture = texture1;
        material2.mainTexture = texture2;
    }

    /// <summary>
    /// Covers types Clothes through Facepaint and Skin, stopping before Hair, which is handled in
    /// SuperStart.
    /// </summary>
    protected void InitDresses()
    {
        mHandLeft = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_l_hand");
        mHandRight = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_r_hand");
        for (int i = (int)E_DressUpTye.Clothes; i < (int)E_DressUpTye.Hair; i++)
        {
            E_DressUpTye dressUpTye = (E_DressUpTye)i;
            if (dressUpTye == E_DressUpTye.Hair)
            {
                continue;
            }
            // A Dress is put on only when one is saved; when it is, the Clothes and Skirt loaded
            // just before are destroyed again by RemoveDress(Dress).
            if (dressUpTye == E_DressUpTye.Dress)
            {
                if (Singleton<GameProgressData>.Instance.QueryDress(RoleKey, dressUpTye.ToString()) == string.Empty)
                {
                    continue;
                }
            }
            PutonDress(dressUpTye, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, dressUpTye.ToString()));
        }
    }

    /// <summary>
    /// Reapplies the saved outfit for types Clothes up to Hair. When no Dress is saved, any dress
    /// instance is destroyed and the separate pieces are put on. When one is saved, Clothes and
    /// Skirt are skipped so they do not cover the dress.
    /// </summary>
    public void RefreshDresses()
    {
        for (int i = (int)E_DressUpTye.Clothes; i < (int)E_DressUpTye.Hair; i++)
        {
            E_DressUpTye dressUpTye = (E_DressUpTye)i;
            if (dressUpTye == E_DressUpTye.Hair)
            {
                continue;
            }

            if (dressUpTye == E_DressUpTye.Dress)
            {
                if (Singleton<GameProgressData>.Instance.QueryDress(RoleKey, E_DressUpTye.Dress.ToString()) == string.Empty)
                {
                    Destroy(mDress);
                    continue;
                }
            }

            // Uses the saved Dress value, not the current type, to decide whether Clothes and
            // Skirt are skipped.
            if (Singleton<GameProgressData>.Instance.QueryDress(RoleKey, E_DressUpTye.Dress.ToString()) != string.Empty)
            {
                if (dressUpTye == E_DressUpTye.Clothes || dressUpTye == E_DressUpTye.Skirt)
                {
                    continue;
                }
            }
            else
            {
                Destroy(mDress);
            }
            PutonDress(dressUpTye, Singleton<GameProgressData>.Instance.QueryDress(RoleKey, dressUpTye.ToString()));
        }
    }


    /// <summary>
    /// Body slot 1 takes the hand texture: skin value 3 selects "P007_PR_Hand_Unclean_d", any other
    /// value "P007_PR_Hand_d".
    /// </summary>
    public void InitHands()
    {
        Material material1 = WJUtils.FindGameObjectByName(gameObject, "Body").GetComponent<Renderer>().materials[1];
        string skin = Singleton<GameProgressData>.Instance.GetRoleSkin().ToString();
        if (skin == "3")
        {
            skin = "Unclean_d";
        }
        else
        {
            skin = "d";
        }
        Texture2D tex = Resources.Load<Texture2D>("Entities/Character/Texture/P007_PR_Hand_" + skin);
        material1.mainTexture = tex;
    }

    /// <summary>
    /// Pairs each paintable makeup type with its face target objects, two for the left and right
    /// sides and one for lips, then gives every target an XMCanvas reset to its default canvas
    /// material.
    /// </summary>
    protected void InitMakeUp()
    {
        mHairRoot = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_hair");
        mMakeUpElements = new Dictionary<E_DressUpTye, List<MakeUpElement>>();
        List<MakeUpElement> makeUpElements = new List<MakeUpElement>();
        makeUpElements.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Eyeline_r")));
        makeUpElements.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Eyeline_l")));
        mMakeUpElements.Add(E_DressUpTye.Eyeline, makeUpElements);

        makeUpElements = new List<MakeUpElement>();
        makeUpElements.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Eyeshadow_r")));
        makeUpElements.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Eyeshadow_l")));
        mMakeUpElements.Add(E_DressUpTye.Eyeshadow, makeUpElements);

        makeUpElements = new List<MakeUpElement>();
        makeUpElements.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Blusher_r")));
        makeUpElements.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Blusher_l")));
        mMakeUpElements.Add(E_DressUpTye.Blusher, makeUpElements);

        makeUpElements = new List<MakeUpElement>();
        makeUpElements.Add(new MakeUpElement(WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Lipstick")));
        mMakeUpElements.Add(E_DressUpTye.Lipstick, makeUpElements);

        // Shares the Lipstick list instead of creating a new one.
        mMakeUpElements.Add(E_DressUpTye.Lipgloss, makeUpElements);

        // Only the five paintable makeup types pass the filter; Lipstick's target is visited
        // twice, and the second time the existing XMCanvas is reused.
        for (int i = (int)E_DressUpTye.Brow; i < (int)E_DressUpTye.Count; i++)
        {
            E_DressUpTye dressUpTye = (E_DressUpTye)i;
            if (dressUpTye == E_DressUpTye.Eyeline || dressUpTye == E_DressUpTye.Eyeshadow || dressUpTye == E_DressUpTye.Blusher || dressUpTye == E_DressUpTye.Lipstick || dressUpTye == E_DressUpTye.Lipgloss)
            {
                List<MakeUpElement> dressUpElements = mMakeUpElements[dressUpTye];
                for (int j = 0; j < dressUpElements.Count; j++)
                {
                    GameObject go = dressUpElements[j].target;
                    // The component is added only when missing, so prefab-provided canvases are
                    // kept.
                    if (go.GetComponent<XMCanvas>() == null)
                    {
                        go.AddComponent<XMCanvas>();
                    }

                    go.GetComponent<XMCanvas>().SetDefaultCanvasMaterial();
                }

            }
        }
    }


    /// <summary>
    /// Caches head material references: slot 4 for face paint, and slot 0 of the head and body as
    /// the skin materials.
    /// </summary>
    protected void InitLocationMaterialDic()
    {
        mLocationMaterialObject = new Dictionary<E_DressUpTye, GameObject>();
        GameObject headGo = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Head");
        mLocationMaterialObject.Add(E_DressUpTye.Eyes, headGo);
        mLocationMaterialObject.Add(E_DressUpTye.Eyelash, headGo);
        mLocationMaterialObject.Add(E_DressUpTye.Brow, headGo); ;
        mFacePaint = headGo.GetComponent<Renderer>().materials[4];
        mSkins = new List<Material>();
        mSkins.Add(headGo.GetComponent<Renderer>().materials[0]);
        mSkins.Add(WJUtils.FindGameObjectByName(gameObject, "Body").GetComponent<Renderer>().materials[0]);
    }


    /// <summary>
    /// The bone root is found by the name "Bip001"; GetComponentsInChildren includes the root
    /// itself in the array.
    /// </summary>
    protected void InitBones()
    {
        BonesRoot = WJUtils.FindGameObjectByName(gameObject, "Bip001");
        mBoneArray = BonesRoot.GetComponentsInChildren<Transform>();
    }


    /// <summary>
    /// Writes role.plist with RoleKey plus one entry per type. Paintable makeup types list the
    /// target names whose PNGs were copied from persistentDataPath into the folder. Other types
    /// store the current key when it is not empty.
    /// </summary>
    public void SaveRolePList(string destDirectory)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("RoleKey", RoleKey);
        for (int i = (int)E_DressUpTye.Clothes; i < (int)E_DressUpTye.Count; i++)
        {
            E_DressUpTye dressUpTye = (E_DressUpTye)i;
            string dressUpTyeString = ConversionDressUpToString(dressUpTye);
            // Because Lipstick and Lipgloss share one list, the Lipstick PNG is copied twice and
            // named under both keys.
            if (dressUpTye == E_DressUpTye.Eyeline || dressUpTye == E_DressUpTye.Eyeshadow || dressUpTye == E_DressUpTye.Blusher || dressUpTye == E_DressUpTye.Lipstick || dressUpTye == E_DressUpTye.Lipgloss)
            {
                List<object> saveTexs = new List<object>();
                List<MakeUpElement> dressUpElements = mMakeUpElements[dressUpTye];
                for (int j = 0; j < dressUpElements.Count; j++)
                {
                    GameObject go = dressUpElements[j].target;
                    string srcUrl = Application.persistentDataPath + "/" + go.name + ".png";
                    string dstUrl = destDirectory + "/" + go.name + ".png";
                    if (File.Exists(srcUrl))
                    {
                        if (!Directory.Exists(destDirectory))
                        {
                            Directory.CreateDirectory(destDirectory);
                        }

                        File.Copy(srcUrl, dstUrl, true);
                        saveTexs.Add(go.name);
                    }
                }
                // A makeup type with no copied file gets no entry, so LoadRolePList leaves that
                // makeup as it is.
                if (saveTexs.Count > 0)
                {
                    dic.Add(dressUpTyeString, saveTexs);
                }
            }
            else if (!string.IsNullOrEmpty(mCurrentDresses[dressUpTye]))
            {
                dic.Add(dressUpTyeString, mCurrentDresses[dressUpTye]);
            }
        }
        // Created here as well because no makeup file may have been copied, and writeXml needs the
        // folder to exist.
        if (!Directory.Exists(destDirectory))
        {
            Directory.CreateDirectory(destDirectory);
        }
        PlistCS.Plist.writeXml(dic, destDirectory + "/role.plist");
    }


    /// <summary>
    /// Deletes the folder and everything in it; DirectoryInfo.Delete throws if the folder does not
    /// exist.
    /// </summary>
    public void DeleteRolePList(string destDirectory)
    {
        DirectoryInfo dirInfo = new DirectoryInfo(destDirectory);
        dirInfo.Delete(true);
    }

    /// <summary>
    /// Reverses SaveRolePList: each key except RoleKey is parsed back to a dress type. Unlike
    /// PutonDress, this path updates neither mCurrentDresses nor GameProgressData.
    /// </summary>
    public void LoadRolePList(string destDirectory)
    {
        Dictionary<string, object> rolePList = new Dictionary<string, object>();
        rolePList = (Dictionary<string, object>)PlistCS.Plist.readPlist(destDirectory + "/role.plist");

        foreach (KeyValuePair<string, object> dress in rolePList)
        {
            string dressKey = dress.Key;
            if (dressKey == "RoleKey")
            {
                continue;
            }

            E_DressUpTye dressUpTye = ConversionDressUpToEnum(dressKey);

            if (dressUpTye == E_DressUpTye.Eyeline || dressUpTye == E_DressUpTye.Eyeshadow || dressUpTye == E_DressUpTye.Blusher || dressUpTye == E_DressUpTye.Lipstick || dressUpTye == E_DressUpTye.Lipgloss)
            {
                // Each listed name is a target object name; its PNG in the folder, when present,
                // becomes the canvas main texture.
                List<object> dressUpElements = dress.Value as List<object>;
                for (int j = 0; j < dressUpElements.Count; j++)
                {
                    string saveTexKey = dressUpElements[j] as string;
                    GameObject go = WJUtils.FindGameObjectByNameInAllChildren(gameObject, saveTexKey);
                    XMCanvas c = go.GetComponent<XMCanvas>();

                    if (File.Exists(destDirectory + "/" + saveTexKey + ".png"))
                    {
                        Texture2D tex = GameUtils.GetTexture(destDirectory + "/" + saveTexKey + ".png");
                        c.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                    }

                    // Runs whether or not a file was found, so the canvas drawing layer is reset
                    // either way.
                    c.Clear();
                }
            }
            else
            {
                // Uses the list variants, which skip the dress conflict handling done by
                // LoadNewDress.
                RemoveListDress(dressUpTye);
                LoadListDress(dressUpTye, dress.Value.ToString(), false);
            }
        }
    }

    /// <summary>
    /// 清理
    /// </summary>
    protected void RemoveDress(E_DressUpTye dressType)
    {
        // Undoes whatever LoadDress placed for a type; types with no case here, such as the makeup
        // types and Skin, are left untouched.
        switch (dressType)
        {
            case E_DressUpTye.Clothes:
                Destroy(mClothes);
                break;
            case E_DressUpTye.Skirt:
                Destroy(mSkirt);
                break;
            case E_DressUpTye.Socks:
                Destroy(mSocks);
                break;
            // A dress replaces the separate top and skirt, so removing it clears all three slots.
            case E_DressUpTye.Dress:
                Destroy(mDress);
                Destroy(mClothes);
                Destroy(mSkirt);
                break;
            case E_DressUpTye.Shoes:
                Destroy(mShoes);
                break;
            // Floral items were instantiated under both hand anchors, so children whose names
            // start with "SC_PR_Floral" are destroyed on each side.
            case E_DressUpTye.Floral:
                foreach (Transform item in mHandLeft.transform)
                {
                    if (item.name.StartsWith("SC_PR_Floral"))
                    {
                        Destroy(item.gameObject);
                    }
                }
                foreach (Transform item in mHandRight.transform)
                {
                    if (item.name.StartsWith("SC_PR_Floral"))
                    {
                        Destroy(item.gameObject);
                    }
                }
                break;
            // Hiding the shared head object removes it for all three types at once.
            case E_DressUpTye.Eyelash:
            case E_DressUpTye.Eyes:
            case E_DressUpTye.Brow:
                mLocationMaterialObject[dressType].SetActive(false);
                break;
            case E_DressUpTye.Facepaint:
                mFacePaint.mainTexture = Resources.Load<Texture>("Entities/Characters/Texture/clean");
                break;
            // Only hair-root children whose names start with "CH_Hair" are destroyed; other
            // children of the root stay.
            case E_DressUpTye.Hair:
                foreach (Transform item in mHairRoot.transform)
                {
                    if (item.name.StartsWith("CH_Hair"))
                    {
                        Destroy(item.gameObject);
                    }
                }
                break;
            case E_DressUpTye.FullColor:
                break;
            // Destroys the instances from the last headwear load and empties the list; a null list
            // means headwear was never loaded.
            case E_DressUpTye.Headwear:
                if(decorateList != null)
                {
                    foreach (GameObject item in decorateList)
                    {
                        Destroy(item);
                    }
					decorateList.Clear();
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// Instantiates or applies one resource. Garment prefabs come from "Entities/DressUp/Prefab/"
    /// and are rebound to this skeleton, while head textures and hair and headwear prefabs use
    /// resName as their full path. dressKey and locationAdjust are not read here.
    /// </summary>
    protected void LoadDress(E_DressUpTye dressType, string dressKey, string resName, string locationAdjust)
    {
        switch (dressType)
        {
            case E_DressUpTye.Clothes:
                // An empty resName loads nothing, so the slot stays empty after the removal done
                // earlier.
                if (resName != string.Empty)
                {
                    GameObject go = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + resName, gameObject);
                    mClothes = WJUtils.Skin2Skeleton(go, mBoneArray).gameObject;
                    mClothes.name = "NewClothes";
                }
                break;
            case E_DressUpTye.Skirt:
                if (resName != string.Empty)
                {
                    GameObject go = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + resName, gameObject);
                    mSkirt = WJUtils.Skin2Skeleton(go, mBoneArray).gameObject;
                    mSkirt.name = "NewSkirt";
                }
                break;
            case E_DressUpTye.Socks:
                if (resName != string.Empty)
                {
                    GameObject go = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + resName, gameObject);
                    mSocks = WJUtils.Skin2Skeleton(go, mBoneArray).gameObject;
                    mSocks.name = "NewSocks";
                }
                break;
            case E_DressUpTye.Dress:
                if (resName != string.Empty)
                {
                    // A resName such as "A|B" is a two-piece set: A becomes mClothes and B becomes
                    // mSkirt, and mDress stays unset.
                    if (resName.Contains("|"))//套装
                    {
                        string clothesName = resName.Split('|')[0];
                        string skirtName = resName.Split('|')[1];
                        GameObject clothesGo = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + clothesName, gameObject);
                        GameObject skirtGo = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + skirtName, gameObject);
                        mClothes = WJUtils.Skin2Skeleton(clothesGo, mBoneArray).gameObject;
                        mSkirt = WJUtils.Skin2Skeleton(skirtGo, mBoneArray).gameObject;
                        mClothes.name = "NewClothes";
                        mSkirt.name = "NewSkirt";
                    }
                    else
                    {
                        GameObject go = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + resName, gameObject);
                        mDress = WJUtils.Skin2Skeleton(go, mBoneArray).gameObject;
                        mDress.name = "NewDress";
                    }

                   
                }
                break;
            case E_DressUpTye.Shoes:
                if (resName != string.Empty)
                {
                    GameObject go = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + resName, gameObject);
                    mShoes = WJUtils.Skin2Skeleton(go, mBoneArray).gameObject;
                    mShoes.name = "NewShoes";
                }
                break;
            // The same bouquet prefab is instantiated once under each hand anchor.
            case E_DressUpTye.Floral:
                if (resName != string.Empty)
                {

                    Debug.Log("====Floral======" + resName);
                    WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + resName, mHandLeft);
                    WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + resName, mHandRight);

                }
                break;
            // Makeup types do not check resName: it is passed to SetTargetTexture as the colour to
            // paint with, and the base texture comes from saved data.
            case E_DressUpTye.Eyeline:
            case E_DressUpTye.Eyeshadow:
            case E_DressUpTye.Blusher:
            case E_DressUpTye.Lipstick:
            case E_DressUpTye.Lipgloss:
                List<MakeUpElement> mkElements = mMakeUpElements[dressType];
                for (int i = 0; i < mkElements.Count; i++)
                {
                    GameObject target = mkElements[i].target;
                    XMCanvas c = target.GetComponent<XMCanvas>();

                    Texture2D tex = null;
                    // A texture baked by SavePaint in this session takes priority over any file
                    // saved earlier.
                    if (mkElements[i].isSaved)
                    {
                        tex = mkElements[i].saveTexture;
                        c.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                    }
                    else
                    {
                        // A previously saved image is looked up by the target's name, but only
                        // when progress data records a key for this makeup type.
                        if (Singleton<GameProgressData>.Instance.QueryDress(mRoleKey, ConversionDressUpToString(dressType)) != string.Empty)
                        {
                            tex = GameUtils.GetTextureFrom(target.name);
                        }
                        if (tex != null)
                            c.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
                    }
                    c.SetTargetTexture(resName);
                    c.Clear();
                }
                break;
            // Brow, Eyes and Eyelash write into slots 1, 3 and 2 of the shared head renderer. The
            // edited array is assigned back so the renderer uses it, and the head object is shown
            // again after RemoveDress hid it.
            case E_DressUpTye.Brow:
                if (resName != string.Empty)
                {
                    Renderer tempRender = mLocationMaterialObject[dressType].GetComponent<Renderer>();
                    Material[] mats = tempRender.materials;
                    mats[1].SetTexture("_MainTex", Resources.Load<Texture>(resName));
                    tempRender.materials = mats;

                    mLocationMaterialObject[dressType].SetActive(true);
                }
                break;
            case E_DressUpTye.Eyes:
                if (resName != string.Empty)
                {
                    Renderer tempRender = mLocationMaterialObject[dressType].GetComponent<Renderer>();
                    Material[] mats = tempRender.materials;
                    mats[3].SetTexture("_MainTex", Resources.Load<Texture>(resName));
                    tempRender.materials = mats;

                    mLocationMaterialObject[dressType].SetActive(true);
                }
                break;
            case E_DressUpTye.Eyelash:
                if (resName != string.Empty)
                {
                    Renderer tempRender = mLocationMaterialObject[dressType].GetComponent<Renderer>();
                    Material[] mats = tempRender.materials;
                    mats[2].SetTexture("_MainTex", Resources.Load<Texture>(resName));
                    tempRender.materials = mats;

                    mLocationMaterialObject[dressType].SetActive(true);
                }
                break;
            case E_DressUpTye.Facepaint:

                if (resName != string.Empty)
                {
                    mFacePaint.mainTexture = Resources.Load<Texture>(resName);
                }


                break;
            case E_DressUpTye.Hair:
                if (resName != string.Empty)
                {
                    // mHair is set here, so headwear loaded later attaches to this instance.
                    mHair = WJUtils.InstantiatePrefab(resName, mHairRoot);

                    // Only hair tagged "P003Hair" restores a repainted texture, and only when one
                    // was saved under the instance's name.
                    if(mHair.tag == "P003Hair")
                    {
                      if(GameUtils.GetTextureFrom(mHair.name)!=null)
                      {
                            this.GetSaveTex();
                      }
                    }
                    
                    mCurHair = mHair;
                }
                break;
            case E_DressUpTye.FullColor:
                if (resName != string.Empty && mHair!=null)
                {

                }
                break;
            case E_DressUpTye.ChooseColor:
                break;
            case E_DressUpTye.Headwear:


                if (resName != string.Empty)
                {
                    //CH_W_R_004
                    //发饰部件匹配 规则 resName.Split('_')[3]
                    Debug.Log("Point:::::+"+resName);
                    // The fourth underscore-separated part picks the anchor: "CH_W_R_004" gives
                    // "004" and the anchor "location_Hea_004". A name with fewer than four parts
                    // throws here.
                    string _locationName = resName.Split('_')[3];
                    GameObject _location = WJUtils.FindGameObjectByNameInAllChildren(this.mHair, "location_Hea_"+ _locationName);
                    // A fresh list is made even when no anchor is found, which leaves it empty.
                    decorateList = new List<GameObject>();
                    if (_location!=null)
                    {
                        // With no child under the anchor, one instance goes on the anchor itself;
                        // otherwise one copy is placed under each child, and mDecorate ends up
                        // pointing at the last one.
                        if (_location.transform.childCount == 0)
                        {
                            mDecorate = WJUtils.InstantiatePrefab(resName, _location);
                            decorateList.Add(mDecorate);
                        }
                        else
                        {
                            for (int i = 0; i < _location.transform.childCount; i++)
                            {
                                mDecorate = WJUtils.InstantiatePrefab(resName, _location.transform.GetChild(i).gameObject);
                                decorateList.Add(mDecorate);
                            }
                        }
                        
                    }

                }

                break;
        }
    }


    /// <summary>
    /// Looks up the template keyed "role:Type", for example "1001:Shoes", loads it and returns its
    /// key, or null when there is none.
    /// </summary>
    protected string LoadDefaultDress(E_DressUpTye dressType)
    {
        if (dressType != E_DressUpTye.Dress)
        {
            DefaultDressupTemplate tem = DefaultDressupTemplate.Tem(mRoleKey + ":" + dressType.ToString());
            if (tem != null)
            {
                LoadDress(dressType, tem.DressKey, tem.ResName, tem.LocationAdjust);
                return tem.DressKey;
            }
        }
        else
        {
            // A default Dress means the default Clothes and Skirt, and the method then returns
            // null, so PutonDress records null for Dress.
            LoadDefaultDress(E_DressUpTye.Clothes);
            LoadDefaultDress(E_DressUpTye.Skirt);
        }

        return null;
    }
    /// <summary>
    /// Loads a chosen template and resolves garment conflicts. A top or skirt replaces a worn
    /// dress: the dress is removed, its saved key cleared and the other half set to its default. A
    /// dress removes the top and skirt. With isParticles, effect anchors from the template are
    /// cached.
    /// </summary>
    protected void LoadNewDress(E_DressUpTye dressType, string dressKey, bool isParticles = false)
    {
        // mDress != null works here because Destroy is deferred to the end of the frame, so the
        // reference stays set after RemoveDress in the same frame.
        if (dressType == E_DressUpTye.Clothes)
        {
            if (QueryDress(E_DressUpTye.Dress) != string.Empty && mDress != null)
            {
                Debug.Log("<color=yellow>  dressType == E_DressUpTye.Clothes && QueryDress(E_DressUpTye.Dress) != '' </color> ");


                RemoveDress(E_DressUpTye.Dress);
                Singleton<GameProgressData>.Instance.SetDress(RoleKey, E_DressUpTye.Dress.ToString(), string.Empty);
                PutonDress(E_DressUpTye.Skirt, string.Empty);
            }

        }
        if (dressType == E_DressUpTye.Skirt)
        {
            if (QueryDress(E_DressUpTye.Dress) != string.Empty && mDress != null)
            {
                Debug.Log("<color=yellow>  dressType == E_DressUpTye.Skirt && QueryDress(E_DressUpTye.Dress) != '' </color> ");

                RemoveDress(E_DressUpTye.Dress);
                Singleton<GameProgressData>.Instance.SetDress(RoleKey, E_DressUpTye.Dress.ToString(), string.Empty);
                PutonDress(E_DressUpTye.Clothes, string.Empty);
            }
        }

        // PutonDress has already run RemoveDress(Dress), which destroys both pieces, so these
        // calls repeat that for a direct caller.
        if (dressType == E_DressUpTye.Dress)
        {
			RemoveDress(E_DressUpTye.Clothes);
			RemoveDress(E_DressUpTye.Skirt);
        }
        // A key with no template changes nothing, although the caller still records the key.
        DressupTemplate tem = DressupTemplate.Tem(dressKey + "");

        if (tem != null)
        {
            LoadDress(dressType, dressKey, tem.ResName, tem.LocationAdjust);
            if (isParticles)
            {
                if (tem.EffectName != string.Empty && tem.EffectPoint != string.Empty)
                {
                    // EffectPoint and EffectName are comma lists matched by index; the loop runs
                    // over the names, so points must have at least as many entries. Each anchor is
                    // looked up only once and then kept in mEffectPoints.
                    string[] points = tem.EffectPoint.Split(',');
                    string[] effectName = tem.EffectName.Split(',');
                    for (int i = 0; i < effectName.Length; i++)
                    {
                        if (!mEffectPoints.ContainsKey(points[i]))
                        {
                            mEffectPoints.Add(points[i], WJUtils.FindGameObjectByNameInAllChildren(gameObject, points[i]));
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Same loading and effect caching as LoadNewDress, without the dress, top and skirt conflict
    /// handling; used when restoring from a plist.
    /// </summary>
    protected void LoadListDress(E_DressUpTye dressType, string dressKey, bool isParticles = false)
    {
        DressupTemplate tem = DressupTemplate.Tem(dressKey + "");

        if (tem != null)
        {
            LoadDress(dressType, dressKey, tem.ResName, tem.LocationAdjust);
            if (isParticles)
            {
                if (tem.EffectName != string.Empty && tem.EffectPoint != string.Empty)
                {
                    string[] points = tem.EffectPoint.Split(',');
                    string[] effectName = tem.EffectName.Split(',');
                    for (int i = 0; i < effectName.Length; i++)
                    {
                        if (!mEffectPoints.ContainsKey(points[i]))
                        {
                            mEffectPoints.Add(points[i], WJUtils.FindGameObjectByNameInAllChildren(gameObject, points[i]));
                        }
                    }
                }
            }
        }
    }



    /// <summary>
    /// Mirrors RemoveDress, except that removing Clothes also destroys a worn dress.
    /// </summary>
    protected void RemoveListDress(E_DressUpTye dressType)
    {
        switch (dressType)
        {
            case E_DressUpTye.Clothes:
                Destroy(mClothes);
                if (mDress != null)
                    Destroy(mDress);
                break;
            case E_DressUpTye.Skirt:
                Destroy(mSkirt);
                break;
            case E_DressUpTye.Socks:
                Destroy(mSocks);
                break;
            case E_DressUpTye.Dress:
                Destroy(mDress);
                Destroy(mClothes);
                Destroy(mSkirt);
                break;
            case E_DressUpTye.Shoes:
                Destroy(mShoes);
                break;
            case E_DressUpTye.Floral:
                foreach (Transform item in mHandLeft.transform)
                {
                    if (item.name.StartsWith("SC_PR_Floral"))
                    {
                        Destroy(item.gameObject);
                    }
                }
                foreach (Transform item in mHandRight.transform)
                {
                    if (item.name.StartsWith("SC_PR_Floral"))
                    {
                        Destroy(item.gameObject);
                    }
                }
                break;
            case E_DressUpTye.Eyelash:
            case E_DressUpTye.Eyes:
            case E_DressUpTye.Brow:
                mLocationMaterialObject[dressType].SetActive(false);
                break;
            case E_DressUpTye.Facepaint:
                mFacePaint.mainTexture = Resources.Load<Texture>("Entities/Characters/Texture/clean");
                break;
            case E_DressUpTye.Hair:
                foreach (Transform item in mHairRoot.transform)
                {
                    if (item.name.StartsWith("CH_Hair"))
                    {
                        Destroy(item.gameObject);
                    }
                }
                break;
            case E_DressUpTye.FullColor:
                break;
            case E_DressUpTye.Headwear:
                if(decorateList != null)
                {
                    foreach (GameObject item in decorateList)
                    {
                        Destroy(item);
                    }
                    decorateList.Clear();
                }
                break;
            default: break;
        }
    }


    /// <summary>
    /// An empty key loads the default and records the default's key, which can be null, but
    /// GameProgressData still stores the empty string, so the default is loaded again next time.
    /// </summary>
    public virtual void PutonDress(E_DressUpTye dressType, string dressKey, bool isParticles = false)
    {
        RemoveDress(dressType);
        if (dressKey == string.Empty)
        {
            //放置默认
            string curKey = LoadDefaultDress(dressType);
            mCurrentDresses[dressType] = curKey;

        }
        else
        {
            //放置穿戴、装饰、取消装饰
            LoadNewDress(dressType, dressKey, isParticles);
            mCurrentDresses[dressType] = dressKey;
        }
		Singleton<GameProgressData>.Instance.SetDress(RoleKey, dressType.ToString(), dressKey);
    }

    /// <summary>
    /// The type name must match an enum member exactly, or Enum.Parse throws.
    /// </summary>
    public virtual void PutonDress(string dressTypeStr, string dressKey, bool isParticles = false)
    {
        PutonDress(ConversionDressUpToEnum(dressTypeStr), dressKey, isParticles);
    }

    /// <summary>
    /// Taking off means putting on the default for that type.
    /// </summary>
    public virtual void TakeoffDress(string dressType)
    {
        PutonDress(dressType, string.Empty);
    }

    public string QueryDress(E_DressUpTye dressType)
    {
        return mCurrentDresses[dressType];
    }
    public string QueryDress(string dressTypeStr)
    {
        E_DressUpTye dressType = ConversionDressUpToEnum(dressTypeStr);
        return mCurrentDresses[dressType];
    }

    /// <summary>
    /// Projects a point given in the UI camera's world space onto the main camera's near plane,
    /// then draws on every canvas of a makeup type, or on the hair canvas for ChooseColor. It
    /// returns true if any DrawPoint call returned true; other types return false.
    /// </summary>
    public bool PaintBrush(Vector3 collisionPos, string dressTypeStr, string dressKey)
    {
        bool isCleaned = false;

        E_DressUpTye dressType = ConversionDressUpToEnum(dressTypeStr);
        switch (dressType)
        {
            case E_DressUpTye.Eyeline:
            case E_DressUpTye.Eyeshadow:
            case E_DressUpTye.Blusher:
            case E_DressUpTye.Lipstick:
            case E_DressUpTye.Lipgloss:
                List<MakeUpElement> mkElements = mMakeUpElements[dressType];
                for (int i = 0; i < mkElements.Count; i++)
                {
                    GameObject go = mkElements[i].target;
                    XMCanvas c = go.GetComponent<XMCanvas>();

                    if (c != null)
                    {
                        Vector3 worldPos = Vector3.zero;
                        // World to screen on one camera and back to world on the other maps the UI
                        // hit point into the main camera's 3D space.
                        worldPos = UICamera.mainCamera.WorldToScreenPoint(collisionPos);
                        worldPos.z = Camera.main.nearClipPlane;
                        worldPos = Camera.main.ScreenToWorldPoint(worldPos);
                        // Makeup uses a 2×2 brush size, hair a 1×1 one.
                        if (c.DrawPoint(worldPos, Color.red, Vector2.one * 2))
                        {
                            isCleaned = true;
                        }
                    }
                }
                break;
            case E_DressUpTye.ChooseColor:
                GameObject hairGo = mHair;   
                XMCanvas hairC = hairGo.GetComponentInChildren<XMCanvas>();
                if(hairC!=null)
                {
                  Vector3 worldPos = Vector3.zero;
                  worldPos = UICamera.mainCamera.WorldToScreenPoint(collisionPos);
                  worldPos.z = Camera.main.nearClipPlane;
                  worldPos = Camera.main.ScreenToWorldPoint(worldPos);
                  if (hairC.DrawPoint(worldPos, Color.red, Vector2.one * 1))
                  {
                      isCleaned = true;
                  }                   
                }

                break;
        }
        return isCleaned;
    }

    /// <summary>
    /// Bakes each makeup target's current paint into its preallocated saveTexture, then marks it
    /// saved so LoadDress and SaveMakeUp use it. The type must be one of the five paintable makeup
    /// types, or the dictionary lookup throws.
    /// </summary>
    public void SavePaint(string dressTypeStr)
    {
        E_DressUpTye dressType = ConversionDressUpToEnum(dressTypeStr);

        List<MakeUpElement> elements = mMakeUpElements[dressType];
        // One material is reused for every target; only its textures change per iteration, and it
        // is destroyed after the loop.
        Material mat = new Material(Shader.Find("Custom/CanvasCleanEffectSave"));//创建材质
        for (int i = 0; i < elements.Count; i++)
        {
            GameObject go = elements[i].target;
            mat.SetTexture("_MainTex", go.GetComponent<Renderer>().material.GetTexture("_MainTex"));//赋值第一个贴图
            mat.SetTexture("_TargetTex", go.GetComponent<Renderer>().material.GetTexture("_TargetTex"));//赋值第二个上绘制到的贴图
            mat.SetTexture("_DrawTex", go.GetComponent<Renderer>().material.GetTexture("_DrawTex"));//赋值笔刷贴图
            mat.SetFloat("_BeginDraw", 1);
            Texture srcTexture = go.GetComponent<Renderer>().material.GetTexture("_MainTex");
            // ReadPixels reads from the active RenderTexture, so tex is made active before reading
            // and the previous target is restored afterwards.
            RenderTexture prev = RenderTexture.active;
            RenderTexture tex = new RenderTexture(srcTexture.width, srcTexture.height, 0, RenderTextureFormat.ARGB32);
            //创建一张RenderTexture，大小和srcTexture一样
            tex.Create();
            RenderTexture.active = tex;
            GL.PushMatrix();
            GL.LoadPixelMatrix(0, tex.width, tex.height, 0);
            Graphics.DrawTexture(new Rect(0, 0, srcTexture.width, srcTexture.height), srcTexture, mat);//把贴图srcTexture通过材质mat画到一张RenderTexture （tex）上
            GL.PopMatrix();
            // The result is written into the element's existing texture, which must be at least as
            // large as the source.
            Texture2D result = elements[i].saveTexture;
            result.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);//把tex读取到Texture2D result里
            result.Apply();
            RenderTexture.active = prev;
            tex.Release();
            Object.Destroy(tex);

            elements[i].isSaved = true;
        }
        Object.Destroy(mat);
    }

    /// <summary>
    /// Writes every baked makeup texture to persistent storage under its target's name; the shared
    /// Lipstick list is visited for both Lipstick and Lipgloss.
    /// </summary>
    public void SaveMakeUp()
    {
        foreach (KeyValuePair<E_DressUpTye, List<MakeUpElement>> pairs in mMakeUpElements)
        {
            for (int i = 0; i < pairs.Value.Count; i++)
            {
                if(pairs.Value[i].isSaved)
                {
                    GameUtils.SaveTextureToPersistent(pairs.Value[i].saveTexture, pairs.Value[i].target.name);
                }
            }
        }
    }

    /// <summary>
    /// Same bake as SavePaint, applied to the material of the hair's "Skin" child and saved under
    /// the hair instance's name, which replaces any earlier file. GetSaveTex and LoadDress look the
    /// file up under that same name.
    /// </summary>
    public void SaveHairPaint()
    {
        Debug.Log("$$ SaveHairTexture $$");
        Material mat = new Material(Shader.Find("Custom/CanvasCleanEffectSave"));//创建材质
        mat.SetTexture("_MainTex", GetHairMaterial(mHair).GetTexture("_MainTex"));//赋值第一个贴图
        mat.SetTexture("_TargetTex", GetHairMaterial(mHair).GetTexture("_TargetTex"));//赋值第二个上绘制到的贴图
        mat.SetTexture("_DrawTex", GetHairMaterial(mHair).GetTexture("_DrawTex"));//赋值笔刷贴图
        mat.SetFloat("_BeginDraw", 1);
        Texture srcTexture = GetHairMaterial(mHair).GetTexture("_MainTex");
        RenderTexture prev = RenderTexture.active;
        Debug.Log("srcTextureName: "+ srcTexture.name);
        RenderTexture tex = new RenderTexture(srcTexture.width, srcTexture.height, 0, RenderTextureFormat.ARGB32);
        //创建一张RenderTexture，大小和srcTexture一样
        tex.Create();
        RenderTexture.active = tex;
        GL.PushMatrix();
        GL.LoadPixelMatrix(0, tex.width, tex.height, 0);
        Graphics.DrawTexture(new Rect(0, 0, srcTexture.width, srcTexture.height), srcTexture, mat);//把贴图srcTexture通过材质mat画到一张RenderTexture （tex）上
        GL.PopMatrix();
        // A new Texture2D is made for each save, unlike SavePaint, which reuses saveTexture.
        Texture2D result = new Texture2D(srcTexture.width, srcTexture.height, TextureFormat.ARGB32, false);
        result.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);//把tex读取到Texture2D result里
        result.Apply();
        RenderTexture.active = prev;

        if (GameUtils.GetTextureFrom(mHair.name) != null)
        {
            GameUtils.RemoveTextureToPersistent(mHair.name);
        }
        
        GameUtils.SaveTextureToPersistent(result, mHair.name);

        tex.Release();
        Object.Destroy(tex);
    }

    /// <summary>
    /// Deletes saved hair textures for the listed hair numbers; 7 becomes "CH_Hair_07(Clone)" and
    /// 12 becomes "CH_Hair_12(Clone)".
    /// </summary>
    public void CleanHairTexture()
    {
        int[] list = new int[] { 1, 2, 5, 6, 7, 9, 10, 12, 15, 16 };
        for (int i = 0; i < list.Length; i++)
        {
            string temp = "CH_Hair_" + IntNumToString(list[i]) + "(Clone)";
            if (GameUtils.GetTextureFrom(temp) != null)
            {
                GameUtils.RemoveTextureToPersistent(temp);
            }
        }
    }
    /// <summary>
    /// Pads single digits to two: 5 gives "05", 15 gives "15".
    /// </summary>
    protected string IntNumToString(int num)
    {
        return ((num < 10) ? ("0" + num) : (num + ""));
    }
    /// <summary>
    /// DOKill stops any running fade first; the object is deactivated only when the fade to alpha 0
    /// finishes.
    /// </summary>
    public void HideShadow(float duration = 0.3f)
    {
        mShadow.GetComponent<Renderer>().material.DOKill();
        mShadow.GetComponent<Renderer>().material.DOColor(new Color(1, 1, 1, 0), duration).OnComplete(() => { mShadow.SetActive(false); });
    }

    /// <summary>
    /// Activates before fading to 0.2 alpha, and the kill drops a pending hide so its completion
    /// cannot deactivate the shadow again.
    /// </summary>
    public void ShowShadow()
    {
        mShadow.SetActive(true);
        mShadow.GetComponent<Renderer>().material.DOKill();
        mShadow.GetComponent<Renderer>().material.DOColor(new Color(1, 1, 1, 0.2f), 0.3f);

    }

    /// <summary>
    /// -1 means no sound is tracked; the ID is reset after stopping so a second call does nothing.
    /// </summary>
    public void StopLastVoiceSound()
    {
        if (mLastVoiceSoundID != -1)
        {
            Common.StopSoundEffect(mLastVoiceSoundID);
        }
        mLastVoiceSoundID = -1;
    }

    public static E_DressUpTye ConversionDressUpToEnum(string type)
    {
        return (E_DressUpTye)System.Enum.Parse(typeof(E_DressUpTye), type);
    }
    public static string ConversionDressUpToString(E_DressUpTye type)
    {
        return type.ToString();
    }

    /// <summary>
    /// Clears saved textures for hair numbers 01 to 14, clears the saved headwear, saves "Hair_01"
    /// as the hair key for role "1001", then puts that hair on, which also removes the current
    /// hair.
    /// </summary>
    public void FirstInstantiateHair()
    {
        Debug.Log("FirstInstantiateHair");
        //清除发型的纹理
        for (int i = 1; i < 15; i++)
        {
            string _temp = i < 10 ? "0" + i.ToString() : i.ToString();
            _temp = "CH_Hair_" + _temp + "(Clone)";
          
            // The cast uses Unity's object-to-bool conversion, which is true only for a live,
            // non-null texture.
            if ((bool)GameUtils.GetTextureFrom(_temp))
            {
                GameUtils.RemoveTextureToPersistent(_temp);
            }
        }


        Singleton<GameProgressData>.Instance.SetDress("1001", "Headwear", string.Empty);
        Singleton<GameProgressData>.Instance.SetDress("1001", "Hair", "Hair_01");

        PutonDress(E_DressUpTye.Hair, Singleton<GameProgressData>.Instance.QueryDress("1001", "Hair"), false);
    }
    /// <summary>
    /// Applies the texture saved under the hair's name to the hair canvas material; without a saved
    /// file the material is left as it is.
    /// </summary>
    public void GetSaveTex()
    {
        XMCanvas tempXmCanvas = mHair.GetComponentInChildren<XMCanvas>();
        Texture2D tempTex = null;
        Debug.Log("isSaved:" + mHair.name);
        tempTex = GameUtils.GetTextureFrom(mHair.name);
        if (tempTex == null)
        {
            return;
        }
        tempXmCanvas.CanvasMaterial.SetTexture("_MainTex", tempTex);
    }

    public Texture2D GetSaveHairTex()
    {
        Texture2D tempTex = null;

        tempTex = GameUtils.GetTextureFrom(mHair.name);

        return tempTex;
    }

    /// <summary>
    /// Returns the material of the object named "Skin" under go; reading .material gives that
    /// renderer its own material instance.
    /// </summary>
    public Material GetHairMaterial(GameObject go)
    {
        Material _mat = WJUtils.FindGameObjectByName(go, "Skin").GetComponent<Renderer>().material;
        if(_mat != null)
        {
            return _mat;
        }
        return null;
    }
	/// <summary>
	/// Reads the canvas material from the scene object "Art/CurHair" rather than from this
	/// character's hair.
	/// </summary>
	public Material GetHairMaterial()
	{
		CurHair temp = GameObject.Find ("Art/CurHair").GetComponent<CurHair> ();
		return temp.CanvasMaterial;
	}

}
