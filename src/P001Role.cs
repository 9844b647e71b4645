/*
 * Dresses and animates one robot dancer, choosing textures, hair, makeup and outfits from the name
 * of its parent object, which acts as its slot in the formation. SuperAwake finds the two hand
 * locators and caches their rotations. SuperStart adds the animator and blink components and
 * applies head and body textures, and Update then sets the hand locators every frame from the
 * animator's dance parameter. The public loaders fetch templates by key and pass them to
 * LoadDifferentDree for hair and makeup and to LoadDifferentClothes for dress, socks and shoes,
 * which are bound to the role's bone array.
 */
using UnityEngine;

public class P001Role : QueenRole
{
    public CustomAnimator mAnimator;

    /// <summary>
    /// 做出舞蹈的2个手部控制
    /// </summary>
    protected GameObject leftHand;
    protected GameObject rightHand;

    /// <summary>
    /// World rotations of the hand locators as found in SuperAwake, restored by ControlHandFloral
    /// whenever the current dance is outside its listed values.
    /// </summary>
    protected Quaternion mOriginLeftHandQuaternion;
    protected Quaternion mOriginRightHandQuaternion;

    public int index = -1;

    protected override void SuperAwake()
    {
        base.SuperAwake();
        leftHand = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_l_hand");
        rightHand = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "location_r_hand");

