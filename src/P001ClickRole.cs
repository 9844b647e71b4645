/*
 * Dresses a character model from the VirtualCharacterTemplate selected by roleKey. At awake it
 * adds a CustomAnimator and prepares the QueenRole bones and material lookups. At start it reads
 * the template and attaches the hair, hair texture, head ornaments, skinned clothing, hand items
 * and makeup, then applies the head and body skin textures. A template slot holding an empty
 * string is skipped.
 */
using System;
using UnityEngine;  

public class P001ClickRole : QueenRole
{
    public CustomAnimator MAnimator { get; set; }

    /// <summary>
    /// Must be set before Start, since SuperStart reads the template by this key.
    /// </summary>
    public string roleKey;

    protected VirtualCharacterTemplate vct;

    protected override void SuperAwake()
    {
        MAnimator = gameObject.AddComponent<CustomAnimator>();

        // Bones must be ready before InitDress, because every skinned piece is rebound to
        // mBoneArray.
        base.InitBones();
        base.InitLocationMaterialDic();
    }

    protected override void SuperStart()
    {
        // The template is read in Start rather than Awake, so roleKey can still be assigned after
        // the object is created.
        vct = VirtualCharacterTemplate.Tem(roleKey);

        mHairRoot = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "location_hair");
        
        InitDress();
        InitSkin();
    }

    /// <summary>
    /// 穿衣
    /// </summary>
    protected void InitDress()
    {
        if (vct.hair_01 != string.Empty)
        {
            MHair = WJUtils.InstantiatePrefab(DressupTemplate.Tem(vct.hair_01).ResName, mHairRoot);
        }
        // Relies on MHair from hair_01. Splitting at '(' drops Unity's "(Clone)" suffix, so
        // "HairA(Clone)" loads "Entities/DressUp/Texture/HairA" plus the texture's ResName.
        if (vct.hair_02 != string.Empty)
        {
            var name = MHair.name; name = name.Split('(')[0];
            var resPath = "Entities/DressUp/Texture/" + name + DressupTemplate.Tem(vct.hair_02).ResName;
            var mat = WJUtils.FindGameObjectByName(MHair, "Skin").GetComponent<Renderer>().material;
            mat.SetTexture("_MainTex", Resources.Load<Texture2D>(resPath));

   
        }
        if (vct.hair_03 != string.Empty)
        {
            // The fourth underscore-separated part of the ornament name picks the anchor, e.g.
            // "a_b_c_top" looks for "location_Hea_top".
            var tmpKey = DressupTemplate.Tem(vct.hair_03).ResName.Split('_')[3];
            var locationHea = WJUtils.FindGameObjectByNameInAllChildren(MHair, "location_Hea_" + tmpKey);

            decorateList = new System.Collections.Generic.List<GameObject>();
            if (locationHea != null)
            {
                // An anchor with no children gets one copy; otherwise every child slot gets its
                // own copy, and all copies are kept in decorateList.
                if (locationHea.transform.childCount == 0)
                {
                    mDecorate = WJUtils.InstantiatePrefab(DressupTemplate.Tem(vct.hair_03).ResName, locationHea);
                    decorateList.Add(mDecorate);
                }
                else
                {
                    for (int i = 0; i < locationHea.transform.childCount; i++)
                    {
                        mDecorate = WJUtils.InstantiatePrefab(DressupTemplate.Tem(vct.hair_03).ResName, locationHea.transform.GetChild(i).gameObject);
                        decorateList.Add(mDecorate);
                    }
                }
            }
        }
        //需要骨骼连接
        if (vct.dress_01 != string.Empty)
        {
            var tmpResName = DressupTemplate.Tem(vct.dress_01).ResName;

            // A name such as "top|skirt" means two prefabs, clothes and skirt, each bound to the
            // skeleton separately; a name without "|" is a single dress.
            if (tmpResName.Contains("|"))
            {
                var clothesKey = tmpResName.Split('|')[0];
                var skirtKey = tmpResName.Split('|')[1];

                var tmpClothes = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + clothesKey, this.gameObject);
                var tmpSkirt = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + skirtKey, this.gameObject);

                mClothes = WJUtils.Skin2Skeleton(tmpClothes, mBoneArray).gameObject;

                mSkirt = WJUtils.Skin2Skeleton(tmpSkirt, mBoneArray).gameObject;

                mClothes.name = "NewClothes";
                mSkirt.name = "NewSkirt";

            }
            else
            {
                var tmpDress = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + DressupTemplate.Tem(vct.dress_01).ResName, this.gameObject);
                mDress = WJUtils.Skin2Skeleton(tmpDress, mBoneArray).gameObject;
                mDress.name = "NewDress";
            }

        }
        if (vct.dress_03 != string.Empty)
        {
            var tmpSocks = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + DressupTemplate.Tem(vct.dress_03).ResName, this.gameObject);
            mSocks = WJUtils.Skin2Skeleton(tmpSocks, mBoneArray).gameObject;
        }

        if (vct.dress_04 != string.Empty)
        {
            var tmpShoes = WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + DressupTemplate.Tem(vct.dress_04).ResName, this.gameObject);
            mShoes = WJUtils.Skin2Skeleton(tmpShoes, mBoneArray).gameObject;
        }

        // The same hand prefab is created once under each hand anchor.
        if (vct.dress_05 != string.Empty)
        {
            mHandLeft = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "location_l_hand");
            mHandRight = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "location_r_hand");
            WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + DressupTemplate.Tem(vct.dress_05).ResName, mHandLeft);
            WJUtils.InstantiatePrefab("Entities/DressUp/Prefab/" + DressupTemplate.Tem(vct.dress_05).ResName, mHandRight);
        }

        if (vct.makeup_01 != string.Empty)
        {
            // Only the object named "Eyeshadow_l" gets the eyeshadow texture.
            var tmpEyeshadow = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Eyeshadow_l");
            tmpEyeshadow.GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture>(DressupTemplate.Tem(vct.makeup_01).ResName);
        }

        if (vct.makeup_02 != string.Empty)
        {
            mFacePaint.mainTexture = Resources.Load<Texture>(DressupTemplate.Tem(vct.makeup_02).ResName);
        }
    }



    /// <summary>
    /// 设定皮肤上颜色
    /// </summary>
    protected void InitSkin()
    {
        // The model value is appended to fixed texture names, e.g. model "2" loads Quee_head2 and
        // Quee_body2; only the first material of each renderer changes.
        var texKey = vct.model;
        var mat_head = WJUtils.FindGameObjectByName(this.gameObject, "Head").GetComponent<SkinnedMeshRenderer>().materials[0];
        var mat_body = WJUtils.FindGameObjectByName(this.gameObject, "Body").GetComponent<Renderer>().materials[0];

        var head = Resources.Load<Texture>("Entities/Character/Texture/" + "Quee_head" + texKey);

        var body = Resources.Load<Texture>("Entities/Character/Texture/" + "Quee_body" + texKey);

        mat_head.mainTexture = head;
        mat_body.mainTexture = body;
    }
}