        mOriginLeftHandQuaternion = leftHand.transform.rotation;
        mOriginRightHandQuaternion = rightHand.transform.rotation;
    }

    protected override void SuperStart()
    {
        // Only the role whose parent is named "1" runs the base start logic; every other slot
        // skips it but still gets its own animator, skin and blinking below.
        if (transform.parent.name == "1")
        {
            base.SuperStart();
        }
        //方便修改机器人能加载CustomAnimator代码
        mAnimator = gameObject.AddComponent<CustomAnimator>();
        ///设置默认状态，默认
        mAnimator.currentLayer = 0;

        InitOtherSkin();
        // Blinking starts disabled and is switched on after Random.Range(10, 30) * 0.1 seconds, an
        // integer from 10 to 29 giving 1.0 to 2.9 s, so dancers do not all start blinking
        // together.
        BlinkEye blinkEye = gameObject.AddComponent<BlinkEye>();
        blinkEye.EnableTip = false;
        Schedule.scheduleOnce(gameObject, (float a) =>
        {
            blinkEye.EnableTip = true;
        }, UnityEngine.Random.Range(10, 30) * 0.1f);
    }

    /// <summary>
    /// 初始化其他机器人优质换肤
    /// </summary>
    protected void InitOtherSkin()
    {
        //换头
        Material headMT = WJUtils.FindGameObjectByName(gameObject, "Head").GetComponent<SkinnedMeshRenderer>().materials[0];
        Material bodyMT = WJUtils.FindGameObjectByName(gameObject, "Body").GetComponent<Renderer>().materials[0];

        // The saved skin picks two texture suffixes: skin 1 gives "_02_d" and "_03_d", skin 2
        // gives "_d" and "_03_d", any other value gives "_d" and "_02_d".
        string roleSkin = Singleton<GameProgressData>.Instance.GetRoleSkin().ToString();
        string bodyResName = string.Empty;
        string headResName = string.Empty;

        switch (roleSkin)
        {
            case "1":
                bodyResName = "_02_d";
                headResName = "_03_d";
                break;
            case "2":
                bodyResName = "_d";
                headResName = "_03_d";
                break;
            default:
                bodyResName = "_d";
                headResName = "_02_d";
                break;
        }

        string parentName = transform.parent.name;
        // Slots "3" and "6" use the first suffix for both head and body, slots "2" and "4" use the
        // second for both, and any other slot keeps its current textures; skin 1 in slot "3" loads
        // Quee_head_02_d and Quee_body_02_d.
        if (parentName == "3" || parentName == "6")
        {
            Texture headTextture = Resources.Load<Texture>("Entities/Character/Texture/Quee_head" + bodyResName);
            Texture bodyTexture = Resources.Load<Texture>("Entities/Character/Texture/Quee_body" + bodyResName);
            headMT.mainTexture = headTextture;
            bodyMT.mainTexture = bodyTexture;
        }
        else if (parentName == "2" || parentName == "4")
        {
            Texture headTextture = Resources.Load<Texture>("Entities/Character/Texture/Quee_head" + headResName);
            Texture bodyTexture = Resources.Load<Texture>("Entities/Character/Texture/Quee_body" + headResName);
            headMT.mainTexture = headTextture;
            bodyMT.mainTexture = bodyTexture;
        }
    }

    public void LoadOtherRoleDress()
    {
        VirtualCharacterTemplate vct = new VirtualCharacterTemplate();
        string parentName = transform.parent.name;
        // Slots "3" and "6" take VCharacter_006, "2" and "4" take VCharacter_004, "5" takes
        // VCharacter_005, and "1" keeps its hair and makeup.
        if (parentName == "3" || parentName == "6")
        {
            vct = VirtualCharacterTemplate.Tem("VCharacter_006");
            LoadDifferentDree(vct);
        }

        else if (parentName == "2" || parentName == "4")
        {
            vct = VirtualCharacterTemplate.Tem("VCharacter_004");
            LoadDifferentDree(vct);
        }

        else if (parentName == "5")
        {
            vct = VirtualCharacterTemplate.Tem("VCharacter_005");
            LoadDifferentDree(vct);
        }

        // Every slot but "1" loses its children whose names start with "New", which covers the
        // dress, clothes and skirt that LoadDifferentClothes renames, then gets a random outfit;
        // Random.Range(1, 38) excludes its upper bound, so the outfit number runs from 1 to 37.
        if (parentName != "1")
        {
            //删除原衣服
            foreach (Transform child in gameObject.transform)
            {
                if (child.name.StartsWith("New"))
                {
                    Destroy(child.gameObject);
                }
            }
            LoadDifferentClothes(UnityEngine.Random.Range(1, 38));
        }
    }

    /// <summary>
    /// 第21关装扮加载
    /// </summary>
    public void P021LoadDress()
    {
        VirtualCharacterTemplate vct = new VirtualCharacterTemplate();
        string parentName = transform.parent.name;
        //队形参考数字上南下北东西
        switch (parentName)
        {
            case "3":
            case "6":
                vct = VirtualCharacterTemplate.Tem("VCharacter_006");
                LoadDifferentDree(vct);
                LoadDifferentClothes(vct);
                break;
            case "2":
            case "4":
                vct = VirtualCharacterTemplate.Tem("VCharacter_005");
                LoadDifferentDree(vct);
                LoadDifferentClothes(vct);
                break;
            case "1":
            case "5":
                vct = VirtualCharacterTemplate.Tem("VCharacter_004");
                LoadDifferentDree(vct);
                LoadDifferentClothes(vct);
                break;
        }
    }

    /// <summary>
    /// 机器人换头，发丝等
    /// </summary>
    protected void LoadDifferentDree(VirtualCharacterTemplate vct)
    {
        // Each template field is used only when not null; for hair and both makeup layers the
        // existing item of that type is removed before the new one is loaded, so items do not
        // stack.
        DressupTemplate dt = new DressupTemplate();

        if (vct.hair_01 != null)
        {
            dt = DressupTemplate.Tem(vct.hair_01);
            RemoveDress(E_DressUpTye.Hair);
            LoadNewDress(E_DressUpTye.Hair, dt.key, false);
        }

        // Runs after the hair_01 swap, so it retextures whatever MHair holds by then. Cutting the
        // name at the first '(' drops a clone suffix: "X(Clone)" becomes
        // Entities/DressUp/Texture/X_0n_d with n from 1 to 7.
        if (vct.hair_02 != null)
        {
            string name = MHair.name;
            name = name.Split('(')[0];
            name = "Entities/DressUp/Texture/" + name + "_0" + UnityEngine.Random.Range(1, 8) + "_d";
            Material hairMaterial = WJUtils.FindGameObjectByName(MHair, "Skin").GetComponent<Renderer>().material;
            hairMaterial.SetTexture("_MainTex", Resources.Load<Texture2D>(name));
        }

        if (vct.makeup_01 != null)
        {
            dt = DressupTemplate.Tem(vct.makeup_01);
            RemoveDress(E_DressUpTye.Eyeshadow);
            LoadNewDress(E_DressUpTye.Eyeshadow, dt.key, false);
        }

        if (vct.makeup_02 != null)
        {
            dt = DressupTemplate.Tem(vct.makeup_02);
            RemoveDress(E_DressUpTye.Facepaint);
            LoadNewDress(E_DressUpTye.Facepaint, dt.key, false);
        }
    }

    /// <summary>
    /// Each piece is skipped only when its template field equals string.Empty. A dress resource
    /// name holding '|' means two prefabs: "A|B" instantiates A as NewClothes and B as NewSkirt,
    /// otherwise one NewDress is made. Skin2Skeleton rebinds every piece to mBoneArray so it
    /// follows the role's skeleton.
    /// </summary>
    public void LoadDifferentClothes(VirtualCharacterTemplate vct)
    {
        DressupTemplate dt = new DressupTemplate();
        if (vct.dress_01 != string.Empty)
        {
            string prefabName = DressupTemplate.Tem(vct.dress_01).ResName;
            if (prefabName.Contains("|"))
            {
                string part01 = prefabName.Split('|')[0];
                string part02 = prefabName.Split('|')[1];

                GameObject clothes = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + part01, gameObject);

                GameObject skirt = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + part02, gameObject);

                mClothes = WJUtils.Skin2Skeleton(clothes, mBoneArray).gameObject;
                mSkirt = WJUtils.Skin2Skeleton(skirt, mBoneArray).gameObject;

                mClothes.name = "NewClothes";
                mSkirt.name = "NewSkirt";
            }
            else
            {
                GameObject dress = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + prefabName, gameObject);
                mDress = WJUtils.Skin2Skeleton(dress, mBoneArray).gameObject;
                mDress.name = "NewDress";
            }
        }
        if (vct.dress_03 != string.Empty)
        {
            GameObject socks = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + DressupTemplate.Tem(vct.dress_03).ResName, gameObject);
            mSocks = WJUtils.Skin2Skeleton(socks, mBoneArray).gameObject;
        }
        if (vct.dress_04 != string.Empty)
        {
            GameObject shoes = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + DressupTemplate.Tem(vct.dress_04).ResName, gameObject);
            mShoes = WJUtils.Skin2Skeleton(shoes, mBoneArray).gameObject;
        }
    }

    /// <summary>
    /// 3-20关特有
    /// </summary>
    public void LoadDifferentClothes(int num)
    {
        // Numbers below 10 gain a leading zero, so 7 gives Dress_07, Socks07 and Shoes07 while 12
        // gives Dress_12, Socks12 and Shoes12; the built names are never empty, so all three
        // pieces load.
        string numStr = num.ToString();
        if (num < 10)
        {
            numStr = "0" + num;
        }

        string dressName = "Dress_" + numStr;
        string socksName = "Socks" + numStr;
        string shoesName = "Shoes" + numStr;

        if (dressName != string.Empty)
        {
            string prefabName = DressupTemplate.Tem(dressName).ResName;
            if (prefabName.Contains("|"))
            {
                string part01 = prefabName.Split('|')[0];
                string part02 = prefabName.Split('|')[1];

                GameObject clothes = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + part01, gameObject);

                GameObject skirt = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + part02, gameObject);

                mClothes = WJUtils.Skin2Skeleton(clothes, mBoneArray).gameObject;
                mSkirt = WJUtils.Skin2Skeleton(skirt, mBoneArray).gameObject;

                mClothes.name = "NewClothes";
                mSkirt.name = "NewSkirt";
            }
            else
            {
                GameObject dress = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + prefabName, gameObject);
                mDress = WJUtils.Skin2Skeleton(dress, mBoneArray).gameObject;
                mDress.name = "NewDress";
            }
        }
        if (socksName != string.Empty)
        {
            GameObject socks = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + DressupTemplate.Tem(socksName).ResName, gameObject);
            mSocks = WJUtils.Skin2Skeleton(socks, mBoneArray).gameObject;
        }
        if (shoesName != string.Empty)
        {
            GameObject shoes = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + DressupTemplate.Tem(shoesName).ResName, gameObject);
            mShoes = WJUtils.Skin2Skeleton(shoes, mBoneArray).gameObject;
        }
    }

    /// <summary>
    /// 做出舞蹈时，手部控制
    /// </summary>
    protected void ControlHandFloral()
    {
        int indexNum = mAnimator.animator.GetInteger("dance");
        //舞蹈范围80-87，90-97
        if ((indexNum >= 80 && indexNum <= 87) || (indexNum >= 90 && indexNum <= 97) || indexNum == 100 || indexNum == 101 || indexNum == 0 || mAnimator.animator.speed == 0)
        {
            // For dance values 80 to 87, 90 to 97, 100, 101 and 0, or while the animator speed is
            // 0, both locators get identity world rotation; any other value, such as 88 or 99,
            // restores the rotations cached in SuperAwake.
            leftHand.transform.rotation = Quaternion.Euler(Vector3.zero);
            rightHand.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        else
        {
            leftHand.transform.rotation = mOriginLeftHandQuaternion;
            rightHand.transform.rotation = mOriginRightHandQuaternion;
        }
    }

    /// <summary>
    /// 加载第21关别的机器人视频风格的装扮
    /// </summary>
    public void LoadRankOtherVideoDress(string roleKey)
    {
        // Clothes come from the requested template, but hair and makeup come from a random one:
        // Random.Range(1, 10) gives 1 to 9, so the key runs from VCharacter_001 to VCharacter_009.
        VirtualCharacterTemplate vct = new VirtualCharacterTemplate();

        vct = VirtualCharacterTemplate.Tem(roleKey);
        LoadDifferentClothes(vct);
        int number = UnityEngine.Random.Range(1, 10);
        vct = VirtualCharacterTemplate.Tem("VCharacter_00" + number);
        LoadDifferentDree(vct);
    }

    private void Update()
    {
        ControlHandFloral();
    }

    public void LoadSaveHair(string name)
    {
        // When no texture is found the hair keeps its current one; otherwise the texture goes onto
        // the material of the XMCanvas found under MHair.
        Texture2D hairlocalTexture = GameUtils.GetTextureFrom(name);
        if (hairlocalTexture != null)
        {
            XMCanvas canvas = MHair.GetComponentInChildren<XMCanvas>();
            canvas.CanvasMaterial.SetTexture("_MainTex", hairlocalTexture);
        }
    }
}
